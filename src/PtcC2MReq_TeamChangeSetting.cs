/// <summary>
/// Carries one TeamSetting object under PROTOCOL_TYPE 261. Marshal writes it and UnMarshal fills
/// it, and Clone copies the whole message through a fresh COctetsStream. Unlike most messages here,
/// it does not override IsCanCache, so the base class's answer applies.
/// </summary>
public class PtcC2MReq_TeamChangeSetting : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 261;
    public TeamSetting m_oTeamSetting;
    public PtcC2MReq_TeamChangeSetting()
        : base(PROTOCOL_TYPE)
    {
        m_oTeamSetting = new TeamSetting();
    }

    public override void Clear()
    {
        // Clears the existing TeamSetting in place, so the reference made in the constructor stays
        // the same.
        m_oTeamSetting.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2MReq_TeamChangeSetting();
    }

    public override OBBENOR.CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    // Tmarshal
    #region Marshal/UnMarshal

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.Marshal(this.m_oTeamSetting);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // The object is passed without ref, so the reader fills this existing instance and cannot
        // replace it.
        octetsStream.UnMarshal(this.m_oTeamSetting);
        return os;
    }
    #endregion Marshal/UnMarshal

}
