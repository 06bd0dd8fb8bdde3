/*
 * Carries a team type, a 32-bit team ID and a TeamSetting, serialized in that order under
 * PROTOCOL_TYPE 260. On receipt, Process hands the setting to SetTeamSetting on the team manager
 * for m_eTeamType, keyed by m_dwTeamID. Unlike the leader and name notices, it does not look the
 * team up by the current account. It does not override IsCanCache.
 */
using System;
using GameCore;

public class PtcM2CNtf_TeamConfig : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 260;
    public ETeamType m_eTeamType;
    public UInt32 m_dwTeamID;
    public TeamSetting m_oTeamSetting;
    public PtcM2CNtf_TeamConfig()
        : base(PROTOCOL_TYPE)
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_dwTeamID = 0;
        m_oTeamSetting = new TeamSetting();
    }

    public override void Clear()
    {
        m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        m_dwTeamID = 0;
        // The setting object is cleared in place, not replaced, so UnMarshal can keep filling the
        // same instance.
        m_oTeamSetting.Clear();
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_TeamConfig();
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
        octetsStream.Marshal(this.m_dwTeamID);
        octetsStream.Marshal(this.m_oTeamSetting);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // Order must match Marshal: type, team ID, then setting. The setting is filled in place
        // without ref.
        octetsStream.UnMarshal(ref this.m_eTeamType);
        octetsStream.UnMarshal(ref this.m_dwTeamID);
        octetsStream.UnMarshal(this.m_oTeamSetting);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // Uses the team ID from the message directly, so this works whether or not the local
        // account is in that team.
        pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).SetTeamSetting(m_dwTeamID, m_oTeamSetting);
    }
}
