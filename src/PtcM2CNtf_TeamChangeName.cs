/*
 * Carries a new team name under PROTOCOL_TYPE 249. Process always uses the normal-team manager
 * (ETT_NORMAL_TEAM) and never a type from the message. It finds there the team containing the
 * current account's ID, then sets that team's name to m_strTeamName. Marshal and UnMarshal handle
 * only the string, and Clone copies it through a fresh COctetsStream.
 */
using System;
using GameCore;

public class PtcM2CNtf_TeamChangeName : OBBENOR.CProtocol
{
    public const uint PROTOCOL_TYPE = 249;
    public String m_strTeamName;
    public PtcM2CNtf_TeamChangeName()
        : base(PROTOCOL_TYPE)
    {
        // Constructor and Clear both set String.Empty, so an unset name is empty rather than null.
        m_strTeamName = String.Empty;
    }

    public override void Clear()
    {
        m_strTeamName = String.Empty;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override OBBENOR.CData CreateData()
    {
        return new PtcM2CNtf_TeamChangeName();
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
        octetsStream.Marshal(this.m_strTeamName);
        return os;
    }

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref this.m_strTeamName);
        return os;
    }
    #endregion Marshal/UnMarshal

    // Tprocess
    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;

        // The message holds no team ID. The team is found through the account ID, and both calls
        // use the same fixed team type, so they hit the same manager.
        CTeamInfo teamInfo = pCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_NORMAL_TEAM).GetTeamInfoByRoleID(pCore.Account.GetAccountID());

        pCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_NORMAL_TEAM).SetTeamName(teamInfo.GetTeamID(), m_strTeamName);
    }
}
