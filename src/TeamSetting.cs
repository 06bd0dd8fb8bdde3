/*
 * An empty team-settings record that QueryTeamRes embeds. It has no fields, so its Marshal and
 * UnMarshal write and read nothing, and Clone returns a blank instance.
 */
using OBBENOR;

/// <summary>
/// 队伍设置
/// </summary>
public class TeamSetting : CData
{
	//方便以后扩展,这个是说更一般的设置

	public TeamSetting()
	{
	}
	
	public override void Clear()
	{
	}
	
	public override CData CreateData()
	{
		return new TeamSetting();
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
		// The cast still runs, so a stream that is not a COctetsStream throws InvalidCastException
		// even though nothing is written.
		COctetsStream _os_ = (COctetsStream)os;
        return os;
	}
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
        return os;
	}
}
