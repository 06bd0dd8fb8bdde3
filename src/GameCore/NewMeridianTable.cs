/*
 * Converts the meridian table into a per-key structure of meridians and their acupoints, computing
 * for each acupoint an air number from its attribute values and ratios. Init walks every
 * MeridianCfg, calls ParseMeridianCfg to fill a fresh NewMeridianCfg, and stores the result under
 * the same key. GetNewMeridianCfg then serves lookups from that dictionary. Air numbers roll up
 * from each acupoint into its meridian's m_nTotalAirNumber and into the config's
 * m_nTotalMeridiansAirNumber. Init must complete before lookups. It stops at the first config that
 * fails to parse, leaving the configs already added in place.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// The three attribute dictionaries hold only positive configured values: the acupoint's own
    /// bonuses, its award bonuses, and the per-attribute ratios used to derive m_nAirNumber.
    /// </summary>
    public class AcupointCfg
    {

        public string m_strAcupointName { get; set; }

        public string m_strAcupointDesc { get; set; }

        public Dictionary<EAttribute, Int32> m_AcupointAttributeDict { get; set; }

        public Dictionary<EAttribute, Int32> m_AttributeAwardDict { get; set; }

        public Dictionary<EAttribute, Int32> m_AttributeRatioDict { get; set; }

        /// <summary>
        /// When filled by ParseMeridianCfg, already multiplied by m_nAcupointCost.
        /// </summary>
        public Int32 m_nAirNumber { get; set; }

        /// <summary>
        /// When filled by ParseMeridianCfg, at least 1, since a non-positive configured cost
        /// becomes 1.
        /// </summary>
        public Int32 m_nAcupointCost { get; set; }

    }

    
    /// <summary>
    /// Name and hero level come from the first row seen for that meridian index; m_nTotalAirNumber
    /// sums its acupoints' air numbers.
    /// </summary>
    public class SSingleMeridian
    {
        public string m_strMeridianName { get; set; }
        public Dictionary<UInt32, AcupointCfg> m_oAcupointDict { get; set; }
        public Int32 m_nTotalAirNumber { get; set; }

        public UInt16 m_wHeroLevel { get; set; }
    }

    public class NewMeridianCfg
    {
        /// <summary>
        /// Keyed by meridian index; m_nTotalMeridiansAirNumber sums the air numbers of all
        /// acupoints across all meridians in this config.
        /// </summary>
        public Dictionary<UInt32, SSingleMeridian> m_oNewMeridiansMap{ get; set; }

        public Int32 m_nTotalMeridiansAirNumber { get; set; }
    }

    public class NewMeridianTable
    {
        #region 构造

        CCore core;

        public NewMeridianTable(CCore core)
        {
            this.core = core;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Keyed like the source meridian table (the key is logged as RoleID).
        /// </summary>
        private Dictionary<UInt32, NewMeridianCfg> m_oNewMapCfg = new Dictionary<uint,NewMeridianCfg>();

        /// <summary>
        /// Walks the rows in vector order, creating an SSingleMeridian the first time an index
        /// appears and adding one AcupointCfg per row to it. A duplicate acupoint index within one
        /// meridian makes Dictionary.Add throw.
        /// </summary>
        private bool ParseMeridianCfg(NewMeridianCfg newMeridianCfg, MeridianCfg meridianCfg)
        {
            uint temIndex = 0;
            foreach (MeridianStructCfgNode msc in meridianCfg.m_oMeridiansVector)
            {
                // temIndex ends up equal to the row's meridian index either way; the comparison
                // only skips a redundant assignment.
                if (temIndex != msc.m_dwMeridianIndex)
                {
                    temIndex = msc.m_dwMeridianIndex;
                }

                SSingleMeridian ssm = null;
                // Rows of one meridian need not be contiguous: a later row with an earlier index
                // joins the existing entry, but it does not update that entry's name or hero
                // level.
                if (newMeridianCfg.m_oNewMeridiansMap.ContainsKey(temIndex))
                {
                    ssm = newMeridianCfg.m_oNewMeridiansMap[temIndex];
                }
                else
                {
                    ssm = new SSingleMeridian();
                    ssm.m_oAcupointDict = new Dictionary<uint, AcupointCfg>();
                    newMeridianCfg.m_oNewMeridiansMap.Add(temIndex, ssm);
                    ssm.m_strMeridianName = msc.m_strMeridianName;
                    ssm.m_nTotalAirNumber = 0;

                    ssm.m_wHeroLevel = msc.m_wHeroLevel;

                }
                
                if(ssm == null)
                {
                    CLogProcessor.Instance().LOG_CRI("Parse Meridian (MeridianIndex: %d, AcupointIndex: %d) config failed!", msc.m_dwMeridianIndex, msc.m_dwAcupointIndex);
                    return false;
                }

                AcupointCfg ac = new AcupointCfg();
                ac.m_AcupointAttributeDict = new Dictionary<EAttribute, Int32>();
                ac.m_AttributeAwardDict = new Dictionary<EAttribute, Int32>();
                ac.m_AttributeRatioDict = new Dictionary<EAttribute, Int32>();
                ac.m_strAcupointName = msc.m_strAcupointName;
                ac.m_strAcupointDesc = msc.m_strAcupointDesc;

                #region  属性
                // Only positive values are stored, here and in the award block below.
                if (0 < msc.m_nMaxHP)
                {
                    ac.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, msc.m_nMaxHP);
                }
                if (0 < msc.m_nPhysicsAttack)
                {
                    ac.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, msc.m_nPhysicsAttack);
                }
                if (0 < msc.m_nPhysicsDefence)
                {
                    ac.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, msc.m_nPhysicsDefence);
                }
                if (0 < msc.m_nMagicalAttack)
                {
                    ac.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, msc.m_nMagicalAttack);
                }
                if (0 < msc.m_nMagicalDefence)
                {
                    ac.m_AcupointAttributeDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, msc.m_nMagicalDefence);
                }


                // The award dictionary also covers the combat attributes (mortal, dash, damage),
                // which the base attribute dictionary does not.
                if (0 < msc.m_nMaxHP_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, msc.m_nMaxHP_award);
                }
                if (0 < msc.m_nPhysicsAttack_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, msc.m_nPhysicsAttack_award);
                }
                if (0 < msc.m_nPhysicsDefence_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, msc.m_nPhysicsDefence_award);
                }
                if (0 < msc.m_nMagicalAttack_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, msc.m_nMagicalAttack_award);
                }
                if (0 < msc.m_nMagicalDefence_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, msc.m_nMagicalDefence_award);
                }
                //战斗属性
                if (0 < msc.m_nMortalRate_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_RATE, msc.m_nMortalRate_award);
                }

                if (0 < msc.m_nMortalResistRate_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_RESIST_RATE, msc.m_nMortalResistRate_award);
                }
                if (0 < msc.m_nMortalAmplify_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_AMPLIFY, msc.m_nMortalAmplify_award);
                }
                if (0 < msc.m_nMortalReduction_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_MORTAL_REDUCTION, msc.m_nMortalReduction_award);
                }
                if (0 < msc.m_nDashRate_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_DASH_RATE, msc.m_nDashRate_award);
                }
                if (0 < msc.m_nDashReduction_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_DASH_REDUCTION, msc.m_nDashReduction_award);
                }
                if (0 < msc.m_nDamageResist_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_DAMAGE_RESIST, msc.m_nDamageResist_award);
                }
                if (0 < msc.m_nDamageStrike_award)
                {
                    ac.m_AttributeAwardDict.Add(EAttribute.ATTR_DAMAGE_STRIKE, msc.m_nDamageStrike_award);
                }

                #endregion

                // A zero or negative configured cost falls back to 1, so the multiplier below is
                // at least 1.
                if (0 < msc.m_nAcupointCost)
                {
                    ac.m_nAcupointCost = msc.m_nAcupointCost;
                }
                else
                {
                    ac.m_nAcupointCost = 1;
                }
                // Ends as the largest rounded-up quotient among the five attributes that have a
                // positive ratio; it stays 0 when none does.
                Int32 tem_airNumber = 0;
                // The ratio is checked positive before dividing, so there is no division by zero.
                // The division rounds up: MaxHP 250 with ratio 100 gives 2 with remainder 50,
                // which becomes 3.
                if (0 < msc.m_nHPRatio)
                {
                    ac.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, msc.m_nHPRatio);
                    Int32 tem_airnumber = msc.m_nMaxHP / msc.m_nHPRatio;
                    tem_airnumber = (msc.m_nMaxHP % msc.m_nHPRatio == 0) ? tem_airnumber : (tem_airnumber + 1);
                    if (tem_airnumber > tem_airNumber)
                    {
                        tem_airNumber = tem_airnumber;
                    }
                }
                if (0 < msc.m_nPhysicsAttackRatio)
                {
                    ac.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, msc.m_nPhysicsAttackRatio);
                    Int32 tem_airnumber = msc.m_nPhysicsAttack / msc.m_nPhysicsAttackRatio;
                    tem_airnumber = (msc.m_nPhysicsAttack % msc.m_nPhysicsAttackRatio == 0) ? tem_airnumber : (tem_airnumber + 1);
                    if (tem_airnumber > tem_airNumber)
                    {
                        tem_airNumber = tem_airnumber;
                    }
                }
                if (0 < msc.m_nPhysicsDefenceRatio)
                {
                    ac.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, msc.m_nPhysicsDefenceRatio);
                    Int32 tem_airnumber = msc.m_nPhysicsDefence / msc.m_nPhysicsDefenceRatio;
                    tem_airnumber = (msc.m_nPhysicsDefence % msc.m_nPhysicsDefenceRatio == 0) ? tem_airnumber : (tem_airnumber + 1);
                    if (tem_airnumber > tem_airNumber)
                    {
                        tem_airNumber = tem_airnumber;
                    }
                }
                if (0 < msc.m_nMagicalAttackRatio)
                {
                    ac.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, msc.m_nMagicalAttackRatio);
                    Int32 tem_airnumber = msc.m_nMagicalAttack / msc.m_nMagicalAttackRatio;
                    tem_airnumber = (msc.m_nMagicalAttack % msc.m_nMagicalAttackRatio == 0) ? tem_airnumber : (tem_airnumber + 1);
                    if (tem_airnumber > tem_airNumber)
                    {
                        tem_airNumber = tem_airnumber;
                    }
                }
                if (0 < msc.m_nMagicalDefenceRatio)
                {
                    ac.m_AttributeRatioDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, msc.m_nMagicalDefenceRatio);
                    Int32 tem_airnumber = msc.m_nMagicalDefence / msc.m_nMagicalDefenceRatio;
                    tem_airnumber = (msc.m_nMagicalDefence % msc.m_nMagicalDefenceRatio == 0) ? tem_airnumber : (tem_airnumber + 1);
                    if (tem_airnumber > tem_airNumber)
                    {
                        tem_airNumber = tem_airnumber;
                    }
                }
                // Worked example: HP 250 / ratio 100 gives 3 and physics attack 40 / ratio 20
                // gives 2. The maximum is 3, and with cost 2 the acupoint's air number is 6.
                ac.m_nAirNumber = tem_airNumber * ac.m_nAcupointCost;
                ssm.m_oAcupointDict.Add(msc.m_dwAcupointIndex, ac);
                // Both totals grow by the cost-scaled value, so they already include each
                // acupoint's cost.
                ssm.m_nTotalAirNumber += ac.m_nAirNumber;
                newMeridianCfg.m_nTotalMeridiansAirNumber += ac.m_nAirNumber;
            }
            return true;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Logs and returns false on the first config that ParseMeridianCfg rejects; configs
        /// processed before it stay in m_oNewMapCfg. Running Init twice on one instance throws on
        /// the first repeated key.
        /// </summary>
        public bool Init()
        {
            SortedDictionary<UInt32, MeridianCfg> cfgs = core.TableMgr.MeridianTable.GetAllMeridianCfg();
            foreach (KeyValuePair<UInt32, MeridianCfg> pair in cfgs)
            {
                NewMeridianCfg cfg = new NewMeridianCfg();
                cfg.m_oNewMeridiansMap = new Dictionary<uint, SSingleMeridian>();
                cfg.m_nTotalMeridiansAirNumber = 0;
                MeridianCfg meridian_cfg = pair.Value;
                if (!ParseMeridianCfg(cfg, meridian_cfg))
                {
                    CLogProcessor.Instance().LOG_WRN("Parse Meridian (RoleID: %d) config failed!", pair.Key);
                    return false;
                }
                m_oNewMapCfg.Add(pair.Key, cfg);
            }
            return true;
        }

        /// <summary>
        /// Returns null for unknown keys or before Init; otherwise it returns the stored instance,
        /// which all callers share.
        /// </summary>
        public NewMeridianCfg GetNewMeridianCfg(UInt32 key)
        {
            NewMeridianCfg new_meridian_cfg = null;
            if (!m_oNewMapCfg.TryGetValue(key, out new_meridian_cfg))
            {
                return null;
            }
            return new_meridian_cfg;
        }

        #endregion
    }
}
