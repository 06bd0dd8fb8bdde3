
/// <summary>
/// A server acknowledgement under protocol type 155 that carries a success flag, a BiaoChe and a
/// BattleDropInfo. The two nested objects are created in the constructor, reset through their own
/// Clear, and filled in place by UnMarshal after the success flag. On receipt, Process writes the
/// success flag to the info log.
/// </summary>
public class PtcG2CAck_CheckBiaoChe : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 155;
    public bool m_bSuccess;
    public BiaoChe m_oBiaoChe;
    public BattleDropInfo m_oDrop;

    public PtcG2CAck_CheckBiaoChe()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        m_oBiaoChe = new BiaoChe();
        m_oDrop = new BattleDropInfo();
    }

    public override void Clear()
    {
        m_bSuccess = false;
        m_oBiaoChe.Clear();
        m_oDrop.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_CheckBiaoChe();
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
        stream.Marshal(m_oDrop);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        // m_bSuccess is read first, and the BiaoChe and drop are decoded after it whether it is
        // true or false, so the sender has to include both every time.
        stream.UnMarshal(ref m_bSuccess);
        stream.UnMarshal(m_oBiaoChe);
        stream.UnMarshal(m_oDrop);
        return os;
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        OBBENOR.CLogProcessor.Instance().LOG_INF("check res {0}", m_bSuccess);
    }
};
