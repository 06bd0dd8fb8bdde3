/*
 * Carries one 64-bit role ID, m_qwRoleID, under PROTOCOL_TYPE 240. Marshal writes that single
 * field and UnMarshal reads it back into the same field. Clone marshals this into a fresh stream
 * and unmarshals that stream into a new instance, so the copy holds the same ID.
 */
using System;

public class PtcC2MReq_SendTeamInvite : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 240;
    public UInt64 m_qwRoleID;
    public PtcC2MReq_SendTeamInvite()
        : base(PROTOCOL_TYPE)
    {
        m_qwRoleID = 0;
    }

    public override void Clear()
    {
        // Resets to the constructor's zero, so a reused instance looks freshly built.
        m_qwRoleID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcC2MReq_SendTeamInvite();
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
        octetsStream.Marshal(this.m_qwRoleID);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref this.m_qwRoleID);
        return os;
    }
    #endregion Marshal/UnMarshal

}
