
/// <summary>
/// A server acknowledgement under protocol type 328 that carries a success flag and a BiaoChe. The
/// flag precedes the BiaoChe on the wire, and the BiaoChe is decoded into the instance created in
/// the constructor. Process branches on m_bSuccess alone and writes one of two log lines.
/// </summary>
public class PtcG2CAck_NewJieBiaoTarget : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 328;
    public bool m_bSuccess;
    public BiaoChe m_oBiaoChe;

    public PtcG2CAck_NewJieBiaoTarget()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        m_oBiaoChe = new BiaoChe();
    }

    public override void Clear()
    {
        m_bSuccess = false;
        m_oBiaoChe.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_NewJieBiaoTarget();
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
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_bSuccess);
        stream.Marshal(m_oBiaoChe);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_bSuccess);
        stream.UnMarshal(m_oBiaoChe);
        return os;
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {

        // Only the flag is consulted: false logs the failure line and true logs the success line,
        // so each received ack produces exactly one log entry.
        if(!m_bSuccess)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("NewJieBiao fail");
        }
        else
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("NewJieBiao suc");
        }
    }
};
