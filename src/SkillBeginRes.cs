/*
 * Result record holding one boolean outcome. It is false after construction or Clear and is
 * written and read as the only field.
 */
using OBBENOR;

using core.skill;

public class SkillBeginRes : CData
{
	public bool m_bResult;

	public SkillBeginRes()
	{
		m_bResult = false;
	}

	public override void Clear()
	{
		m_bResult = false;
	}

	public override CData CreateData()
	{
		return new SkillBeginRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();

		CData data = CreateData();

		// The copy comes from a serialise-then-deserialise round-trip rather than from assigning
		// fields.
		os.Marshal(this);
		os.UnMarshal(data);

		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_bResult);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_bResult);

		return os;
	}
}
