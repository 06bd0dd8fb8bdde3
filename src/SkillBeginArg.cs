/*
 * Argument record holding only a skill id, written as one 16-bit value by Marshal and restored by
 * UnMarshal.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillBeginArg : CData
{
	public ushort m_wSkillID;

	public SkillBeginArg()
	{
		m_wSkillID = 0;
	}

	public override void Clear()
	{
		m_wSkillID = 0;
	}

	public override CData CreateData()
	{
		return new SkillBeginArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();

		CData data = CreateData();

		// Clone copies by serialising into a new stream and reading into a fresh instance from
		// CreateData.
		os.Marshal(this);
		os.UnMarshal(data);

		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_wSkillID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wSkillID);
		return os;
	}
}
