/*
 * Turns a kungfu table row into a standalone KungfuItem holding cost, level requirement, exchange
 * values, source IDs, compound requirements and attribute effects. The row is looked up by ID
 * through the core's table manager. KungfuMgr keeps only the CCore reference and reads the table
 * on every call, so it holds no cached state. GetNeedExchangeValue and GetExchangeValue each read
 * a single field, while FindHeroGrowItem builds the full item with fresh collections per call.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// KungfuCompoundDict maps each ID from the row's compound list to the count at the same index,
    /// and oEffectList lists attribute bonuses; both are created empty, so an item returned early
    /// still has usable collections.
    /// </summary>
    public class KungfuItem : System.Object
    {
        public int nKungfuType;
        public int nCost;
        public ushort wNeedLevel;
        public UInt32 dwNeedExchangeValue;
        public UInt32 dwExchangeValue;                           // 置换值
        public Dictionary<UInt32, UInt32> KungfuCompoundDict = new Dictionary<UInt32, UInt32>();
        public List<EffectItem> oEffectList = new List<EffectItem>();
        public List<UInt32> oSourceList = new List<UInt32>();
    }

    public class KungfuMgr
    {
        CCore m_pCore;

        public KungfuMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        public UInt32 GetNeedExchangeValue(UInt32 dwKungfuID)
        {
            KungfuCfg kungfuCfg = m_pCore.TableMgr.KungfuTable.GetKungfuCfg(dwKungfuID);
            return kungfuCfg.m_dwNeedExchangeValue;
        }

        public UInt32 GetExchangeValue(UInt32 dwKungfuID)
        {
            KungfuCfg kungfuCfg = m_pCore.TableMgr.KungfuTable.GetKungfuCfg(dwKungfuID);
            return kungfuCfg.m_dwExchangeValue;
        }

        /// <summary>
        /// Returns null when the table has no row for the ID. Otherwise it copies the scalar
        /// fields, then fills the compound dictionary and effect list. If the row's compound ID and
        /// count lists differ in length, it returns early with both collections still empty.
        /// </summary>
        public KungfuItem FindHeroGrowItem(UInt32 dwKungfuID)
        {
            KungfuCfg pKungfucCfg = m_pCore.TableMgr.KungfuTable.GetKungfuCfg(dwKungfuID);
            if (null == pKungfucCfg)
            {
                return null;
            }

            KungfuItem heroGrowItem = new KungfuItem();
            heroGrowItem.nKungfuType = pKungfucCfg.m_wKungfuType;
            heroGrowItem.nCost = pKungfucCfg.m_nCost;
            heroGrowItem.wNeedLevel = pKungfucCfg.m_wNeedLevel;
            // The source list is copied, so changes to it do not reach the config row.
            heroGrowItem.oSourceList = new List<UInt32>(pKungfucCfg.m_oSource);
            heroGrowItem.dwNeedExchangeValue = pKungfucCfg.m_dwNeedExchangeValue;
            heroGrowItem.dwExchangeValue = pKungfucCfg.m_dwExchangeValue;

            // Pairs are matched by index, so the two lists must be the same length; e.g. compound
            // IDs {101, 102} with counts {3, 1} give {101:3, 102:1}.
            if (pKungfucCfg.m_oKungfuCount.Count != pKungfucCfg.m_oKungfuCompound.Count)
            {
                return heroGrowItem;
            }
            UInt32 dwSize = (UInt32)pKungfucCfg.m_oKungfuCount.Count;
            for (UInt32 i = 0; i < dwSize; ++i)
            {
                // Dictionary.Add throws ArgumentException if the same compound ID appears twice in
                // the row.
                heroGrowItem.KungfuCompoundDict.Add(pKungfucCfg.m_oKungfuCompound[(int)i], (UInt32)pKungfucCfg.m_oKungfuCount[(int)i]);
            }

            // All thirteen attributes are appended in this fixed order, including those whose
            // configured value is zero, so the effect list has exactly thirteen entries on this
            // path.
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MAX_HP, pKungfucCfg.m_dwAttrMaxHP);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_PHYSICS_ATTACK, pKungfucCfg.m_dwAttrPhysicsAttack);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MAGICAL_ATTACK, pKungfucCfg.m_dwAttrMagicalAttack);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_PHYSICS_DEFENCE, pKungfucCfg.m_dwAttrPhysicsDefence);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MAGICAL_DEFENCE, pKungfucCfg.m_dwAttrMagicalDefence);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MORTAL_RATE, pKungfucCfg.m_dwAttrMortalRate);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MORTAL_RESIST_RATE, pKungfucCfg.m_dwAttrMortalResistRate);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MORTAL_AMPLIFY, pKungfucCfg.m_dwAttrMortalAmplify);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_MORTAL_REDUCTION, pKungfucCfg.m_dwAttrMortalReduction);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_DASH_RATE, pKungfucCfg.m_dwAttrDashRate);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_DASH_REDUCTION, pKungfucCfg.m_dwAttrDashReduction);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_DAMAGE_RESIST, pKungfucCfg.m_dwAttrDamageResist);
            _AddEffectList(heroGrowItem.oEffectList, EAttribute.ATTR_DAMAGE_STRIKE, pKungfucCfg.m_dwAttrDamageStrike);
            return heroGrowItem;
        }

        /// <summary>
        /// Wraps one attribute and its value in a new EffectItem and appends it, without filtering
        /// by value.
        /// </summary>
        void _AddEffectList(List<EffectItem> oEffectList, EAttribute eAttr, UInt32 dwValue)
        {
            EffectItem effectItem = new EffectItem();
            effectItem.nAttrType = eAttr;
            effectItem.dwEffectValue = dwValue;
            oEffectList.Add(effectItem);
        }
    }

}
