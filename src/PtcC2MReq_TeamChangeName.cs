/*
 * Carries a single string, m_strNewTeamName, under PROTOCOL_TYPE 262. Marshal writes the string
 * and UnMarshal reads it back into the same field by ref. Clone copies the message through a fresh
 * COctetsStream into a new instance.
 */
using System;

public class PtcC2MReq_TeamChangeName : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 262;
    public String m_strNewTeamName;
    public PtcC2MReq_TeamChangeName()
        : base(PROTOCOL_TYPE)
    {
        // Starting from String.Empty instead of null keeps the field non-null until a caller
        // assigns null; Clear restores the same value.
        m_strNewTeamName = String.Empty;
    }

    public override void Clear()
    {
        m_strNewTeamName = String.Empty;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2MReq_TeamChangeName();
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
        octetsStream.Marshal(this.m_strNewTeamName);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref this.m_strNewTeamName);
        return os;
    }
    #endregion Marshal/UnMarshal

}
