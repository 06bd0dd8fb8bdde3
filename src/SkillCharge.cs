/*
 * Charge record with a target id, a skill id, a bounding-box check flag, a speed-or-time value,
 * its ESkillChargeType and a maximum time. All six fields go through COctetsStream in one fixed
 * order.
 */
using OBBENOR;
using GameCore;

using core.skill;

public class SkillCharge : CData
{
	public uint m_dwTargetID;
	public ushort m_wSkillID;
	public bool m_bCheckBBox;
	public float m_fSpeedOrTime;
	public ESkillChargeType m_eType;
	public float m_fMaxTime;

	public SkillCharge()
	{
		m_dwTargetID = 0;
		m_wSkillID = 0;
		m_bCheckBBox = false;
		m_fSpeedOrTime = 0.0f;
		// The type defaults to ESCT_SPEED on construction and after Clear, so a cleared record
		// carries the speed type.
		m_eType = ESkillChargeType.ESCT_SPEED;
		m_fMaxTime = 0.0f;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_wSkillID = 0;
		m_bCheckBBox = false;
		m_fSpeedOrTime = 0.0f;
		m_eType = ESkillChargeType.ESCT_SPEED;
		m_fMaxTime = 0.0f;
	}

	public override CData CreateData()
	{
		return new SkillCharge();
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
		_os_.Marshal(m_wSkillID);
		_os_.Marshal(m_bCheckBBox);
		_os_.Marshal(m_fSpeedOrTime);
		// The enum is written between the two floats, and UnMarshal reads it at the same point.
		// Both methods must change together if fields are added.
		_os_.Marshal(m_eType);
		_os_.Marshal(m_fMaxTime);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwTargetID);
		_os_.UnMarshal(ref m_wSkillID);
		_os_.UnMarshal(ref m_bCheckBBox);
		_os_.UnMarshal(ref m_fSpeedOrTime);
		_os_.UnMarshal(ref m_eType);
		_os_.UnMarshal(ref m_fMaxTime);

		return os;
	}
}
