/*
 * Hit record for one target holding the damage amount, its EDamageType, a present id, an
 * ESkillResult and an absorb flag, serialised in declaration order.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillHit : CData
{
	public uint m_dwTargetID;
	public int m_nDamage;
	public EDamageType m_eDamageType;
	public int m_nPresentID;
	public ESkillResult m_eResult;
	public bool m_bAbsorb;

	public SkillHit()
	{
		m_dwTargetID = 0;
		m_nDamage = 0;
		// The defaults are Physical damage and a Success result with zero damage, both on
		// construction and after Clear.
		m_eDamageType = EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult = ESkillResult.Success;
		m_bAbsorb = false;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_nDamage = 0;
		m_eDamageType = EDamageType.Physical;
		m_nPresentID = 0;
		m_eResult = ESkillResult.Success;
		m_bAbsorb = false;
	}

	public override CData CreateData()
	{
		return new SkillHit();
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
		_os_.Marshal(m_dwTargetID);
		_os_.Marshal(m_nDamage);
		// Two enums sit between the integer fields, and UnMarshal reads each at the same position.
		// Inserting a field on one side only would misalign everything after it.
		_os_.Marshal(m_eDamageType);
		_os_.Marshal(m_nPresentID);
		_os_.Marshal(m_eResult);
		_os_.Marshal(m_bAbsorb);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwTargetID);
		_os_.UnMarshal(ref m_nDamage);
		_os_.UnMarshal(ref m_eDamageType);
		_os_.UnMarshal(ref m_nPresentID);
		_os_.UnMarshal(ref m_eResult);
		_os_.UnMarshal(ref m_bAbsorb);

		return os;
	}
}
