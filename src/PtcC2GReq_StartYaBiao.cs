
/// <summary>
/// A client request under protocol type 323 that carries a slot, a BiaoChe level, a HeroTeamInfo
/// and a gold-selection byte. Marshal and UnMarshal place the nested team between byte fields. The
/// team's own serialization must read exactly what it wrote, or the trailing m_btSelectGold is read
/// from the wrong position.
/// </summary>
public class PtcC2GReq_StartYaBiao : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 323;

    public byte m_btSlot;
    public byte m_btBiaoCheLevel;
    public HeroTeamInfo m_oYaBiaoTeam;
    public byte m_btSelectGold;

    public PtcC2GReq_StartYaBiao()
        : base(PROTOCOL_TYPE)
    {
        m_btSlot = 0;
        m_btBiaoCheLevel = 0;
        // The team is allocated once here and kept: Clear resets it through its own Clear and
        // UnMarshal fills it in place, so the field's reference never changes.
        m_oYaBiaoTeam = new HeroTeamInfo();
        m_btSelectGold = 0;
    }

    public override void Clear()
    {
        m_btSlot = 0;
        m_btBiaoCheLevel = 0;
        m_oYaBiaoTeam.Clear();
        m_btSelectGold = 0;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2GReq_StartYaBiao();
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
        stream.Marshal(m_btSlot);
        stream.Marshal(m_btBiaoCheLevel);
        stream.Marshal(m_oYaBiaoTeam);
        stream.Marshal(m_btSelectGold);

        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(ref m_btSlot);
        stream.UnMarshal(ref m_btBiaoCheLevel);
        stream.UnMarshal(m_oYaBiaoTeam);
        stream.UnMarshal(ref m_btSelectGold);

        return os;
    }
};
