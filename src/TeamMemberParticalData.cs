/*
 * Holds part of a member record, the role ID and online flag, written in that order.
 * PtcM2CNtf_UpdateTeamMember carries a list of these and forwards each one to the team manager.
 */
using System;
using OBBENOR;

/// <summary>
/// 组队队员部分信息(心跳时更新的信息)
/// </summary>
public class TeamMemberParticalData : CData
{
	public UInt64		m_qwRoleID;					//ID
	public bool			m_bIsOnline;				//是否在线

	public TeamMemberParticalData()
	{
		m_qwRoleID = 0;
		m_bIsOnline = false;
	}

	public override void Clear()
	{
		m_qwRoleID = 0;
		m_bIsOnline = false;
	}

	public override CData CreateData() 
	{
		return new TeamMemberParticalData();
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
		_os_.Marshal(m_qwRoleID);
		_os_.Marshal(m_bIsOnline);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// The layout is the 64-bit ID followed by the bool, and it must stay in step with Marshal.
		_os_.UnMarshal(ref m_qwRoleID);
		_os_.UnMarshal(ref m_bIsOnline);
        return os;
	}
}
