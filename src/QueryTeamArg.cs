/*
 * Carries a team query request: a selected role ID and one extra uint argument, written in that
 * order. Both are zero after construction or Clear.
 */
using System;
using OBBENOR;

/// <summary>
/// 查询队伍请求
/// </summary>
public class QueryTeamArg : CData
{
	public UInt64		m_qwSelectRoleID;			//附近人的话是选则的RoleID 队员自己的RoleID
	public uint			m_dwArgument;				//队伍限制等级等
	
	public QueryTeamArg()
	{
		m_qwSelectRoleID = 0;
		m_dwArgument = 0;
	}
	
	public override void Clear()
	{
		m_qwSelectRoleID = 0;
		m_dwArgument = 0;
	}
	
	public override CData CreateData()
	{
		return new QueryTeamArg();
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
		// The role ID is a UInt64, so the 64-bit overload is used before the 32-bit argument;
		// UnMarshal reads them in the same order.
		_os_.Marshal(m_qwSelectRoleID);
		_os_.Marshal(m_dwArgument);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_qwSelectRoleID);
		_os_.UnMarshal(ref m_dwArgument);
        return os;
	}
}
