/*
 * Forward-move record with a destination vector, a duration and a through flag. The vector is an
 * object serialised inside the same stream as the other fields.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillForward : CData
{
	public FloatVector3 m_oDestination;
	public float m_fDuration;
	public bool m_bForwardThrough;
	
	public SkillForward()
	{
		// The vector is allocated once here because Clear and UnMarshal both work on the existing
		// instance instead of replacing it.
		m_oDestination = new FloatVector3();
		m_fDuration = 0.0f;
		m_bForwardThrough = false;
	}

	public override void Clear()
	{
		m_oDestination.Clear();
		m_fDuration = 0.0f;
		m_bForwardThrough = false;
	}

	public override CData CreateData()
	{
		return new SkillForward();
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

		_os_.Marshal(m_oDestination);
		_os_.Marshal(m_fDuration);
		_os_.Marshal(m_bForwardThrough);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		// The destination is passed without ref and filled in place, while the two value fields
		// are read by ref.
		_os_.UnMarshal(m_oDestination);
		_os_.UnMarshal(ref m_fDuration);
		_os_.UnMarshal(ref m_bForwardThrough);

		return os;
	}
}
