/*
 * Defines the request and response for compounding a kungfu, plus three table rows: a kungfu's
 * static definition, the kungfu IDs each role can grow into grouped by quality, and each role's
 * extra growth data keyed by a UInt16. Every class follows the CData contract: the constructor and
 * Clear set matching defaults, Marshal and UnMarshal run over a COctetsStream in one fixed field
 * order, and Clone is built from that pair. Collection fields are created once in the constructor
 * and emptied in place by Clear. They are passed to UnMarshal without ref, so the stream fills the
 * existing instance instead of replacing the field.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

// Packet defines begin.
// C2GS's request and response.
public class KungfuCompoundReqArg : CData
{
    /// <summary>
    /// Identifies the kungfu to compound; it stays 0 until the sender sets it.
    /// </summary>
    public UInt32 m_dwKungfuID; // [required] 功法id

    public KungfuCompoundReqArg()
    {
        m_dwKungfuID = 0;
    }

    public override void Clear()
    {
        m_dwKungfuID = 0;
    }

    public override CData CreateData()
    {
        return new KungfuCompoundReqArg();
    }

    /// <summary>
    /// Round-trips through a new stream into CreateData's blank instance, so the copy carries only
    /// what Marshal and UnMarshal handle.
    /// </summary>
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
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_dwKungfuID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwKungfuID);
        return os;
    }
}

public class KungfuCompoundReqRes : CData
{
    /// <summary>
    /// Defaults to ECRC_SUCCESS, so a response that is never filled in reads as success.
    /// </summary>
    public ECliRetCode m_eErrCode;  // [required] 错误代码

    public KungfuCompoundReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new KungfuCompoundReqRes();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// Casts to COctetsStream; any other IOctetsStream implementation throws InvalidCastException.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_eErrCode);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_eErrCode);
        return os;
    }
}

// Packet defines end.

// Struct defines begin;

public class KungfuCfg : CData
{
    // 功法静态表
    public UInt32 m_dwKungfuID; // [required] 功法id
    public UInt16 m_wKungfuType;    // [required] 功法类型
    /// <summary>
    /// Paired with m_oKungfuCount. This class never compares the lengths of the two lists, so
    /// whoever fills them must keep any one-to-one matching.
    /// </summary>
    public List<UInt32> m_oKungfuCompound;  // [required] 已合成功法列表(下级功法列表)
    public List<UInt16> m_oKungfuCount; // [required] 已合成功法数量
    public UInt16 m_wNeedLevel; // [required] 所需等级

    // 属性
    public UInt32 m_dwAttrMaxHP;    // [required] 气血
    public UInt32 m_dwAttrPhysicsAttack;    // [required] 攻击力-物理
    public UInt32 m_dwAttrMagicalAttack;    // [required] 内功破-魔法
    public UInt32 m_dwAttrPhysicsDefence; // [required] 物理防御
    public UInt32 m_dwAttrMagicalDefence; // [required] 魔法防御
    /// <summary>
    /// Stored per ten thousand, as are the attribute fields down to m_dwAttrDamageStrike; for
    /// example, 1500 means 15 percent.
    /// </summary>
    public UInt32 m_dwAttrMortalRate;   // [required] 暴击率-万分比
    public UInt32 m_dwAttrMortalResistRate; // [required] 抵抗暴击率-万分比
    public UInt32 m_dwAttrMortalAmplify; // [required] 暴击倍率放大-万分比
    public UInt32 m_dwAttrMortalReduction; // [required] 抵抗暴击倍率减小-万分比
    public UInt32 m_dwAttrDashRate; // [required] 击穿率-万分比
    public UInt32 m_dwAttrDashReduction; // [required] 反击穿率-万分比
    public UInt32 m_dwAttrDamageResist; // [required] 所受伤害减免-万分比
    public UInt32 m_dwAttrDamageStrike; // [required] 最终伤害-万分比

    /// <summary>
    /// Marshalled as a whole list between m_dwAttrDamageStrike and m_nCost.
    /// </summary>
    public List<UInt32> m_oSource;  // [required] 合成需要的材料
    /// <summary>
    /// Signed, unlike the other numeric fields, so it can hold a negative value, and it is
    /// marshalled through the Int32 overload.
    /// </summary>
    public Int32 m_nCost;   // [required] 直接消耗（清景）
    public UInt32 m_dwEnchantValue; // [required] 洗髓值
    public UInt32 m_dwNeedExchangeValue;    // [required] 需要兑换积分
    public UInt32 m_dwExchangeValue;    // [required] 兑换(积分)

    /// <summary>
    /// Allocates all three lists here. Clear later empties them in place, so a reference taken to
    /// one of these lists sees it emptied instead of keeping the old contents.
    /// </summary>
    public KungfuCfg()
    {
        m_dwKungfuID = 0;
        m_wKungfuType = 0;
        m_oKungfuCompound = new List<UInt32>();
        m_oKungfuCount = new List<UInt16>();
        m_wNeedLevel = 0;
        m_dwAttrMaxHP = 0;
        m_dwAttrPhysicsAttack = 0;
        m_dwAttrMagicalAttack = 0;
        m_dwAttrPhysicsDefence = 0;
        m_dwAttrMagicalDefence = 0;
        m_dwAttrMortalRate = 0;
        m_dwAttrMortalResistRate = 0;
        m_dwAttrMortalAmplify = 0;
        m_dwAttrMortalReduction = 0;
        m_dwAttrDashRate = 0;
        m_dwAttrDashReduction = 0;
        m_dwAttrDamageResist = 0;
        m_dwAttrDamageStrike = 0;
        m_oSource = new List<UInt32>();
        m_nCost = 0;
        m_dwEnchantValue = 0;
        m_dwNeedExchangeValue = 0;
        m_dwExchangeValue = 0;
    }

    public override void Clear()
    {
        m_dwKungfuID = 0;
        m_wKungfuType = 0;
        // Empties rather than reallocates, keeping the same list objects that UnMarshal fills.
        m_oKungfuCompound.Clear();
        m_oKungfuCount.Clear();
        m_wNeedLevel = 0;
        m_dwAttrMaxHP = 0;
        m_dwAttrPhysicsAttack = 0;
        m_dwAttrMagicalAttack = 0;
        m_dwAttrPhysicsDefence = 0;
        m_dwAttrMagicalDefence = 0;
        m_dwAttrMortalRate = 0;
        m_dwAttrMortalResistRate = 0;
        m_dwAttrMortalAmplify = 0;
        m_dwAttrMortalReduction = 0;
        m_dwAttrDashRate = 0;
        m_dwAttrDashReduction = 0;
        m_dwAttrDamageResist = 0;
        m_dwAttrDamageStrike = 0;
        m_oSource.Clear();
        m_nCost = 0;
        m_dwEnchantValue = 0;
        m_dwNeedExchangeValue = 0;
        m_dwExchangeValue = 0;
    }

    public override CData CreateData()
    {
        return new KungfuCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// Writes 23 fields in a fixed order, with the three lists at positions 3, 4 and 19. Any field
    /// added here needs the same position in UnMarshal.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_dwKungfuID);
        StreamObj.Marshal(m_wKungfuType);
        StreamObj.Marshal(m_oKungfuCompound);
        StreamObj.Marshal(m_oKungfuCount);
        StreamObj.Marshal(m_wNeedLevel);
        StreamObj.Marshal(m_dwAttrMaxHP);
        StreamObj.Marshal(m_dwAttrPhysicsAttack);
        StreamObj.Marshal(m_dwAttrMagicalAttack);
        StreamObj.Marshal(m_dwAttrPhysicsDefence);
        StreamObj.Marshal(m_dwAttrMagicalDefence);
        StreamObj.Marshal(m_dwAttrMortalRate);
        StreamObj.Marshal(m_dwAttrMortalResistRate);
        StreamObj.Marshal(m_dwAttrMortalAmplify);
        StreamObj.Marshal(m_dwAttrMortalReduction);
        StreamObj.Marshal(m_dwAttrDashRate);
        StreamObj.Marshal(m_dwAttrDashReduction);
        StreamObj.Marshal(m_dwAttrDamageResist);
        StreamObj.Marshal(m_dwAttrDamageStrike);
        StreamObj.Marshal(m_oSource);
        StreamObj.Marshal(m_nCost);
        StreamObj.Marshal(m_dwEnchantValue);
        StreamObj.Marshal(m_dwNeedExchangeValue);
        StreamObj.Marshal(m_dwExchangeValue);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwKungfuID);
        StreamObj.UnMarshal(ref m_wKungfuType);
        // Passed without ref, so the stream can only fill this existing list; the field itself is
        // not reassigned. Clone reads into a fresh instance whose lists start empty.
        StreamObj.UnMarshal(m_oKungfuCompound);
        StreamObj.UnMarshal(m_oKungfuCount);
        StreamObj.UnMarshal(ref m_wNeedLevel);
        StreamObj.UnMarshal(ref m_dwAttrMaxHP);
        StreamObj.UnMarshal(ref m_dwAttrPhysicsAttack);
        StreamObj.UnMarshal(ref m_dwAttrMagicalAttack);
        StreamObj.UnMarshal(ref m_dwAttrPhysicsDefence);
        StreamObj.UnMarshal(ref m_dwAttrMagicalDefence);
        StreamObj.UnMarshal(ref m_dwAttrMortalRate);
        StreamObj.UnMarshal(ref m_dwAttrMortalResistRate);
        StreamObj.UnMarshal(ref m_dwAttrMortalAmplify);
        StreamObj.UnMarshal(ref m_dwAttrMortalReduction);
        StreamObj.UnMarshal(ref m_dwAttrDashRate);
        StreamObj.UnMarshal(ref m_dwAttrDashReduction);
        StreamObj.UnMarshal(ref m_dwAttrDamageResist);
        StreamObj.UnMarshal(ref m_dwAttrDamageStrike);
        StreamObj.UnMarshal(m_oSource);
        StreamObj.UnMarshal(ref m_nCost);
        StreamObj.UnMarshal(ref m_dwEnchantValue);
        StreamObj.UnMarshal(ref m_dwNeedExchangeValue);
        StreamObj.UnMarshal(ref m_dwExchangeValue);
        return os;
    }
}

public class KungfuGrowCfg : CData
{
    // 功法成长
    public UInt32 m_dwRoleID;    // [required] 角色ID(武将ID)
    /// <summary>
    /// SortedDictionary keeps the keys in ascending order of EQuality's underlying values, so
    /// enumeration runs from the lowest quality value to the highest. Each quality maps to one list
    /// of kungfu IDs.
    /// </summary>
    public SortedDictionary<EQuality, List<UInt32>> m_oKungfuIDMap; // [required] 类型功法列表

    public KungfuGrowCfg()
    {
        m_dwRoleID = 0;
        m_oKungfuIDMap = new SortedDictionary<EQuality, List<UInt32>>();
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        // Removes the map's entries; the lists they held are dropped from the map but not emptied
        // themselves.
        m_oKungfuIDMap.Clear();
    }

    public override CData CreateData()
    {
        return new KungfuGrowCfg();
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
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_dwRoleID);
        StreamObj.Marshal(m_oKungfuIDMap);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwRoleID);
        // Passed without ref, like the lists in KungfuCfg, so the existing map is filled in place.
        StreamObj.UnMarshal(m_oKungfuIDMap);
        return os;
    }
}

public class KungfuGrowExtraCfg : CData
{
    public UInt32 m_dwRoleID;    // [required] 角色ID(武将ID)
    /// <summary>
    /// Keyed by a UInt16 and kept in ascending key order by SortedDictionary; there is one
    /// KungfuGrowExtraData value per key.
    /// </summary>
    public SortedDictionary<UInt16, KungfuGrowExtraData> m_oKungfuGrowExtraMap; // [required]

    public KungfuGrowExtraCfg()
    {
        m_dwRoleID = 0;
        m_oKungfuGrowExtraMap = new SortedDictionary<UInt16, KungfuGrowExtraData>();
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_oKungfuGrowExtraMap.Clear();
    }

    public override CData CreateData()
    {
        return new KungfuGrowExtraCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// Role ID first, then the whole map; UnMarshal reads them back in the same order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_dwRoleID);
        StreamObj.Marshal(m_oKungfuGrowExtraMap);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwRoleID);
        StreamObj.UnMarshal(m_oKungfuGrowExtraMap);
        return os;
    }
}
// Struct defines end.
