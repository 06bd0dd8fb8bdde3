/*
 * Builds a per-key index of enchant data from the purify table, grouping each entry's purify rows
 * by kungfu position and then by quality. Init must run before GetNewEnchantCfg, because lookups
 * read only the m_oNewMapCfg dictionary that Init fills. Calling Init a second time on the same
 * instance makes Dictionary.Add throw on the first repeated key. Each position's EnchantInfo also
 * keeps the sum of the needed enchant values over its qualities.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class NewEnchantTable
    {
        CCore core;

        public NewEnchantTable(CCore core)
        {
            this.core = core;
        }

       /// <summary>
       /// Keyed by the purify table's UInt16 key (logged as SuitNumber); each value holds the
       /// position-to-quality breakdown.
       /// </summary>
       private Dictionary<UInt16, NewEnchantCfg> m_oNewMapCfg = new Dictionary<UInt16, NewEnchantCfg>();

       public bool Init()
       {
           SortedDictionary<UInt16, PurifyCfg> cfgs = core.TableMgr.PurifyTable.GetAllPurifyCfg();
           foreach (KeyValuePair<UInt16, PurifyCfg> pair in cfgs)
           {
               NewEnchantCfg cfg = new NewEnchantCfg();
               cfg.m_oNewEnchantCfgDict = new Dictionary<EKungfuPos, EnchantInfo>();
               // Starts at KUNGFU_POS_END and is replaced by each row's position, so it equals the
               // current row's position by the time it is used below.
               EKungfuPos kungfupos = EKungfuPos.KUNGFU_POS_END;
               foreach (PurifyStructCfg pc in pair.Value.m_oPurifyVector)
               {
                   if (kungfupos != pc.m_eKungfuPos)
                   {
                       kungfupos = pc.m_eKungfuPos;
                   }
                   EnchantInfo enchant_info = null;
                   // Rows with the same position share one EnchantInfo, whether or not they are
                   // adjacent in the vector; a new one starts with an empty quality dictionary and
                   // a zero total.
                   if (cfg.m_oNewEnchantCfgDict.ContainsKey(kungfupos))
                   {
                       enchant_info = cfg.m_oNewEnchantCfgDict[kungfupos];
                   }
                   else 
                   {
                        enchant_info = new EnchantInfo();
                        enchant_info.m_oEnchantDetailsInfoDic = new Dictionary<EQuality, EnchantDetailsInfo>();
                        enchant_info.m_dwTotalNeededPurifyValue = 0;
                        cfg.m_oNewEnchantCfgDict.Add(kungfupos, enchant_info);
                   }
                   if (enchant_info == null)
                   {
                       CLogProcessor.Instance().LOG_WRN("PurifyInfo is null. SuitNumber: %d, EKungfuPos: %d!", pair.Key, (int)kungfupos);
                       return false;
                   }
                   EnchantDetailsInfo details_info = new EnchantDetailsInfo();
                   details_info.m_dwNeededEnchantValue = pc.m_dwNeededPurifyValue;
                   details_info.m_nEnchantCost = pc.m_nEnchantCost;
                   details_info.m_wHeroLevel = pc.m_wHeroLevel;
                   details_info.m_oAddedAttrDict = new Dictionary<EAttribute, int>();
                   // Only positive values are recorded; a zero or negative amount leaves the
                   // attribute out, so a missing key means no bonus for that attribute.
                   if (0 < pc.m_nMaxHP)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_MAX_HP, pc.m_nMaxHP);
                   }
                   if (0 < pc.m_nPhysicsAttack)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK, pc.m_nPhysicsAttack);
                   }
                   if (0 < pc.m_nPhysicsDefence)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE, pc.m_nPhysicsDefence);
                   }
                   if (0 < pc.m_nMagicalAttack)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK, pc.m_nMagicalAttack);
                   }
                   if (0 < pc.m_nMagicalDefence)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE, pc.m_nMagicalDefence);
                   }
                   if (0 < pc.m_nMortalRate)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_RATE, pc.m_nMortalRate);
                   }
                   if (0 < pc.m_nMortalResistRate)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_RESIST_RATE, pc.m_nMortalResistRate);
                   }
                   if (0 < pc.m_nMortalAmplify)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_AMPLIFY, pc.m_nMortalAmplify);
                   }
                   if (0 < pc.m_nMortalReduction)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_MORTAL_REDUCTION, pc.m_nMortalReduction);
                   }
                   if (0 < pc.m_nDashRate)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_DASH_RATE, pc.m_nDashRate);
                   }
                   if (0 < pc.m_nDashReduction)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_DASH_REDUCTION, pc.m_nDashReduction);
                   }
                   if (0 < pc.m_nDamageResist)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_DAMAGE_RESIST, pc.m_nDamageResist);
                   }
                   if (0 < pc.m_nDamageStrike)
                   {
                       details_info.m_oAddedAttrDict.Add(EAttribute.ATTR_DAMAGE_STRIKE, pc.m_nDamageStrike);
                   }
                   // A second row with the same position and quality makes Dictionary.Add throw
                   // ArgumentException.
                   enchant_info.m_oEnchantDetailsInfoDic.Add(pc.m_eQuality,details_info);
                   // Running sum per position: rows for one position needing 10, 20 and 30 leave
                   // m_dwTotalNeededPurifyValue at 60.
                   enchant_info.m_dwTotalNeededPurifyValue += details_info.m_dwNeededEnchantValue;
               }
               m_oNewMapCfg.Add(pair.Key, cfg);
           }
           return true;
       }


       /// <summary>
       /// Returns null for unknown keys, and for every key when Init has not run; otherwise it
       /// returns the stored instance itself, shared with other callers.
       /// </summary>
       public NewEnchantCfg GetNewEnchantCfg(UInt16 key)
       {
           NewEnchantCfg new_enchant_cfg = null;
           if (!m_oNewMapCfg.TryGetValue(key, out new_enchant_cfg))
           {
               return null;
           }
           return new_enchant_cfg;
       }
    }
}
