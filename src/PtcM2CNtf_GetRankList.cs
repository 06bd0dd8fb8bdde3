/*
 * Defines message type 176, which carries a rank type, a list of RankInfo entries and two 32-bit
 * rank numbers. Process stores all four values in the account's RankMgr and then posts a
 * GetRankListMessage. That message names only the rank type, so any code that needs the list has
 * to look it up in the manager.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_GetRankList : CProtocol
{
    public const uint PROTOCOL_TYPE = 176;
    public ERankType m_eRankType;
    public List<RankInfo> m_oRankList;
    public UInt32 m_dwCurRank;
    public UInt32 m_dwLastRank;
	public PtcM2CNtf_GetRankList() : base(PROTOCOL_TYPE)
	{
        m_eRankType = ERankType.ERT_RANK_NONE;
        m_oRankList = new List<RankInfo>();
        m_dwCurRank = 0;
        m_dwLastRank = 0;
	}

	public override void Clear()
	{
        m_eRankType = ERankType.ERT_RANK_NONE;
        // Empties the list in place, keeping the same instance that UnMarshal later fills.
        m_oRankList.Clear();
        m_dwCurRank = 0;
        m_dwLastRank = 0;
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GetRankList();
	}

	public override OBBENOR.CData Clone()  
	{
		COctetsStream os = new COctetsStream();
		OBBENOR.CData pData = CreateData();
		os.Marshal(this);
		os.UnMarshal(pData);
		return pData;	
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{ 
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.Marshal(m_eRankType); }
		{ os_.Marshal(m_oRankList); }
		{ os_.Marshal(m_dwCurRank); }
		{ os_.Marshal(m_dwLastRank); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(ref m_eRankType); }
		{ os_.UnMarshal(m_oRankList); }
		{ os_.UnMarshal(ref m_dwCurRank); }
		{ os_.UnMarshal(ref m_dwLastRank); }
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
	{
        // The manager is updated before the message is posted, so it already holds the new data
        // when the message goes out.
        CSingletonCore.Instance().Core.GetAccount().RankMgr.UpdateRankList(m_eRankType, m_oRankList, m_dwCurRank, m_dwLastRank);
        GetRankListMessage oMessage = new GetRankListMessage(m_eRankType);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMessage);
    }
}
