/*
 * Holds a whole team: its ID, the leader ID, the name and the list of member records, written in
 * that order. The member list is created once, emptied in place by Clear, and filled by UnMarshal.
 * Clone copies through a stream round trip.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class TeamData : CData
{
	public uint m_dwTeamID;						//ID
	public UInt64 m_qwTeamLeaderID;				//队长ID
	public string m_strTeamName;				//队伍名称
	public List<TeamMemberData> m_oAllMemberInfo;	//队伍成员信息
	
	public TeamData()
	{
		m_dwTeamID = 0;
		m_qwTeamLeaderID = 0;
		m_strTeamName = string.Empty;
		m_oAllMemberInfo = new List<TeamMemberData>();
	}
	
	public override void Clear()
	{
		m_dwTeamID = 0;
		m_qwTeamLeaderID = 0;
		m_strTeamName = string.Empty;
		m_oAllMemberInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new TeamData();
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
		_os_.Marshal(m_dwTeamID);
		_os_.Marshal(m_qwTeamLeaderID);
		_os_.Marshal(m_strTeamName);
		_os_.Marshal(m_oAllMemberInfo);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwTeamID);
		_os_.UnMarshal(ref m_qwTeamLeaderID);
		_os_.UnMarshal(ref m_strTeamName);
		// The list is decoded into the existing object, so m_oAllMemberInfo must not be null when
		// this runs.
		_os_.UnMarshal(m_oAllMemberInfo);
        return os;
	}
}
