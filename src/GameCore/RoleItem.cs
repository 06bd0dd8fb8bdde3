/*
 * A read-only view of one role's configuration record. Every property reads its field from the
 * wrapped RoleTableCfg at call time and nothing is cached, so a later change to that config object
 * shows through at once. RoleTable builds one RoleItem per config entry. Other code reads combat,
 * movement, display and AI settings through these properties instead of touching the config
 * directly. Enum-typed properties carry an n prefix even though they return enums, not numbers.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class RoleItem
    {
        /// <summary>
        /// The config is stored without a null check. If it is null, construction succeeds, but
        /// every property throws NullReferenceException on first access.
        /// </summary>
        public RoleItem( RoleTableCfg oRoleTableCfg)
        {
            m_oRoleTableCfg = oRoleTableCfg;
        }

        private RoleTableCfg m_oRoleTableCfg;

        public UInt32 ID
        {
            get { return m_oRoleTableCfg.m_dwID; }
        }
        /// <summary>
        /// RoleTable.Init compares this with EUT_HERO to decide whether the role also goes into its
        /// hero-only map.
        /// </summary>
        public EUnitType nUnitType
        {
            get { return m_oRoleTableCfg.m_eUnitType; }
        }
        public EHeroType nHeroType
        {
            get { return m_oRoleTableCfg.m_eHeroType; }
        }
        public ENpcType nNpcType
        {
            get { return m_oRoleTableCfg.m_eNpcType; }
        }
        public String Name
        {
            get { return m_oRoleTableCfg.m_strName; }
        }
        public String Description
        {
            get { return m_oRoleTableCfg.m_strDescription; }
        }
        public String Feature
        {
            get { return m_oRoleTableCfg.m_strFeature; }
        }
        public UInt16 StarLevel
        {
            get { return m_oRoleTableCfg.m_wStarLevel; }
        }
        public UInt16 Quality
        {
            get { return m_oRoleTableCfg.m_wQuality; }
        }
        public UInt32 QualityIconID
        {
            get { return m_oRoleTableCfg.m_dwQualityIconID; }
        }
        public UInt16 Level
        {
            get { return m_oRoleTableCfg.m_wLevel; }
        }
        public String Animation
        {
            get { return m_oRoleTableCfg.m_strAnimation; }
        }
        public String SkinnedMesh
        {
            get { return m_oRoleTableCfg.m_strSkinnedMesh; }
        }
        public UInt32 IconID
        {
            get { return m_oRoleTableCfg.m_dwIconID; }
        }
        public UInt32 RoleAnimation
        {
            get { return m_oRoleTableCfg.m_dwRoleAnimation; }
        }
        public float Scale
        {
            get { return m_oRoleTableCfg.m_fScale; }
        }
        /// <summary>
        /// CFollowUnitTimer passes this value as the search radius to HasBattleNpcInArea. A larger
        /// value makes a following unit drop back to NPC AI when enemies are further away.
        /// </summary>
        public float ViewRange
        {
            get { return m_oRoleTableCfg.m_fViewRange; }
        }
        public float WalkSpeed
        {
            get { return m_oRoleTableCfg.m_fWalkSpeed; }
        }
        public float RunSpeed
        {
            get { return m_oRoleTableCfg.m_fRunSpeed; }
        }
        public float RollSpeed
        {
            get { return m_oRoleTableCfg.m_fRollSpeed; }
        }
        /// <summary>
        /// This is a single skill id, unlike the list-valued Skill, ExtraSkill and PassiveSkill
        /// properties.
        /// </summary>
        public int RegularSkill
        {
            get { return m_oRoleTableCfg.m_nRegularSkill; }
        }
        /// <summary>
        /// The config's list reference is returned without a copy being made here. Adding to or
        /// removing from it changes what every later caller sees through this item and through the
        /// config.
        /// </summary>
        public List<int> Skill
        {
            get { return m_oRoleTableCfg.m_oSkill; }
        }
        /// <summary>
        /// This is also returned as the config's own list reference, so the same sharing applies as
        /// for Skill.
        /// </summary>
        public List<int> ExtraSkill
        {
            get { return m_oRoleTableCfg.m_oExtraSkill; }
        }
        public int HP
        {
            get { return m_oRoleTableCfg.m_nHP; }
        }
        public int HPSegNum
        {
            get { return m_oRoleTableCfg.m_nHPSegNum; }
        }
        public int Tolerance1
        {
            get { return m_oRoleTableCfg.m_nTolerance1; }
        }
        public int Tolerance2
        {
            get { return m_oRoleTableCfg.m_nTolerance2; }
        }
        public int Tolerance3
        {
            get { return m_oRoleTableCfg.m_nTolerance3; }
        }
        public int ToleranceRecoverySpeed
        {
            get { return m_oRoleTableCfg.m_nToleranceRecoverySpeed; }
        }
        public int ToleranceRecoveryTime
        {
            get { return m_oRoleTableCfg.m_nToleranceRecoveryTime; }
        }
        public bool AllowHitBackword
        {
            get { return m_oRoleTableCfg.m_bAllowHitBackward; }
        }
        public bool AllowHitFly
        {
            get { return m_oRoleTableCfg.m_bAllowHitFly; }
        }
        public bool AllowHitFloat
        {
            get { return m_oRoleTableCfg.m_bAllowHitFloat; }
        }
        public bool AllowHitDown
        {
            get { return m_oRoleTableCfg.m_bAllowHitDown; }
        }
        public UInt32 AiCfgID
        {
            get { return m_oRoleTableCfg.m_dwAiCfgID; }
        }
        /// <summary>
        /// SP, BeHitSP and DeadSP read three separate config fields: m_nHitSP, m_nBeHitSP and
        /// m_nDeadSP. SP maps to the hit value.
        /// </summary>
        public int SP
        {
            get { return m_oRoleTableCfg.m_nHitSP; }
        }
        public int DeadSP
        {
            get { return m_oRoleTableCfg.m_nDeadSP; }
        }
        public int PhysicsAttack
        {
            get { return m_oRoleTableCfg.m_nPhysicsAttack; }
        }
        public int MagicalAttack
        {
            get { return m_oRoleTableCfg.m_nMagicalAttack; }
        }
        public int PhysicsDefence
        {
            get { return m_oRoleTableCfg.m_nPhysicsDefence; }
        }
        public int MagicalDefence
        {
            get { return m_oRoleTableCfg.m_nMagicalDefence; }
        }
        public int MortalRate
        {
            get { return m_oRoleTableCfg.m_nMortalRate; }
        }
        public int MortalResistRate
        {
            get { return m_oRoleTableCfg.m_nMortalResistRate; }
        }
        public int MortalAmplify
        {
            get { return m_oRoleTableCfg.m_nMortalAmplify; }
        }
        public int MortalReduction
        {
            get { return m_oRoleTableCfg.m_nMortalReduction; }
        }
        public int DashRate
        {
            get { return m_oRoleTableCfg.m_nDashRate; }
        }
        public int DashReduction
        {
            get { return m_oRoleTableCfg.m_nDashReduction; }
        }
        public int DamageResist
        {
            get { return m_oRoleTableCfg.m_nDamageResist; }
        }
        public int DamageStrike
        {
            get { return m_oRoleTableCfg.m_nDamageStrike; }
        }
        public int FloatResist
        {
            get { return m_oRoleTableCfg.m_nFloatResist; }
        }
        /// <summary>
        /// This is another list returned by reference from the config, like Skill, ExtraSkill and
        /// Buff.
        /// </summary>
        public List<int> PassiveSkill
        {
            get { return m_oRoleTableCfg.m_oPassiveSkill; }
        }
        public int AssistSkill
        {
            get { return m_oRoleTableCfg.m_nAssistSkill; }
        }
        public int FightingGrade
        {
            get { return m_oRoleTableCfg.m_nFightingGrade; }
        }
        public float Radius
        {
            get { return m_oRoleTableCfg.m_fRadius; }
        }
        public UInt16 FactionID
        {
            get { return m_oRoleTableCfg.m_wFactionID; }
        }
        /// <summary>
        /// The property name differs from the field it reads, m_wEnchantSuitNumber. Search by the
        /// field name when tracing where this value is filled.
        /// </summary>
        public UInt16 PurifySuitNumber
        {
            get { return m_oRoleTableCfg.m_wEnchantSuitNumber; }
        }
        public int DamageCoef
        {
            get { return m_oRoleTableCfg.m_nDamageCoef; }
        }
        public int RollCoolDown
        {
            get { return m_oRoleTableCfg.m_nRollCoolDown; }
        }
        public bool HideWithUncall
        {
            get { return m_oRoleTableCfg.m_bHideWithUncall; }
        }
        public int BeHitSP
        {
            get { return m_oRoleTableCfg.m_nBeHitSP; }
        }
        public int BeHealed
        {
            get { return m_oRoleTableCfg.m_nBeHealed; }
        }
        public bool NeverRotate
        {
            get { return m_oRoleTableCfg.m_bNeverRotate;}
        }
        /// <summary>
        /// Unlike the skill lists, this holds UInt16 ids, and it is also returned as the config's
        /// own list without copying.
        /// </summary>
        public List<UInt16> Buff
        {
            get { return m_oRoleTableCfg.m_oBuff; }
        }
        public int ToleranceReductionCoef
        {
            get { return m_oRoleTableCfg.m_nToleranceReductionCoef; }
        }
        public ESex Sex
        {
            get { return m_oRoleTableCfg.m_eSex; }
        }
        public bool DisappearSoon
        {
            get { return m_oRoleTableCfg.m_bDisappearSoon; }
        }
        public bool NeverCrash
        {
            get { return m_oRoleTableCfg.m_bNeverCrash; }
        }
        public bool NeverDynamicBlock
        {
            get { return m_oRoleTableCfg.m_bNeverDynamicBlock; }
        }
        public bool NeverStaticBlock
        {
            get { return m_oRoleTableCfg.m_bNeverStaticBlock; }
        }
		/// <summary>
		/// This exposes the wrapped config itself, for fields that have no property here. Because
		/// no getter caches, writes made through it are visible through every property of this
		/// item.
		/// </summary>
		public RoleTableCfg RoleTableCfg
		{
			get { return m_oRoleTableCfg;}
		}
    }
}
