/*
 * Decodes a success flag and a BattleDropInfo. In Process it wraps both in a
 * core.taohua.CheckBigBaoBoxMessage and posts it to the core's MessageDispatcher, so nothing is
 * applied directly here.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_CheckBigBaoBox : CProtocol
{
    public PtcG2CAck_CheckBigBaoBox()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        // Created once so that Clear and UnMarshal can work on the existing object. A null here
        // would make Clear throw.
        m_oBattleDropInfo = new BattleDropInfo();
    }

    public const uint PROTOCOL_TYPE = 426;
    public bool m_bSuccess;
    public BattleDropInfo m_oBattleDropInfo;
    

    public override void Clear()
    {
        m_bSuccess = false;
        m_oBattleDropInfo.Clear();
    }


    public override CData CreateData() { return new PtcG2CAck_CheckBigBaoBox(); }


    public override CData Clone()
    {
        COctetsStream oStream = new COctetsStream();
        CData pData = CreateData();
        oStream.Marshal(this);
        oStream.UnMarshal(pData);
        return pData;
    }


    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        // The flag is written first and the drop info second. UnMarshal reads them in the same
        // order, and a change to one side alone misreads both.
        oStream.Marshal(m_bSuccess);
        oStream.Marshal(m_oBattleDropInfo);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_bSuccess);
        oStream.UnMarshal(m_oBattleDropInfo);
        return os;
    }


    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be a CCore. Any other INetworkCallBack makes this cast throw
        // InvalidCastException.
        CCore pCore = (CCore)pNetworkCallBack;
        core.taohua.CheckBigBaoBoxMessage oMessage = new core.taohua.CheckBigBaoBoxMessage(m_bSuccess, m_oBattleDropInfo);
        pCore.MessageDispatcher.PostMessage(oMessage);
    }
}
