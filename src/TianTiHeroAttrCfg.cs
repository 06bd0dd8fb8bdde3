/*
 * Holds one configuration row of hero attribute levels and values as a CData. Construction and
 * Clear set every number to zero and the equipment quality to QUALITY_NONE, and Marshal and
 * UnMarshal cover all eleven fields in declaration order, which Clone relies on when it writes
 * this object out and reads it into a new instance.
 */
using OBBENOR;
public class TianTiHeroAttrCfg: CData {
	//ID
	public ushort m_wID;
	//英雄等级
	public ushort m_wHeroLevel;
	//武学等级
	public ushort m_wKungfuLevel;
	//技能等级
	public ushort m_wSkillLevel;
	//装备等级
	public ushort m_wEquipLevel;
	//内功
	public int m_nMeridianAir;
	//附魔值
	public uint m_dwEnchantValue;
	//星级
	public ushort m_wHeroStarLevel;
	//装备品质
	public EQuality m_eEquipQuality;
	/// <summary>
	/// Written and read between m_eEquipQuality and m_wSuitID, matching its declaration position.
	/// </summary>
	public ushort m_wSublimateLevel;
	//SuitID
	public ushort m_wSuitID;
	public TianTiHeroAttrCfg()
	{
		m_wID = 0;
		m_wHeroLevel = 0;
		m_wKungfuLevel = 0;
		m_wSkillLevel = 0;
		m_wEquipLevel = 0;
		m_nMeridianAir = 0;
		m_dwEnchantValue = 0;
		m_wHeroStarLevel = 0;
		m_eEquipQuality = EQuality.QUALITY_NONE;
		m_wSublimateLevel = 0;
		m_wSuitID = 0;
	}

	public override void Clear()
	{
		m_wID = 0;
		m_wHeroLevel = 0;
		m_wKungfuLevel = 0;
		m_wSkillLevel = 0;
		m_wEquipLevel = 0;
		m_nMeridianAir = 0;
		m_dwEnchantValue = 0;
		m_wHeroStarLevel = 0;
		m_eEquipQuality = EQuality.QUALITY_NONE;
		m_wSublimateLevel = 0;
		m_wSuitID = 0;
	}

	public override CData CreateData()
	{
		return new TianTiHeroAttrCfg();
	}

	public override CData Clone()
	{
			COctetsStream oos = new COctetsStream();
			CData clone = CreateData();
			oos.Marshal((CData)this);
			oos.UnMarshal(clone);
			return clone;
		}
	/// <summary>
	/// m_nMeridianAir is the only signed field, so unlike the ushort and uint fields it can hold a
	/// negative value such as -20.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).Marshal(m_wID);
		((IOctetsStream)oos).Marshal(m_wHeroLevel);
		((IOctetsStream)oos).Marshal(m_wKungfuLevel);
		((IOctetsStream)oos).Marshal(m_wSkillLevel);
		((IOctetsStream)oos).Marshal(m_wEquipLevel);
		((IOctetsStream)oos).Marshal(m_nMeridianAir);
		((IOctetsStream)oos).Marshal(m_dwEnchantValue);
		((IOctetsStream)oos).Marshal(m_wHeroStarLevel);
		oos.Marshal(m_eEquipQuality);
		((IOctetsStream)oos).Marshal(m_wSublimateLevel);
		((IOctetsStream)oos).Marshal(m_wSuitID);
		return os;
	}
	/// <summary>
	/// The quality enum is read through COctetsStream directly while the numbers go through the
	/// interface cast; the order must still mirror Marshal field for field.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		((IOctetsStream)oos).UnMarshal(ref m_wID);
		((IOctetsStream)oos).UnMarshal(ref m_wHeroLevel);
		((IOctetsStream)oos).UnMarshal(ref m_wKungfuLevel);
		((IOctetsStream)oos).UnMarshal(ref m_wSkillLevel);
		((IOctetsStream)oos).UnMarshal(ref m_wEquipLevel);
		((IOctetsStream)oos).UnMarshal(ref m_nMeridianAir);
		((IOctetsStream)oos).UnMarshal(ref m_dwEnchantValue);
		((IOctetsStream)oos).UnMarshal(ref m_wHeroStarLevel);
		oos.UnMarshal(ref m_eEquipQuality);
		((IOctetsStream)oos).UnMarshal(ref m_wSublimateLevel);
		((IOctetsStream)oos).UnMarshal(ref m_wSuitID);
		return os;
	}
}
