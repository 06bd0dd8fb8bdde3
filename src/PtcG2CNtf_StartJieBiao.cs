
/// <summary>
/// A server notification under protocol type 336 that carries success and win flags and a
/// BattleDropInfo. Both flags are written and read before the drop, which is decoded into the
/// object created in the constructor. Process logs the two flags.
/// </summary>
public class PtcG2CNtf_StartJieBiao : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 336;

    public bool m_bSuccess;
    public bool m_bWin;
    public BattleDropInfo m_oDrop;

    public PtcG2CNtf_StartJieBiao()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        m_bWin = false;
        m_oDrop = new BattleDropInfo();
    }

    public override void Clear()
    {
        // Clear resets both flags and empties the drop through its own Clear, keeping the same
        // drop instance.
        m_bSuccess = false;
        m_bWin = false;
        m_oDrop.Clear();
    }
    
 
    
    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CNtf_StartJieBiao();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData pData = CreateData();
        os.Marshal(this);
        os.UnMarshal(pData);
        return pData;
    }

    /* IMPLEMENT_PROTOCOL_END */
    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.Marshal(m_bSuccess);
        stream.Marshal(m_bWin);
        // The drop is written after both flags, so a reader has to consume the two booleans before
        // decoding it.
        stream.Marshal(m_oDrop);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_bSuccess);
        stream.UnMarshal(ref m_bWin);
        stream.UnMarshal(m_oDrop);

        return os;
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        OBBENOR.CLogProcessor.Instance().LOG_INF("jiebiao suc {0} win {1}", m_bSuccess, m_bWin);
    }
};
