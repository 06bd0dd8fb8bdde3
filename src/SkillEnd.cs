/*
 * End-of-skill record holding the caster, the finished skill's id and level, and a next skill id
 * and level. All five fields are plain integers serialised in declaration order.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillEnd : CData
{
	public uint m_dwCasterID;
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;
	public ushort m_wNextSkillID;
	public ushort m_wNextSkillLevel;

	public SkillEnd()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_wNextSkillID = 0;
		m_wNextSkillLevel = 0;
	}

	public override void Clear()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_wNextSkillID = 0;
		m_wNextSkillLevel = 0;
	}

	public override CData CreateData()
	{
		return new SkillEnd();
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
		// The caster id is a 32-bit value and the other four fields are 16-bit. UnMarshal must
		// read each with the same type and in the same position, or later fields are misread.
		_os_.Marshal(m_dwCasterID);
		_os_.Marshal(m_wSkillID);
		_os_.Marshal(m_wSkillLevel);
		_os_.Marshal(m_wNextSkillID);
		_os_.Marshal(m_wNextSkillLevel);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwCasterID);
		_os_.UnMarshal(ref m_wSkillID);
		_os_.UnMarshal(ref m_wSkillLevel);
		_os_.UnMarshal(ref m_wNextSkillID);
		_os_.UnMarshal(ref m_wNextSkillLevel);

		return os;
	}
}
