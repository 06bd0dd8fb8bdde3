/*
 * Defines message type 178, whose body is a SortedDictionary that maps each ERankType to one
 * RankInfo. Each rank type can therefore appear at most once, and entries stay in enum-key order.
 * Process passes the dictionary to the account's RankMgr and then posts an empty
 * GetTheFirstRankMessage.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcM2CNtf_GetTheFirstRank : CProtocol
{
    public const uint PROTOCOL_TYPE = 178;
    public SortedDictionary<ERankType, RankInfo> m_oTheFirstRank;
	public PtcM2CNtf_GetTheFirstRank() : base(PROTOCOL_TYPE)
	{
        m_oTheFirstRank = new SortedDictionary<ERankType, RankInfo>();
	}

	public override void Clear()
	{
        m_oTheFirstRank.Clear();
	}
    
	
	public override OBBENOR.CData CreateData()
	{
		return new PtcM2CNtf_GetTheFirstRank();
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
		{ os_.Marshal(m_oTheFirstRank); }
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream os_ = (COctetsStream)os; 
		{ os_.UnMarshal(m_oTheFirstRank); }
		return os;
	}

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack,uint dwTcpLinkID)
	{
        // The dictionary instance itself is handed over. The notification posted afterwards
        // carries no data of its own, so the manager is the only place the new values can be read.
        CSingletonCore.Instance().Core.GetAccount().RankMgr.UpdateTheFirstRank(m_oTheFirstRank);
        GetTheFirstRankMessage oMessage = new GetTheFirstRankMessage();
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMessage);
    }
}
