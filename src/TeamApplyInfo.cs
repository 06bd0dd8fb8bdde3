/*
 * Holds one team application: the applicant's role ID and a timeout kept as a uint. Both start at
 * zero and are written ID first.
 */
using System;
using OBBENOR;

/// <summary>
/// 队伍申请信息
/// </summary>
public class TeamApplyInfo : CData
{
	public UInt64		m_qwRoleID;			//申请的角色ID
	public uint			m_dwApplyTimeOutTime;	//申请超时时间
	
	public TeamApplyInfo()
	{
		m_qwRoleID = 0;
		m_dwApplyTimeOutTime = 0;
	}
	
	public override void Clear()
	{
		m_qwRoleID = 0;
		m_dwApplyTimeOutTime = 0;
	}
	
	public override CData CreateData()
	{
		return new TeamApplyInfo();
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
		// This order must match UnMarshal: the 64-bit ID first, then the 32-bit timeout.
		_os_.Marshal(m_qwRoleID);
		_os_.Marshal(m_dwApplyTimeOutTime);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_qwRoleID);
		_os_.UnMarshal(ref m_dwApplyTimeOutTime);
        return os;
	}
}
