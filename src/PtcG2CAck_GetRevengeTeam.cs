
/// <summary>
/// A server acknowledgement under protocol type 375 that carries a success flag and a HeroTeamInfo.
/// UnMarshal reads the flag, then fills the team object the instance has held since construction.
/// Process logs the flag and then one line for each entry in the team's m_oHeros list.
/// </summary>
public class PtcG2CAck_GetRevengeTeam: OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 375;
    public bool m_bSuccess;
    public HeroTeamInfo m_oRobberTeam;

    public PtcG2CAck_GetRevengeTeam()
        : base(PROTOCOL_TYPE)
    {
        m_bSuccess = false;
        m_oRobberTeam = new HeroTeamInfo();
    }

    public override void Clear()
    {
        m_bSuccess = false;
        m_oRobberTeam.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcG2CAck_GetRevengeTeam();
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
        stream.Marshal(m_oRobberTeam);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_bSuccess);
        stream.UnMarshal(m_oRobberTeam);
        return os;
    }

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        OBBENOR.CLogProcessor.Instance().LOG_INF("suc {0}", m_bSuccess);
        // Iterates m_oHeros by index up to its Count, so an empty list logs nothing beyond the
        // success line, whatever m_bSuccess says.
        for (int i = 0; i < m_oRobberTeam.m_oHeros.Count; i++)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("-- hid {0}", m_oRobberTeam.m_oHeros[i]); 
        }
    }
};
