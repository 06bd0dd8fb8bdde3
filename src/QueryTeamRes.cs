/*
 * Carries the reply to a team query: a result code, the team data and the team settings, written
 * in that order. The two nested objects are allocated once in the constructor and reset in place
 * by Clear. TeamSetting's own Marshal writes no fields.
 */
using OBBENOR;

/// <summary>
/// 查询队伍反馈
/// </summary>
public class QueryTeamRes : CData
{
	public ECliRetCode		m_eResult;		//错误码
	public TeamData			m_oTeamData;			//队伍数据
	public TeamSetting	 	m_oTeamSetting;			//组队设置
	
	public QueryTeamRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oTeamData = new TeamData();
		m_oTeamSetting = new TeamSetting();
	}
	
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oTeamData.Clear();
		m_oTeamSetting.Clear();
	}
	
	public override CData CreateData()
	{
		return new QueryTeamRes();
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
		_os_.Marshal(m_eResult);
		_os_.Marshal(m_oTeamData);
		_os_.Marshal(m_oTeamSetting);
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eResult);
		// The nested objects are decoded into the existing instances, so they must not be null;
		// the constructor makes sure of that.
		_os_.UnMarshal(m_oTeamData);
		_os_.UnMarshal(m_oTeamSetting);
        return os;
	}
}
