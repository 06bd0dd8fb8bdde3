/*
 * Carries a role name and an ECliRetCode reason under PROTOCOL_TYPE 265, with the same shape as
 * PtcM2CNtf_TeamInviteFailReason. Marshal writes the name and then the reason, and UnMarshal reads
 * them in the same order. Process is overridden with an empty body, so receiving it changes no
 * state here and skips the base Process.
 */
using System;

public class PtcM2CNtf_TeamJoinFailReason : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 265;
    public String m_strRoleName;
    public ECliRetCode m_eReason;
    public PtcM2CNtf_TeamJoinFailReason()
        : base(PROTOCOL_TYPE)
    {
        m_strRoleName = String.Empty;
        // ECRC_SUCCESS is the default reason, and Clear restores it, so an instance that was never
        // filled reports success.
        m_eReason = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_strRoleName = String.Empty;
        m_eReason = ECliRetCode.ECRC_SUCCESS;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_TeamJoinFailReason();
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
        octetsStream.Marshal(this.m_strRoleName);
        octetsStream.Marshal(this.m_eReason);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // Reads must follow Marshal's order, name then reason, or the reason would be decoded from
        // the string's bytes.
        octetsStream.UnMarshal(ref this.m_strRoleName);
        octetsStream.UnMarshal(ref this.m_eReason);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
    }
}
