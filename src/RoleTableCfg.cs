/*
 * Holds a flat record of scalar, string, enum and list fields as public members that callers read
 * and write directly. The constructor and Clear put every field into the same reset state, with
 * the enum fields at their INVALID members, the strings empty and the lists empty. Marshal writes
 * every field to a stream in one fixed order, and UnMarshal reads them back in that same order.
 * Clone chains the two through a fresh stream to build a new instance. Adding, removing or
 * reordering a field therefore means changing Marshal, UnMarshal, the constructor and Clear
 * together.
 */
using System.Collections.Generic;
using OBBENOR;

// RoleTableCfg
public class RoleTableCfg : CData
{
    /// <summary>
    /// Key of the record: it is the first value Marshal writes and the first UnMarshal reads, and
    /// both the constructor and Clear reset it to 0.
    /// </summary>
    public uint m_dwID;
    // 角色类型
    public EUnitType m_eUnitType;
    // NPC类型
    public ENpcType m_eNpcType;
    // 英雄类型
    public EHeroType m_eHeroType;
    /// <summary>
    /// The constructor and Clear set these three to string.Empty rather than null, so a fresh or
    /// cleared record can be compared or measured without a null check.
    /// </summary>
    public string m_strName;
    public string m_strDescription;
    public string m_strFeature;
    // 星级
    public ushort m_wStarLevel;
    // 品质级别
    public ushort m_wQuality;
    // 品质边框
    public uint m_dwQualityIconID;
    // 等级
    public ushort m_wLevel;
    // 使用的动画文件
    public string m_strAnimation;
    // 几何姿态文件
    public string m_strSkinnedMesh;
    // 图标
    public uint m_dwIconID;
    // 角色动画
    public uint m_dwRoleAnimation;
    // 缩放
    public float m_fScale;
    // 视野范围
    public float m_fViewRange;
    // 行走速度
    public float m_fWalkSpeed;
    // 跑速度
    public float m_fRunSpeed;
    // 翻滚速度
    public float m_fRollSpeed;
    // 常规技能
    public int m_nRegularSkill;
    // 技能
    public List<int> m_oSkill;
    // 额外技能
    public List<int> m_oExtraSkill;
    // 血量上限
    public int m_nHP;
    // 血量扣减段数
    public int m_nHPSegNum;
    // 韧性1
    public int m_nTolerance1;
    // 韧性2
    public int m_nTolerance2;
    // 韧性3
    public int m_nTolerance3;
    // 韧性回复速度
    public int m_nToleranceRecoverySpeed;
    // 韧性回复时间
    public int m_nToleranceRecoveryTime;
    // 允许后退
    public bool m_bAllowHitBackward;
    // 允许击飞
    public bool m_bAllowHitFly;
    // 允许击浮空
    public bool m_bAllowHitFloat;
    // 允许击倒
    public bool m_bAllowHitDown;
    // AI配置ID
    public uint m_dwAiCfgID;
    // 被击的夺气
    public int m_nHitSP;
    // 死亡夺气
    public int m_nDeadSP;
    // 物理攻击力
    public int m_nPhysicsAttack;
    // 法术攻击力
    public int m_nMagicalAttack;
    // 物理防御力
    public int m_nPhysicsDefence;
    // 法术防御力
    public int m_nMagicalDefence;
    // 必死几率
    public int m_nMortalRate;
    // 破击回避几率
    public int m_nMortalResistRate;
    // 破击伤害系数
    public int m_nMortalAmplify;
    // 破击伤害减免
    public int m_nMortalReduction;
    // 受击几率
    public int m_nDashRate;
    // 受击减免
    public int m_nDashReduction;
    // 反击减免
    public int m_nDamageResist;
    // 反击系数
    public int m_nDamageStrike;
    // 浮空击飞抗性
    public int m_nFloatResist;
    // MonsterTables被动技能
    public List<int> m_oPassiveSkill;
    // 支援技能ID
    public int m_nAssistSkill;
    // 战斗等级
    public int m_nFightingGrade;
    // 半径
    public float m_fRadius;
    // 阵营ID
    public ushort m_wFactionID;
    // 套装属性个数
    public ushort m_wEnchantSuitNumber;
    // 伤害系数
    public int m_nDamageCoef;
    // 翻滚冷却时间
    public int m_nRollCoolDown;
    // 收回的时候是否隐藏
    public bool m_bHideWithUncall;
    // 被击技能夺取的气
    public int m_nBeHitSP;
    // 怪物死亡吃掉怪物伤害
    public int m_nBeHealed;
    // 从不会旋转到屏幕中
    public bool m_bNeverRotate;
    // 周围生成的buff
    public List<ushort> m_oBuff;
    // 韧性削减系数
    public int m_nToleranceReductionCoef;
    // 性别
    public ESex m_eSex;
    // 怪物持续时季在血量为0的时候马上消失
    public bool m_bDisappearSoon;
    // 不近进阻挡
    public bool m_bNeverCrash;
    // 不参于动态阻挡
    public bool m_bNeverDynamicBlock;
    // 不参于静态阻挡
    public bool m_bNeverStaticBlock;

