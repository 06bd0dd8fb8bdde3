/*
 * Receives the result of a lottery draw: an error code, the lottery type and a BattleDropInfo
 * holding the items that dropped. After the packet is unmarshalled, Process wraps these three
 * values in a LotteryMessage and posts it to the core's message dispatcher. The drop info is
 * created in the constructor, and Clear and UnMarshal work on that same instance.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcG2CAck_Lottery : CProtocol
{
    public const uint PROTOCOL_TYPE = 193;

    // 发放物品信息
    public ECliRetCode          m_eErrCode          = ECliRetCode.ECRC_SUCCESS;
    public ELotteryType         m_eLotteryType      = ELotteryType.ELT_LOTTERY_NONE;
    public BattleDropInfo       m_oLotteryDropInfo  = null;

	public PtcG2CAck_Lottery()
		: base( PROTOCOL_TYPE )
	{
        // The drop info is allocated once here so that Clear, Marshal and UnMarshal can rely on it
        // being non-null.
        m_oLotteryDropInfo = new BattleDropInfo();
    }

    public override void Clear()
    {
        m_eErrCode      = ECliRetCode.ECRC_SUCCESS;
        m_eLotteryType  = ELotteryType.ELT_LOTTERY_NONE;
        m_oLotteryDropInfo.Clear();
    }

    public override CData CreateData()
    {
        return new PtcG2CAck_Lottery();
    }

    public override CData Clone()
    {
        COctetsStream OctetStream = new COctetsStream();
        CData NewData = this.CreateData();

        OctetStream.Marshal(this);
        OctetStream.UnMarshal(NewData);
        return NewData;
    }

    // 序列化
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.Marshal( m_eErrCode );
        OctetStream.Marshal( m_eLotteryType );
        OctetStream.Marshal( m_oLotteryDropInfo );
        return os;
    }

    // 反序列化
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.UnMarshal( ref m_eErrCode );
        OctetStream.UnMarshal( ref m_eLotteryType );
        OctetStream.UnMarshal( m_oLotteryDropInfo );
        return os;
    }

    // 处理逻辑
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast fails with an InvalidCastException if the callback is not a CCore.
        CCore pCore = (CCore)pNetworkCallBack;
        LotteryMessage oMsg = new LotteryMessage( m_oLotteryDropInfo, m_eLotteryType, m_eErrCode );
        pCore.MessageDispatcher.PostMessage( oMsg );
    }

    /// <summary>
    /// Merges drop entries that share an item ID into one entry each, summing their deltas. For
    /// example, entries (5,3), (7,1) and (5,4) become (5,7) and (7,1).
    /// </summary>
    private void ConvertToUniqueDropInfo()
    {
        Dictionary<uint, ushort> oIDToDeltaMap = new Dictionary<uint, ushort>();
        for ( int i = 0; i < m_oLotteryDropInfo.m_oItems.Count; ++i )
        {
            uint dwItemID = m_oLotteryDropInfo.m_oItems[i].m_dwItemID;
            ushort wDelta = 0;
            if ( oIDToDeltaMap.ContainsKey( dwItemID ) )
            {
                wDelta = oIDToDeltaMap[dwItemID];
            }
            // The sum is cast to ushort, so a total above 65535 wraps. For example, 65535 plus 2
            // gives 1.
            oIDToDeltaMap[dwItemID] = ( ushort )(wDelta + m_oLotteryDropInfo.m_oItems[i].m_wItemDelta);
        }

        // The list is rebuilt from the map, so the new order follows the Dictionary's enumeration
        // order rather than the order the entries first appeared in.
        m_oLotteryDropInfo.m_oItems.Clear();
        foreach ( KeyValuePair<uint, ushort> oKV in oIDToDeltaMap )
        {
            ItemChangeInfo oItemChgInfo = new ItemChangeInfo();
            oItemChgInfo.m_dwItemID = oKV.Key;
            oItemChgInfo.m_wItemDelta = oKV.Value;
            m_oLotteryDropInfo.m_oItems.Add( oItemChgInfo );
        }
    }
}
