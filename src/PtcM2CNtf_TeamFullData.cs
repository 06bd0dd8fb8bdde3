/*
 * Carries a full team snapshot (TeamData) followed by a team type, under PROTOCOL_TYPE 256. On
 * receipt, Process rebuilds the team in the manager for m_eTeamType. It creates the team, then
 * joins each member, then sets the leader and the name.
 */
using System;
using GameCore;

public class PtcM2CNtf_TeamFullData : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 256;
    public TeamData m_oTeamData;
    public ETeamType m_eTeamType;
    public PtcM2CNtf_TeamFullData()
        : base(PROTOCOL_TYPE)
    {
        m_oTeamData = new TeamData();
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
    }

    public override void Clear()
    {
        // Clears the TeamData in place and restores the default normal team type, matching the
        // constructor's state.
        m_oTeamData.Clear();
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_TeamFullData();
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
        // The snapshot is written before the type, the reverse of the other team notices.
        // UnMarshal must keep this same order.
        octetsStream.Marshal(this.m_oTeamData);
        octetsStream.Marshal(this.m_eTeamType);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(this.m_oTeamData);
        octetsStream.UnMarshal(ref this.m_eTeamType);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The team is created before any JoinTeam call, so every member is added to a team that
        // already exists under m_dwTeamID.
        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).CreateTeam(m_oTeamData.m_dwTeamID);
        for (int i = 0; i < m_oTeamData.m_oAllMemberInfo.Count; i++)
        {
            // Each member's position is its index in m_oAllMemberInfo. With three members, they
            // join at positions 0, 1 and 2. An empty list creates a team with no members.
            pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).JoinTeam(m_oTeamData.m_dwTeamID, m_oTeamData.m_oAllMemberInfo[i], (UInt32)i);
        }
        // Leader and name are applied only after all members have joined.
        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetLeader(m_oTeamData.m_dwTeamID, m_oTeamData.m_qwTeamLeaderID);
        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetTeamName(m_oTeamData.m_dwTeamID, m_oTeamData.m_strTeamName);
    }
}