    /// <summary>
    /// Creates the three int lists and the ushort buff list once. Clear later empties these same
    /// list objects instead of replacing them, and UnMarshal fills them in place, so it needs them
    /// to be non-null.
    /// </summary>
    public RoleTableCfg()
    {
        m_dwID = 0;
        // The enum fields start at their INVALID members rather than at a valid type, so comparing
        // against those members tells a record that was never loaded from a real one.
        m_eUnitType = EUnitType.EUT_INVALID;
        m_eNpcType = ENpcType.ENT_INVALID_NPC;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strName = string.Empty;
        m_strDescription = string.Empty;
        m_strFeature = string.Empty;
        m_wStarLevel = 0;
        m_wQuality = 0;
        m_dwQualityIconID = 0;
        m_wLevel = 0;
        m_strAnimation = string.Empty;
        m_strSkinnedMesh = string.Empty;
        m_dwIconID = 0;
        m_dwRoleAnimation = 0;
        m_fScale = 0f;
        m_fViewRange = 0f;
        m_fWalkSpeed = 0f;
        m_fRunSpeed = 0f;
        m_fRollSpeed = 0f;
        m_nRegularSkill = 0;
        m_oSkill = new List<int>();
        m_oExtraSkill = new List<int>();
        m_nHP = 0;
        m_nHPSegNum = 0;
        m_nTolerance1 = 0;
        m_nTolerance2 = 0;
        m_nTolerance3 = 0;
        m_nToleranceRecoverySpeed = 0;
        m_nToleranceRecoveryTime = 0;
        m_bAllowHitBackward = false;
        m_bAllowHitFly = false;
        m_bAllowHitFloat = false;
        m_bAllowHitDown = false;
        m_dwAiCfgID = 0;
        m_nHitSP = 0;
        m_nDeadSP = 0;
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
        m_nFloatResist = 0;
        m_oPassiveSkill = new List<int>();
        m_nAssistSkill = 0;
        m_nFightingGrade = 0;
        m_fRadius = 0f;
        m_wFactionID = 0;
        m_wEnchantSuitNumber = 0;
        m_nDamageCoef = 0;
        m_nRollCoolDown = 0;
        m_bHideWithUncall = false;
        m_nBeHitSP = 0;
        m_nBeHealed = 0;
        m_bNeverRotate = false;
        m_oBuff = new List<ushort>();
        m_nToleranceReductionCoef = 0;
        m_eSex = ESex.ESEX_INVALIDE;
        m_bDisappearSoon = false;
        m_bNeverCrash = false;
        m_bNeverDynamicBlock = false;
        m_bNeverStaticBlock = false;
    }
    /// <summary>
    /// Returns the record to the same values the constructor builds, field for field, so an
    /// instance can be reused for another UnMarshal. It differs from the constructor only in
    /// keeping the existing list objects.
    /// </summary>
    public override void Clear()
    {
        m_dwID = 0;
        m_eUnitType = EUnitType.EUT_INVALID;
        m_eNpcType = ENpcType.ENT_INVALID_NPC;
        m_eHeroType = EHeroType.EHERO_TYPE_INVALIDE;
        m_strName = string.Empty;
        m_strDescription = string.Empty;
        m_strFeature = string.Empty;
        m_wStarLevel = 0;
        m_wQuality = 0;
        m_dwQualityIconID = 0;
        m_wLevel = 0;
        m_strAnimation = string.Empty;
        m_strSkinnedMesh = string.Empty;
        m_dwIconID = 0;
        m_dwRoleAnimation = 0;
        m_fScale = 0f;
        m_fViewRange = 0f;
        m_fWalkSpeed = 0f;
        m_fRunSpeed = 0f;
        m_fRollSpeed = 0f;
        m_nRegularSkill = 0;
        // Because the lists are emptied rather than reassigned, any outside reference to m_oSkill
        // or m_oExtraSkill sees the empty list too.
        m_oSkill.Clear();
        m_oExtraSkill.Clear();
        m_nHP = 0;
        m_nHPSegNum = 0;
        m_nTolerance1 = 0;
        m_nTolerance2 = 0;
        m_nTolerance3 = 0;
        m_nToleranceRecoverySpeed = 0;
        m_nToleranceRecoveryTime = 0;
        m_bAllowHitBackward = false;
        m_bAllowHitFly = false;
        m_bAllowHitFloat = false;
        m_bAllowHitDown = false;
        m_dwAiCfgID = 0;
        m_nHitSP = 0;
        m_nDeadSP = 0;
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
        m_nFloatResist = 0;
        m_oPassiveSkill.Clear();
        m_nAssistSkill = 0;
        m_nFightingGrade = 0;
        m_fRadius = 0f;
        m_wFactionID = 0;
        m_wEnchantSuitNumber = 0;
        m_nDamageCoef = 0;
        m_nRollCoolDown = 0;
        m_bHideWithUncall = false;
        m_nBeHitSP = 0;
        m_nBeHealed = 0;
        m_bNeverRotate = false;
        m_oBuff.Clear();
        m_nToleranceReductionCoef = 0;
        m_eSex = ESex.ESEX_INVALIDE;
        m_bDisappearSoon = false;
        m_bNeverCrash = false;
        m_bNeverDynamicBlock = false;
        m_bNeverStaticBlock = false;
    }
    /// <summary>
    /// Clone uses this to get a blank instance of the exact derived type to read into.
    /// </summary>
    public override CData CreateData() { return new RoleTableCfg();}
    public override CData Clone()
    {
        // The round trip writes this record into a fresh stream and reads it back into the blank
        // instance. The copy is only as complete as Marshal and UnMarshal are symmetric: a field
        // that is written but not read, or that is read at a different position, comes out wrong
        // in the clone.
        COctetsStream beClone = new COctetsStream();
        CData clone = CreateData();
        // The cast to CData makes the compiler pick the stream's CData overload of Marshal rather
        // than one for a more specific type.
        beClone.Marshal((CData)this);
        // The clone's lists were created by its own constructor and are filled here, so they are
        // separate objects from this record's lists.
        beClone.UnMarshal(clone);
        return clone;
    }
    /// <summary>
    /// Writes the fields strictly in declaration order. UnMarshal must read the same sequence, so
    /// any change here needs the matching change there.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if the caller passes an IOctetsStream that is not a
        // COctetsStream, so this method needs that concrete stream even though its signature takes
        // the interface.
        COctetsStream s = (COctetsStream)os;
        os.Marshal(m_dwID);
        // Enums, strings and lists go through the COctetsStream reference s, while plain numbers
        // and bools go through the interface os.
        s.Marshal(m_eUnitType);
        s.Marshal(m_eNpcType);
        s.Marshal(m_eHeroType);
        s.Marshal(m_strName);
        s.Marshal(m_strDescription);
        s.Marshal(m_strFeature);
        os.Marshal(m_wStarLevel);
        os.Marshal(m_wQuality);
        os.Marshal(m_dwQualityIconID);
        os.Marshal(m_wLevel);
        s.Marshal(m_strAnimation);
        s.Marshal(m_strSkinnedMesh);
        os.Marshal(m_dwIconID);
        os.Marshal(m_dwRoleAnimation);
        os.Marshal(m_fScale);
        os.Marshal(m_fViewRange);
        os.Marshal(m_fWalkSpeed);
        os.Marshal(m_fRunSpeed);
        os.Marshal(m_fRollSpeed);
        os.Marshal(m_nRegularSkill);
        // Each list is written as a single call at its place in the sequence, between
        // m_nRegularSkill and m_nHP.
        s.Marshal(m_oSkill);
        s.Marshal(m_oExtraSkill);
        os.Marshal(m_nHP);
        os.Marshal(m_nHPSegNum);
        os.Marshal(m_nTolerance1);
        os.Marshal(m_nTolerance2);
        os.Marshal(m_nTolerance3);
        os.Marshal(m_nToleranceRecoverySpeed);
        os.Marshal(m_nToleranceRecoveryTime);
        os.Marshal(m_bAllowHitBackward);
        os.Marshal(m_bAllowHitFly);
        os.Marshal(m_bAllowHitFloat);
        os.Marshal(m_bAllowHitDown);
        os.Marshal(m_dwAiCfgID);
        os.Marshal(m_nHitSP);
        os.Marshal(m_nDeadSP);
        os.Marshal(m_nPhysicsAttack);
        os.Marshal(m_nMagicalAttack);
        os.Marshal(m_nPhysicsDefence);
        os.Marshal(m_nMagicalDefence);
        os.Marshal(m_nMortalRate);
        os.Marshal(m_nMortalResistRate);
        os.Marshal(m_nMortalAmplify);
        os.Marshal(m_nMortalReduction);
        os.Marshal(m_nDashRate);
        os.Marshal(m_nDashReduction);
        os.Marshal(m_nDamageResist);
        os.Marshal(m_nDamageStrike);
        os.Marshal(m_nFloatResist);
        s.Marshal(m_oPassiveSkill);
        os.Marshal(m_nAssistSkill);
        os.Marshal(m_nFightingGrade);
        os.Marshal(m_fRadius);
        os.Marshal(m_wFactionID);
        os.Marshal(m_wEnchantSuitNumber);
        os.Marshal(m_nDamageCoef);
        os.Marshal(m_nRollCoolDown);
        os.Marshal(m_bHideWithUncall);
        os.Marshal(m_nBeHitSP);
        os.Marshal(m_nBeHealed);
        os.Marshal(m_bNeverRotate);
        // m_oBuff holds ushort values, unlike the int skill lists, so the element type must match
        // on the reading side.
        s.Marshal(m_oBuff);
        os.Marshal(m_nToleranceReductionCoef);
        s.Marshal(m_eSex);
        os.Marshal(m_bDisappearSoon);
        os.Marshal(m_bNeverCrash);
        os.Marshal(m_bNeverDynamicBlock);
        // This is the last field written. A new field appended after it must also be read after
        // m_bNeverStaticBlock in UnMarshal.
        os.Marshal(m_bNeverStaticBlock);
        return os;
    }
    /// <summary>
    /// Overwrites the fields from the stream in the order Marshal wrote them. Scalars, strings and
    /// enums are assigned through ref, while lists are passed as the existing objects and filled in
    /// place.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        // Same cast as in Marshal, with the same InvalidCastException for a stream of another
        // type.
        COctetsStream s = (COctetsStream)os;
        os.UnMarshal(ref m_dwID);
        // Enums are read through s, matching how Marshal wrote them through s.
        s.UnMarshal(ref m_eUnitType);
        s.UnMarshal(ref m_eNpcType);
        s.UnMarshal(ref m_eHeroType);
        os.UnMarshal(ref m_strName);
        os.UnMarshal(ref m_strDescription);
        os.UnMarshal(ref m_strFeature);
        os.UnMarshal(ref m_wStarLevel);
        os.UnMarshal(ref m_wQuality);
        os.UnMarshal(ref m_dwQualityIconID);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_strAnimation);
        os.UnMarshal(ref m_strSkinnedMesh);
        os.UnMarshal(ref m_dwIconID);
        os.UnMarshal(ref m_dwRoleAnimation);
        os.UnMarshal(ref m_fScale);
        os.UnMarshal(ref m_fViewRange);
        os.UnMarshal(ref m_fWalkSpeed);
        os.UnMarshal(ref m_fRunSpeed);
        os.UnMarshal(ref m_fRollSpeed);
        os.UnMarshal(ref m_nRegularSkill);
        // The lists are passed without ref, so UnMarshal can change these objects but never
        // replace them. They must be non-null, which the constructor ensures.
        s.UnMarshal(m_oSkill);
        s.UnMarshal(m_oExtraSkill);
        os.UnMarshal(ref m_nHP);
        os.UnMarshal(ref m_nHPSegNum);
        os.UnMarshal(ref m_nTolerance1);
        os.UnMarshal(ref m_nTolerance2);
        os.UnMarshal(ref m_nTolerance3);
        os.UnMarshal(ref m_nToleranceRecoverySpeed);
        os.UnMarshal(ref m_nToleranceRecoveryTime);
        os.UnMarshal(ref m_bAllowHitBackward);
        os.UnMarshal(ref m_bAllowHitFly);
        os.UnMarshal(ref m_bAllowHitFloat);
        os.UnMarshal(ref m_bAllowHitDown);
        os.UnMarshal(ref m_dwAiCfgID);
        os.UnMarshal(ref m_nHitSP);
        os.UnMarshal(ref m_nDeadSP);
        os.UnMarshal(ref m_nPhysicsAttack);
        os.UnMarshal(ref m_nMagicalAttack);
        os.UnMarshal(ref m_nPhysicsDefence);
        os.UnMarshal(ref m_nMagicalDefence);
        os.UnMarshal(ref m_nMortalRate);
        os.UnMarshal(ref m_nMortalResistRate);
        os.UnMarshal(ref m_nMortalAmplify);
        os.UnMarshal(ref m_nMortalReduction);
        os.UnMarshal(ref m_nDashRate);
        os.UnMarshal(ref m_nDashReduction);
        os.UnMarshal(ref m_nDamageResist);
        os.UnMarshal(ref m_nDamageStrike);
        os.UnMarshal(ref m_nFloatResist);
        // m_oPassiveSkill is read between m_nFloatResist and m_nAssistSkill, the same spot where
        // Marshal writes it.
        s.UnMarshal(m_oPassiveSkill);
        os.UnMarshal(ref m_nAssistSkill);
        os.UnMarshal(ref m_nFightingGrade);
        os.UnMarshal(ref m_fRadius);
        os.UnMarshal(ref m_wFactionID);
        os.UnMarshal(ref m_wEnchantSuitNumber);
        os.UnMarshal(ref m_nDamageCoef);
        os.UnMarshal(ref m_nRollCoolDown);
        os.UnMarshal(ref m_bHideWithUncall);
        os.UnMarshal(ref m_nBeHitSP);
        os.UnMarshal(ref m_nBeHealed);
        os.UnMarshal(ref m_bNeverRotate);
        s.UnMarshal(m_oBuff);
        os.UnMarshal(ref m_nToleranceReductionCoef);
        s.UnMarshal(ref m_eSex);
        os.UnMarshal(ref m_bDisappearSoon);
        os.UnMarshal(ref m_bNeverCrash);
        os.UnMarshal(ref m_bNeverDynamicBlock);
        os.UnMarshal(ref m_bNeverStaticBlock);
        // Returns the stream that was passed in, so calls can be chained.
        return os;
    }
}
