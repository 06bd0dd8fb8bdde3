/*
 * Record pairing a target unit id with a float duration. Both are zero by default, and the id is
 * serialised first.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillDown : CData
{
	public uint m_dwTargetID;
	public float m_fDuration;
	
	public SkillDown()
	{
		m_dwTargetID = 0;
		m_fDuration = 0.0f;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_fDuration = 0.0f;
	}

	public override CData CreateData()
	{
		return new SkillDown();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();

		CData data = CreateData();

		// Clone writes this record into a fresh stream and reads it into a new instance, giving a
		// copy with its own two values.
		os.Marshal(this);
		os.UnMarshal(data);

		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwTargetID);
		_os_.Marshal(m_fDuration);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwTargetID);
		_os_.UnMarshal(ref m_fDuration);

		return os;
	}
}
