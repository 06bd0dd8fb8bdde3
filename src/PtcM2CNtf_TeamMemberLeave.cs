/*
 * Handles a notice that someone left a team. It decodes the team type, the leaving role ID and the
 * reason, then updates the local team state for that team type. Process compares the leaving ID
 * with the local account ID, and that decides whether the whole team record is wiped or only one
 * member is removed.
 */
using GameCore;
using OBBENOR;

public class PtcM2CNtf_TeamMemberLeave : CProtocol
{
	/// <summary>
	/// This value is passed to the base constructor to identify the protocol; each protocol class
	/// here uses a different value.
	/// </summary>
	public const uint PROTOCOL_TYPE = 257U;


	public ETeamType m_eTeamType;
	public ulong m_qwLeaveMemberRoleID;
	public ELeaveTeamReason m_eReason;
	
	public PtcM2CNtf_TeamMemberLeave():base(PROTOCOL_TYPE){
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_qwLeaveMemberRoleID = 0UL;
		m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
	}
	public override void Clear()
	{
		m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
		m_qwLeaveMemberRoleID = 0UL;
		m_eReason = ELeaveTeamReason.ETLEAVE_NORMAL;
	}
	/// <summary>
	/// Returns true, as PtcM2CNtf_TeamSendInvite does; the other protocol classes here keep the
	/// base behaviour.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcM2CNtf_TeamMemberLeave();
	}
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _ret_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_ret_);
		return _ret_;
	}
	public override IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_eTeamType);
		_os_.Marshal(m_qwLeaveMemberRoleID);
		_os_.Marshal(m_eReason);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eTeamType);
		_os_.UnMarshal(ref m_qwLeaveMemberRoleID);
		_os_.UnMarshal(ref m_eReason);
        return os;
	}
    
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// When the local account is the one leaving, the whole team record of that type is cleared
		// instead of removing a single member.
		if(m_qwLeaveMemberRoleID == pCore.Account.GetAccountID())
		{
			pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).Clear();
		}
		else
		{
			// Otherwise only the named member is removed, and the reason is passed on to the
			// manager.
			pCore.RelationProcessor.GetTeamInfoMgr(m_eTeamType).LeaveTeam(m_qwLeaveMemberRoleID, m_eReason);
		}
	}
}
