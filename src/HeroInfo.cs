/*
 * Holds the full state of one hero: template, level, experience, star and kungfu levels, maps
 * keyed by EKungfuPos, EAttribute, EEquipPart and yoke skill ID, a skill list, a signed meridian
 * value, fighting grade, suit and sublimate level. Marshal and UnMarshal walk all sixteen fields
 * in one fixed order, which is the wire layout: scalars go by ref, and collections are filled in
 * place. Clone writes the hero into a new COctetsStream and reads it into a fresh HeroInfo from
 * CreateData, so the copy gets its own dictionaries and list.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class HeroInfo : CData
{
    public UInt32 m_dwTemplateID;

    public UInt16 m_wLevel;

    public UInt32 m_dwHeroExp;

    public UInt16 m_wStarLevel;

    public UInt16 m_wKungfuLevel;

    /// <summary>
    /// A SortedDictionary enumerates in key order, so two heroes with the same entries list them
    /// the same way whatever order the entries were inserted in.
    /// </summary>
    public SortedDictionary<EKungfuPos, UInt32> m_oKungfuInfo;

    public List<SkillInfo> m_oSkillLevel;

    /// <summary>
    /// Each value is an EquipData record of equipment ID, level and experience, with at most one
    /// record per EEquipPart key.
    /// </summary>
    public SortedDictionary<EEquipPart, EquipData> m_oEquipInfo;

    /// <summary>
    /// This is the only signed scalar in the hero, so unlike the unsigned fields around it, it can
    /// hold negative values.
    /// </summary>
    public int m_nMeridianAir;

    public SortedDictionary<EAttribute, int> m_oMeridianInfo;

    // 秘法等级
    public SortedDictionary<EKungfuPos, UInt32> m_oEnchantInfo;

    // 属性托管中的属性ID，属性值
    public SortedDictionary<EAttribute, int> m_oRobotAttr;

    // 保存该英雄战斗力评分
    public UInt32 m_dwFightingGrade;

    // 羁绊技能ID, 等级
    public SortedDictionary<UInt32, UInt16> m_oYokeSkill;

    // 套装ID
    public UInt16 m_wSuitID;

    // 升异等级
    public UInt16 m_wSublimateLevel;

	public HeroInfo()
	{
        m_dwTemplateID = 0;
        m_wLevel = 0;
        m_dwHeroExp = 0;
        m_wStarLevel = 0;
        m_wKungfuLevel = 0;
        m_oKungfuInfo = new SortedDictionary<EKungfuPos, UInt32>();
        m_oSkillLevel = new List<SkillInfo>();
        m_oEquipInfo = new SortedDictionary<EEquipPart, EquipData>();
        m_nMeridianAir = 0;
        m_oMeridianInfo = new SortedDictionary<EAttribute, int>();
        m_oEnchantInfo = new SortedDictionary<EKungfuPos, UInt32>();
        m_oRobotAttr = new SortedDictionary<EAttribute, int>();
        m_dwFightingGrade = 0;
        m_oYokeSkill = new SortedDictionary<UInt32, UInt16>();
        m_wSuitID = 0;
        m_wSublimateLevel = 0;
	}

	public override void Clear()
	{
        m_dwTemplateID = 0;
        m_wLevel = 0;
        m_dwHeroExp = 0;
        m_wStarLevel = 0;
        m_wKungfuLevel = 0;
        // Collections are emptied in place rather than reallocated, so references held elsewhere
        // stay valid but see no entries.
        m_oKungfuInfo.Clear();
        m_oSkillLevel.Clear();
        m_oEquipInfo.Clear();
        m_nMeridianAir = 0;
        m_oMeridianInfo.Clear();
        m_oEnchantInfo.Clear();
        m_oRobotAttr.Clear();
        m_dwFightingGrade = 0;
        m_oYokeSkill.Clear();
        m_wSuitID = 0;
        m_wSublimateLevel = 0;
	}

	public override CData CreateData()
	{
		return new HeroInfo();
	}

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_dwTemplateID);
        oOs.Marshal(m_wLevel);
        oOs.Marshal(m_dwHeroExp);
        oOs.Marshal(m_wStarLevel);
        oOs.Marshal(m_wKungfuLevel);
        oOs.Marshal(m_oKungfuInfo);
        oOs.Marshal(m_oSkillLevel);
        oOs.Marshal(m_oEquipInfo);
        oOs.Marshal(m_nMeridianAir);
        oOs.Marshal(m_oMeridianInfo);
        oOs.Marshal(m_oEnchantInfo);
        oOs.Marshal(m_oRobotAttr);
        oOs.Marshal(m_dwFightingGrade);
        oOs.Marshal(m_oYokeSkill);
        oOs.Marshal(m_wSuitID);
        oOs.Marshal(m_wSublimateLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.UnMarshal(ref m_dwTemplateID);
        oOs.UnMarshal(ref m_wLevel);
        oOs.UnMarshal(ref m_dwHeroExp);
        oOs.UnMarshal(ref m_wStarLevel);
        oOs.UnMarshal(ref m_wKungfuLevel);
        oOs.UnMarshal(m_oKungfuInfo);
        oOs.UnMarshal(m_oSkillLevel);
        oOs.UnMarshal(m_oEquipInfo);
        // This field is read by ref between the equipment map and the meridian map, matching its
        // place in Marshal; every field after it depends on that order.
        oOs.UnMarshal(ref m_nMeridianAir);
        oOs.UnMarshal(m_oMeridianInfo);
        oOs.UnMarshal(m_oEnchantInfo);
        oOs.UnMarshal(m_oRobotAttr);
        oOs.UnMarshal(ref m_dwFightingGrade);
        oOs.UnMarshal(m_oYokeSkill);
        oOs.UnMarshal(ref m_wSuitID);
        oOs.UnMarshal(ref m_wSublimateLevel);
		return os;
	}
}
