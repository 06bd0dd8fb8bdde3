/*
 * Defines four configuration records, each a CData with public fields, a constructor and Clear
 * that set the same defaults, and a Marshal and UnMarshal pair that write and read those fields in
 * one fixed order through a COctetsStream. Clone in every class copies by round trip. It writes
 * the current object into a new stream, then reads that stream into a blank instance from
 * CreateData, so a copy is only as complete as the Marshal and UnMarshal pair. RestrictionCfg
 * nests RestrictionDetail records in a list, and QingYuanRestrictionCfg holds a list of uint role
 * IDs; both lists are created once in the constructor and reused.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//快照数据
public class RoleAbstractCfg : CData
{
    /// <summary>
    /// This is the record's only field; EUT_INVALID marks an unset or cleared value, both in the
    /// constructor and in Clear.
    /// </summary>
    public EUnitType m_eUnitType;

	public RoleAbstractCfg()
	{
		m_eUnitType = EUnitType.EUT_INVALID;
	}

    /// <summary>
    /// Resets to the constructor's state, so a reused instance matches a freshly built one.
    /// </summary>
    public override void Clear()
    {
	    m_eUnitType = EUnitType.EUT_INVALID;
	}

	/// <summary>
	/// Clone uses this to get a blank target of the same concrete type to read the copy into.
	/// </summary>
	public override CData CreateData()
    {
	    return new RoleAbstractCfg();
	}

	public override CData Clone()
    {
	    // A new stream per call keeps the copy independent of any stream the caller holds; it is
	    // written first, then read into cData.
	    COctetsStream cos = new COctetsStream();
	    CData cData = CreateData();
	    cos.Marshal(this);
	    cos.UnMarshal(cData);
	    return cData;
	}

	/// <summary>
	/// The cast means only a COctetsStream may be passed, since any other IOctetsStream makes it
	/// throw InvalidCastException; the same os is returned so calls can chain.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
    {
	    COctetsStream cos = (COctetsStream) os;

        cos.Marshal(m_eUnitType);

	    return os;
	}

	/// <summary>
	/// Must read fields in exactly the order Marshal writes them; reordering a field, or adding one
	/// on only one side, shifts every later value.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
    {
	    COctetsStream cos = (COctetsStream) os;

        cos.UnMarshal(ref m_eUnitType);

	    return os;
	}
}

//王国之战限制配置数据
public class RestrictionDetail : CData
{
    /// <summary>
    /// The NPC and hero types default to their invalid values, and the four float coefficients
    /// default to zero.
    /// </summary>
    public ENpcType m_eNpcType;
    public EHeroType m_eHeroType;
    public float m_fPhysicsCoef;
    public float m_fAgilityCoef;
    public float m_fControlCoef;
    public float m_fInvalidCoef;

    public RestrictionDetail()
    {
        m_eNpcType = ENpcType.ENT_INVALID_NPC;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_fPhysicsCoef = 0.0f;
        m_fAgilityCoef = 0.0f;
        m_fControlCoef = 0.0f;
        m_fInvalidCoef = 0.00f;
    }

    public override void Clear()
    {
        m_eNpcType = ENpcType.ENT_INVALID_NPC;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_fPhysicsCoef = 0.0f;
        m_fAgilityCoef = 0.0f;
        m_fControlCoef = 0.0f;
        m_fInvalidCoef = 0.0f;
    }

    public override CData CreateData()
    {
        return new RestrictionDetail();
    }

    public override CData Clone()
    {
        COctetsStream cos = new COctetsStream();
        CData cData = CreateData();
        cos.Marshal(this);
        cos.UnMarshal(cData);
        return cData;
    }

    /// <summary>
    /// The wire order is NPC type, hero type, then the physics, agility, control and invalid
    /// coefficients; UnMarshal below mirrors it.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_eNpcType);
        cos.Marshal(m_eHeroType);
        cos.Marshal(m_fPhysicsCoef);
        cos.Marshal(m_fAgilityCoef);
        cos.Marshal(m_fControlCoef);
        cos.Marshal(m_fInvalidCoef);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_eNpcType);
        cos.UnMarshal(ref m_eHeroType);
        cos.UnMarshal(ref m_fPhysicsCoef);
        cos.UnMarshal(ref m_fAgilityCoef);
        cos.UnMarshal(ref m_fControlCoef);
        cos.UnMarshal(ref m_fInvalidCoef);

        return os;
	}
}
//另一个相克配置表
public class RestrictionCfg : CData
{
    public EUnitType m_eUnitType;
    /// <summary>
    /// Created once in the constructor and never reassigned here, because UnMarshal reads into this
    /// existing instance rather than assigning a new one, so it must stay non-null.
    /// </summary>
    public List<RestrictionDetail> m_oRestrictionDetailVector;

    public RestrictionCfg()
    {
        m_eUnitType = EUnitType.EUT_INVALID;
        m_oRestrictionDetailVector = new List<RestrictionDetail>();
    }

    public override void Clear()
    {
        m_eUnitType = EUnitType.EUT_INVALID;
        // Empties the list in place instead of replacing it, which keeps the same instance that
        // UnMarshal fills.
        m_oRestrictionDetailVector.Clear();
    }

    public override CData CreateData()
    {
        return new RestrictionCfg();
    }

    public override CData Clone()
    {
        COctetsStream cos = new COctetsStream();
        CData cData = CreateData();
        cos.Marshal(this);
        cos.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_eUnitType);
        // The list follows the unit type, so UnMarshal must read them in that same order.
        cos.Marshal(m_oRestrictionDetailVector);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_eUnitType);
        // Passed without ref, so the stream fills the list object the field already holds.
        cos.UnMarshal(m_oRestrictionDetailVector);

        return os;
    }
}

//情人禁忌
public class QingYuanRestrictionCfg : CData
{
    /// <summary>
    /// Role ID 0 is the unset value; the list next to it holds further role IDs and is empty by
    /// default.
    /// </summary>
    public uint m_dwRoleID;
    public List<uint> m_oRestrictedRoleID;

    public QingYuanRestrictionCfg()
    {
        m_dwRoleID = 0;
        m_oRestrictedRoleID = new List<uint>();
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_oRestrictedRoleID.Clear();
    }

    public override CData CreateData()
    {
        return new QingYuanRestrictionCfg();
    }

    public override CData Clone()
    {
        COctetsStream cos = new COctetsStream();
        CData cData = CreateData();
        cos.Marshal(this);
        cos.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.Marshal(m_dwRoleID);
        cos.Marshal(m_oRestrictedRoleID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        cos.UnMarshal(ref m_dwRoleID);
        // As in RestrictionCfg, this fills the existing list, so m_oRestrictedRoleID must not be
        // null when it runs.
        cos.UnMarshal(m_oRestrictedRoleID);

        return os;
    }
}

//洗髓
public class PurifyStructCfg : CData
{
    /// <summary>
    /// The two enums lead the record and default to their NONE values; every counter after them
    /// defaults to zero.
    /// </summary>
    public EKungfuPos m_eKungfuPos;
    public EQuality m_eQuality;
    public uint m_dwNeededPurifyValue;
    public int m_nMaxHP;
    public int m_nPhysicsAttack;
    public int m_nPhysicsDefence;
    public int m_nMagicalAttack;
    public int m_nMagicalDefence;
    public int m_nMortalRate;
    public int m_nMortalResistRate;
    public int m_nMortalAmplify;
    public int m_nMortalReduction;
    public int m_nDashRate;
    public int m_nDashReduction;
    public int m_nDamageResist;
    public int m_nDamageStrike;
    public int m_nEnchantCost;
    /// <summary>
    /// This is the only sixteen-bit field and is written last; changing its type selects a
    /// different stream overload on both the Marshal and UnMarshal side.
    /// </summary>
    public UInt16 m_wHeroLevel;

    public PurifyStructCfg()
    {
        m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
        m_eQuality = EQuality.QUALITY_NONE;
        m_dwNeededPurifyValue = 0;
        m_nMaxHP = 0;
        m_nPhysicsAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalAttack = 0;
        m_nMagicalDefence = 0;
        m_nMortalRate = 0;
        m_nMortalResistRate = 0;
        m_nMortalAmplify = 0;
        m_nMortalReduction = 0;
        m_nDashRate = 0;
        m_nDashReduction = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
        m_nEnchantCost = 0;
        m_wHeroLevel = 0;
    }

    /// <summary>
    /// Mirrors the constructor field for field; a field added to one but not the other leaves a
    /// cleared instance different from a new one.
    /// </summary>
    public override void Clear()
    {
        m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
        m_eQuality = EQuality.QUALITY_NONE;
        m_dwNeededPurifyValue = 0;
        m_nMaxHP = 0;
        m_nPhysicsAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalAttack = 0;
        m_nMagicalDefence = 0;
        m_nMortalRate = 0;
        m_nMortalResistRate = 0;
        m_nMortalAmplify = 0;
        m_nMortalReduction = 0;
        m_nDashRate = 0;
        m_nDashReduction = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
        m_nEnchantCost = 0;
        m_wHeroLevel = 0;
    }

    public override CData CreateData()
    {
        return new PurifyStructCfg();
    }

    public override CData Clone()
    {
        COctetsStream cos = new COctetsStream();
        CData cData = CreateData();
        cos.Marshal(this);
        cos.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // Writes eighteen fields in declaration order; any new stat must be added at the same
        // position here and in UnMarshal.
        cos.Marshal(m_eKungfuPos);
        cos.Marshal(m_eQuality);
        cos.Marshal(m_dwNeededPurifyValue);
        cos.Marshal(m_nMaxHP);
        cos.Marshal(m_nPhysicsAttack);
        cos.Marshal(m_nPhysicsDefence);
        cos.Marshal(m_nMagicalAttack);
        cos.Marshal(m_nMagicalDefence);
        cos.Marshal(m_nMortalRate);
        cos.Marshal(m_nMortalResistRate);
        cos.Marshal(m_nMortalAmplify);
        cos.Marshal(m_nMortalReduction);
        cos.Marshal(m_nDashRate);
        cos.Marshal(m_nDashReduction);
        cos.Marshal(m_nDamageResist);
        cos.Marshal(m_nDamageStrike);
        cos.Marshal(m_nEnchantCost);
        cos.Marshal(m_wHeroLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cos = (COctetsStream)os;

        // Reads back in the same order as Marshal, so a stream from Marshal restores every field,
        // while a short or reordered stream misaligns every later field.
        cos.UnMarshal(ref m_eKungfuPos);
        cos.UnMarshal(ref m_eQuality);
        cos.UnMarshal(ref m_dwNeededPurifyValue);
        cos.UnMarshal(ref m_nMaxHP);
        cos.UnMarshal(ref m_nPhysicsAttack);
        cos.UnMarshal(ref m_nPhysicsDefence);
        cos.UnMarshal(ref m_nMagicalAttack);
        cos.UnMarshal(ref m_nMagicalDefence);
        cos.UnMarshal(ref m_nMortalRate);
        cos.UnMarshal(ref m_nMortalResistRate);
        cos.UnMarshal(ref m_nMortalAmplify);
        cos.UnMarshal(ref m_nMortalReduction);
        cos.UnMarshal(ref m_nDashRate);
        cos.UnMarshal(ref m_nDashReduction);
        cos.UnMarshal(ref m_nDamageResist);
        cos.UnMarshal(ref m_nDamageStrike);
        cos.UnMarshal(ref m_nEnchantCost);
        cos.UnMarshal(ref m_wHeroLevel);
        return os;
    }
}
