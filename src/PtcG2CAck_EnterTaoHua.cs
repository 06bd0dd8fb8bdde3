/*
 * Decodes a success flag and a TaoHuaData snapshot. In Process it posts an EnterTaoHuaMessage to
 * the core's dispatcher. Only on success does it also hand the snapshot to the core's
 * TaoHuaProcessor via UpdateTaoHuaData. The message is posted before the success check, so it goes
 * out on failure as well.
 */
using OBBENOR;
using GameCore;
using core.taohua;

public class PtcG2CAck_EnterTaoHua : CProtocol
{
    public PtcG2CAck_EnterTaoHua()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        // Allocated up front because UnMarshal fills this object rather than assigning a new one.
        m_oTaoHuaData = new TaoHuaData();
    }

    public const uint PROTOCOL_TYPE = 389;
    public bool m_bSuccess;
    public TaoHuaData m_oTaoHuaData;
    

    public override void Clear()
    {
        m_bSuccess = false;
        m_oTaoHuaData.Clear();
    }


    public override CData CreateData() { return new PtcG2CAck_EnterTaoHua(); }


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
        oStream.Marshal(m_oTaoHuaData);
        return os;
    }


    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oStream = (COctetsStream)os;
        oStream.UnMarshal(ref m_bSuccess);
        oStream.UnMarshal(m_oTaoHuaData);
        return os;
    }


    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
        // The message constructor takes the data first and the flag second, the reverse of their
        // order on the wire.
        EnterTaoHuaMessage oMessage = new EnterTaoHuaMessage(m_oTaoHuaData, m_bSuccess);
        pCore.MessageDispatcher.PostMessage(oMessage);

        // On failure the snapshot is not passed to the processor, and a log line is the only other
        // effect.
        if (!m_bSuccess)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("enter taohua fail");
            return;
        }
        
        TaoHuaProcessor oTaoHuaManager = pCore.GetTaoHua();
        oTaoHuaManager.UpdateTaoHuaData(m_oTaoHuaData);
    }
}
