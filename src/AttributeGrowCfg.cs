/*
 * Holds one row of per-role attribute growth values, keyed by role ID, and converts it to and from
 * a COctetsStream. The constructor and Clear set all fourteen fields to zero. Marshal writes the
 * fields in declaration order and UnMarshal reads them back in the same order, so the two lists
 * must always change together. Clone makes a copy by writing the object into a fresh stream and
 * reading it back.
 */
using OBBENOR;


public class AttributeGrowCfg : CData
{
	public uint m_dwRoleID;			//角色ID
	public int m_nHP;			//生命成长
	public int m_nPhysicsAttack;			//物理攻击
	public int m_nMagicalAttack;			//法术攻击
	public int m_nPhysicsDefence;			//物理防御
	public int m_nMagicalDefence;			//法术防御
	public int m_nMortalRate;			//会心几率
	public int m_nMortalResistRate;			//会心抵抗几率
	public int m_nMortalAmplify;			//会心攻击效果
	public int m_nMortalReduction;			//会心抵抗效果
	public int m_nDashRate;			//破击几率
	public int m_nDashReduction;			//破击抵抗几率
	public int m_nDamageResist;			//免伤几率
	public int m_nDamageStrike;			//减免几率
	
	public AttributeGrowCfg()
	{
		m_dwRoleID = 0;
		m_nHP = 0;
		m_nPhysicsAttack = 0;
		m_nMagicalAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalDefence = 0;
		m_nMortalRate = 0;
		m_nMortalResistRate = 0;
		m_nMortalAmplify = 0;
		m_nMortalReduction = 0;
		m_nDashRate = 0;
		m_nDashReduction = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
	}
	
	/// <summary>
	/// Resets the object to the same all-zero state the constructor gives, so one instance can be
	/// reused for another row.
	/// </summary>
	public override void Clear()
	{
		m_dwRoleID = 0;
		m_nHP = 0;
		m_nPhysicsAttack = 0;
		m_nMagicalAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalDefence = 0;
		m_nMortalRate = 0;
		m_nMortalResistRate = 0;
		m_nMortalAmplify = 0;
		m_nMortalReduction = 0;
		m_nDashRate = 0;
		m_nDashReduction = 0;
		m_nDamageResist = 0;
		m_nDamageStrike = 0;
	}
	
	public override CData CreateData()
	{
		return new AttributeGrowCfg();
	}
	
	/// <summary>
	/// Builds the copy by marshalling this object into a new stream and unmarshalling into a blank
	/// instance from CreateData, so the copy holds only what the stream round trip carries.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _ret_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_ret_);
		return _ret_;
	}
	/// <summary>
	///	编码
	/// </summary>
	public override IOctetsStream Marshal( IOctetsStream os)
	{
		// The explicit cast throws InvalidCastException if the caller passes any other
		// IOctetsStream implementation.
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwRoleID);
		_os_.Marshal(m_nHP);
		_os_.Marshal(m_nPhysicsAttack);
		_os_.Marshal(m_nMagicalAttack);
		_os_.Marshal(m_nPhysicsDefence);
		_os_.Marshal(m_nMagicalDefence);
		_os_.Marshal(m_nMortalRate);
		_os_.Marshal(m_nMortalResistRate);
		_os_.Marshal(m_nMortalAmplify);
		_os_.Marshal(m_nMortalReduction);
		_os_.Marshal(m_nDashRate);
		_os_.Marshal(m_nDashReduction);
		_os_.Marshal(m_nDamageResist);
		_os_.Marshal(m_nDamageStrike);
        return os;
	}
	/// <summary>
	///	解码
	/// </summary>
	public override IOctetsStream UnMarshal( IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Reads must mirror Marshal field for field; swapping two lines here would shift every
		// later value into the wrong field.
		_os_.UnMarshal(ref m_dwRoleID);
		_os_.UnMarshal(ref m_nHP);
		_os_.UnMarshal(ref m_nPhysicsAttack);
		_os_.UnMarshal(ref m_nMagicalAttack);
		_os_.UnMarshal(ref m_nPhysicsDefence);
		_os_.UnMarshal(ref m_nMagicalDefence);
		_os_.UnMarshal(ref m_nMortalRate);
		_os_.UnMarshal(ref m_nMortalResistRate);
		_os_.UnMarshal(ref m_nMortalAmplify);
		_os_.UnMarshal(ref m_nMortalReduction);
		_os_.UnMarshal(ref m_nDashRate);
		_os_.UnMarshal(ref m_nDashReduction);
		_os_.UnMarshal(ref m_nDamageResist);
		_os_.UnMarshal(ref m_nDamageStrike);
        return os;
	}
}
