/*
 * Carries a team type, one new member's TeamMemberData and that member's position, serialized in
 * that order under PROTOCOL_TYPE 255. On receipt, Process finds the team containing the current
 * account's ID in the manager for m_eTeamType. It then joins the member at m_dwTeamPos. Unlike
 * PtcM2CNtf_TeamFullData, the position comes from the message rather than a list index.
 */
using System;
using GameCore;

public class PtcM2CNtf_TeamMemberJoin : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 255;
    public ETeamType m_eTeamType;
    public TeamMemberData m_oMemberInfo;
    public UInt32 m_dwTeamPos;
    public PtcM2CNtf_TeamMemberJoin()
        : base(PROTOCOL_TYPE)
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_oMemberInfo = new TeamMemberData();
        m_dwTeamPos = 0;
    }

    public override void Clear()
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        // The member data is cleared in place so UnMarshal can refill the same object.
        m_oMemberInfo.Clear();
        m_dwTeamPos = 0;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_TeamMemberJoin();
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
        octetsStream.Marshal(this.m_oMemberInfo);
        octetsStream.Marshal(this.m_dwTeamPos);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref this.m_eTeamType);
        // The member data is filled in place without ref, between the by-ref reads of type and
        // position. This is the same order Marshal writes.
        octetsStream.UnMarshal(this.m_oMemberInfo);
        octetsStream.UnMarshal(ref this.m_dwTeamPos);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The message names no team. The team is found through the account ID, and both calls use
        // the same m_eTeamType manager.
        CTeamInfo teamInfo = pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).GetTeamInfoByRoleID(pCore.Account.GetAccountID());

        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).JoinTeam(teamInfo.GetTeamID(), m_oMemberInfo, m_dwTeamPos);
    }
}
