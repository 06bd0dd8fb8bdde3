/*
 * Defines the request, result and configuration records for kungfu and meridian messages, plus two
 * protocol messages that each carry a single ID. Each record writes its fields to a COctetsStream
 * in a fixed order and reads them back in that same order. Clear puts an instance back to its
 * constructor defaults so it can be reused. Clone makes a copy by writing the object into a
 * temporary stream and reading it into a new instance from CreateData. Changing a record's fields
 * means making the same change, at the same position, in the constructor, Clear, Marshal and
 * UnMarshal.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
/// <summary>
/// Request record whose whole stream form is one role ID.
/// </summary>
public class KungfuLevelupReqArg : CData
{
	public uint			m_dwRoleID;

	public KungfuLevelupReqArg()
	{
		m_dwRoleID = 0;
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
	}

	/// <summary>
	/// Clone depends on this to get a fresh, default instance of the same concrete type, so each
	/// subclass must return its own type here.
	/// </summary>
	public override CData CreateData()
	{
		return new KungfuLevelupReqArg();
	}

	/// <summary>
	/// Copies by serializing, not field by field. For example, an instance with m_dwRoleID = 42 is
	/// written into temp and then read into the new object from CreateData, which ends up with 42.
	/// The copy holds only what Marshal writes and UnMarshal reads.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	/// <summary>
	/// The cast throws InvalidCastException when os is any other IOctetsStream. The same stream is
	/// returned so callers can chain calls.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwRoleID);

		return os;
	}

	/// <summary>
	/// Reads fields in exactly the order Marshal writes them. A mismatch would shift every later
	/// value in the stream.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwRoleID);

		return os;
	}
}

/// <summary>
/// Result record with the error code first and the level second. The level is a ushort, so it holds
/// 0 to 65535.
/// </summary>
public class KungfuLevelupReqRes : CData
{
	public ECliRetCode			m_eErrCode;
	public ushort			m_wKungfuLevel;

	public KungfuLevelupReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wKungfuLevel = 0;
	}

	/// <summary>
	/// Resets the code to ECRC_SUCCESS, so a reused result that has not been filled in again reads
	/// as a success.
	/// </summary>
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wKungfuLevel = 0;
	}

	public override CData CreateData()
	{
		return new KungfuLevelupReqRes();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_eErrCode);
		cos.Marshal(m_wKungfuLevel);

		return os;
	}

	/// <summary>
	/// Must match Marshal: error code first, then level.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_eErrCode);
		cos.UnMarshal(ref m_wKungfuLevel);

		return os;
	}
}

/// <summary>
/// Attribute record of 23 fields in this stream order: six base attributes, three skill group IDs,
/// the suit name, then thirteen suit attributes. Every number is unsigned, so none can be negative.
/// </summary>
public class KungfuGrowExtraData : CData
{
	public uint			m_dwAttrMaxHP;
	public uint			m_dwAttrPhysicsAttack;
	public uint			m_dwAttrMagicalAttack;
	public uint			m_dwAttrPhysicsDefence;
	public uint			m_dwAttrMagicalDefence;
	public uint			m_dwAttrMaxHPPercent;
	public uint			m_dwSkillGroupID1;
	public uint			m_dwSkillGroupID2;
	public uint			m_dwSkillGroupID3;
	/// <summary>
	/// The only non-numeric field. The constructor and Clear both set it to string.Empty, so a new
	/// or cleared instance never carries null.
	/// </summary>
	public string			m_strSuitName;
	public uint			m_dwSuitAttrMaxHP;
	public uint			m_dwSuitAttrPhysicsAttack;
	public uint			m_dwSuitAttrMagicalAttack;
	public uint			m_dwSuitAttrPhysicsDefence;
	public uint			m_dwSuitAttrMagicalDefence;
	public uint			m_dwSuitAttrMortalRate;
	public uint			m_dwSuitAttrMortalResistRate;
	public uint			m_dwSuitAttrMortalAmplify;
	public uint			m_dwSuitAttrMortalReduction;
	public uint			m_dwSuitAttrDashRate;
	public uint			m_dwSuitAttrDashReduction;
	public uint			m_dwSuitAttrDamageResist;
	public uint			m_dwSuitAttrDamageStrike;

	public KungfuGrowExtraData()
	{
		m_dwAttrMaxHP = 0;
		m_dwAttrPhysicsAttack = 0;
		m_dwAttrMagicalAttack = 0;
		m_dwAttrPhysicsDefence = 0;
		m_dwAttrMagicalDefence = 0;
		m_dwAttrMaxHPPercent = 0;
		m_dwSkillGroupID1 = 0;
		m_dwSkillGroupID2 = 0;
		m_dwSkillGroupID3 = 0;
		m_strSuitName = string.Empty;
		m_dwSuitAttrMaxHP = 0;
		m_dwSuitAttrPhysicsAttack = 0;
		m_dwSuitAttrMagicalAttack = 0;
		m_dwSuitAttrPhysicsDefence = 0;
		m_dwSuitAttrMagicalDefence = 0;
		m_dwSuitAttrMortalRate = 0;
		m_dwSuitAttrMortalResistRate = 0;
		m_dwSuitAttrMortalAmplify = 0;
		m_dwSuitAttrMortalReduction = 0;
		m_dwSuitAttrDashRate = 0;
		m_dwSuitAttrDashReduction = 0;
		m_dwSuitAttrDamageResist = 0;
		m_dwSuitAttrDamageStrike = 0;
	}

	/// <summary>
	/// Must reset the same fields to the same values as the constructor; a field missed here keeps
	/// its old value when the instance is reused.
	/// </summary>
	public override void Clear()
	{
		m_dwAttrMaxHP = 0;
		m_dwAttrPhysicsAttack = 0;
		m_dwAttrMagicalAttack = 0;
		m_dwAttrPhysicsDefence = 0;
		m_dwAttrMagicalDefence = 0;
		m_dwAttrMaxHPPercent = 0;
		m_dwSkillGroupID1 = 0;
		m_dwSkillGroupID2 = 0;
		m_dwSkillGroupID3 = 0;
		m_strSuitName = string.Empty;
		m_dwSuitAttrMaxHP = 0;
		m_dwSuitAttrPhysicsAttack = 0;
		m_dwSuitAttrMagicalAttack = 0;
		m_dwSuitAttrPhysicsDefence = 0;
		m_dwSuitAttrMagicalDefence = 0;
		m_dwSuitAttrMortalRate = 0;
		m_dwSuitAttrMortalResistRate = 0;
		m_dwSuitAttrMortalAmplify = 0;
		m_dwSuitAttrMortalReduction = 0;
		m_dwSuitAttrDashRate = 0;
		m_dwSuitAttrDashReduction = 0;
		m_dwSuitAttrDamageResist = 0;
		m_dwSuitAttrDamageStrike = 0;
	}

	public override CData CreateData()
	{
		return new KungfuGrowExtraData();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	/// <summary>
	/// Writes fields in declaration order. The suit name sits between the skill group IDs and the
	/// suit attributes, and UnMarshal reads it back at that same position.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwAttrMaxHP);
		cos.Marshal(m_dwAttrPhysicsAttack);
		cos.Marshal(m_dwAttrMagicalAttack);
		cos.Marshal(m_dwAttrPhysicsDefence);
		cos.Marshal(m_dwAttrMagicalDefence);
		cos.Marshal(m_dwAttrMaxHPPercent);
		cos.Marshal(m_dwSkillGroupID1);
		cos.Marshal(m_dwSkillGroupID2);
		cos.Marshal(m_dwSkillGroupID3);
		cos.Marshal(m_strSuitName);
		cos.Marshal(m_dwSuitAttrMaxHP);
		cos.Marshal(m_dwSuitAttrPhysicsAttack);
		cos.Marshal(m_dwSuitAttrMagicalAttack);
		cos.Marshal(m_dwSuitAttrPhysicsDefence);
		cos.Marshal(m_dwSuitAttrMagicalDefence);
		cos.Marshal(m_dwSuitAttrMortalRate);
		cos.Marshal(m_dwSuitAttrMortalResistRate);
		cos.Marshal(m_dwSuitAttrMortalAmplify);
		cos.Marshal(m_dwSuitAttrMortalReduction);
		cos.Marshal(m_dwSuitAttrDashRate);
		cos.Marshal(m_dwSuitAttrDashReduction);
		cos.Marshal(m_dwSuitAttrDamageResist);
		cos.Marshal(m_dwSuitAttrDamageStrike);

		return os;
	}

	/// <summary>
	/// Each ref call writes straight into the field, so a partly read stream leaves the earlier
	/// fields updated and the later ones unchanged.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwAttrMaxHP);
		cos.UnMarshal(ref m_dwAttrPhysicsAttack);
		cos.UnMarshal(ref m_dwAttrMagicalAttack);
		cos.UnMarshal(ref m_dwAttrPhysicsDefence);
		cos.UnMarshal(ref m_dwAttrMagicalDefence);
		cos.UnMarshal(ref m_dwAttrMaxHPPercent);
		cos.UnMarshal(ref m_dwSkillGroupID1);
		cos.UnMarshal(ref m_dwSkillGroupID2);
		cos.UnMarshal(ref m_dwSkillGroupID3);
		cos.UnMarshal(ref m_strSuitName);
		cos.UnMarshal(ref m_dwSuitAttrMaxHP);
		cos.UnMarshal(ref m_dwSuitAttrPhysicsAttack);
		cos.UnMarshal(ref m_dwSuitAttrMagicalAttack);
		cos.UnMarshal(ref m_dwSuitAttrPhysicsDefence);
		cos.UnMarshal(ref m_dwSuitAttrMagicalDefence);
		cos.UnMarshal(ref m_dwSuitAttrMortalRate);
		cos.UnMarshal(ref m_dwSuitAttrMortalResistRate);
		cos.UnMarshal(ref m_dwSuitAttrMortalAmplify);
		cos.UnMarshal(ref m_dwSuitAttrMortalReduction);
		cos.UnMarshal(ref m_dwSuitAttrDashRate);
		cos.UnMarshal(ref m_dwSuitAttrDashReduction);
		cos.UnMarshal(ref m_dwSuitAttrDamageResist);
		cos.UnMarshal(ref m_dwSuitAttrDamageStrike);

		return os;
	}
}

/// <summary>
/// Per-acupoint configuration entry of 30 fields: two indices, three strings, five base stats,
/// thirteen _award values, a cost, five ratios and a hero level. The numbers are signed Int32, so
/// unlike KungfuGrowExtraData they can hold negative values.
/// </summary>
public class MeridianStructCfgNode : CData
{
	public UInt32			m_dwMeridianIndex;
	public String			m_strMeridianName;
	public UInt32			m_dwAcupointIndex;
	public String			m_strAcupointName;
	public String			m_strAcupointDesc;
	public Int32			m_nMaxHP;
	public Int32			m_nPhysicsAttack;
	/// <summary>
	/// The base stats go physics attack, physics defence, magical attack, magical defence;
	/// KungfuGrowExtraData puts both attacks before both defences. Check the order before copying
	/// values between the two records.
	/// </summary>
	public Int32			m_nPhysicsDefence;
	public Int32			m_nMagicalAttack;
	public Int32			m_nMagicalDefence;
	public Int32			m_nMaxHP_award;
	public Int32			m_nPhysicsAttack_award;
	public Int32			m_nPhysicsDefence_award;
	public Int32			m_nMagicalAttack_award;
	public Int32			m_nMagicalDefence_award;
	public Int32			m_nMortalRate_award;
	public Int32			m_nMortalResistRate_award;
	public Int32			m_nMortalAmplify_award;
	public Int32			m_nMortalReduction_award;
	public Int32			m_nDashRate_award;
	public Int32			m_nDashReduction_award;
	public Int32			m_nDamageResist_award;
	public Int32			m_nDamageStrike_award;
	public Int32			m_nAcupointCost;
	public Int32			m_nHPRatio;
	public Int32			m_nPhysicsAttackRatio;
	public Int32			m_nPhysicsDefenceRatio;
	public Int32			m_nMagicalAttackRatio;
	public Int32			m_nMagicalDefenceRatio;
	/// <summary>
	/// UInt16, so it holds 0 to 65535. It is the last field written and read.
	/// </summary>
	public UInt16			m_wHeroLevel;

	public MeridianStructCfgNode()
	{
		m_dwMeridianIndex = 0;
		m_strMeridianName = string.Empty;
		m_dwAcupointIndex = 0;
		m_strAcupointName = string.Empty;
		m_strAcupointDesc = string.Empty;
		m_nMaxHP = 0;
		m_nPhysicsAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalAttack = 0;
		m_nMagicalDefence = 0;
		m_nMaxHP_award = 0;
		m_nPhysicsAttack_award = 0;
		m_nPhysicsDefence_award = 0;
		m_nMagicalAttack_award = 0;
		m_nMagicalDefence_award = 0;
		m_nMortalRate_award = 0;
		m_nMortalResistRate_award = 0;
		m_nMortalAmplify_award = 0;
		m_nMortalReduction_award = 0;
		m_nDashRate_award = 0;
		m_nDashReduction_award = 0;
		m_nDamageResist_award = 0;
		m_nDamageStrike_award = 0;
		m_nAcupointCost = 0;
		m_nHPRatio = 0;
		m_nPhysicsAttackRatio = 0;
		m_nPhysicsDefenceRatio = 0;
		m_nMagicalAttackRatio = 0;
		m_nMagicalDefenceRatio = 0;
		m_wHeroLevel = 0;
	}

	public override void Clear()
	{
		m_dwMeridianIndex = 0;
		m_strMeridianName = string.Empty;
		m_dwAcupointIndex = 0;
		m_strAcupointName = string.Empty;
		m_strAcupointDesc = string.Empty;
		m_nMaxHP = 0;
		m_nPhysicsAttack = 0;
		m_nPhysicsDefence = 0;
		m_nMagicalAttack = 0;
		m_nMagicalDefence = 0;
		m_nMaxHP_award = 0;
		m_nPhysicsAttack_award = 0;
		m_nPhysicsDefence_award = 0;
		m_nMagicalAttack_award = 0;
		m_nMagicalDefence_award = 0;
		m_nMortalRate_award = 0;
		m_nMortalResistRate_award = 0;
		m_nMortalAmplify_award = 0;
		m_nMortalReduction_award = 0;
		m_nDashRate_award = 0;
		m_nDashReduction_award = 0;
		m_nDamageResist_award = 0;
		m_nDamageStrike_award = 0;
		m_nAcupointCost = 0;
		m_nHPRatio = 0;
		m_nPhysicsAttackRatio = 0;
		m_nPhysicsDefenceRatio = 0;
		m_nMagicalAttackRatio = 0;
		m_nMagicalDefenceRatio = 0;
		m_wHeroLevel = 0;
	}

	public override CData CreateData()
	{
		return new MeridianStructCfgNode();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	/// <summary>
	/// Indices and strings are written first, then the stats, awards, cost and ratios, and the hero
	/// level last. UnMarshal relies on this exact sequence.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwMeridianIndex);
		cos.Marshal(m_strMeridianName);
		cos.Marshal(m_dwAcupointIndex);
		cos.Marshal(m_strAcupointName);
		cos.Marshal(m_strAcupointDesc);
		cos.Marshal(m_nMaxHP);
		cos.Marshal(m_nPhysicsAttack);
		cos.Marshal(m_nPhysicsDefence);
		cos.Marshal(m_nMagicalAttack);
		cos.Marshal(m_nMagicalDefence);
		cos.Marshal(m_nMaxHP_award);
		cos.Marshal(m_nPhysicsAttack_award);
		cos.Marshal(m_nPhysicsDefence_award);
		cos.Marshal(m_nMagicalAttack_award);
		cos.Marshal(m_nMagicalDefence_award);
		cos.Marshal(m_nMortalRate_award);
		cos.Marshal(m_nMortalResistRate_award);
		cos.Marshal(m_nMortalAmplify_award);
		cos.Marshal(m_nMortalReduction_award);
		cos.Marshal(m_nDashRate_award);
		cos.Marshal(m_nDashReduction_award);
		cos.Marshal(m_nDamageResist_award);
		cos.Marshal(m_nDamageStrike_award);
		cos.Marshal(m_nAcupointCost);
		cos.Marshal(m_nHPRatio);
		cos.Marshal(m_nPhysicsAttackRatio);
		cos.Marshal(m_nPhysicsDefenceRatio);
		cos.Marshal(m_nMagicalAttackRatio);
		cos.Marshal(m_nMagicalDefenceRatio);
		cos.Marshal(m_wHeroLevel);

		return os;
	}

	/// <summary>
	/// Mirrors Marshal field for field. Inserting a field in only one of the two misaligns
	/// everything after it.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwMeridianIndex);
		cos.UnMarshal(ref m_strMeridianName);
		cos.UnMarshal(ref m_dwAcupointIndex);
		cos.UnMarshal(ref m_strAcupointName);
		cos.UnMarshal(ref m_strAcupointDesc);
		cos.UnMarshal(ref m_nMaxHP);
		cos.UnMarshal(ref m_nPhysicsAttack);
		cos.UnMarshal(ref m_nPhysicsDefence);
		cos.UnMarshal(ref m_nMagicalAttack);
		cos.UnMarshal(ref m_nMagicalDefence);
		cos.UnMarshal(ref m_nMaxHP_award);
		cos.UnMarshal(ref m_nPhysicsAttack_award);
		cos.UnMarshal(ref m_nPhysicsDefence_award);
		cos.UnMarshal(ref m_nMagicalAttack_award);
		cos.UnMarshal(ref m_nMagicalDefence_award);
		cos.UnMarshal(ref m_nMortalRate_award);
		cos.UnMarshal(ref m_nMortalResistRate_award);
		cos.UnMarshal(ref m_nMortalAmplify_award);
		cos.UnMarshal(ref m_nMortalReduction_award);
		cos.UnMarshal(ref m_nDashRate_award);
		cos.UnMarshal(ref m_nDashReduction_award);
		cos.UnMarshal(ref m_nDamageResist_award);
		cos.UnMarshal(ref m_nDamageStrike_award);
		cos.UnMarshal(ref m_nAcupointCost);
		cos.UnMarshal(ref m_nHPRatio);
		cos.UnMarshal(ref m_nPhysicsAttackRatio);
		cos.UnMarshal(ref m_nPhysicsDefenceRatio);
		cos.UnMarshal(ref m_nMagicalAttackRatio);
		cos.UnMarshal(ref m_nMagicalDefenceRatio);
		cos.UnMarshal(ref m_wHeroLevel);

		return os;
	}
}

/// <summary>
/// Role ID followed by the list of meridian nodes.
/// </summary>
public class MeridianCfg : CData
{
	public uint			m_dwRoleID;
	/// <summary>
	/// Created once in the constructor and never reassigned here. Clear empties this same list in
	/// place, so any other reference to it sees the list become empty.
	/// </summary>
	public List<MeridianStructCfgNode>			m_oMeridiansVector;

	public MeridianCfg()
	{
		m_dwRoleID = 0;
		m_oMeridiansVector = new List<MeridianStructCfgNode>();
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
		m_oMeridiansVector.Clear();
	}

	public override CData CreateData()
	{
		return new MeridianCfg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwRoleID);
		// The whole list goes to the stream's list overload; how each MeridianStructCfgNode is
		// encoded is that node's own Marshal.
		cos.Marshal(m_oMeridiansVector);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwRoleID);
		// The list is passed without ref, so the field keeps pointing to the same list object. In
		// Clone, the target comes from CreateData with its own new list, so the copy never shares
		// a list with the original.
		cos.UnMarshal(m_oMeridiansVector);

		return os;
	}
}

/// <summary>
/// Request carrying a role ID and a requested amount.
/// </summary>
public class MeridianUpReqArg : CData
{
	public uint			m_dwRoleID;
	/// <summary>
	/// A ushort, so the requested amount ranges from 0 to 65535.
	/// </summary>
	public ushort			m_wCostMeridianAirNumber;

	public MeridianUpReqArg()
	{
		m_dwRoleID = 0;
		m_wCostMeridianAirNumber = 0;
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
		m_wCostMeridianAirNumber = 0;
	}

	public override CData CreateData()
	{
		return new MeridianUpReqArg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwRoleID);
		cos.Marshal(m_wCostMeridianAirNumber);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwRoleID);
		cos.UnMarshal(ref m_wCostMeridianAirNumber);

		return os;
	}
}

/// <summary>
/// Result record whose amount field is written before the error code. This is the reverse of
/// KungfuLevelupReqRes, which writes the error code first.
/// </summary>
public class MeridianUpReqRes : CData
{
	public ushort			m_wRealCostMeridianAirNumber;
	public ECliRetCode			m_eErrCode;
	/// <summary>
	/// A SortedDictionary, so each EAttribute appears at most once and enumeration runs in
	/// ascending key order. The object is created in the constructor and emptied in place by Clear.
	/// </summary>
	public SortedDictionary<EAttribute,Int32>			m_oAttributeChangedInfo;

	public MeridianUpReqRes()
	{
		m_wRealCostMeridianAirNumber = 0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oAttributeChangedInfo = new SortedDictionary<EAttribute,Int32>();
	}

	public override void Clear()
	{
		m_wRealCostMeridianAirNumber = 0;
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oAttributeChangedInfo.Clear();
	}

	public override CData CreateData()
	{
		return new MeridianUpReqRes();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_wRealCostMeridianAirNumber);
		cos.Marshal(m_eErrCode);
		// The amount, the error code and then the map; UnMarshal reads them back in that order.
		cos.Marshal(m_oAttributeChangedInfo);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_wRealCostMeridianAirNumber);
		cos.UnMarshal(ref m_eErrCode);
		// Like the node list in MeridianCfg, the map is passed without ref and the field is never
		// replaced.
		cos.UnMarshal(m_oAttributeChangedInfo);

		return os;
	}
}

/// <summary>
/// Protocol message carrying a template ID. The constructor passes PROTOCOL_TYPE to the CProtocol
/// base.
/// </summary>
public class PtcC2GReq_AutoAddKungfu : CProtocol
{
	/// <summary>
	/// Public so other code can refer to this message's type without an instance. Changing it
	/// changes the value every instance hands to the base constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 606;

	public uint			m_dwTemplateID;

	public PtcC2GReq_AutoAddKungfu()
		: base( PROTOCOL_TYPE )
	{
		m_dwTemplateID = 0;
	}

	public override void Clear()
	{
		m_dwTemplateID = 0;
	}

    /// <summary>
    /// Returns true for every instance, whatever its field values.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

	public override CData CreateData()
	{
		return new PtcC2GReq_AutoAddKungfu();
	}

	/// <summary>
	/// Only m_dwTemplateID goes through the stream. The copy gets its protocol type from the
	/// constructor that CreateData calls.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	/// <summary>
	/// Does not call base.Marshal, so the stream form is just the template ID.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwTemplateID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwTemplateID);

		return os;
	}
}

/// <summary>
/// Protocol message carrying a unit ID, following the same pattern as PtcC2GReq_AutoAddKungfu.
/// </summary>
public class PtcC2GNtf_StartServerAI : CProtocol
{
	public const uint PROTOCOL_TYPE = 129;

	public uint			m_dwUnitID;

	public PtcC2GNtf_StartServerAI()
		: base( PROTOCOL_TYPE )
	{
		m_dwUnitID = 0;
	}

	public override void Clear()
	{
		m_dwUnitID = 0;
	}

    /// <summary>
    /// Returns true for every instance, whatever its field values.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

	public override CData CreateData()
	{
		return new PtcC2GNtf_StartServerAI();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	/// <summary>
	/// Writes only m_dwUnitID; the protocol type is not part of the stream form.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwUnitID);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwUnitID);

		return os;
	}
}

/// <summary>
/// Request carrying a role ID and a kungfu position.
/// </summary>
public class LearnKungfuReqArg : CData
{
	public uint			m_dwRoleID;
	public EKungfuPos			m_eKungfuPos;

	public LearnKungfuReqArg()
	{
		m_dwRoleID = 0;
		// KUNGFU_POS_NONE is the default, so an argument that is never filled in names no
		// position.
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
		m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
	}

	public override CData CreateData()
	{
		return new LearnKungfuReqArg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_dwRoleID);
		cos.Marshal(m_eKungfuPos);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_dwRoleID);
		cos.UnMarshal(ref m_eKungfuPos);

		return os;
	}
}

/// <summary>
/// Result with an error code and a map from kungfu position to a uint value. Each position can hold
/// only one entry.
/// </summary>
public class LearnKungfuReqRes : CData
{
	public ECliRetCode			m_eErrCode;
	public SortedDictionary<EKungfuPos,uint>			m_oKungfuInfo;

	public LearnKungfuReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_oKungfuInfo = new SortedDictionary<EKungfuPos,uint>();
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		// The map is emptied in place rather than replaced, and the code is reset to ECRC_SUCCESS.
		m_oKungfuInfo.Clear();
	}

	public override CData CreateData()
	{
		return new LearnKungfuReqRes();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData data = CreateData();
		temp.Marshal(this);
		temp.UnMarshal(data);
		return data;
    }
    
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.Marshal(m_eErrCode);
		// The error code is written before the map; UnMarshal reads them in the same order.
		cos.Marshal(m_oKungfuInfo);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream)os;

		cos.UnMarshal(ref m_eErrCode);
		// The existing map object is passed without ref, so the field is never reassigned during
		// reading.
		cos.UnMarshal(m_oKungfuInfo);

		return os;
	}
}
