/*
 * Skill-start record holding the caster id, the skill id and level, and an acceleration value. It
 * has no protocol type of its own and is serialised field by field through COctetsStream.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillBegin : CData
{
	public uint m_dwCasterID;
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;
	public float m_fAcceleration;

	public SkillBegin()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_fAcceleration = 0.0f;
	}

	public override void Clear()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_fAcceleration = 0.0f;
	}

	public override CData CreateData()
	{
		return new SkillBegin();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();

		CData data = CreateData();

		os.Marshal(this);
		os.UnMarshal(data);

		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// The wire order is caster, skill id, level, then acceleration. UnMarshal reads the same
		// sequence, so reordering either side shifts every later field.
		_os_.Marshal(m_dwCasterID);
		_os_.Marshal(m_wSkillID);
		_os_.Marshal(m_wSkillLevel);
		_os_.Marshal(m_fAcceleration);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwCasterID);
		_os_.UnMarshal(ref m_wSkillID);
		_os_.UnMarshal(ref m_wSkillLevel);
		_os_.UnMarshal(ref m_fAcceleration);

		return os;
	}
}
