/*
 * Holds one team member's full record: role ID, name and online flag, written in that order. The
 * constructor and Clear set the ID to zero, the name to an empty string and the member to offline.
 */
using System;
using OBBENOR;

/// <summary>
/// 组队队员信息
/// </summary>
public class TeamMemberData : CData
{
	public UInt64		m_qwRoleID;					//ID
	public string		m_strRoleName;				//名字
	public bool			m_bIsOnline;				//是否在线

	public TeamMemberData()
	{
		m_qwRoleID = 0;
		m_strRoleName = string.Empty;
		m_bIsOnline = false;
	}

	public override void Clear()
	{
		m_qwRoleID = 0;
		m_strRoleName = string.Empty;
		m_bIsOnline = false;
	}

	public override CData CreateData() 
	{
		return new TeamMemberData();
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
		_os_.Marshal(m_strRoleName);
		// The online flag comes last; TeamMemberParticalData carries the same ID and flag but no
		// name.
		_os_.Marshal(m_bIsOnline);	
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_qwRoleID);
		_os_.UnMarshal(ref m_strRoleName);
		_os_.UnMarshal(ref m_bIsOnline);
        return os;
	}
}
