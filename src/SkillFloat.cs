/*
 * Record with a target id and a float duration, laid out exactly like SkillDown but defined as a
 * separate type.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillFloat : CData
{
	public uint m_dwTargetID;
	public float m_fDuration;
	
	public SkillFloat()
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
		return new SkillFloat();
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
		// The id is written before the duration, and UnMarshal reads them back in that order.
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
