/*
 * Defines the wire messages for evolving a hero's star level and levelling a hero with items, plus
 * table rows for level experience, a hero's level snapshot and the level and quality inheritance
 * costs. Each class follows one CData pattern: the constructor and Clear set the same defaults,
 * CreateData returns a blank instance, and Marshal and UnMarshal write and read the fields in one
 * fixed order through a COctetsStream. Clone reuses that pair by marshalling into a new stream and
 * unmarshalling into a fresh instance. Any field left out of either method is therefore lost when
 * the object is copied or sent. Each request class has a response class that carries an
 * ECliRetCode result.
 */
using System;
using OBBENOR;


// Packet defines begin.

// C2GS's request and response.

public class HeroEvolutionReqArg : CData
{
    /// <summary>
    /// Identifies the hero to evolve; 0 is the default left by the constructor and Clear, so a
    /// sender has to set it before marshalling.
    /// </summary>
    public UInt32 m_dwRoleID;   // [required] 武将ID

    public HeroEvolutionReqArg()
    {
        m_dwRoleID = 0;
    }

    /// <summary>
    /// Must stay in step with the constructor so that a cleared object cannot be told apart from a
    /// new one.
    /// </summary>
    public override void Clear()
    {
        m_dwRoleID = 0;
    }

    public override CData CreateData()
    {
        return new HeroEvolutionReqArg();
    }

    /// <summary>
    /// Copies by round trip: this object is written into a new stream, then read back into the
    /// blank instance from CreateData. The copy holds exactly the fields Marshal writes and
    /// UnMarshal reads, so a new field added to only one of them breaks Clone as well as the wire
    /// format.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

    /// <summary>
    /// Casts to COctetsStream, so passing any other IOctetsStream implementation throws
    /// InvalidCastException. The same stream is returned so that calls can be chained.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_dwRoleID);
        return os;
    }

    /// <summary>
    /// Reads in the order Marshal wrote. If the two methods drift apart, each later field is read
    /// from the wrong bytes.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwRoleID);
        return os;
    }
}

public class HeroEvolutionReqRes : CData
{
    /// <summary>
    /// Defaults to ECRC_SUCCESS, so a response that is built or cleared but never filled in reports
    /// success.
    /// </summary>
    public ECliRetCode m_eErrCode;  // [required] 错误代码
    /// <summary>
    /// Marshal writes it after the error code whatever that code is, so both fields travel even
    /// when the code reports a failure.
    /// </summary>
    public UInt16 m_wStarLevel; // [required] 新星级

    public HeroEvolutionReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wStarLevel = 0;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_wStarLevel = 0;
    }

    public override CData CreateData()
    {
        return new HeroEvolutionReqRes();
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
    /// Error code first, star level second; UnMarshal below mirrors this order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_eErrCode);
        StreamObj.Marshal(m_wStarLevel);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_eErrCode);
        StreamObj.UnMarshal(ref m_wStarLevel);
        return os;
    }
}

public class HeroLevelupReqArg : CData
{
    public UInt32 m_dwRoleID;   // [required] 武将ID
    /// <summary>
    /// Names the item consumed per use; the amount comes from m_wCount.
    /// </summary>
    public UInt32 m_dwItemID;   // [required] 清念物品ID
    /// <summary>
    /// UInt16, so one request can ask for at most 65535 uses.
    /// </summary>
    public UInt16 m_wCount; // [required] 使用数量
    /// <summary>
    /// Written as the last field, after the count, so the reading side must expect a Boolean at
    /// that position.
    /// </summary>
    public Boolean m_bAuto; // [required] 是否进行自动购买

    public HeroLevelupReqArg()
    {
        m_dwRoleID = 0;
        m_dwItemID = 0;
        m_wCount = 0;
        m_bAuto = false;
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_dwItemID = 0;
        m_wCount = 0;
        m_bAuto = false;
    }

    public override CData CreateData()
    {
        return new HeroLevelupReqArg();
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
    /// The order is role, item, count, auto flag. To insert a field, add it at the same position
    /// here and in UnMarshal.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_dwRoleID);
        StreamObj.Marshal(m_dwItemID);
        StreamObj.Marshal(m_wCount);
        StreamObj.Marshal(m_bAuto);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwRoleID);
        StreamObj.UnMarshal(ref m_dwItemID);
        StreamObj.UnMarshal(ref m_wCount);
        StreamObj.UnMarshal(ref m_bAuto);
        return os;
    }
}

public class HeroLevelupReqRes : CData
{
    /// <summary>
    /// Carries only the result code. Unlike the evolution response, it returns no new value, so a
    /// caller that needs the updated level must get it some other way.
    /// </summary>
    public ECliRetCode m_eErrCode;  // [required] 错误代码

