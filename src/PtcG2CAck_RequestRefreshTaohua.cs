/*
 * Carries one success flag. Process turns it into a RefreshTaoHuaMessage and posts it to the
 * core's MessageDispatcher without touching the TaoHuaProcessor.
 */
using OBBENOR;
using GameCore;
using core.taohua;

public class PtcG2CAck_RequestRefreshTaohua : CProtocol
{
    public PtcG2CAck_RequestRefreshTaohua()
        : base(PROTOCOL_TYPE)
    {
        // The flag defaults to false, so an instance that was never decoded reports failure.
        m_bSuccess = false;
    }

    public const uint PROTOCOL_TYPE = 419;
    public bool m_bSuccess;
    

    public override void Clear()
    {
        m_bSuccess = false;
    }


    public override bool IsCanCache() { return true; }

    public override CData CreateData() { return new PtcG2CAck_RequestRefreshTaohua(); }


    /// <summary>
    /// Copies by a round trip through a new COctetsStream into a fresh instance from CreateData.
    /// </summary>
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
        oStream.Marshal(m_bSuccess);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_bSuccess);
        return os;
    }


    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The callback must be a CCore, or this cast throws InvalidCastException.
        CCore pCore = (CCore)pNetworkCallBack;
        RefreshTaoHuaMessage oMessage = new RefreshTaoHuaMessage(m_bSuccess);
        pCore.MessageDispatcher.PostMessage(oMessage);
    }
}
