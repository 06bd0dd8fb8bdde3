
/// <summary>
/// A server acknowledgement under protocol type 153 that carries a success flag and a BiaoChe.
/// Process requires the network callback to be a GameCore.CCore. On failure it logs a line; on
/// success it asks the core's NoticeProcessor to update its BiaoChe notice.
/// </summary>
public class PtcG2CAck_StartYaBiao : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 153;

    public bool m_bSuccess;
    public BiaoChe m_oBiaoChe;

    public PtcG2CAck_StartYaBiao()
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
        return new PtcG2CAck_StartYaBiao();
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
        // The cast throws InvalidCastException if the callback is anything other than a
        // GameCore.CCore, and it runs before the success check, so even a failed ack needs the
        // right callback type.
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
        GameCore.YaBiaoProcessor yabiao = core.GetYaBiao();

        if(!m_bSuccess)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("yabiao fail");
        }
        else
        {
            core.NoticeProcessor.UpdateBiaoCheNotice();
        }

    }
};
