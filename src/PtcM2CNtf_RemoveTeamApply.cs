/*
 * Carries a single 64-bit role ID under PROTOCOL_TYPE 266, written by Marshal and read back by
 * UnMarshal into the same field. Clone copies the message through a fresh COctetsStream. Process
 * is overridden with an empty body, so handling this message here changes no state and does not
 * run the base Process.
 */
using System;

public class PtcM2CNtf_RemoveTeamApply : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 266;
    public UInt64 m_qwRoleID;
    public PtcM2CNtf_RemoveTeamApply()
        : base(PROTOCOL_TYPE)
    {
        m_qwRoleID = 0;
    }

    public override void Clear()
    {
        m_qwRoleID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_RemoveTeamApply();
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
        // Overwrites the field by ref. It reads the same UInt64 width that Marshal writes.
        octetsStream.UnMarshal(ref this.m_qwRoleID);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    }
}
