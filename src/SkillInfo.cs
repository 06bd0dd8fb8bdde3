/*
 * Holds a skill group ID and a skill level, both ushort, and writes and reads them in a fixed
 * order: group ID first, then level.
 */
using OBBENOR;
public class SkillInfo: CData {
	//技能组ID
	public ushort m_wSkillGroupID;
	//技能等级
	public ushort m_wSkillLevel;
	public SkillInfo()
	{
		m_wSkillGroupID = 0;
		m_wSkillLevel = 0;
	}

	public override void Clear()
	{
		m_wSkillGroupID = 0;
		m_wSkillLevel = 0;
	}

	public override CData CreateData()
	{
		return new SkillInfo();
	}

	public override CData Clone()
	{
			COctetsStream oos = new COctetsStream();
			CData clone = CreateData();
			oos.Marshal((CData)this);
			oos.UnMarshal(clone);
			return clone;
		}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_wSkillGroupID);
		((IOctetsStream)oos).Marshal(m_wSkillLevel);
		return os;
	}
	/// <summary>
	/// Must read fields in the same order Marshal writes them; swapping the two lines would put a
	/// stored level of 3 into m_wSkillGroupID.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_wSkillGroupID);
		((IOctetsStream)oos).UnMarshal(ref m_wSkillLevel);
		return os;
	}
}
