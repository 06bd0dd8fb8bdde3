using System;
using System.Collections.Generic;
using OBBENOR;
using core.buff;
using core.message;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// 武将养成: the account's hero development. It sends the development requests (auto kungfu,
    /// auto skill levelup, meridian, equip refining, fragment exchange, decompose), keeps the
    /// hero data the server sends back in step, works out what development adds to a hero's
    /// attributes (kungfu, equipment, meridian, enchant) and its fighting grade, and answers the
    /// red-dot checks of the hero screens.
    ///
    /// The kungfu slots are EKungfuPos 1 to 6, in the order of HeroEquipCfg's AllEquip row
    /// (weapon, armor, hand, trousers, necklace, helmet); a hero's kungfu level is the EQuality
    /// of the row its slots are filled from.
    /// </summary>
    public class HeroDevelop
    {
        /// <summary>
        /// One line of a hero's attribute screen: the value the hero has from its template, level
        /// and star, and what development adds on top.
        /// </summary>
        public class DetailAttribute
        {
            public EAttribute attrIndex;
            public int baseValue;
            public int extraValue;

            public DetailAttribute(EAttribute eAttr, int nBaseValue, int nExtraValue)
            {
                attrIndex = eAttr;
                baseValue = nBaseValue;
                extraValue = nExtraValue;
            }

            public DetailAttribute(DetailAttribute oOther)
            {
                attrIndex = oOther.attrIndex;
                baseValue = oOther.baseValue;
                extraValue = oOther.extraValue;
            }
        }

        private const int KUNGFU_SLOT_COUNT = 6;

        /// <summary>
        /// The script function of FightingGradeScript.txt that grades one hero; it takes the
        /// HeroInfo and reads the hero's attributes through GetAttributeByType.
        /// </summary>
        private const string FIGHTING_GRADE_FUNCTION = "GetFightingGrade";

        private CAccount m_pAccount;
        private CCore m_pCore;

        // The hero being graded and its attributes, for GetSingleAttrValue while the script runs.
        private int[] m_aGradeAttrs = null;

        public HeroDevelop(CAccount pAccount, CCore pCore)
        {
            m_pAccount = pAccount;
            m_pCore = pCore;
        }

        #region requests
        public void AutoAddKungfuReq(uint dwHeroID)
        {
            PtcC2GReq_AutoAddKungfu oPtc = new PtcC2GReq_AutoAddKungfu();
            oPtc.m_dwTemplateID = dwHeroID;
            m_pCore.SendProtocol(oPtc);
        }

        public void AutoSkillLevelupReq(uint dwHeroID)
        {
            PtcC2GReq_AutoSkillLevelup oPtc = new PtcC2GReq_AutoSkillLevelup();
            oPtc.m_dwTemplateID = dwHeroID;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Spends wAirNumber meridian air of the hero on its meridians.
        /// </summary>
        public void DoMeridian(uint dwRoleID, ushort wAirNumber)
        {
            MeridianUpReqArg oArg = new MeridianUpReqArg();
            oArg.m_dwRoleID = dwRoleID;
            oArg.m_wCostMeridianAirNumber = wAirNumber;
            m_pCore.CallRpc(RpcC2GReq_MeridianUp.PROTOCOL_TYPE, oArg);
        }

        /// <summary>
        /// Refines the equipment in a hero's part with the given materials (item id to count).
        /// False, and nothing sent, when the account has no such hero.
        /// </summary>
        public bool EquipRefining(uint dwTemplateID, uint dwEquipPart, SortedDictionary<uint, uint> oItemMap)
        {
            if (m_pAccount.GetSingleHero(dwTemplateID) == null)
            {
                return false;
            }
            EquipRefiningReqArg oArg = new EquipRefiningReqArg();
            oArg.m_dwRoleID = dwTemplateID;
            oArg.m_eEquipPart = (EEquipPart)dwEquipPart;
            foreach (KeyValuePair<uint, uint> oPair in oItemMap)
            {
                oArg.m_oEquipIDMap[oPair.Key] = oPair.Value;
            }
            return m_pCore.CallRpc(RpcC2GReq_EquipRefining.PROTOCOL_TYPE, oArg);
        }

        /// <summary>
        /// Turns the given fragments (item id to count) into the kungfu dwKungfuID.
        /// </summary>
        public void KungfuFragmentExchange(uint dwKungfuID, SortedDictionary<uint, ushort> oItemMap)
        {
            PtcC2GReq_KungfuFragmentExchange oPtc = new PtcC2GReq_KungfuFragmentExchange();
            oPtc.m_bAuto = false;
            oPtc.m_dwKungfuID = dwKungfuID;
            foreach (KeyValuePair<uint, ushort> oPair in oItemMap)
            {
                oPtc.m_oKungfuMap[oPair.Key] = oPair.Value;
            }
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Breaks the given hero items (item id to count) down into fragments.
        /// </summary>
        public void HeroDecompose(SortedDictionary<uint, ushort> oItemMap)
        {
            PtcC2GReq_HeroDecompose oPtc = new PtcC2GReq_HeroDecompose();
            foreach (KeyValuePair<uint, ushort> oPair in oItemMap)
            {
                oPtc.m_oHeroFragment[oPair.Key] = oPair.Value;
            }
            m_pCore.SendProtocol(oPtc);
        }
        #endregion

        #region updates from the server
        /// <summary>
        /// Called before the new hero is stored, so a hero the account did not have yet is known
        /// here as a first get.
        /// </summary>
        public void UpdateFirstGetHero(uint dwHeroID)
        {
            if (m_pAccount.GetSingleHero(dwHeroID) == null)
            {
                CLogProcessor.Instance().LOG_INF("HeroDevelop::UpdateFirstGetHero, new hero:{0}", dwHeroID);
            }
        }

        public void UpdateHeroLevel(List<HeroLevelInfo> oHeroLevels)
        {
            for (int i = 0; i < oHeroLevels.Count; ++i)
            {
                HeroLevelInfo oLevel = oHeroLevels[i];
                HeroInfo oHero = m_pAccount.GetSingleHero(oLevel.m_dwHeroID);
                if (oHero == null)
                {
                    continue;
                }
                bool bLevelUp = oLevel.m_wLevel > oHero.m_wLevel;
                oHero.m_wLevel = oLevel.m_wLevel;
                oHero.m_dwHeroExp = oLevel.m_dwExp;
                if (bLevelUp)
                {
                    m_pCore.MessageDispatcher.PostMessage(new HeroLevelupMessage(oLevel.m_dwHeroID, ECliRetCode.ECRC_SUCCESS));
                }
                m_pCore.NoticeProcessor.UpdateHeroNotice(oLevel.m_dwHeroID);
            }
        }

        public void UpdateKungfuInfo(uint dwHeroID, SortedDictionary<EKungfuPos, uint> oKungfuInfo)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return;
            }
            SortedDictionary<EKungfuPos, uint> oOld = oHero.m_oKungfuInfo;
            // The protocol object is reused, so the map is copied.
            oHero.m_oKungfuInfo = new SortedDictionary<EKungfuPos, uint>(oKungfuInfo);
            foreach (KeyValuePair<EKungfuPos, uint> oPair in oHero.m_oKungfuInfo)
            {
                if (!oOld.ContainsKey(oPair.Key))
                {
                    m_pCore.MessageDispatcher.PostMessage(new LearnKungfuMessage(dwHeroID, oPair.Key, ECliRetCode.ECRC_SUCCESS));
                }
            }
        }

        public void UpdateSkillLevel(uint dwHeroID, List<SkillInfo> oSkills)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return;
            }
            Dictionary<ushort, ushort> oOldLevels = new Dictionary<ushort, ushort>();
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                oOldLevels[oHero.m_oSkillLevel[i].m_wSkillGroupID] = oHero.m_oSkillLevel[i].m_wSkillLevel;
            }
            oHero.m_oSkillLevel = new List<SkillInfo>();
            for (int i = 0; i < oSkills.Count; ++i)
            {
                SkillInfo oSkill = new SkillInfo();
                oSkill.m_wSkillGroupID = oSkills[i].m_wSkillGroupID;
                oSkill.m_wSkillLevel = oSkills[i].m_wSkillLevel;
                oHero.m_oSkillLevel.Add(oSkill);

                ushort wOldLevel = 0;
                oOldLevels.TryGetValue(oSkill.m_wSkillGroupID, out wOldLevel);
                if (oSkill.m_wSkillLevel != wOldLevel)
                {
                    m_pCore.MessageDispatcher.PostMessage(new SkillLevelupMessage(dwHeroID, oSkill.m_wSkillGroupID, ECliRetCode.ECRC_SUCCESS));
                }
            }
        }

        public void UpdateSkillPoint(ushort wSkillPoint, uint dwAddPointTime, ushort wBuySkillPointTimes)
        {
            PlayerBasicInfo oInfo = m_pAccount.AccountInfo.m_oAccountMainData.m_oPlayerBasicInfo;
            oInfo.m_wSkillPoint = wSkillPoint;
            oInfo.m_dwAddSkillPointTime = dwAddPointTime;
            m_pAccount.UpdateTodaySkillBuyCount(wBuySkillPointTimes);
        }

        public void UpdateEquipInfo(uint dwRoleID, SortedDictionary<EEquipPart, EquipData> oEquipInfo)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwRoleID);
            if (oHero == null)
            {
                return;
            }
            oHero.m_oEquipInfo = new SortedDictionary<EEquipPart, EquipData>();
            foreach (KeyValuePair<EEquipPart, EquipData> oPair in oEquipInfo)
            {
                oHero.m_oEquipInfo[oPair.Key] = oPair.Value.Clone() as EquipData;
            }
        }

        public void UpdateSuitID(uint dwHeroID, ushort wSuitID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero != null)
            {
                oHero.m_wSuitID = wSuitID;
            }
        }

        public void UpdateYokeSkill(uint dwHeroID, SortedDictionary<uint, ushort> oYokeSkill)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero != null)
            {
                oHero.m_oYokeSkill = new SortedDictionary<uint, ushort>(oYokeSkill);
            }
        }

        public void OnSublimateSuccess(uint dwHeroID, ushort wNewSublimateLevel)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero != null)
            {
                oHero.m_wSublimateLevel = wNewSublimateLevel;
            }
        }
        #endregion

        #region heroes and skills
        /// <summary>
        /// The fully developed version of a hero (EnChou fights): the account's level, the
        /// highest kungfu row with every slot filled, every skill at the hero's level.
        /// </summary>
        public HeroInfo CreateMaxHeroInfo(uint dwHeroID, ushort wStarLevel)
        {
            HeroInfo oHero = m_pAccount.CreateTempHero(dwHeroID);
            if (oHero == null)
            {
                return null;
            }
            oHero.m_wStarLevel = wStarLevel;
            oHero.m_wLevel = m_pAccount.GetLevel();

            HeroEquipCfg oEquipCfg = m_pCore.TableMgr.HeroEquipTable.GetHeroEquipCfg(dwHeroID);
            if (oEquipCfg != null && oEquipCfg.m_oQualityEquip.Count > 0)
            {
                EQuality eMaxQuality = EQuality.QUALITY_NONE;
                foreach (KeyValuePair<EQuality, AllEquip> oPair in oEquipCfg.m_oQualityEquip)
                {
                    eMaxQuality = oPair.Key;
                }
                oHero.m_wKungfuLevel = (ushort)eMaxQuality;
                uint[] aSlots = _GetKungfuSlots(oEquipCfg.m_oQualityEquip[eMaxQuality]);
                for (int i = 0; i < aSlots.Length; ++i)
                {
                    if (aSlots[i] > 0)
                    {
                        oHero.m_oKungfuInfo[(EKungfuPos)(i + 1)] = aSlots[i];
                    }
                }
            }

            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                oHero.m_oSkillLevel[i].m_wSkillLevel = oHero.m_wLevel;
            }
            return oHero;
        }

        /// <summary>
        /// The skill ids a hero can cast: those of its learned skill groups that are not buffs.
        /// </summary>
        public List<ushort> GetAllCanCastSkill(HeroInfo oHero)
        {
            List<ushort> oSkills = new List<ushort>();
            if (oHero == null)
            {
                return oSkills;
            }
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                if (oHero.m_oSkillLevel[i].m_wSkillLevel == 0)
                {
                    continue;
                }
                SkillGroupConf oGroup = m_pCore.TableMgr.SkillGroupTable.GetSkillGroupConf(oHero.m_oSkillLevel[i].m_wSkillGroupID);
                if (oGroup == null || oGroup.m_bIsBuff)
                {
                    continue;
                }
                for (int j = 0; j < oGroup.m_oSkillIDs.Count; ++j)
                {
                    if (!oSkills.Contains(oGroup.m_oSkillIDs[j]))
                    {
                        oSkills.Add(oGroup.m_oSkillIDs[j]);
                    }
                }
            }
            return oSkills;
        }

        /// <summary>
        /// Puts the buffs of a battle hero's passive skill groups and of its yoke skills on the
        /// unit, at the level the hero has them.
        /// </summary>
        public void AddBuff(CUnit pUnit)
        {
            HeroInfo oHero = pUnit.HeroInfo;
            BuffList oBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (oHero == null || oBuffList == null)
            {
                return;
            }
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                _AddGroupBuff(pUnit, oBuffList, oHero.m_oSkillLevel[i].m_wSkillGroupID, oHero.m_oSkillLevel[i].m_wSkillLevel, true);
            }
            foreach (KeyValuePair<uint, ushort> oPair in oHero.m_oYokeSkill)
            {
                _AddGroupBuff(pUnit, oBuffList, (ushort)oPair.Key, oPair.Value, false);
            }
        }

        private void _AddGroupBuff(CUnit pUnit, BuffList oBuffList, ushort wGroupID, ushort wLevel, bool bOnlyBuffGroup)
        {
            if (wLevel == 0)
            {
                return;
            }
            SkillGroupConf oGroup = m_pCore.TableMgr.SkillGroupTable.GetSkillGroupConf(wGroupID);
            if (oGroup == null || (bOnlyBuffGroup && !oGroup.m_bIsBuff))
            {
                return;
            }
            for (int i = 0; i < oGroup.m_oBuffIDs.Count; ++i)
            {
                oBuffList.AddBuff(oGroup.m_oBuffIDs[i], wLevel, pUnit.UnitID, EBuffSource.Buff, 0);
            }
        }

        public int GetTotalSkillLevel(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return 0;
            }
            int nTotal = 0;
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                nTotal += oHero.m_oSkillLevel[i].m_wSkillLevel;
            }
            return nTotal;
        }

        /// <summary>
        /// The star level of an owned hero, 0 for a hero the account does not have.
        /// </summary>
        public ushort GetHeroStarLevel(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            return oHero == null ? (ushort)0 : oHero.m_wStarLevel;
        }

        /// <summary>
        /// How many fragments (soul items) of the hero the bag holds.
        /// </summary>
        public uint GetHeroFragmentCount(uint dwHeroID)
        {
            foreach (KeyValuePair<uint, HeroItemTableCfg> oPair in m_pCore.TableMgr.HeroItemTable.GetAllHeroItemTableCfg())
            {
                if (oPair.Value.m_dwHeroID == dwHeroID)
                {
                    return m_pAccount.ItemBag.GetItemCount(oPair.Value.m_dwFragmentItemID);
                }
            }
            return 0;
        }

        /// <summary>
        /// The fragments needed to reach a star level (to call a hero, its starting star).
        /// </summary>
        public uint GetNeedSoulNumber(ushort wStarLevel)
        {
            HeroEvolutionCfg oCfg = m_pCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(wStarLevel);
            return oCfg == null ? 0 : oCfg.m_dwNeededSoulNum;
        }

        /// <summary>
        /// What passing the hero's development on costs: its level, kungfu row, equipment,
        /// skills and enchant, priced by the inherit tables.
        /// </summary>
        public uint GetInheritCost(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return 0;
            }
            uint dwCost = 0;
            InheritLevelConf oLevelConf = m_pCore.TableMgr.InheritLevelTable.GetInheritLevelConf(oHero.m_wLevel);
            if (oLevelConf != null)
            {
                dwCost += oLevelConf.m_dwHeroCost;
            }
            InheritQualityConf oQualityConf = m_pCore.TableMgr.InheritQualityTable.GetInheritQualityConf(oHero.m_wKungfuLevel);
            if (oQualityConf != null)
            {
                dwCost += oQualityConf.m_dwKungfuCost;
            }
            foreach (KeyValuePair<EEquipPart, EquipData> oPair in oHero.m_oEquipInfo)
            {
                oLevelConf = m_pCore.TableMgr.InheritLevelTable.GetInheritLevelConf(oPair.Value.m_wEquipLevel);
                if (oLevelConf != null)
                {
                    dwCost += oLevelConf.m_dwEquipCost;
                }
            }
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                oLevelConf = m_pCore.TableMgr.InheritLevelTable.GetInheritLevelConf(oHero.m_oSkillLevel[i].m_wSkillLevel);
                if (oLevelConf != null)
                {
                    dwCost += oLevelConf.m_dwSkillCost;
                }
            }
            foreach (KeyValuePair<EKungfuPos, uint> oPair in oHero.m_oEnchantInfo)
            {
                oQualityConf = m_pCore.TableMgr.InheritQualityTable.GetInheritQualityConf((ushort)oPair.Value);
                if (oQualityConf != null)
                {
                    dwCost += oQualityConf.m_dwEnchantCost;
                }
            }
            return dwCost;
        }
        #endregion

        #region attributes and fighting grade
        /// <summary>
        /// The attribute a hero's template gives at the start (role table), 0 for an unknown hero.
        /// </summary>
        public int GetInitAttrValue(uint dwHeroID, EAttribute eAttr)
        {
            RoleItem oRole = m_pCore.RoleTableMgr.GetRole(dwHeroID);
            if (oRole == null)
            {
                return 0;
            }
            switch (eAttr)
            {
                case EAttribute.ATTR_MAX_HP: return oRole.HP;
                case EAttribute.ATTR_PHYSICS_ATTACK: return oRole.PhysicsAttack;
                case EAttribute.ATTR_MAGICAL_ATTACK: return oRole.MagicalAttack;
                case EAttribute.ATTR_PHYSICS_DEFENCE: return oRole.PhysicsDefence;
                case EAttribute.ATTR_MAGICAL_DEFENCE: return oRole.MagicalDefence;
                case EAttribute.ATTR_MORTAL_RATE: return oRole.MortalRate;
                case EAttribute.ATTR_MORTAL_RESIST_RATE: return oRole.MortalResistRate;
                case EAttribute.ATTR_MORTAL_AMPLIFY: return oRole.MortalAmplify;
                case EAttribute.ATTR_MORTAL_REDUCTION: return oRole.MortalReduction;
                case EAttribute.ATTR_DASH_RATE: return oRole.DashRate;
                case EAttribute.ATTR_DASH_REDUCTION: return oRole.DashReduction;
                case EAttribute.ATTR_DAMAGE_RESIST: return oRole.DamageResist;
                case EAttribute.ATTR_DAMAGE_STRIKE: return oRole.DamageStrike;
            }
            return 0;
        }

        /// <summary>
        /// An attribute of the hero being graded, development included; only meaningful while
        /// GetHeroFightingGrade runs the grading script (GetAttributeByType).
        /// </summary>
        public int GetSingleAttrValue(EAttribute eAttr)
        {
            if (m_aGradeAttrs == null || (int)eAttr < 0 || (int)eAttr >= m_aGradeAttrs.Length)
            {
                return 0;
            }
            return m_aGradeAttrs[(int)eAttr];
        }

        public int GetHeroFightingGrade(uint dwHeroID)
        {
            return GetHeroFightingGrade(m_pAccount.GetSingleHero(dwHeroID));
        }

        /// <summary>
        /// Grades a hero with the FightingGradeScript function; 0 when there is no hero or the
        /// script has no grading function.
        /// </summary>
        public int GetHeroFightingGrade(HeroInfo oHero)
        {
            if (oHero == null || m_pCore.FightingGradeMgr == null)
            {
                return 0;
            }
            core.script.function.IFunction oFunc = m_pCore.FightingGradeMgr.Parser.GetFunction(FIGHTING_GRADE_FUNCTION, 1) as core.script.function.IFunction;
            if (oFunc == null)
            {
                CLogProcessor.Instance().LOG_WRN("HeroDevelop::GetHeroFightingGrade, no script function {0}", FIGHTING_GRADE_FUNCTION);
                return 0;
            }
            int[] aOldAttrs = m_aGradeAttrs;
            m_aGradeAttrs = _CalcAttributes(oHero, true);
            try
            {
                object oResult = m_pCore.FightingGradeMgr.Parser.CallFunction<object>(oFunc, m_pCore.FightingGradeMgr.Runtime, oHero);
                return oResult == null ? 0 : Convert.ToInt32(oResult);
            }
            finally
            {
                m_aGradeAttrs = aOldAttrs;
            }
        }

        /// <summary>
        /// The grade the client's screens show for an owned hero.
        /// </summary>
        public int GetHeroFightingGradeForU3D(uint dwHeroID)
        {
            return GetHeroFightingGrade(dwHeroID);
        }

        /// <summary>
        /// Highest fighting grade first.
        /// </summary>
        public void SortHeroByFighting(List<HeroInfo> oHeros)
        {
            Dictionary<uint, int> oGrades = new Dictionary<uint, int>();
            for (int i = 0; i < oHeros.Count; ++i)
            {
                oGrades[oHeros[i].m_dwTemplateID] = GetHeroFightingGradeForU3D(oHeros[i].m_dwTemplateID);
            }
            oHeros.Sort(delegate (HeroInfo oLeft, HeroInfo oRight)
            {
                return oGrades[oRight.m_dwTemplateID].CompareTo(oGrades[oLeft.m_dwTemplateID]);
            });
        }

        /// <summary>
        /// The attributes of an owned hero, each with its base and its development part; lines
        /// where both are 0 are left out.
        /// </summary>
        public List<DetailAttribute> GetDetailAttributes(int nHeroID)
        {
            List<DetailAttribute> oResult = new List<DetailAttribute>();
            HeroInfo oHero = m_pAccount.GetSingleHero((uint)nHeroID);
            if (oHero == null)
            {
                return oResult;
            }
            int[] aBase = _CalcAttributes(oHero, false);
            int[] aTotal = _CalcAttributes(oHero, true);
            for (int i = 0; i < aBase.Length; ++i)
            {
                if (aBase[i] == 0 && aTotal[i] == 0)
                {
                    continue;
                }
                oResult.Add(new DetailAttribute((EAttribute)i, aBase[i], aTotal[i] - aBase[i]));
            }
            return oResult;
        }

        /// <summary>
        /// Adds what development gives to a hero unit whose attributes have just been set from
        /// its template, level and star (Attributes.PostInit), and fills its HP to the new max.
        /// </summary>
        public void AddHeroDevelop(CUnit pUnit)
        {
            HeroInfo oHero = pUnit.HeroInfo;
            IAttributes oAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (oHero == null || oAttr == null)
            {
                return;
            }
            int[] aBase = _CalcAttributes(oHero, false);
            int[] aTotal = _CalcAttributes(oHero, true);
            for (int i = 0; i < aBase.Length; ++i)
            {
                if (i == (int)EAttribute.ATTR_HP || aTotal[i] == aBase[i])
                {
                    continue;
                }
                oAttr[(EAttribute)i] = oAttr[(EAttribute)i] + aTotal[i] - aBase[i];
            }
            oAttr[EAttribute.ATTR_HP] = oAttr[EAttribute.ATTR_MAX_HP];
        }

        /// <summary>
        /// A hero's attributes the way Attributes.InitAttrWithGrowValue works them out, with or
        /// without development. Development that names an additional or percent attribute goes
        /// in before the final values are made from them; the rest is added to the final values.
        /// </summary>
        private int[] _CalcAttributes(HeroInfo oHero, bool bWithDevelop)
        {
            int[] aAttrs = new int[(int)EAttribute.ATTR_END];
            RoleItem oRole = m_pCore.RoleTableMgr.GetRole(oHero.m_dwTemplateID);
            if (oRole == null)
            {
                return aAttrs;
            }
            AttributeGrowItem oGrowItem = m_pCore.AttributeGrowMgr.GetAttributeGrowItem(oHero.m_dwTemplateID);
            int nLevel = oGrowItem == null ? 0 : oHero.m_wLevel;
            int nGrowRate = 0;
            HeroEvolutionCfg oEvolution = m_pCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg(oHero.m_wStarLevel);
            if (oEvolution != null)
            {
                nGrowRate = (int)oEvolution.m_dwGrowRate;
            }
            for (int i = 0; i < aAttrs.Length; ++i)
            {
                aAttrs[i] = AttributeCalcFormula.CalcAttribute((EAttribute)i, nLevel, nGrowRate, oRole, oGrowItem, oHero.m_wStarLevel);
            }

            Dictionary<EAttribute, int> oDevelop = bWithDevelop ? _GetDevelopAttributes(oHero, oRole) : new Dictionary<EAttribute, int>();
            foreach (KeyValuePair<EAttribute, int> oPair in oDevelop)
            {
                if (!_IsFinalAttribute(oPair.Key) && (int)oPair.Key < aAttrs.Length)
                {
                    aAttrs[(int)oPair.Key] += oPair.Value;
                }
            }
            aAttrs[(int)EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue(aAttrs[(int)EAttribute.ATTR_ADDITIONAL_MAX_HP], aAttrs[(int)EAttribute.ATTR_MAX_HP_PERCENT]);
            aAttrs[(int)EAttribute.ATTR_PHYSICS_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(aAttrs[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_ATTACK], aAttrs[(int)EAttribute.ATTR_PHYSICS_ATTACK_PERCENT]);
            aAttrs[(int)EAttribute.ATTR_MAGICAL_ATTACK] = AttributeCalcFormula.CalcFinalAttributeValue(aAttrs[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_ATTACK], aAttrs[(int)EAttribute.ATTR_MAGICAL_ATTACK_PERCENT]);
            aAttrs[(int)EAttribute.ATTR_PHYSICS_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(aAttrs[(int)EAttribute.ATTR_ADDITIONAL_PHYSICS_DEFENCE], aAttrs[(int)EAttribute.ATTR_PHYSICS_DEFENCE_PERCENT]);
            aAttrs[(int)EAttribute.ATTR_MAGICAL_DEFENCE] = AttributeCalcFormula.CalcFinalAttributeValue(aAttrs[(int)EAttribute.ATTR_ADDITIONAL_MAGICAL_DEFENCE], aAttrs[(int)EAttribute.ATTR_MAGICAL_DEFENCE_PERCENT]);
            foreach (KeyValuePair<EAttribute, int> oPair in oDevelop)
            {
                if (_IsFinalAttribute(oPair.Key))
                {
                    aAttrs[(int)oPair.Key] += oPair.Value;
                }
            }
            aAttrs[(int)EAttribute.ATTR_HP] = aAttrs[(int)EAttribute.ATTR_MAX_HP];
            return aAttrs;
        }

        private static bool _IsFinalAttribute(EAttribute eAttr)
        {
            return eAttr == EAttribute.ATTR_MAX_HP || eAttr == EAttribute.ATTR_PHYSICS_ATTACK || eAttr == EAttribute.ATTR_MAGICAL_ATTACK
                || eAttr == EAttribute.ATTR_PHYSICS_DEFENCE || eAttr == EAttribute.ATTR_MAGICAL_DEFENCE;
        }

        /// <summary>
        /// What kungfu, equipment, meridians and enchant add to a hero.
        /// </summary>
        private Dictionary<EAttribute, int> _GetDevelopAttributes(HeroInfo oHero, RoleItem oRole)
        {
            Dictionary<EAttribute, int> oResult = new Dictionary<EAttribute, int>();

            foreach (KeyValuePair<EKungfuPos, uint> oPair in oHero.m_oKungfuInfo)
            {
                KungfuItem oKungfu = m_pCore.KungfuMgr.FindHeroGrowItem(oPair.Value);
                if (oKungfu == null)
                {
                    continue;
                }
                for (int i = 0; i < oKungfu.oEffectList.Count; ++i)
                {
                    _Add(oResult, oKungfu.oEffectList[i].nAttrType, (int)oKungfu.oEffectList[i].dwEffectValue);
                }
            }

            // An equipment piece gives its initial attributes plus its growth for each level.
            foreach (KeyValuePair<EEquipPart, EquipData> oPair in oHero.m_oEquipInfo)
            {
                EquipCfg oEquip = m_pCore.TableMgr.EquipTable.GetEquipCfg(oPair.Value.m_dwEquipID);
                if (oEquip == null)
                {
                    continue;
                }
                int nLevel = oPair.Value.m_wEquipLevel;
                _Add(oResult, EAttribute.ATTR_MAX_HP, (int)(oEquip.m_dwInitAttrMaxHP + oEquip.m_dwAttrMaxHP * nLevel));
                _Add(oResult, EAttribute.ATTR_PHYSICS_ATTACK, (int)(oEquip.m_dwInitAttrPhysicsAttack + oEquip.m_dwAttrPhysicsAttack * nLevel));
                _Add(oResult, EAttribute.ATTR_MAGICAL_ATTACK, (int)(oEquip.m_dwInitAttrMagicalAttack + oEquip.m_dwAttrMagicalAttack * nLevel));
                _Add(oResult, EAttribute.ATTR_PHYSICS_DEFENCE, (int)(oEquip.m_dwInitAttrPhysicsDefence + oEquip.m_dwAttrPhysicsDefence * nLevel));
                _Add(oResult, EAttribute.ATTR_MAGICAL_DEFENCE, (int)(oEquip.m_dwInitAttrMagicalDefence + oEquip.m_dwAttrMagicalDefence * nLevel));
            }

            foreach (KeyValuePair<EAttribute, int> oPair in oHero.m_oMeridianInfo)
            {
                _Add(oResult, oPair.Key, oPair.Value);
            }

            // Enchant levels are qualities; each slot gives the attributes of its quality's row.
            NewEnchantCfg oEnchantCfg = m_pCore.NewEnchantTableMgr.GetNewEnchantCfg(oRole.PurifySuitNumber);
            if (oEnchantCfg != null)
            {
                foreach (KeyValuePair<EKungfuPos, uint> oPair in oHero.m_oEnchantInfo)
                {
                    EnchantInfo oInfo;
                    EnchantDetailsInfo oDetails;
                    if (!oEnchantCfg.m_oNewEnchantCfgDict.TryGetValue(oPair.Key, out oInfo)
                        || !oInfo.m_oEnchantDetailsInfoDic.TryGetValue((EQuality)oPair.Value, out oDetails))
                    {
                        continue;
                    }
                    foreach (KeyValuePair<EAttribute, int> oAttr in oDetails.m_oAddedAttrDict)
                    {
                        _Add(oResult, oAttr.Key, oAttr.Value);
                    }
                }
            }
            return oResult;
        }

        private static void _Add(Dictionary<EAttribute, int> oAttrs, EAttribute eAttr, int nValue)
        {
            if (nValue == 0)
            {
                return;
            }
            int nOld = 0;
            oAttrs.TryGetValue(eAttr, out nOld);
            oAttrs[eAttr] = nOld + nValue;
        }
        #endregion

        #region red dots
        /// <summary>
        /// A hero the account does not have yet and whose fragments are enough to call it.
        /// </summary>
        public bool CanHeroCallingNotice(uint dwHeroID)
        {
            if (m_pAccount.GetSingleHero(dwHeroID) != null)
            {
                return false;
            }
            RoleItem oRole = m_pCore.RoleTableMgr.GetRole(dwHeroID);
            if (oRole == null)
            {
                return false;
            }
            return GetHeroFragmentCount(dwHeroID) >= GetNeedSoulNumber(oRole.StarLevel);
        }

        /// <summary>
        /// The next star is in the table, and the fragments and gold for it are there.
        /// </summary>
        public bool CanEvolutionNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return false;
            }
            HeroEvolutionCfg oNext = m_pCore.TableMgr.HeroEvolutionTable.GetHeroEvolutionCfg((ushort)(oHero.m_wStarLevel + 1));
            if (oNext == null)
            {
                return false;
            }
            return GetHeroFragmentCount(dwHeroID) >= oNext.m_dwNeededSoulNum && m_pAccount.GetGold() >= (ulong)oNext.m_nCostMoney;
        }

        /// <summary>
        /// Below the account's level, with the experience for the next level.
        /// </summary>
        public bool CanHeroLevelUp(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null || oHero.m_wLevel >= m_pAccount.GetLevel())
            {
                return false;
            }
            uint dwNeededExp = m_pAccount.GetHeroLevelExp((ushort)(oHero.m_wLevel + 1));
            return dwNeededExp > 0 && oHero.m_dwHeroExp >= dwNeededExp;
        }

        /// <summary>
        /// An empty kungfu slot whose kungfu is in the bag and allowed at the hero's level.
        /// </summary>
        public bool CanKungfuNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return false;
            }
            HeroEquipCfg oEquipCfg = m_pCore.TableMgr.HeroEquipTable.GetHeroEquipCfg(dwHeroID);
            AllEquip oRow;
            if (oEquipCfg == null || !oEquipCfg.m_oQualityEquip.TryGetValue((EQuality)oHero.m_wKungfuLevel, out oRow))
            {
                return false;
            }
            uint[] aSlots = _GetKungfuSlots(oRow);
            for (int i = 0; i < aSlots.Length; ++i)
            {
                if (aSlots[i] == 0 || oHero.m_oKungfuInfo.ContainsKey((EKungfuPos)(i + 1)))
                {
                    continue;
                }
                KungfuCfg oKungfu = m_pCore.TableMgr.KungfuTable.GetKungfuCfg(aSlots[i]);
                if (oKungfu != null && oHero.m_wLevel >= oKungfu.m_wNeedLevel && m_pAccount.ItemBag.GetItemCount(aSlots[i]) > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A piece of equipment below the hero's level whose next level the gold pays for.
        /// </summary>
        public bool CanEquipNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return false;
            }
            foreach (KeyValuePair<EEquipPart, EquipData> oPair in oHero.m_oEquipInfo)
            {
                if (oPair.Value.m_wEquipLevel >= oHero.m_wLevel)
                {
                    continue;
                }
                EquipLevelCfg oLevel = m_pCore.TableMgr.EquipLevelTable.GetEquipLevelCfg(oPair.Value.m_wEquipLevel);
                if (oLevel != null && m_pAccount.GetGold() >= (ulong)oLevel.m_nLevelUpCost)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skill points left and a skill below the hero's level whose next level the gold pays
        /// for.
        /// </summary>
        public bool CanSkillNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null || m_pAccount.GetSkillPoint() == 0)
            {
                return false;
            }
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                ushort wLevel = oHero.m_oSkillLevel[i].m_wSkillLevel;
                if (wLevel == 0 || wLevel >= oHero.m_wLevel)
                {
                    continue;
                }
                SkillLevelCfg oCfg = m_pCore.TableMgr.SkillLevelTable.GetSkillLevelCfg(wLevel);
                if (oCfg != null && m_pAccount.GetGold() >= (ulong)oCfg.m_nCostMoney)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A yoke skill of the hero whose condition (star level) is met and that it has not
        /// learned yet.
        /// </summary>
        public bool CanYokeSkillNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return false;
            }
            YokeSkillCfg oCfg = m_pCore.TableMgr.YokeSkillTable.GetYokeSkillCfg(dwHeroID);
            if (oCfg == null)
            {
                return false;
            }
            foreach (KeyValuePair<uint, List<uint>> oPair in oCfg.m_oYokeSkillMap)
            {
                if (oPair.Key > oHero.m_wStarLevel)
                {
                    continue;
                }
                for (int i = 0; i < oPair.Value.Count; ++i)
                {
                    if (!oHero.m_oYokeSkill.ContainsKey(oPair.Value[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The next suit is in the table and the hero meets its kungfu, equipment, enchant and
        /// skill requirements.
        /// </summary>
        public bool CanSuitNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null)
            {
                return false;
            }
            SuitCfg oNext = m_pCore.TableMgr.SuitTable.GetSuitCfg((ushort)(oHero.m_wSuitID + 1));
            if (oNext == null || oHero.m_wKungfuLevel < oNext.m_wKungfuLevel)
            {
                return false;
            }
            foreach (KeyValuePair<EEquipPart, EquipData> oPair in oHero.m_oEquipInfo)
            {
                EquipCfg oEquip = m_pCore.TableMgr.EquipTable.GetEquipCfg(oPair.Value.m_dwEquipID);
                if (oPair.Value.m_wEquipLevel < oNext.m_wEquipLevel
                    || oEquip == null || (ushort)oEquip.m_eEquipQuality < oNext.m_wEquipQuality)
                {
                    return false;
                }
            }
            for (int nPos = 1; nPos <= KUNGFU_SLOT_COUNT && oNext.m_wEnchantLevel > 0; ++nPos)
            {
                uint dwEnchant = 0;
                oHero.m_oEnchantInfo.TryGetValue((EKungfuPos)nPos, out dwEnchant);
                if (dwEnchant < oNext.m_wEnchantLevel)
                {
                    return false;
                }
            }
            int nSkillCount = 0;
            for (int i = 0; i < oHero.m_oSkillLevel.Count; ++i)
            {
                if (oHero.m_oSkillLevel[i].m_wSkillLevel >= oNext.m_wSkillLevel)
                {
                    ++nSkillCount;
                }
            }
            return nSkillCount >= oNext.m_wSkillCount;
        }

        /// <summary>
        /// An enchant slot whose next quality the hero's level allows and the gold pays for.
        /// </summary>
        public bool CanEnchantForNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            RoleItem oRole = m_pCore.RoleTableMgr.GetRole(dwHeroID);
            if (oHero == null || oRole == null)
            {
                return false;
            }
            NewEnchantCfg oCfg = m_pCore.NewEnchantTableMgr.GetNewEnchantCfg(oRole.PurifySuitNumber);
            if (oCfg == null)
            {
                return false;
            }
            foreach (KeyValuePair<EKungfuPos, EnchantInfo> oPair in oCfg.m_oNewEnchantCfgDict)
            {
                uint dwLevel = 0;
                oHero.m_oEnchantInfo.TryGetValue(oPair.Key, out dwLevel);
                EnchantDetailsInfo oNext;
                if (!oPair.Value.m_oEnchantDetailsInfoDic.TryGetValue((EQuality)(dwLevel + 1), out oNext))
                {
                    continue;
                }
                if (oHero.m_wLevel >= oNext.m_wHeroLevel && m_pAccount.GetGold() >= (ulong)oNext.m_nEnchantCost)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The hero has meridian air to spend on meridians it has.
        /// </summary>
        public bool CanMeridianForNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            if (oHero == null || oHero.m_nMeridianAir <= 0)
            {
                return false;
            }
            return m_pCore.NewMeridianTableMgr.GetNewMeridianCfg(dwHeroID) != null;
        }

        /// <summary>
        /// The next sublimate step is in the table, every enchant slot has its quality, and the
        /// hero's level and the yuanbao are enough.
        /// </summary>
        public bool CanSublimateForNotice(uint dwHeroID)
        {
            HeroInfo oHero = m_pAccount.GetSingleHero(dwHeroID);
            RoleItem oRole = m_pCore.RoleTableMgr.GetRole(dwHeroID);
            if (oHero == null || oRole == null)
            {
                return false;
            }
            SublimateCfg oCfg = m_pCore.TableMgr.SublimateTable.GetSublimateCfg(oRole.PurifySuitNumber);
            if (oCfg == null || oHero.m_wSublimateLevel >= oCfg.m_oNodes.Count)
            {
                return false;
            }
            SublimateLevelNode oNext = oCfg.m_oNodes[oHero.m_wSublimateLevel];
            if (oHero.m_wLevel < oNext.m_wHeroLevel || m_pAccount.GetYuanBao() < oNext.m_dwYuanbao)
            {
                return false;
            }
            for (int nPos = 1; nPos <= KUNGFU_SLOT_COUNT; ++nPos)
            {
                uint dwEnchant = 0;
                oHero.m_oEnchantInfo.TryGetValue((EKungfuPos)nPos, out dwEnchant);
                if (dwEnchant < (uint)oNext.m_eQuality)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        private static uint[] _GetKungfuSlots(AllEquip oRow)
        {
            return new uint[KUNGFU_SLOT_COUNT] { oRow.m_dwWeapon, oRow.m_dwArmor, oRow.m_dwHand, oRow.m_dwTrousers, oRow.m_dwNecklace, oRow.m_dwHelmet };
        }
    }
}
