
/// <summary>
/// A client request under protocol type 324 that carries one HeroTeamInfo. The team object is
/// created once in the constructor and then reused: Clear delegates to its Clear, and UnMarshal
/// fills it in place. Any caller holding a reference to m_oRobTeam therefore sees decoded data
/// appear in that same object.
/// </summary>
public class PtcC2GReq_SetRobTeam : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 324;

    public HeroTeamInfo m_oRobTeam;

    public PtcC2GReq_SetRobTeam()
        : base(PROTOCOL_TYPE)
    {
        m_oRobTeam = new HeroTeamInfo();
    }

    public override void Clear()
    {
        m_oRobTeam.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_SetRobTeam();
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
        stream.Marshal(m_oRobTeam);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(m_oRobTeam);

        return os;
    }
};
