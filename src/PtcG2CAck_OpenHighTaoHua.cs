/*
 * Carries a single success flag. In Process it wraps the flag in an AfterOpenHighMessage and posts
 * it to the core's MessageDispatcher.
 */
using OBBENOR;
using GameCore;
using core.taohua;

public class PtcG2CAck_OpenHighTaoHua : CProtocol
{
    public PtcG2CAck_OpenHighTaoHua()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
    }
    
    public const uint PROTOCOL_TYPE = 424;
    public bool m_bSuccess;
    

    public override void Clear()
    {
        m_bSuccess = false;
    }


    public override bool IsCanCache() { return true; }

    public override CData CreateData() { return new PtcG2CAck_OpenHighTaoHua(); }


    /// <summary>
    /// Copies by a Marshal and UnMarshal round trip through a fresh stream, so the copy holds only
    /// m_bSuccess.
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
        // The callback must be a CCore. Other INetworkCallBack types make this cast throw
        // InvalidCastException.
        CCore pCore = (CCore)pNetworkCallBack;
        AfterOpenHighMessage oMessage = new AfterOpenHighMessage(m_bSuccess);
        pCore.MessageDispatcher.PostMessage(oMessage);
    }
}
