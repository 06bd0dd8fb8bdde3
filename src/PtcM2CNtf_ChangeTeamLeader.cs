/*
 * Carries a team type, a new leader's 64-bit role ID and a change reason, serialized in that order
 * under PROTOCOL_TYPE 252. On receipt, Process looks in the team manager for m_eTeamType for the
 * team that contains the current account's ID. It then passes that team's ID, the leader ID and
 * the reason to ChangeLeader. The message names no team itself, so the lookup by account is what
 * ties it to a team.
 */
using System;
using GameCore;

public class PtcM2CNtf_ChangeTeamLeader : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 252;
    public ETeamType m_eTeamType;
    public UInt64 m_qwLeaderID;
    public ETeamChangeLeaderReason m_eTeamChangeLeaderReason;
    public PtcM2CNtf_ChangeTeamLeader()
        : base(PROTOCOL_TYPE)
    {
        // Constructor and Clear set the same defaults, normal team type and the leader-leave
        // reason, so a cleared instance matches a new one.
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_qwLeaderID = 0;
        m_eTeamChangeLeaderReason = ETeamChangeLeaderReason.ETCLR_LEADER_LEAVE;
    }

    public override void Clear()
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_qwLeaderID = 0;
        m_eTeamChangeLeaderReason = ETeamChangeLeaderReason.ETCLR_LEADER_LEAVE;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_ChangeTeamLeader();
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
        octetsStream.Marshal(this.m_eTeamType);
        octetsStream.Marshal(this.m_qwLeaderID);
        octetsStream.Marshal(this.m_eTeamChangeLeaderReason);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // Reads must mirror Marshal's order exactly: type, leader ID, then reason. Swapping two of
        // them shifts every later field.
        octetsStream.UnMarshal(ref this.m_eTeamType);
        octetsStream.UnMarshal(ref this.m_qwLeaderID);
        octetsStream.UnMarshal(ref this.m_eTeamChangeLeaderReason);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The account ID serves as the role ID to find the local player's team, and both calls
        // here use the same m_eTeamType manager.
        CTeamInfo teamInfo = pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).GetTeamInfoByRoleID(pCore.Account.GetAccountID());

        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).ChangeLeader(teamInfo.GetTeamID(), m_qwLeaderID, m_eTeamChangeLeaderReason);
    }
}
