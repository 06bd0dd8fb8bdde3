/*
 * Two serializable records built on CData. AllEquip holds six uint identifiers, one per equipment
 * slot field. EquipCfg holds an ID, part and quality enums, two parallel groups of five attribute
 * values, an experience value and a signed cost. In each type the constructor and Clear set
 * identical zero or NONE defaults, CreateData builds an empty instance, and Marshal/UnMarshal
 * write and read every field in one fixed order. Clone joins these: it marshals the object into a
 * fresh COctetsStream and unmarshals that stream into a new instance from CreateData, so a copy
 * holds exactly what the two serialization methods carry.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// [AutoCode(CHSName=某角色所有身上装备)]
/// </summary>
public class AllEquip : CData {

	/// <summary>
	/// [AutoCode(CHSName=武器ID)]
	/// </summary>
	public uint m_dwWeapon;
	/// <summary>
	/// [AutoCode(CHSName=衣服ID)]
	/// </summary>
	public uint m_dwArmor;
	/// <summary>
	/// [AutoCode(CHSName=手套ID)]
	/// </summary>
	public uint m_dwHand;
	/// <summary>
	/// [AutoCode(CHSName=裤子ID)]
	/// </summary>
	public uint m_dwTrousers;
	/// <summary>
	/// [AutoCode(CHSName=项链ID)]
	/// </summary>
	public uint m_dwNecklace;
	/// <summary>
	/// [AutoCode(CHSName=头盔ID)]
	/// </summary>
	public uint m_dwHelmet;
	/// <summary>
	/// Resets every field to 0, the same values the constructor sets, so a cleared object marshals
	/// identically to a newly built one.
	/// </summary>
	public override void Clear()
	{
		m_dwWeapon = (uint)0;
		m_dwArmor = (uint)0;
		m_dwHand = (uint)0;
		m_dwTrousers = (uint)0;
		m_dwNecklace = (uint)0;
		m_dwHelmet = (uint)0;
	}

	public AllEquip()
	{
		m_dwWeapon = (uint)0;
		m_dwArmor = (uint)0;
		m_dwHand = (uint)0;
		m_dwTrousers = (uint)0;
		m_dwNecklace = (uint)0;
		m_dwHelmet = (uint)0;
	}

	/// <summary>
	/// Clone unmarshals into whatever this returns, so it has to be a new AllEquip for the fields
	/// to line up.
	/// </summary>
	public override CData CreateData()
	{
		return new AllEquip();
	}

	/// <summary>
	/// Copies by a serialization round trip rather than by assigning fields: the bytes Marshal
	/// writes are read back by UnMarshal into a new instance, so a field left out of either method
	/// comes back at its default in the clone.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The explicit cast throws InvalidCastException for any IOctetsStream that is not a
		// COctetsStream. Fields go out in declaration order, weapon through helmet; UnMarshal must
		// read them in the same order, or every later value lands in the wrong field.
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_dwWeapon);
		((IOctetsStream)thisTemp).Marshal(m_dwArmor);
		((IOctetsStream)thisTemp).Marshal(m_dwHand);
		((IOctetsStream)thisTemp).Marshal(m_dwTrousers);
		((IOctetsStream)thisTemp).Marshal(m_dwNecklace);
		((IOctetsStream)thisTemp).Marshal(m_dwHelmet);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Reads the six values back in the order Marshal wrote them, overwriting the current
		// fields through ref.
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwWeapon);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwArmor);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwHand);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwTrousers);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwNecklace);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwHelmet);
		return os;
	}
};


/// <summary>
/// The fields prefixed Init and the unprefixed attribute fields form two groups covering the same
/// five attributes: max HP, physical and magical attack, physical and magical defence. The code
/// treats both groups identically.
/// </summary>
public class EquipCfg : CData
{

	public uint m_dwEquipID;
	public EEquipPart m_eEquipPart;
	public EQuality m_eEquipQuality;
	public uint m_dwInitAttrMaxHP;
	public uint m_dwInitAttrPhysicsAttack;
	public uint m_dwInitAttrMagicalAttack;
	public uint m_dwInitAttrPhysicsDefence;
	public uint m_dwInitAttrMagicalDefence;
	public uint m_dwAttrMaxHP;
	public uint m_dwAttrPhysicsAttack;
	public uint m_dwAttrMagicalAttack;
	public uint m_dwAttrPhysicsDefence;
	public uint m_dwAttrMagicalDefence;
	public uint m_dwEquipExp;
	/// <summary>
	/// Cost is the only signed field in this record, unlike the uint values around it.
	/// </summary>
	public int m_nEquipCost;

	public EquipCfg()
	{
		m_dwEquipID = (uint)0;
		// Both enums start at their NONE members, and Clear resets them the same way.
		m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
		m_eEquipQuality = EQuality.QUALITY_NONE;
		m_dwInitAttrMaxHP = (uint)0;
		m_dwInitAttrPhysicsAttack = (uint)0;
		m_dwInitAttrMagicalAttack = (uint)0;
		m_dwInitAttrPhysicsDefence = (uint)0;
		m_dwInitAttrMagicalDefence = (uint)0;
		m_dwAttrMaxHP = (uint)0;
		m_dwAttrPhysicsAttack = (uint)0;
		m_dwAttrMagicalAttack = (uint)0;
		m_dwAttrPhysicsDefence = (uint)0;
		m_dwAttrMagicalDefence = (uint)0;
		m_dwEquipExp = (uint)0;
		m_nEquipCost = (int)0;
	}

	public override void Clear()
	{
		m_dwEquipID = (uint)0;
		m_eEquipPart = EEquipPart.EQUIP_PART_NONE;
		m_eEquipQuality = EQuality.QUALITY_NONE;
		m_dwInitAttrMaxHP = (uint)0;
		m_dwInitAttrPhysicsAttack = (uint)0;
		m_dwInitAttrMagicalAttack = (uint)0;
		m_dwInitAttrPhysicsDefence = (uint)0;
		m_dwInitAttrMagicalDefence = (uint)0;
		m_dwAttrMaxHP = (uint)0;
		m_dwAttrPhysicsAttack = (uint)0;
		m_dwAttrMagicalAttack = (uint)0;
		m_dwAttrPhysicsDefence = (uint)0;
		m_dwAttrMagicalDefence = (uint)0;
		m_dwEquipExp = (uint)0;
		m_nEquipCost = (int)0;
	}

	public override CData CreateData()
	{
		return new EquipCfg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_dwEquipID);
		// The two enums go through COctetsStream's own overloads rather than the interface
		// overloads used for the integers. Their place between the ID and the attribute block is
		// part of the format.
		thisTemp.Marshal(m_eEquipPart);
		thisTemp.Marshal(m_eEquipQuality);
		((IOctetsStream)thisTemp).Marshal(m_dwInitAttrMaxHP);
		((IOctetsStream)thisTemp).Marshal(m_dwInitAttrPhysicsAttack);
		((IOctetsStream)thisTemp).Marshal(m_dwInitAttrMagicalAttack);
		((IOctetsStream)thisTemp).Marshal(m_dwInitAttrPhysicsDefence);
		((IOctetsStream)thisTemp).Marshal(m_dwInitAttrMagicalDefence);
		((IOctetsStream)thisTemp).Marshal(m_dwAttrMaxHP);
		((IOctetsStream)thisTemp).Marshal(m_dwAttrPhysicsAttack);
		((IOctetsStream)thisTemp).Marshal(m_dwAttrMagicalAttack);
		((IOctetsStream)thisTemp).Marshal(m_dwAttrPhysicsDefence);
		((IOctetsStream)thisTemp).Marshal(m_dwAttrMagicalDefence);
		((IOctetsStream)thisTemp).Marshal(m_dwEquipExp);
		((IOctetsStream)thisTemp).Marshal(m_nEquipCost);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwEquipID);
		// Reads the enums with the matching COctetsStream overloads, at the same position Marshal
		// wrote them.
		thisTemp.UnMarshal(ref m_eEquipPart);
		thisTemp.UnMarshal(ref m_eEquipQuality);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwInitAttrMaxHP);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwInitAttrPhysicsAttack);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwInitAttrMagicalAttack);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwInitAttrPhysicsDefence);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwInitAttrMagicalDefence);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwAttrMaxHP);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwAttrPhysicsAttack);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwAttrMagicalAttack);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwAttrPhysicsDefence);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwAttrMagicalDefence);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwEquipExp);
		((IOctetsStream)thisTemp).UnMarshal(ref m_nEquipCost);
		return os;
	}
}
