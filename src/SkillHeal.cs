/*
 * Heal record naming the healer and the patient, with a signed heal amount and a present id. All
 * four fields are zero by default and serialised in declaration order.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillHeal : CData
{
	public uint m_dwHealerID;
	public uint m_dwPatientID;
	public int m_nValue;
	public int m_nPresentID;

	public SkillHeal()
	{
		m_dwHealerID = 0;
		m_dwPatientID = 0;
		m_nValue = 0;
		m_nPresentID = 0;
	}

	public override void Clear()
	{
		m_dwHealerID = 0;
		m_dwPatientID = 0;
		m_nValue = 0;
		m_nPresentID = 0;
	}

	public override CData CreateData()
	{
		return new SkillHeal();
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
		// The two unsigned ids come first, then the two signed ints. UnMarshal mirrors this
		// sequence, so the layout is defined by the order of these calls.
		_os_.Marshal(m_dwHealerID);
		_os_.Marshal(m_dwPatientID);
		_os_.Marshal(m_nValue);
		_os_.Marshal(m_nPresentID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwHealerID);
		_os_.UnMarshal(ref m_dwPatientID);
		_os_.UnMarshal(ref m_nValue);
		_os_.UnMarshal(ref m_nPresentID);
		
		return os;
	}
}