    public HeroLevelupReqRes()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
    }

    public override CData CreateData()
    {
        return new HeroLevelupReqRes();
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

public class HeroGrowCfg : CData
{
    // 武将
    public UInt16 m_wHeroLevel; // [required] 武将等级
    /// <summary>
    /// Paired with m_wHeroLevel in the same row; both read as zero after construction or Clear.
    /// </summary>
    public UInt32 m_dwNeededExp;    // [required] 升到此级所需经验

    public HeroGrowCfg()
    {
        m_wHeroLevel = 0;
        m_dwNeededExp = 0;
    }

    public override void Clear()
    {
        m_wHeroLevel = 0;
        m_dwNeededExp = 0;
    }

    public override CData CreateData()
    {
        return new HeroGrowCfg();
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
    /// Level is written before experience, so a reader has to consume the UInt16 and then the
    /// UInt32.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_wHeroLevel);
        StreamObj.Marshal(m_dwNeededExp);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_wHeroLevel);
        StreamObj.UnMarshal(ref m_dwNeededExp);
        return os;
    }
}

/// <summary>
/// Holds one hero's ID, level and current experience, marshalled in that order.
/// </summary>
public class HeroLevelInfo : CData
{
    public UInt32 m_dwHeroID;   // [required] 武将ID
    public UInt16 m_wLevel; // [required] 等级
    public UInt32 m_dwExp;  // [required] 经验

    public HeroLevelInfo()
    {
        m_dwHeroID = 0;
        m_wLevel = 0;
        m_dwExp = 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
        m_wLevel = 0;
        m_dwExp = 0;
    }

    public override CData CreateData()
    {
        return new HeroLevelInfo();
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
        StreamObj.Marshal(m_dwHeroID);
        StreamObj.Marshal(m_wLevel);
        StreamObj.Marshal(m_dwExp);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_dwHeroID);
        StreamObj.UnMarshal(ref m_wLevel);
        StreamObj.UnMarshal(ref m_dwExp);
        return os;
    }
}


/// <summary>
/// One row of the level-based inheritance table: for a given level, the amounts credited to hero
/// experience, skill proficiency and equipment proficiency.
/// </summary>
public class InheritLevelConf : CData
{
    // 功传配置-等级

    public UInt16 m_wLevel; // [required] 等级
    public UInt32 m_dwHeroCost; // [required] 武将经验
    public UInt32 m_dwSkillCost;    // [required] 武功增加的熟练度
    public UInt32 m_dwEquipCost;    // [required] 装备增加的熟练度

    public InheritLevelConf()
    {
        m_wLevel = 0;
        m_dwHeroCost = 0;
        m_dwSkillCost = 0;
        m_dwEquipCost = 0;
    }

    public override void Clear()
    {
        m_wLevel = 0;
        m_dwHeroCost = 0;
        m_dwSkillCost = 0;
        m_dwEquipCost = 0;
    }

    public override CData CreateData()
    {
        return new InheritLevelConf();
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
    /// The order is level, hero, skill, equipment. m_dwEquipCost shares its name with a field of
    /// InheritQualityConf, but each class marshals only its own copy.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_wLevel);
        StreamObj.Marshal(m_dwHeroCost);
        StreamObj.Marshal(m_dwSkillCost);
        StreamObj.Marshal(m_dwEquipCost);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_wLevel);
        StreamObj.UnMarshal(ref m_dwHeroCost);
        StreamObj.UnMarshal(ref m_dwSkillCost);
        StreamObj.UnMarshal(ref m_dwEquipCost);
        return os;
    }
}

/// <summary>
/// Per-quality counterpart of InheritLevelConf. It has four proficiency amounts, for kungfu,
/// equipment, meridian and enchant, and no hero-experience amount.
/// </summary>
public class InheritQualityConf : CData
{
    // 功传配置-品质

    public UInt16 m_wQuality; // [required] 品质（白、绿、蓝、紫、橙、红、金）
    public UInt32 m_dwKungfuCost;   // [required] 功法增加的熟练度
    public UInt32 m_dwEquipCost;    // [required] 装备增加的熟练度
    public UInt32 m_dwMeridianCost; // [required] 奇脉增加的熟练度
    public UInt32 m_dwEnchantCost;  // [required] 洗髓增加的熟练度

    public InheritQualityConf()
    {
        m_wQuality = 0;
        m_dwKungfuCost = 0;
        m_dwEquipCost = 0;
        m_dwMeridianCost = 0;
        m_dwEnchantCost = 0;
    }

    public override void Clear()
    {
        m_wQuality = 0;
        m_dwKungfuCost = 0;
        m_dwEquipCost = 0;
        m_dwMeridianCost = 0;
        m_dwEnchantCost = 0;
    }

    public override CData CreateData()
    {
        return new InheritQualityConf();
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
    /// Quality first, then kungfu, equipment, meridian and enchant; UnMarshal keeps this order.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.Marshal(m_wQuality);
        StreamObj.Marshal(m_dwKungfuCost);
        StreamObj.Marshal(m_dwEquipCost);
        StreamObj.Marshal(m_dwMeridianCost);
        StreamObj.Marshal(m_dwEnchantCost);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream StreamObj = (COctetsStream)os;
        StreamObj.UnMarshal(ref m_wQuality);
        StreamObj.UnMarshal(ref m_dwKungfuCost);
        StreamObj.UnMarshal(ref m_dwEquipCost);
        StreamObj.UnMarshal(ref m_dwMeridianCost);
        StreamObj.UnMarshal(ref m_dwEnchantCost);
        return os;
    }
}
// Struct defines end.
