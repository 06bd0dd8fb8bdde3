/*
 * Record holding a single target unit id, zero by default, written and read as its only field.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillHurt : CData
{
	public uint m_dwTargetID;

	public SkillHurt()
	{
		m_dwTargetID = 0;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
	}

	public override CData CreateData()
	{
		return new SkillHurt();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();

		CData data = CreateData();

		// Clone produces a separate copy through a serialise-then-read round-trip into a new
		// instance.
		os.Marshal(this);
		os.UnMarshal(data);

		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwTargetID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwTargetID);

		return os;
	}
}
