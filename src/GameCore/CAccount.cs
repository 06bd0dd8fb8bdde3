using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameCore;
using UnityEngine;
using OBBENOR;
using core.skill;
using core.buff;
using core.ativity;
using core.guild;
using core.unit;
using System;

namespace GameCore
{
    /// <summary>
    /// Owns the account record and the per-scene hero list, and reaches tables, scene, timers and
    /// the network only through m_pCore.
    /// </summary>
    public class CAccount
    {
        /// <summary>
        /// Core frame stamp taken when the home hero list was last rebuilt, so GetHomeHeroIDList
        /// rebuilds it at most once per frame.
        /// </summary>
        private uint m_dwCreateFrameBeginTime;
        /// <summary>
        /// Cleared by OnBeforeEnterScene and set only at the end of the hero-building branch of
        /// OnAfterEnterScene. While it is false, IsAllHeroDead answers false.
        /// </summary>
        private bool m_bIsAfterEnterScene;
        /// <summary>
        /// Hero unit that is in the scene right now. It is null from OnBeforeEnterScene until
        /// SetCurHero runs, and ChangeHero refuses to swap while it is null.
        /// </summary>
        private CUnit m_poCurrentHero;
        private AccountInfo m_oAccountInfo;
        private CRankMgr m_oRankMgr;
        private CArenaMgr m_oArenaMgr;
        private CCore m_pCore;
        private ICoreCallBack m_oClientCallBack;
        private HeroDevelop m_oHeroDevelop;
        /// <summary>
        /// Per-hero swap cooldown, read from global config row 1 on each scene entry. It is in the
        /// same unit as Scene.GetRemainTime, and ChangeHero posts it divided by 1000.
        /// </summary>
        private int m_nChangeHeroCD;
        /// <summary>
        /// Shared swap cooldown. OnAfterEnterScene loads it from config and then forces it to 0
        /// outside EMT_ONLINE_ARENA, which disables the shared check there.
        /// </summary>
        private int m_nPublicChangeHeroCD;
        /// <summary>
        /// Account ID to display name cache. It is created lazily and filled from each scene entry
        /// notice and from AddAccountNameList; a later name for the same ID overwrites the earlier
        /// one.
        /// </summary>
        private SortedDictionary<ulong, string> m_oAccountToName;
        /// <summary>
        /// Fund sale count that CanGetNationalWelfare() passes to its overload. It is public and is
        /// only read inside this class.
        /// </summary>
        public uint m_dwTotalFundNumber;
        /// <summary>
        /// Up to four hero template IDs shown in the home scene, rebuilt by CreateHomeHeroIDList
        /// and returned by reference from GetHomeHeroIDList.
        /// </summary>
        private List<uint> m_oVecHomeHeroIDList = new List<uint>();
        /// <summary>
        /// This account's hero units in the current scene, in the order they were created.
        /// ChangeHero, OnHeroDead, IsAllHeroDead and the cooldown queries all search this list, and
        /// it is cleared on both scene entry and scene exit.
        /// </summary>
        private List<CUnit> m_oBattleHeros = new List<CUnit>();
        private CItemBag m_oItemBag = new CItemBag();
        private CShopBag m_oShopBag = new CShopBag();
        private CTaskBag m_oTaskBag = new CTaskBag();
        private CMailBag m_oMailBag = new CMailBag();
        /// <summary>
        /// Created once and reused across scenes. It is bound and started in OnAfterEnterScene for
        /// staged hero entry, and UnInit is called on it in OnAfterLeaveScene.
        /// </summary>
        private CRoleOutTimer m_pRoleOutTimer = new CRoleOutTimer();
        /// <summary>
        /// Big-skill timer, reused across scenes in the same way. OnAfterEnterScene binds it to the
        /// battle heroes, and OnAfterLeaveScene both kills and uninitialises it.
        /// </summary>
        private CRoleBigSkillTimer m_pRoleBigSkillTimer = new CRoleBigSkillTimer();
        /// <summary>
        /// Environment.TickCount in milliseconds of the last local swap. It starts 1000 ms before
        /// construction and is overwritten on each successful local ChangeHero.
        /// </summary>
        public int m_nHeroChangeTick = Environment.TickCount - 1000;
        /// <summary>
        /// Scene remaining time at the last shared-cooldown stamp. The large start value makes
        /// stamp minus remaining time exceed any realistic cooldown. Example: remaining 120000
        /// gives 999879999, so CheckChangeHeroCD passes until a real swap stamps it.
        /// </summary>
        private int m_nPublicLastChangeHeroTick = 999999999;

        /// <summary>
        /// Stores only the core and the client callback. Bags exist already, but the record,
        /// managers and activity objects stay null until Init.
        /// </summary>
        public CAccount(CCore pCore, ICoreCallBack oClientCallBack)
        {
            m_bIsAfterEnterScene = false;
            m_pCore = pCore;
            m_oClientCallBack = oClientCallBack;
        }

        /// <summary>
        /// Returns 0 before Init. Because of that, UnitFactory lookups keyed by this ID find
        /// nothing until the record is set.
        /// </summary>
        public ulong GetAccountID()
        {
            if (m_oAccountInfo != null)
            {
                return m_oAccountInfo.m_qwAccountID;
            }
            return 0;
        }

        /// <summary>
        /// Guarded version of GetPlayerName: it returns an empty string before Init, where
        /// GetPlayerName would dereference a null record.
        /// </summary>
        public string GetAccountName()
        {
            if (m_oAccountInfo != null)
            {
                return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
            }
            return string.Empty;
        }

        /// <summary>
        /// 今天能否充值体力
        /// </summary>
        /// <returns></returns>
        public bool CanChargeTiLi()
        {
            CSecTime curTime = CSecTime.GetCurTime();
            CSecTime lastChargeTime = new CSecTime();
            lastChargeTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwLastChargeTiliTime);
            if (curTime.GetTimeModDay() == lastChargeTime.GetTimeModDay())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each bag is initialised from its own section of the record, and the bag objects are
        /// reused across calls. The rank and arena managers, HeroDevelop and the four activity
        /// objects are built anew on every call, so a second Init replaces them; HeroDevelop
        /// receives this instance.
        /// </summary>
        public void Init(AccountInfo oAccountInfo)
        {
            m_oAccountInfo = oAccountInfo;
            m_oItemBag.Init(oAccountInfo.m_oAccountMainData.m_oItemBag, m_pCore);
            m_oShopBag.Init(oAccountInfo.m_oAccountMainData.m_oShopBag, m_pCore);
            m_oTaskBag.Init(oAccountInfo.m_oAccountMainData.m_oTaskBagDBData, m_pCore);
            m_oMailBag.Init(oAccountInfo.m_oAccountSummary.m_oMailBag, m_pCore);
            m_oRankMgr = new CRankMgr(m_pCore);
            m_oArenaMgr = new CArenaMgr(m_pCore);
            m_oHeroDevelop = new HeroDevelop(this, m_pCore);
            OnlineRewards = new core.ativity.OnlineRewards(m_pCore);
            LevelRewards = new core.ativity.LevelRewards(m_pCore);
            LevelGoods = new core.ativity.LevelGoods(m_pCore);
            UnlockFeature = new core.ativity.UnlockFeature(m_pCore);
        }

        /// <summary>
        /// The four activity objects are created in Init and stay null before it; the private
        /// setters keep callers outside the class from replacing them.
        /// </summary>
        public core.ativity.OnlineRewards OnlineRewards { get; private set; }
        public core.ativity.LevelRewards LevelRewards { get; private set; }
        public core.ativity.LevelGoods LevelGoods { get; private set; }
        public core.ativity.UnlockFeature UnlockFeature { get; private set; }

        public CItemBag ItemBag
        {
            get { return m_oItemBag; }
        }
        public CTaskBag TaskBag
        {
            get { return m_oTaskBag; }
        }
        public CMailBag MailBag
        {
            get { return m_oMailBag; }
        }
        public CShopBag ShopBag
        {
            get { return m_oShopBag; }
        }
        public CRankMgr RankMgr
        {
            get { return m_oRankMgr; }
        }
        public CArenaMgr ArenaMgr
        {
            get { return m_oArenaMgr; }
        }
        public CUnit CurHero
        {
            get { return m_poCurrentHero; }
        }

        private void OnChangeCampaignMissionStatus()
        {
        }

        /// <summary>
        /// Called first when leaving a scene. It stops the player AI timer and empties the hero
        /// list, so lookups by role ID fail from this point.
        /// </summary>
        public void OnBeforeLeaveScene()
        {
            m_pCore.PlayerAiTimer.UnInit();
            m_oBattleHeros.Clear();
        }

        /// <summary>
        /// Runs after OnBeforeLeaveScene. The big-skill timer is removed from TimerMgr, the scene
        /// controller is told only when both the scene and its controller exist, both timers are
        /// uninitialised, and the block resource cache is emptied.
        /// </summary>
        public void OnAfterLeaveScene(ushort wMapID)
        {
            m_pCore.TimerMgr.KillTimer(m_pRoleBigSkillTimer);
            if (m_pCore.Scene != null && m_pCore.Scene.SceneController != null)
            {
                m_pCore.Scene.SceneController.OnAfterLeaveScene(wMapID);
            }
            if (m_pRoleOutTimer != null)
            {
                m_pRoleOutTimer.UnInit();
            }
            if (m_pRoleBigSkillTimer != null)
            {
                m_pRoleBigSkillTimer.UnInit();
            }
            CBlockResMgr.Instance.ClearAll();
        }

        /// <summary>
        /// Same field as GetAccountName but without the null guard, so it needs Init first.
        /// </summary>
        public string GetPlayerName()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName;
        }

        /// <summary>
        /// 请求改名
        /// </summary>
        /// <param name="strAccountName"></param>
        public void ReqRename(string strAccountName)
        {
            PtcC2GReq_RenameAccount oPtc = new PtcC2GReq_RenameAccount();
            oPtc.m_strAccountName = strAccountName;
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// Writes the level into the record first and then informs the hundreds-towers module, so
        /// that module reads the new level.
        /// </summary>
        public void SetVIPLevel(byte btVipLevel)
        {
            m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel = btVipLevel;
            m_pCore.GetHundredsTowers().OnVipChange(btVipLevel);
        }

        /// <summary>
        /// 改名成功后
        /// </summary>
        /// <param name="strAccountName"></param>
        public void Rename(string strAccountName)
        {
            m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName = strAccountName;
            RenameAccountMessage oMsg = new RenameAccountMessage(strAccountName, ECliRetCode.ECRC_SUCCESS);
            m_pCore.MessageDispatcher.PostMessage(oMsg);
        }

        public uint GetHeadImageID()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHeadImageID;
        }

        /// <summary>
        /// Sends the wish through CallRpc; the stored image changes only when SetHeadImage is
        /// called.
        /// </summary>
        public void ReqSetHeadImage(uint dwHeadImageID)
        {
            SetHeadImageIDArg oArg = new SetHeadImageIDArg();
            oArg.m_dwHeadImageID = dwHeadImageID;
            m_pCore.CallRpc(221, oArg);
        }

        public void SetHeadImage(uint dwHeadImageID)
        {
            m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwHeadImageID = dwHeadImageID;
        }

        /// <summary>
        /// Same pattern as the head image: the RPC carries the wish, and SetSex stores the
        /// confirmed value.
        /// </summary>
        public void ReqSetSex(ESex eSex)
        {
            SetSexArg oArg = new SetSexArg();
            oArg.m_eSex = eSex;
            m_pCore.CallRpc(222, oArg);
        }

        public void SetSex(ESex eSex)
        {
            m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_eSex = eSex;
        }

        /// <summary>
        /// Resets scene state before entry. Until OnAfterEnterScene or UpdateBattelHeros fills the
        /// list, ChangeHero fails and IsAllHeroDead returns false.
        /// </summary>
        public void OnBeforeEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            m_oBattleHeros.Clear();
            m_poCurrentHero = null;
            m_bIsAfterEnterScene = false;
        }

        /// <summary>
        /// Replaces the list with every hero unit UnitFactory holds for this account ID. In
        /// EMT_REAL_ZHENGBA it removes the first unit whose original faction is the system faction
        /// 2 and returns early if that faction row is missing. The first remaining unit becomes the
        /// current hero.
        /// </summary>
        public void UpdateBattelHeros()
        {
            m_oBattleHeros = m_pCore.UnitFactory.GetHeroList(GetAccountID());
            if (m_pCore.Scene != null && m_pCore.Scene.MapCfg.MapType == EMapType.EMT_REAL_ZHENGBA)
            {
                SystemFactionConf oSystemFactionConf = m_pCore.TableMgr.SystemFactionTable.GetSystemFactionConf(1);
                if (oSystemFactionConf == null)
                {
                    return;
                }
                for (int i = 0; i < m_oBattleHeros.Count; i++)
                {
                    if (m_oBattleHeros[i].OriginalFactionID == oSystemFactionConf.m_wFactionID2)
                    {
                        // The break stops after one removal, so at most one unit leaves the list,
                        // and no index is skipped after RemoveAt.
                        m_oBattleHeros.RemoveAt(i);
                        break;
                    }
                }
            }
            if (m_oBattleHeros.Count > 0)
            {
                SetCurHero(m_oBattleHeros[0]);
            }
        }

        public void SetCurHero(CUnit pUnit)
        {
            m_poCurrentHero = pUnit;
        }

        /// <summary>
        /// 领取充值奖励
        /// </summary>
        public void GaveChargeReward()
        {
            PtcC2GReq_ChargeReward oPtc = new PtcC2GReq_ChargeReward();
            m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// 首充剩余可领取奖励
        /// </summary>
        /// <returns></returns>
        public ulong GetFirstReChargeReward()
        {
            ulong qwRemain = m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwFirstChargeTotalReward - m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwFirstChargeHasReward;
            return qwRemain;
        }

        /// <summary>
        /// Creates the map on first use; a repeated ID overwrites the stored name.
        /// </summary>
        public void AddAccountNameList(ulong accID, string strName)
        {
            if (m_oAccountToName == null)
            {
                m_oAccountToName = new SortedDictionary<ulong, string>();
            }
            m_oAccountToName[accID] = strName;
        }

        /// <summary>
        /// Runs after a map loads. It merges name data, builds and places hero units for the eight
        /// listed map types outside map 1, then calls the scene controller, loads the cooldowns,
        /// starts the AI timer outside map 1 and loads scene skills last.
        /// </summary>
        public void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
        {
            // Resets the swap flag so HasChangePlayer reflects only swaps made in this scene.
            m_bHasChangePlayer = false;
            m_pCore.PlayerAiTimer.m_pJumpTimeRecoverTimer.OnEnterScene();
            m_pCore.PathMgr.JumpedTimes = 0;
            if (m_oAccountToName == null)
            {
                m_oAccountToName = new SortedDictionary<ulong, string>();
            }
            // Names from this notice overwrite cached names with the same account ID; cached
            // entries for other IDs stay.
            foreach (var pair in oNtfEnterSceneInfo.m_oMapAccountName)
            {
                m_oAccountToName[pair.Key] = pair.Value;
            }
            // Map ID 1 follows its own path here and further on: it creates no heroes and starts
            // no player AI timer.
            if (m_pCore.Scene.MapID == 1)
            {
                CUnit.EndRemoveHandle();
            }
            else
            {
                CUnit.StartAddHandler();
            }

            EMapType eMapType = m_pCore.Scene.MapCfg.MapType;
            // Only these eight map types build hero units here. Other types rely on other code to
            // fill the list, for example UpdateBattelHeros.
            if (m_pCore.Scene.MapID != 1 &&
                (eMapType == EMapType.EMT_CAMPAIGN || eMapType == EMapType.EMT_WUSHUANG || eMapType == EMapType.EMT_OFFLINE_ARENA
                || eMapType == EMapType.EMT_ZHENGBA || eMapType == EMapType.EMT_ENCHOU || eMapType == EMapType.EMT_TAOHUA
                || eMapType == EMapType.EMT_HUNDREDS_TOWERS || eMapType == EMapType.EMT_DEFEND_KAIFENG))
            {
                List<uint> oHeroIDs = new List<uint>();
                // When the campaign already lists this map as accomplished, the player's chosen
                // IDs are used as they are. Otherwise the specified heroes with non-zero IDs come
                // first, and the player's picks are added only if the map allows choosing.
                // Example: specified 101,0,0, choosing allowed, picks 5 and 7 give 101,5,7, with
                // no duplicate removal.
                if (m_pCore.GetCampaign().HasAccomplished(m_pCore.Scene.MapID))
                {
                    // Takes the notice's list object itself instead of copying it.
                    oHeroIDs = oNtfEnterSceneInfo.m_oVecHeroID;
                }
                else
                {
                    //< 指定武将
                    for (int i = 0; i < m_pCore.Scene.MapCfg.m_oSpeicifiedHeroes.Count; i++)
                    {
                        if (m_pCore.Scene.MapCfg.m_oSpeicifiedHeroes[i] > 0)
                        {
                            oHeroIDs.Add(m_pCore.Scene.MapCfg.m_oSpeicifiedHeroes[i]);
                        }
                    }
                    if (m_pCore.Scene.MapCfg.m_bAllowUserChooseHero)
                    {
                        oHeroIDs.AddRange(oNtfEnterSceneInfo.m_oVecHeroID);
                    }
                }
                for (int i = 0; i < oHeroIDs.Count; i++)
                {
                    // Heroes the account does not own become temporary heroes, which
                    // CreateTempHero builds at level 1 with the role table's star level.
                    HeroInfo oHeroInfo = GetSingleHero(oHeroIDs[i]);
                    if (oHeroInfo == null)
                    {
                        oHeroInfo = CreateTempHero(oHeroIDs[i]);
                    }
                    // In EMT_ENCHOU the owned or temporary info is replaced by HeroDevelop's
                    // maximum build, which keeps only the template ID and star level.
                    if (eMapType == EMapType.EMT_ENCHOU)
                    {
                        oHeroInfo = m_pCore.Account.HeroDevelop.CreateMaxHeroInfo(oHeroInfo.m_dwTemplateID, oHeroInfo.m_wStarLevel);
                    }
                    CUnit pHero = m_pCore.UnitFactory.CreateHero(oHeroInfo);
                    // Faction is written only in offline arena, zhengba and taohua maps; elsewhere
                    // SetFactionID leaves the unit's faction unchanged.
                    SetFactionID(pHero, true);
                    m_oBattleHeros.Add(pHero);
                    if (eMapType == EMapType.EMT_ENCHOU)
                    {
                        EnChouProcessor oEnChou = m_pCore.GetEnChou();
                        if (oEnChou != null)
                        {
                            EEnChouType eEnChouType = oEnChou.GetECTypeByMap(m_pCore.Scene.MapID);
                            // The EnChou hero table is keyed by the EnChou type's numeric value
                            // plus one, cast to byte. Example: a type with value 0 reads row 1.
                            EnChouHeroCfg oEnChouHeroCfg = m_pCore.TableMgr.EnChouHeroTable.GetEnChouHeroCfg((byte)((byte)eEnChouType + 1));
                            if (oEnChouHeroCfg != null)
                            {
                                BuffList oBuffList = pHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
                                // Heroes in the row's m_oLevel1 set get the high buff, those in
                                // m_oLevel2 get the low buff, and all others get neither.
                                if (oEnChouHeroCfg.m_oLevel1.Contains(pHero.RoleItem.ID))
                                {
                                    oBuffList.AddBuff(oEnChouHeroCfg.m_wHighBuffID, oEnChouHeroCfg.m_wHighBuffLevel, pHero.UnitID, EBuffSource.Skill, 0);
                                }
                                else if (oEnChouHeroCfg.m_oLevel2.Contains(pHero.RoleItem.ID))
                                {
                                    oBuffList.AddBuff(oEnChouHeroCfg.m_wLowBuffID, oEnChouHeroCfg.m_wLowBuffLevel, pHero.UnitID, EBuffSource.Skill, 0);
                                }
                            }
                        }
                    }
                    //< 地图初始buff
                    for (int j = 0; j < m_pCore.Scene.MapCfg.m_oInitBuffForHero.Count; j++)
                    {
                        // The BuffList is fetched again for every map buff, and units without one
                        // are skipped; each map buff goes on at level 1 with source Other.
                        BuffList oInitBuffList = pHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
                        if (oInitBuffList == null)
                        {
                            continue;
                        }
                        oInitBuffList.AddBuff(m_pCore.Scene.MapCfg.m_oInitBuffForHero[j], 1, pHero.UnitID, EBuffSource.Other, 0);
                    }
                }
                // Mode buffs are added once to the whole list after every hero exists, so they
                // reach each created unit.
                if (eMapType == EMapType.EMT_ZHENGBA)
                {
                    AddZhengBaBuff(m_oBattleHeros, true);
                }
                else if (eMapType == EMapType.EMT_OFFLINE_ARENA)
                {
                    AddArenaBuff(m_oBattleHeros);
                }
                // The first hero in creation order becomes current. For the list built above, that
                // is the first specified hero, or the first pick when none are specified.
                if (m_oBattleHeros.Count > 0)
                {
                    SetCurHero(m_oBattleHeros[0]);
                    // In these five types the heroes enter through the role-out timer at the four
                    // configured positions instead of being added at once. Taohua gets no
                    // big-skill timer.
                    if (eMapType == EMapType.EMT_TAOHUA || eMapType == EMapType.EMT_ENCHOU || eMapType == EMapType.EMT_OFFLINE_ARENA
                        || eMapType == EMapType.EMT_ZHENGBA || eMapType == EMapType.EMT_HUNDREDS_TOWERS)
                    {
                        m_pRoleOutTimer.Bind(m_oBattleHeros, m_pCore.Scene.MapCfg.m_oHeroPosition1, m_pCore.Scene.MapCfg.m_oHeroPosition2,
                            m_pCore.Scene.MapCfg.m_oHeroPosition3, m_pCore.Scene.MapCfg.m_oHeroPosition4, m_pCore.Scene.MapCfg.m_fHeroFaceTo);
                        m_pCore.TimerMgr.SetTimer(m_pRoleOutTimer, "CAccount::OnAfterEnterScene, RoleOutTimer timer", 10, 4, 0);
                        if (eMapType != EMapType.EMT_TAOHUA)
                        {
                            m_pRoleBigSkillTimer.Bind(m_oBattleHeros);
                            m_pCore.TimerMgr.SetTimer(m_pRoleBigSkillTimer, "CAccount::OnAfterEnterScene, RoleBigSkillTimer timer", 3000, 268435455, 0);
                        }
                    }
                    else
                    {
                        // All remaining types add only the current hero, at the map's born
                        // position and facing; the other heroes stay off the scene until swapped
                        // in.
                        m_pCore.Scene.AddUnit(m_poCurrentHero, m_pCore.Scene.MapCfg.BornPosition, m_pCore.Scene.MapCfg.m_fBornFaceTo, true);
                    }
                    // Zhengba empties every hero's SP attribute before the reset below, so any
                    // starting SP comes from ResetSP and the map's init SP.
                    if (eMapType == EMapType.EMT_ZHENGBA)
                    {
                        for (int i = 0; i < m_oBattleHeros.Count; i++)
                        {
                            IAttributes oAttr = m_oBattleHeros[i].GetComponent(EUnitComponentType.Attribute) as IAttributes;
                            oAttr[EAttribute.ATTR_SP] = 0;
                        }
                    }
                    // Of the eight types that reach this branch, only taohua is in this exclusion
                    // list. The other seven get HeroDevelop buffs and then an SP reset.
                    if (eMapType != EMapType.EMT_ONLINE_ARENA && eMapType != EMapType.EMT_ONLINE_CAMPAIGN && eMapType != EMapType.EMT_REAL_ARENA
                        && eMapType != EMapType.EMT_REAL_ZHENGBA && eMapType != EMapType.EMT_REAL_HUNDREDS_TOWERS && eMapType != EMapType.EMT_TAOHUA
                        && eMapType != EMapType.EMT_GUILD_BOSS)
                    {
                        for (int i = 0; i < m_oBattleHeros.Count; i++)
                        {
                            m_pCore.GetAccount().HeroDevelop.AddBuff(m_oBattleHeros[i]);
                        }
                        ResetSP(m_oBattleHeros);
                    }
                    else if (eMapType == EMapType.EMT_TAOHUA)
                    {
                        // Taohua heroes also get HeroDevelop buffs, but only heroes whose template
                        // ID has no entry in the taohua HP info get their SP reset.
                        for (int i = 0; i < m_oBattleHeros.Count; i++)
                        {
                            m_pCore.GetAccount().HeroDevelop.AddBuff(m_oBattleHeros[i]);
                        }
                        TaoHuaProcessor oTaoHua = m_pCore.GetTaoHua();
                        if (oTaoHua != null)
                        {
                            for (int i = 0; i < m_oBattleHeros.Count; i++)
                            {
                                if (!oTaoHua.GetHpInfo().ContainsKey(m_oBattleHeros[i].UnitTemplate.ID))
                                {
                                    ResetSingleSP(m_oBattleHeros[i]);
                                }
                            }
                        }
                    }
                }
                // Set even when no hero was created. With an empty list, IsAllHeroDead then
                // returns true.
                m_bIsAfterEnterScene = true;
                if (eMapType == EMapType.EMT_TAOHUA)
                {
                    // Starts taohua HP changes after the flag is set and the heroes are placed;
                    // the processor is not null-checked here.
                    m_pCore.GetTaoHua().StartChangeHp();
                }
            }
            if (m_pCore.Scene.SceneController != null)
            {
                m_pCore.Scene.SceneController.OnAfterEnterScene(oNtfEnterSceneInfo);
            }
            // Cooldowns are re-read from global config row 1 on every scene entry, so config
            // changes take effect at the next entry.
            m_nChangeHeroCD = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_nChangeHeroColdTime;
            m_nPublicChangeHeroCD = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_nTianTiChangeHeroCD;
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA)
            {
                m_nPublicChangeHeroCD = 0;
            }
            // Restores the sentinel so a shared cooldown stamped in the previous scene does not
            // carry over.
            m_nPublicLastChangeHeroTick = 999999999;
            if (m_pCore.Scene.MapID != 1)
            {
                m_pCore.PlayerAiTimer.Init();
            }
            m_pCore.Scene.LoadSkills();
        }

        /// <summary>
        /// 添加争霸buff
        /// </summary>
        public void AddZhengBaBuff(List<CUnit> oBattleUnits, bool bHero)
        {
            if (oBattleUnits.Count == 0)
            {
                return;
            }
            ZhengBaConf oConf = m_pCore.TableMgr.ZhengBaTable.GetZhengBaConf(1);
            if (oConf == null)
            {
                return;
            }
            for (int i = 0; i < oBattleUnits.Count; i++)
            {
                BuffList oBuffList = oBattleUnits[i].GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (oBuffList != null)
                {
                    if (bHero)
                    {
                        oBuffList.AddBuff(oConf.m_wHeroBuffID, oConf.m_wHeroBuffLevel, oBattleUnits[i].UnitID, EBuffSource.Buff, 0);
                    }
                    else
                    {
                        oBuffList.AddBuff(oConf.m_wBossBuffID, oConf.m_wBossBuffLevel, oBattleUnits[i].UnitID, EBuffSource.Buff, 0);
                    }
                }
            }
        }

        /// <summary>
        /// 添加竞技场buff
        /// </summary>
        public void AddArenaBuff(List<CUnit> oBattleUnits)
        {
            if (oBattleUnits.Count == 0)
            {
                return;
            }
            GlobalCfg oCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            if (oCfg == null)
            {
                return;
            }
            for (int i = 0; i < oBattleUnits.Count; i++)
            {
                BuffList oBuffList = oBattleUnits[i].GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (oBuffList != null)
                {
                    oBuffList.AddBuff(oCfg.m_wArenaBuffID, 1, oBattleUnits[i].UnitID, EBuffSource.Buff, 0);
                }
            }
        }

        /// <summary>
        /// 创建临时武将
        /// </summary>
        public HeroInfo CreateTempHero(uint dwHeroID)
        {
            RoleTableCfg oRoleCfg = m_pCore.TableMgr.RoleTable.GetRoleTableCfg(dwHeroID);
            if (oRoleCfg == null)
            {
                return null;
            }
            HeroInfo oHeroInfo = new HeroInfo();
            oHeroInfo.m_dwTemplateID = dwHeroID;
            oHeroInfo.m_wLevel = 1;
            oHeroInfo.m_wStarLevel = oRoleCfg.m_wStarLevel;
            oHeroInfo.m_wKungfuLevel = 1;
            _AddTempHeroSkill(oHeroInfo);
            return oHeroInfo;
        }

        /// <summary>
        /// Looks up the kungfu growth row by template ID, then the inner entry keyed by the same ID
        /// cast to ushort. Each non-zero skill group of the three becomes a level 1 skill. Example:
        /// groups 12, 0 and 30 add two skills.
        /// </summary>
        private void _AddTempHeroSkill(HeroInfo heroInfo)
        {
            KungfuGrowExtraCfg oCfg = m_pCore.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(heroInfo.m_dwTemplateID);
            if (oCfg == null)
            {
                return;
            }
            KungfuGrowExtraData oData;
            if (!oCfg.m_oKungfuGrowExtraMap.TryGetValue((ushort)heroInfo.m_dwTemplateID, out oData))
            {
                return;
            }
            if (oData.m_dwSkillGroupID1 > 0)
            {
                SkillInfo oSkill = new SkillInfo();
                oSkill.m_wSkillLevel = 1;
                oSkill.m_wSkillGroupID = (ushort)oData.m_dwSkillGroupID1;
                heroInfo.m_oSkillLevel.Add(oSkill);
            }
            if (oData.m_dwSkillGroupID2 > 0)
            {
                SkillInfo oSkill = new SkillInfo();
                oSkill.m_wSkillLevel = 1;
                oSkill.m_wSkillGroupID = (ushort)oData.m_dwSkillGroupID2;
                heroInfo.m_oSkillLevel.Add(oSkill);
            }
            if (oData.m_dwSkillGroupID3 > 0)
            {
                SkillInfo oSkill = new SkillInfo();
                oSkill.m_wSkillLevel = 1;
                oSkill.m_wSkillGroupID = (ushort)oData.m_dwSkillGroupID3;
                heroInfo.m_oSkillLevel.Add(oSkill);
            }
        }

        /// <summary>
        /// Both FactionID and OriginalFactionID get the same value. UpdateBattelHeros and
        /// EnemyHeros later compare OriginalFactionID against system faction 2, so it keeps the
        /// starting side even if FactionID changes later.
        /// </summary>
        public void SetFactionID(CUnit pUnit, bool bPlayerFaction = true)
        {
            EMapType eMapType = m_pCore.Scene.MapCfg.MapType;
            if (eMapType == EMapType.EMT_OFFLINE_ARENA || eMapType == EMapType.EMT_ZHENGBA || eMapType == EMapType.EMT_TAOHUA)
            {
                SystemFactionConf oSystemFactionConf = m_pCore.TableMgr.SystemFactionTable.GetSystemFactionConf(1);
                if (oSystemFactionConf == null)
                {
                    return;
                }
                if (bPlayerFaction)
                {
                    pUnit.FactionID = oSystemFactionConf.m_wFactionID1;
                    pUnit.OriginalFactionID = pUnit.FactionID;
                }
                else
                {
                    pUnit.FactionID = oSystemFactionConf.m_wFactionID2;
                    pUnit.OriginalFactionID = pUnit.FactionID;
                }
            }
        }

        public void UpdateLotteryInfo(LotteryInfo oLotteryInfo)
        {
            m_oAccountInfo.m_oAccountMainData.m_oLottery = oLotteryInfo;
        }

        /// <summary>
        /// Adds or replaces the entry keyed by the info's template ID.
        /// </summary>
        public void UpdateHeroInfo(HeroInfo oHeroInfo)
        {
            m_oAccountInfo.m_oAccountSummary.m_oHeroList[oHeroInfo.m_dwTemplateID] = oHeroInfo;
        }

        /// <summary>
        /// The team list is indexed by the map type's numeric value and padded with nulls up to it.
        /// Example: with 3 entries and a type value of 5, slots 3 to 5 are added, and slot 5
        /// receives the team.
        /// </summary>
        public void UpdateHeroTeamInfo(EMapType eMapType, HeroTeamInfo oHeroTeamInfo)
        {
            while (m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Count <= (int)eMapType)
            {
                m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Add(null);
            }
            m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo[(int)eMapType] = oHeroTeamInfo;
        }

        /// <summary>
        /// A second type of -1 becomes 4. Wushuang with a second type other than 4 and EnChou with
        /// one other than 8 read the slot that GetRealMapType gives. Example: EnChou with the
        /// default -1 becomes 4, which is not 8, so it reads the GetRealMapType(4) slot. The length
        /// check at the top applies to every map type, including hundreds towers, whose team is
        /// read from another part of the record.
        /// </summary>
        public HeroTeamInfo GetHeroTeamInfo(EMapType eMapType, int eSecondType = -1)
        {
            if (eSecondType == -1)
            {
                eSecondType = 4;
            }
            if ((int)eMapType >= m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Count)
            {
                return null;
            }
            if (eMapType == EMapType.EMT_WUSHUANG && eSecondType != 4)
            {
                int nRealIndex = (int)m_pCore.GetWuShuang().GetRealMapType(eSecondType);
                if (nRealIndex >= m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Count)
                {
                    return null;
                }
                return m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo[nRealIndex];
            }
            if (eMapType == EMapType.EMT_ENCHOU && eSecondType != 8)
            {
                int nRealIndex = (int)m_pCore.GetEnChou().GetRealMapType(eSecondType);
                if (nRealIndex >= m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Count)
                {
                    return null;
                }
                return m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo[nRealIndex];
            }
            if (eMapType == EMapType.EMT_HUNDREDS_TOWERS)
            {
                return m_oAccountInfo.m_oAccountMainData.m_oHundredsTowersInfo.m_oTowersTeam;
            }
            if (eMapType == EMapType.EMT_DEFEND_KAIFENG)
            {
                if ((int)eMapType >= m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Count)
                {
                    return null;
                }
                return m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo[(int)eMapType];
            }
            return m_oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo[(int)eMapType];
        }

        public AccountInfo AccountInfo
        {
            get { return m_oAccountInfo; }
        }

        /// <summary>
        /// 改名需要的元宝
        /// </summary>
        /// <returns></returns>
        public uint GetRenameCostYuanBao()
        {
            List<uint> oRenameCost = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oRenameCost;
            if (oRenameCost.Count > 0)
            {
                if (m_oAccountInfo.m_oAccountMainData.m_wRenameCount < (ushort)oRenameCost.Count)
                {
                    return oRenameCost[m_oAccountInfo.m_oAccountMainData.m_wRenameCount];
                }
                return oRenameCost[oRenameCost.Count - 1];
            }
            return 0;
        }

        /// <summary>
        /// 武将死亡后自动换人
        /// </summary>
        public void OnHeroDead(CUnit pUnit)
        {
            if (m_pCore.Scene != null)
            {
                EMapType eMapType = m_pCore.Scene.MapCfg.MapType;
                if (eMapType == EMapType.EMT_TAOHUA || eMapType == EMapType.EMT_OFFLINE_ARENA || eMapType == EMapType.EMT_ZHENGBA
                    || eMapType == EMapType.EMT_ENCHOU || eMapType == EMapType.EMT_ONLINE_ARENA || eMapType == EMapType.EMT_ONLINE_CAMPAIGN
                    || eMapType == EMapType.EMT_REAL_ARENA || eMapType == EMapType.EMT_REAL_ZHENGBA || eMapType == EMapType.EMT_REAL_HUNDREDS_TOWERS
                    || eMapType == EMapType.EMT_HUNDREDS_TOWERS || eMapType == EMapType.EMT_GUILD_BOSS)
                {
                    return;
                }
            }
            if (m_oBattleHeros == null)
            {
                return;
            }
            for (int i = 0; i < m_oBattleHeros.Count; i++)
            {
                if (ChangeHero(m_oBattleHeros[i].RoleItem.ID, true, false) == EChangeHeroResult.Success)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 剩余帮会贡献
        /// </summary>
        /// <returns></returns>
        public uint GetGuildContribution()
        {
            AccountGuildData oGuildData = m_oAccountInfo.m_oAccountMainData.m_oAccountGuildData;
            if (oGuildData.m_dwContributionValue < oGuildData.m_dwContributionValueCost)
            {
                return 0;
            }
            return oGuildData.m_dwContributionValue - oGuildData.m_dwContributionValueCost;
        }

        /// <summary>
        /// 生成主城展示武将列表，不足四个按战力补齐
        /// </summary>
        public void CreateHomeHeroIDList()
        {
            HeroTeamInfo oTeamInfo = GetHeroTeamInfo(EMapType.EMT_REAL_ARENA, -1);
            m_oVecHomeHeroIDList.Clear();
            if (oTeamInfo != null)
            {
                for (int i = 0; i < oTeamInfo.m_oHeros.Count; i++)
                {
                    m_oVecHomeHeroIDList.Add(oTeamInfo.m_oHeros[i]);
                }
            }
            if (m_oVecHomeHeroIDList.Count < 4)
            {
                List<uint> oTopHeroIDs = new List<uint>();
                List<int> oTopGrades = new List<int>();
                foreach (var pair in AccountInfo.m_oAccountSummary.m_oHeroList)
                {
                    int nGrade = HeroDevelop.GetHeroFightingGradeForU3D(pair.Key);
                    // Keeps a top-four list sorted from high to low. A new grade replaces slot 3
                    // only if it is strictly higher, then bubbles up. Example: grades 50,80,30,60
                    // give 80,60,50,30, and then 70 replaces 30 and settles as 80,70,60,50.
                    if (oTopHeroIDs.Count == 4)
                    {
                        if (oTopGrades[3] >= nGrade)
                        {
                            continue;
                        }
                        oTopHeroIDs[3] = pair.Key;
                        oTopGrades[3] = nGrade;
                    }
                    else
                    {
                        oTopHeroIDs.Add(pair.Key);
                        oTopGrades.Add(nGrade);
                    }
                    //< 按战力从高到低排序
                    for (int j = oTopGrades.Count - 2; j >= 0; j--)
                    {
                        // Stopping on equal grades keeps the earlier hero ahead, and the hero list
                        // is a SortedDictionary, so ties go to the lower template ID.
                        if (oTopGrades[j + 1] <= oTopGrades[j])
                        {
                            break;
                        }
                        int nTempGrade = oTopGrades[j + 1];
                        oTopGrades[j + 1] = oTopGrades[j];
                        oTopGrades[j] = nTempGrade;
                        uint dwTempID = oTopHeroIDs[j + 1];
                        oTopHeroIDs[j + 1] = oTopHeroIDs[j];
                        oTopHeroIDs[j] = dwTempID;
                    }
                }
                for (int k = 0; m_oVecHomeHeroIDList.Count < 4 && k < oTopHeroIDs.Count; k++)
                {
                    if (!m_oVecHomeHeroIDList.Contains(oTopHeroIDs[k]))
                    {
                        m_oVecHomeHeroIDList.Add(oTopHeroIDs[k]);
                    }
                }
            }
            m_dwCreateFrameBeginTime = m_pCore.FrameBeginTime;
        }

        /// <summary>
        /// Rebuilds only when the frame stamp differs. It returns the cached list object itself,
        /// which the next rebuild clears and refills.
        /// </summary>
        public List<uint> GetHomeHeroIDList()
        {
            if (m_dwCreateFrameBeginTime != m_pCore.FrameBeginTime)
            {
                CreateHomeHeroIDList();
            }
            return m_oVecHomeHeroIDList;
        }

        /// <summary>
        /// False until OnAfterEnterScene finishes building heroes. After that it is true only if no
        /// unit is alive, which includes an empty list.
        /// </summary>
        public bool IsAllHeroDead()
        {
            if (!m_bIsAfterEnterScene)
            {
                return false;
            }
            for (int i = 0; i < m_oBattleHeros.Count; i++)
            {
                if (m_oBattleHeros[i].UnitState != EUnitState.EUS_DEAD)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 金币免费抽奖红点提示
        /// </summary>
        public bool CanGoldLotteryNotice()
        {
            LotteryConf oConf = m_pCore.TableMgr.LotteryTable.GetLotteryConf(1);
            if (oConf == null)
            {
                return false;
            }
            LotteryInfo oLottery = m_oAccountInfo.m_oAccountMainData.m_oLottery;
            uint dwNow = m_pCore.GetRoughCurrentServerTime();
            if (oLottery.m_dwFreeCount > 0 && (int)(dwNow - oLottery.m_dwLastFreeTime) >= oConf.m_dwFreeGoldRefresh)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 元宝免费抽奖红点提示
        /// </summary>
        public bool CanYuanbaoLotteryNotice()
        {
            LotteryConf oConf = m_pCore.TableMgr.LotteryTable.GetLotteryConf(1);
            if (oConf == null)
            {
                return false;
            }
            LotteryInfo oLottery = m_oAccountInfo.m_oAccountMainData.m_oLottery;
            uint dwNow = m_pCore.GetRoughCurrentServerTime();
            if ((int)(dwNow - oLottery.m_dwLastYuanbaoFreeTime) >= oConf.m_dwFreeYuanbaoRefresh)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 剑冢免费抽奖红点提示
        /// </summary>
        public bool CanSwordTombLotteryNotice()
        {
            SwordTombConf oConf = m_pCore.TableMgr.SwordTombTable.GetSwordTombConf(1);
            if (oConf == null)
            {
                return false;
            }
            if (GetVipLevel() < oConf.m_wNeedVipLevel)
            {
                return false;
            }
            VipTableCfg oVipCfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(GetVipLevel());
            if (oVipCfg == null)
            {
                return false;
            }
            LotteryInfo oLottery = m_oAccountInfo.m_oAccountMainData.m_oLottery;
            uint dwNow = m_pCore.GetRoughCurrentServerTime();
            if (oLottery.m_dwFreeSwordTombCount < oVipCfg.m_dwFreeSwordTombTimes && dwNow - oLottery.m_dwLastFreeSwordTombTime >= oConf.m_dwFreeRefresh)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when SendProtocol reports failure; true means only that the request
        /// was handed over.
        /// </summary>
        public bool DoLottery(ELotteryType eLotteryType)
        {
            PtcC2GReq_Lottery oPtc = new PtcC2GReq_Lottery();
            oPtc.m_eLotteryType = eLotteryType;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public bool GetRankInfo(ulong qwAccountID, EMapType eMapType = EMapType.EMT_CAMPAIGN)
        {
            PtcC2MReq_GetRankInfo oPtc = new PtcC2MReq_GetRankInfo();
            oPtc.m_qwAccountID = qwAccountID;
            oPtc.m_eMapType = eMapType;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public bool GetHeroInfoReq(ulong qwAccountID, uint dwHeroID)
        {
            PtcC2MReq_GetHeroInfo oPtc = new PtcC2MReq_GetHeroInfo();
            oPtc.m_qwAccountID = qwAccountID;
            oPtc.m_dwHeroID = dwHeroID;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null for heroes the account does not own. OnAfterEnterScene relies on that to
        /// fall back to CreateTempHero.
        /// </summary>
        public HeroInfo GetSingleHero(uint dwTemplateID)
        {
            if (m_oAccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwTemplateID))
            {
                return m_oAccountInfo.m_oAccountSummary.m_oHeroList[dwTemplateID];
            }
            return null;
        }

        public SortedDictionary<uint, HeroInfo> GetHeroList()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oHeroList;
        }

        public ulong GetGold()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold;
        }

        /// <summary>
        /// 当前可用元宝
        /// </summary>
        /// <returns></returns>
        public ulong GetYuanBao()
        {
            // Purchased minus used-purchased plus gifted minus used-gifted, evaluated left to
            // right in ulong. Example: 1000-300+200-50 gives 850.
            YuanBao oYuanBao = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao;
            return oYuanBao.m_qwPurchaseYuanBao - oYuanBao.m_qwUsePurchaseYuanBao + oYuanBao.m_qwSystemPresentYuanBao - oYuanBao.m_qwUseSystemYuanBao;
        }

        public ulong GetPurchaseYuanBao()
        {
            YuanBao oYuanBao = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao;
            return oYuanBao.m_qwPurchaseYuanBao;
        }

        public ushort GetTili()
        {
            return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_oTiLi.m_wTiLi;
        }

        public uint GetLastTiliUpdateTime()
        {
            return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_oTiLi.m_dwLastUpdateTime;
        }

        /// <summary>
        /// 下一点体力恢复时间
        /// </summary>
        /// <returns></returns>
        public uint GetNextTiliTime()
        {
            GlobalCfg oCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            return GetTili() >= GetCurMaxTiLi() ? GetLastTiliUpdateTime() : GetLastTiliUpdateTime() + oCfg.m_dwTiLiRestoreTimeGap;
        }

        public DateTime GetNextTiliDateTime()
        {
            DateTime dtNext = m_pCore.GetDateTime(GetNextTiliTime());
            return dtNext;
        }

        /// <summary>
        /// 体力全部恢复时间
        /// </summary>
        /// <returns></returns>
        public uint GetAllTiliTime()
        {
            GlobalCfg oCfg = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1);
            int nLack = Math.Max(GetCurMaxTiLi() - GetTili(), 0);
            return GetLastTiliUpdateTime() + (uint)(oCfg.m_dwTiLiRestoreTimeGap * nLack);
        }

        public DateTime GetAllTiliDateTime()
        {
            return m_pCore.GetDateTime(GetAllTiliTime());
        }

        public ushort GetTodayBuyTiLiCount()
        {
            return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wTodayBuyTiLiCount;
        }

        public ushort GetMaxBuyTiLiCount()
        {
            VipTableCfg oCfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(GetVipLevel());
            return oCfg.m_wBuyTiLiLimit;
        }

        /// <summary>
        /// The cap comes from the player's level row and is 0 when the row is missing.
        /// GetNextTiliTime then treats stamina as full and returns the last update time.
        /// </summary>
        public ushort GetCurMaxTiLi()
        {
            TiLiTableCfg oCfg = m_pCore.TableMgr.TiLiTable.GetTiLiTableCfg(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel);
            if (oCfg != null)
            {
                return oCfg.m_wTiLiMax;
            }
            return 0;
        }

        public uint GetExp()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwExp;
        }

        public uint GetLevelExp(ushort wCurLevel)
        {
            PlayerLevelTableCfg oCfg = m_pCore.TableMgr.PlayerLevelTable.GetPlayerLevelTableCfg(wCurLevel);
            if (oCfg != null)
            {
                return oCfg.m_dwLevelUpExp;
            }
            return 0;
        }

        /// <summary>
        /// 0 both for heroes the account does not own and for a null entry stored under the ID.
        /// </summary>
        public uint GetHeroExp(uint dwHeroID)
        {
            if (!m_oAccountInfo.m_oAccountSummary.m_oHeroList.ContainsKey(dwHeroID))
            {
                return 0;
            }
            HeroInfo oHeroInfo = m_oAccountInfo.m_oAccountSummary.m_oHeroList[dwHeroID];
            if (oHeroInfo == null)
            {
                return 0;
            }
            return oHeroInfo.m_dwHeroExp;
        }

        public uint GetHeroLevelExp(ushort wCurLevel)
        {
            HeroGrowCfg oCfg = m_pCore.TableMgr.HeroGrowTable.GetHeroGrowCfg(wCurLevel);
            if (oCfg == null)
            {
                return 0;
            }
            return oCfg.m_dwNeededExp;
        }

        public ushort GetLevel()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel;
        }

        public ushort GetSkillPoint()
        {
            return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSkillPoint;
        }

        /// <summary>
        /// 当前武将状态是否允许换人
        /// </summary>
        /// <returns></returns>
        public bool CheckChangeHero()
        {
            if (CurHero == null)
            {
                return true;
            }
            IAttributes oAttr = CurHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (oAttr[EAttribute.ATTR_HP] <= 0)
            {
                return true;
            }
            ILearnedSkill oLearnedSkill = CurHero.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (oLearnedSkill != null && oLearnedSkill.ExclusiveSkill != null)
            {
                return false;
            }
            if (CurHero.UnitAiMgr != null && CurHero.UnitAiMgr.IsInSpecialStatus())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 换人
        /// </summary>
        public EChangeHeroResult ChangeHero(uint dwRoleID, bool isBySystem = false, bool isOnlineChange = false)
        {
            if (m_pCore.Scene == null)
            {
                return EChangeHeroResult.Fail;
            }
            if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_INVALID)
            {
                return EChangeHeroResult.Fail;
            }
            CUnit pNewHero = GetBattleHeroUnit(dwRoleID);
            if (pNewHero == null)
            {
                return EChangeHeroResult.Fail;
            }
            if (m_poCurrentHero == null)
            {
                return EChangeHeroResult.Fail;
            }
            if (pNewHero == m_poCurrentHero)
            {
                return EChangeHeroResult.Fail;
            }
            if (pNewHero.UnitState == EUnitState.EUS_DEAD)
            {
                return EChangeHeroResult.Fail;
            }
            // System swaps and server-driven online swaps skip the cooldown check; only
            // player-initiated swaps are gated by it.
            if (!isBySystem && !isOnlineChange && !CheckChangeHeroCD(pNewHero))
            {
                return EChangeHeroResult.Fail;
            }
            // An online swap stops the current skill at once and also skips the busy check below,
            // so the swap is never buffered.
            if (isOnlineChange)
            {
                CurHero.UnitAiMgr.StopSkillImmediately();
            }
            // While the current hero is busy the request is handed to its AI to replay later, and
            // this call reports Fail.
            if (!isOnlineChange && !CheckChangeHero())
            {
                CurHero.UnitAiMgr.BufferChangeHero(dwRoleID, isBySystem);
                return EChangeHeroResult.Fail;
            }
            //< 联网场景由服务器确认
            if (m_pCore.Scene.IsOnlineScene && !isOnlineChange)
            {
                CurHero.UnitAiMgr.StopSkillImmediately();
                CurHero.CanOperate++;
                CurHero.UnitAiMgr.StopAi();
                PtcC2GReq_ChangeHero oPtc = new PtcC2GReq_ChangeHero();
                oPtc.m_bIsSystem = isBySystem;
                oPtc.m_dwRoleTemplateID = dwRoleID;
                if (!m_pCore.SendProtocol(oPtc))
                {
                    return EChangeHeroResult.Fail;
                }
                return EChangeHeroResult.Wait;
            }
            // The cooldown is posted divided by 1000 using integer division. Example: 2500 becomes
            // 2.
            ChangeHeroCDStart oCDMsg = new ChangeHeroCDStart(m_nChangeHeroCD / 1000);
            m_pCore.MessageDispatcher.PostMessage(oCDMsg);
            // Only a living outgoing hero stamps its own cooldown and the shared one. A swap away
            // from a dead hero leaves both stamps as they were.
            if (m_poCurrentHero.UnitState != EUnitState.EUS_DEAD)
            {
                m_poCurrentHero.LastChangeHeroTick = GetSceneRemainTime();
                m_nPublicLastChangeHeroTick = GetSceneRemainTime();
            }
            uint dwOldRoleID = m_poCurrentHero.RoleItem.ID;
            // The incoming hero takes the outgoing hero's coordinate and facing; guild boss maps
            // use the outgoing hero's birth position instead.
            FloatVector3 oPosition = m_poCurrentHero.Position.Coordinate;
            if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_GUILD_BOSS)
            {
                oPosition = m_poCurrentHero.BirthPos;
            }
            float fFaceTo = m_poCurrentHero.Position.FaceTo;
            // The message is built before removal so that it records the outgoing hero's template
            // ID.
            HeroChangeMessage oChangeMsg = new HeroChangeMessage(m_poCurrentHero.UnitTemplate.ID, dwRoleID, true);
            m_pCore.Scene.RemoveUnit(m_poCurrentHero.UnitID, -500);
            m_poCurrentHero = pNewHero;
            m_pCore.Scene.AddUnit(pNewHero, oPosition, fFaceTo, false);
            m_nHeroChangeTick = Environment.TickCount;
            // A player swap counts as player-driven only while the incoming hero's HP percent is
            // below the configured limit. Example: HP 300 of 1000 gives 30, which stays true with
            // a limit of 50, while 60 percent would clear it.
            m_bIsChangeByPlayer = !isBySystem;
            IAttributes oAttr = m_poCurrentHero.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            uint dwHpRate = (uint)(oAttr[EAttribute.ATTR_HP] * 100 / oAttr[EAttribute.ATTR_MAX_HP]);
            if (dwHpRate >= GetChangeHeroHpRate())
            {
                m_bIsChangeByPlayer = false;
            }
            // Stays true for the rest of the scene and is cleared only by OnAfterEnterScene.
            m_bHasChangePlayer = true;
            //< 连携
            HeroChainConf oChainConf = m_pCore.GetHeroChain().GetHeroChainConf(dwOldRoleID, m_poCurrentHero.RoleItem.ID, m_poCurrentHero);
            oChangeMsg.ChainConf = oChainConf;
            if (oChainConf != null && !isOnlineChange)
            {
                BuffList oBuffList = m_poCurrentHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (oBuffList != null)
                {
                    oBuffList.AddBuff((ushort)oChainConf.m_dwBuffID, (ushort)oChainConf.m_dwBuffLevel, m_poCurrentHero.UnitID, EBuffSource.Skill, 0);
                }
            }
            m_pCore.MessageDispatcher.PostMessage(oChangeMsg);
            return EChangeHeroResult.Success;
        }

        /// <summary>
        /// Stamps hold the scene remaining time, which counts down, so stamp minus now is the time
        /// elapsed. Example: stamp 90000, now 85000 and a cooldown of 8000 give 5000 elapsed, which
        /// blocks. A stamp of 0 or less counts as never swapped.
        /// </summary>
        public bool CheckChangeHeroCD(CUnit hero)
        {
            if (hero.LastChangeHeroTick > 0 && hero.LastChangeHeroTick - m_pCore.Scene.GetRemainTime() < m_nChangeHeroCD)
            {
                return false;
            }
            if (m_nPublicLastChangeHeroTick > 0 && m_nPublicLastChangeHeroTick - m_pCore.Scene.GetRemainTime() < m_nPublicChangeHeroCD)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when there is no core or scene, so the cooldown math then treats the whole
        /// stamp as elapsed.
        /// </summary>
        public int GetSceneRemainTime()
        {
            if (m_pCore == null || m_pCore.Scene == null)
            {
                return 0;
            }
            return m_pCore.Scene.GetRemainTime();
        }

        public float GetChangeHeroHpRate()
        {
            return m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwChangeHeroHpLimit;
        }

        /// <summary>
        /// 换人冷却剩余比例
        /// </summary>
        public float GetChangeHeroRemainRate(uint dwRoleID)
        {
            CUnit pHero = GetBattleHeroUnit(dwRoleID);
            if (pHero == null)
            {
                return 0f;
            }
            if (pHero.LastChangeHeroTick < 0)
            {
                return 1f;
            }
            int nRemainTime = GetSceneRemainTime();
            int nCD = GetChangeHeroCD(dwRoleID);
            if (nCD == 0)
            {
                return 1f;
            }
            float fRate = (GetLastChangeHeroTick(dwRoleID) * 1f - nRemainTime) / nCD * 1f;
            if (fRate < 0f)
            {
                return 0f;
            }
            if (fRate > 1f)
            {
                return 1f;
            }
            return fRate;
        }

        /// <summary>
        /// Picks the stamp of whichever cooldown, shared or per-hero, has more time left, and the
        /// per-hero stamp on ties. Example: shared 5000 stamped at 90000 and hero 8000 stamped at
        /// 88000, at 87000, leave 2000 and 7000, so 88000 is returned.
        /// </summary>
        public int GetLastChangeHeroTick(uint dwRoleID)
        {
            CUnit pHero = GetBattleHeroUnit(dwRoleID);
            if (pHero == null)
            {
                return 0;
            }
            if (pHero.LastChangeHeroTick < 0)
            {
                return 0;
            }
            int nRemainTime = GetSceneRemainTime();
            int nPublicLeft = m_nPublicChangeHeroCD - (m_nPublicLastChangeHeroTick - nRemainTime);
            int nHeroLeft = m_nChangeHeroCD - (pHero.LastChangeHeroTick - nRemainTime);
            if (nPublicLeft < 0)
            {
                nPublicLeft = 0;
            }
            if (nHeroLeft < 0)
            {
                nHeroLeft = 0;
            }
            return nPublicLeft > nHeroLeft ? m_nPublicLastChangeHeroTick : pHero.LastChangeHeroTick;
        }

        /// <summary>
        /// Uses the same comparison as GetLastChangeHeroTick but returns the cooldown length, so
        /// both halves of the rate refer to the same timer.
        /// </summary>
        public int GetChangeHeroCD(uint dwRoleID)
        {
            CUnit pHero = GetBattleHeroUnit(dwRoleID);
            if (pHero == null)
            {
                return 0;
            }
            if (pHero.LastChangeHeroTick < 0)
            {
                return 0;
            }
            int nRemainTime = GetSceneRemainTime();
            int nPublicLeft = m_nPublicChangeHeroCD - (m_nPublicLastChangeHeroTick - nRemainTime);
            int nHeroLeft = m_nChangeHeroCD - (pHero.LastChangeHeroTick - nRemainTime);
            if (nPublicLeft < 0)
            {
                nPublicLeft = 0;
            }
            if (nHeroLeft < 0)
            {
                nHeroLeft = 0;
            }
            return nPublicLeft > nHeroLeft ? m_nPublicChangeHeroCD : m_nChangeHeroCD;
        }

        /// <summary>
        /// Linear search by role item ID that returns the first match, or null when the hero is not
        /// in this scene's list.
        /// </summary>
        public CUnit GetBattleHeroUnit(uint dwRoleID)
        {
            for (int i = 0; i < m_oBattleHeros.Count; i++)
            {
                if (m_oBattleHeros[i].RoleItem.ID == dwRoleID)
                {
                    return m_oBattleHeros[i];
                }
            }
            return null;
        }

        public CUnit GetBattleHeroUnitByUnitID(uint dwUnitID)
        {
            for (int i = 0; i < m_oBattleHeros.Count; i++)
            {
                if (m_oBattleHeros[i].UnitID == dwUnitID)
                {
                    return m_oBattleHeros[i];
                }
            }
            return null;
        }

        public SortedDictionary<uint, HeroInfo> GetAllHero()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oHeroList;
        }

        /// <summary>
        /// One drop record per map ID, overwritten on each update.
        /// </summary>
        public void UpdateBattleDropBag(ushort wMapID, BattleDropInfo stBattleDropInfo)
        {
            m_oAccountInfo.m_oAccountMainData.m_oDropBag.m_oDropRecord[wMapID] = stBattleDropInfo;
        }

        public BattleDropInfo GetBattleDropBag(ushort wMapID)
        {
            SortedDictionary<ushort, BattleDropInfo> oDropRecord = m_oAccountInfo.m_oAccountMainData.m_oDropBag.m_oDropRecord;
            if (oDropRecord.ContainsKey(wMapID))
            {
                return oDropRecord[wMapID];
            }
            return null;
        }

        public void UpdateYuanBao(YuanBao oYuanBao)
        {
            m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao = oYuanBao;
        }

        /// <summary>
        /// 购买体力
        /// </summary>
        public void BuyTiLi()
        {
            BuyTiLiReqArg oArg = new BuyTiLiReqArg();
            m_pCore.CallRpc(216, oArg);
        }

        /// <summary>
        /// 签到红点提示
        /// </summary>
        public bool CanSignNotice()
        {
            // A zero byte means no sign-in today; any other value means the account has signed in.
            return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_btSignToday == 0;
        }

        public bool Sign()
        {
            PtcC2GReq_Sign oPtc = new PtcC2GReq_Sign();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public void UpdateSignInfo(ushort wSignCount, byte btSignToday)
        {
            m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_btSignToday = btSignToday;
            m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wSignCount = wSignCount;
        }

        /// <summary>
        /// 是否已购买当周某天的礼包
        /// </summary>
        public bool HasBoughtPackage(ushort wDay)
        {
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            wDay = (ushort)((dwCurDay - 1) / 7 * 7 + wDay);
            return (m_oAccountInfo.m_oAccountMainData.m_oActivityInfo.m_dwPackageReceive & (1 << wDay)) > 0;
        }

        /// <summary>
        /// Sends the absolute day index, converted exactly as in HasBoughtPackage.
        /// </summary>
        public bool BuyPackage(ushort wDay)
        {
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            wDay = (ushort)((dwCurDay - 1) / 7 * 7 + wDay);
            PtcC2GReq_BuyPackage oPtc = new PtcC2GReq_BuyPackage();
            oPtc.m_wDay = wDay;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 能否领取充值奖励
        /// </summary>
        public bool CanChargeReceive(ushort wDay)
        {
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            uint dwWeekDay = dwCurDay % 7 == 0 ? 7 : dwCurDay % 7;
            if (wDay > dwWeekDay)
            {
                return false;
            }
            wDay = (ushort)((dwCurDay - 1) / 7 * 7 + wDay);
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf(wDay);
            if (oConf == null)
            {
                return false;
            }
            if (oConf.m_dwChargeCount > 0 && GetChargeFen() >= oConf.m_dwChargeCount)
            {
                return true;
            }
            if (oConf.m_dwDailyChargeCount > 0 && GetDailyChargeFen(wDay) >= oConf.m_dwDailyChargeCount)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否已领取（充值/登录）奖励
        /// </summary>
        public bool HasReceived(bool bIsCharge, ushort wDay)
        {
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            uint dwWeekDay = dwCurDay % 7 == 0 ? 7 : dwCurDay % 7;
            if (wDay > dwWeekDay)
            {
                return true;
            }
            wDay = (ushort)((dwCurDay - 1) / 7 * 7 + wDay);
            if (bIsCharge)
            {
                return (m_oAccountInfo.m_oAccountMainData.m_oActivityInfo.m_dwChargeReceive & (1 << wDay)) > 0;
            }
            return (m_oAccountInfo.m_oAccountMainData.m_oActivityInfo.m_dwLoginReceive & (1 << wDay)) > 0;
        }

        /// <summary>
        /// Sends the absolute day index, converted exactly as in HasBoughtPackage.
        /// </summary>
        public bool ActivityReceive(bool bIsCharge, ushort wDay)
        {
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            wDay = (ushort)((dwCurDay - 1) / 7 * 7 + wDay);
            PtcC2GReq_ActivityReceive oPtc = new PtcC2GReq_ActivityReceive();
            oPtc.m_bIsCharge = bIsCharge;
            oPtc.m_wDay = wDay;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public bool BuyPackageNotice(ushort wDay)
        {
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            wDay = (ushort)((dwCurDay - 1) / 7 * 7 + wDay);
            PtcC2GReq_ActivityPackage oPtc = new PtcC2GReq_ActivityPackage();
            oPtc.m_wDay = wDay;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public void UpdateActivityInfo(ActivityInfo oActivityInfo)
        {
            m_oAccountInfo.m_oAccountMainData.m_oActivityInfo = oActivityInfo;
        }

        /// <summary>
        /// 总充值额
        /// </summary>
        /// <returns></returns>
        public uint GetChargeFen()
        {
            uint dwFen = 0;
            List<ChargeLog> oChargeLogs = m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_oVecChargeLog;
            for (int i = 0; i < oChargeLogs.Count; i++)
            {
                dwFen += oChargeLogs[i].m_dwChargeFen;
            }
            return dwFen;
        }

        /// <summary>
        /// 创角后第几天的充值额（每天5点为界）
        /// </summary>
        public uint GetDailyChargeFen(ushort wDay)
        {
            uint dwBeginTime = 0;
            uint dwEndTime = 0;
            uint dwCreateTime = AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;
            CSecTime oTime = new CSecTime();
            oTime.SetTime(dwCreateTime);
            uint dwCreateHour = oTime.GetAbsoluteHoursAfterDay();
            // The window for day 1 is the 05:00-to-05:00 day that holds the creation time. Each
            // later day shifts it by 86400 seconds. Example: wDay 3 covers 05:00 two days after
            // creation until 05:00 the next day, a day earlier when created before 05:00. The end
            // is exclusive.
            oTime.SetTime((int)oTime.GetAbsoluteYearFrom1900() + 1900, (int)oTime.GetAbsoluteMonth() + 1, (int)oTime.GetAbsoluteDayOfMonth(), 5, 0, 0);
            if (dwCreateHour < 5)
            {
                dwEndTime = oTime.GetTimeSec() + (wDay - 1u) * 24 * 3600;
                dwBeginTime = dwEndTime - 86400;
            }
            else
            {
                dwBeginTime = oTime.GetTimeSec() + (wDay - 1u) * 24 * 3600;
                dwEndTime = dwBeginTime + 86400;
            }
            uint dwFen = 0;
            List<ChargeLog> oChargeLogs = m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_oVecChargeLog;
            for (int i = 0; i < oChargeLogs.Count; i++)
            {
                if (oChargeLogs[i].m_dwChargeTime >= dwBeginTime && oChargeLogs[i].m_dwChargeTime < dwEndTime)
                {
                    dwFen += oChargeLogs[i].m_dwChargeFen;
                }
            }
            return dwFen;
        }

        /// <summary>
        /// 每日福利红点提示
        /// </summary>
        public bool CanDailyBenefitNotice(uint dwDay)
        {
            if (m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate >= 21)
            {
                return false;
            }
            if (!HasReceived(false, (ushort)dwDay))
            {
                return true;
            }
            if (!HasReceived(true, (ushort)dwDay) && CanChargeReceive((ushort)dwDay))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 主题任务1红点提示
        /// </summary>
        public bool CanThemeTask1Notice(uint dwDay)
        {
            if (m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate >= 21)
            {
                return false;
            }
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            uint dwWeekDay = dwCurDay % 7 == 0 ? 7 : dwCurDay % 7;
            if (dwDay > dwWeekDay)
            {
                return false;
            }
            dwDay = (dwCurDay - 1) / 7 * 7 + dwDay;
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf((ushort)dwDay);
            if (oConf == null)
            {
                return false;
            }
            for (int i = 0; i < oConf.m_oTheme1TaskID.Count; i++)
            {
                ushort wTaskID = oConf.m_oTheme1TaskID[i];
                TaskShowData oTask = m_oTaskBag.GetTaskByTaskID(wTaskID);
                if (oTask != null && oTask.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 主题任务2红点提示
        /// </summary>
        public bool CanThemeTask2Notice(uint dwDay)
        {
            if (m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate >= 21)
            {
                return false;
            }
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            uint dwWeekDay = dwCurDay % 7 == 0 ? 7 : dwCurDay % 7;
            if (dwDay > dwWeekDay)
            {
                return false;
            }
            dwDay = (dwCurDay - 1) / 7 * 7 + dwDay;
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf((ushort)dwDay);
            if (oConf == null)
            {
                return false;
            }
            for (int i = 0; i < oConf.m_oTheme2TaskID.Count; i++)
            {
                ushort wTaskID = oConf.m_oTheme2TaskID[i];
                TaskShowData oTask = m_oTaskBag.GetTaskByTaskID(wTaskID);
                if (oTask != null && oTask.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 礼包购买红点提示
        /// </summary>
        public bool CanBuyPackageNotice(uint dwDay)
        {
            if (m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate >= 21)
            {
                return false;
            }
            if (HasBoughtPackage((ushort)dwDay))
            {
                return false;
            }
            uint dwCurDay = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1;
            uint dwWeekDay = dwCurDay % 7 == 0 ? 7 : dwCurDay % 7;
            if (dwDay > dwWeekDay)
            {
                return false;
            }
            dwDay = (dwCurDay - 1) / 7 * 7 + dwDay;
            return (m_oAccountInfo.m_oAccountMainData.m_oActivityInfo.m_dwPackageNotice & (1 << (int)dwDay)) == 0;
        }

        /// <summary>
        /// 等级任务红点提示
        /// </summary>
        public bool CanLevelTaskNotice()
        {
            ushort wCurDay = (ushort)(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1);
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf(wCurDay);
            if (oConf == null)
            {
                return false;
            }
            for (int i = 0; i < oConf.m_oLevelTaskID.Count; i++)
            {
                ushort wTaskID = oConf.m_oLevelTaskID[i];
                TaskShowData oTask = m_oTaskBag.GetTaskByTaskID(wTaskID);
                if (oTask != null && oTask.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 战力任务红点提示
        /// </summary>
        public bool CanFightingGradeTaskNotice()
        {
            ushort wCurDay = (ushort)(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate + 1);
            ActivityConf oConf = m_pCore.TableMgr.ActivityTable.GetActivityConf(wCurDay);
            if (oConf == null)
            {
                return false;
            }
            for (int i = 0; i < oConf.m_oFightingGradeTaskID.Count; i++)
            {
                ushort wTaskID = oConf.m_oFightingGradeTaskID[i];
                TaskShowData oTask = m_oTaskBag.GetTaskByTaskID(wTaskID);
                if (oTask != null && oTask.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                {
                    return true;
                }
            }
            return false;
        }

        public void UpdateDayAbsoluteFromCreate(uint dwDayAbsoluteFromCreate)
        {
            m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwAbsoluteDayFromCreate = dwDayAbsoluteFromCreate;
        }

        public bool DayReceiveReq(ushort wDay)
        {
            PtcC2GReq_DayReceive oPtc = new PtcC2GReq_DayReceive();
            oPtc.m_wDay = wDay;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public void UpdateDayReceive(byte btDayReceive)
        {
            m_pCore.Account.AccountInfo.m_oAccountMainData.m_btDayReceive = btDayReceive;
        }

        /// <summary>
        /// Day 1 maps to bit 0, so the byte covers days 1 to 8.
        /// </summary>
        public bool IsDayReceived(ushort wDay)
        {
            return (m_pCore.Account.AccountInfo.m_oAccountMainData.m_btDayReceive & (1 << (wDay - 1))) > 0;
        }

        /// <summary>
        /// 登录礼包红点提示
        /// </summary>
        public bool CanPackageNotice()
        {
            CSecTime oTime = m_pCore.GetRoughCurrentServerSecTime();
            uint dwCurTime = oTime.GetTimeSec();
            uint dwCreateTime = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime;
            oTime.SetTime(dwCreateTime);
            uint dwHour = oTime.GetAbsoluteHoursAfterDay();
            uint dwMinute = oTime.GetAbsoluteMinutesAfterHour();
            uint dwSecond = oTime.GetAbsoluteSecondsAfterMinute();
            SortedDictionary<ushort, PackageConf> oPackages = m_pCore.TableMgr.PackageTable.GetAllPackageConf();
            foreach (var pair in oPackages)
            {
                uint dwOpenTime = dwCreateTime + 86460u - dwHour * 60 * 60 - dwMinute * 60 - dwSecond + (pair.Key - 2u) * 24 * 60 * 60;
                if (dwOpenTime <= dwCurTime && !IsDayReceived(pair.Key))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 账号数值变化
        /// </summary>
        public void OnAccountValuesChange(EAccountValuesType eValueType, object obj, int nValueDelta)
        {
            ulong qwValue = 0;
            switch (eValueType)
            {
                case EAccountValuesType.VALUESTYPE_GOLD:
                    qwValue = (ulong)obj;
                    m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold = qwValue;
                    break;
                case EAccountValuesType.VALUESTYPE_YUANBAO:
                    YuanBao oYuanBao = (YuanBao)obj;
                    m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oYuanBao = oYuanBao;
                    // The new record is stored first so the reported value is the spendable total
                    // from GetYuanBao, not any single field.
                    qwValue = GetYuanBao();
                    break;
                case EAccountValuesType.VALUESTYPE_TILI:
                    TiLi oTiLi = (TiLi)obj;
                    m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_oTiLi = oTiLi;
                    qwValue = oTiLi.m_wTiLi;
                    break;
                case EAccountValuesType.VALUESTYPE_EXP:
                    qwValue = (ulong)obj;
                    m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwExp = (uint)qwValue;
                    break;
                case EAccountValuesType.VALUESTYPE_PLAYERLEVEL:
                    qwValue = (ulong)obj;
                    m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel = (ushort)qwValue;
                    //< 记录升级时间
                    for (uint i = (uint)m_oAccountInfo.m_oAccountSummary.m_oLevelupTime.Count; i < (uint)qwValue; i++)
                    {
                        m_oAccountInfo.m_oAccountSummary.m_oLevelupTime.Add(CSecTime.GetCurTime().GetTimeSec());
                    }
                    break;
                case EAccountValuesType.VALUESTYPE_BUYTILICOUNT:
                    qwValue = (ulong)obj;
                    m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wTodayBuyTiLiCount = (ushort)qwValue;
                    break;
                default:
                    break;
            }
            m_oClientCallBack.OnValuesChange(eValueType, qwValue, nValueDelta);
        }

        public HeroDevelop HeroDevelop
        {
            get { return m_oHeroDevelop; }
        }

        public List<CUnit> BattleHeros
        {
            get
            {
                return m_oBattleHeros;
            }
        }
        /// <summary>
        /// Builds a new list on each read: the current hero first, then every hero of each
        /// system-team member, skipping units already present. With no team it returns only the
        /// current hero.
        /// </summary>
        public List<CUnit> TeamHeros
        {
            get
            {
                List<CUnit> oHeros = new List<CUnit>();
                if (CurHero != null)
                {
                    oHeros.Add(CurHero);
                }
                CTeamInfo oInfo = m_pCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_SYSTEM_TEAM).GetTeamInfoByRoleID(GetAccountID());
                if (oInfo == null)
                {
                    return oHeros;
                }
                List<TeamMemberData> oList = oInfo.GetAllTeamMemberData();
                if (oList == null)
                {
                    return oHeros;
                }
                for (int i = 0; i < oList.Count; i++)
                {
                    List<CUnit> oTempHeros = m_pCore.UnitFactory.GetHeroList(oList[i].m_qwRoleID);
                    for (int j = 0; j < oTempHeros.Count; j++)
                    {
                        if (oHeros.Contains(oTempHeros[j]))
                        {
                            continue;
                        }
                        oHeros.Add(oTempHeros[j]);
                    }
                }
                return oHeros;
            }
        }
        /// <summary>
        /// Returns null when system faction row 1 is missing. In real zhengba, own heroes whose
        /// original faction is faction 2 count as enemies; elsewhere any hero outside the account's
        /// own list counts. Each unit appears once.
        /// </summary>
        public List<CUnit> EnemyHeros
        {
            get
            {
                //只要不是自己的角色就算
                List<CUnit> oHeros = new List<CUnit>();
                List<CUnit> oPlayerHeros = m_pCore.UnitFactory.GetHeroList(GetAccountID());
                List<CUnit> oHerosBK = m_pCore.UnitFactory.GetAllHeroList();
                SystemFactionConf oSystemFactionConf = m_pCore.TableMgr.SystemFactionTable.GetSystemFactionConf(1);
                if (oSystemFactionConf == null)
                {
                    return null;
                }
                for (int i = 0; i < oHerosBK.Count; i++)
                {
                    //< 取出对的pvp对象
                    if (m_pCore.Scene != null && (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_REAL_ZHENGBA))
                    {
                        if ((oPlayerHeros.Contains(oHerosBK[i]) && (oHerosBK[i].OriginalFactionID != oSystemFactionConf.m_wFactionID2)) || oHeros.Contains(oHerosBK[i]))
                        {
                            continue;
                        }    
                    }
                    else if (oPlayerHeros.Contains(oHerosBK[i]) || oHeros.Contains(oHerosBK[i]))
                    {
                        continue;
                    }
                    oHeros.Add(oHerosBK[i]);
                }
                return oHeros;
            }
        }
        /// <summary>
        /// 好友信息
        /// </summary>
        public AccountFriendDBData FriendData
        {
            get { return m_oAccountInfo.m_oAccountSummary.m_oFriendData; }
        }
        /// <summary>
        /// 更新技能点购买次数
        /// </summary>
        /// <param name="wBuySkillPointTimes"></param>
        public void UpdateTodaySkillBuyCount(ushort wBuySkillPointTimes)
        {
            m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wBuySkillPointTimes = wBuySkillPointTimes;
        }
        /// <summary>
        /// 获得技能点购买次数
        /// </summary>
        /// <returns></returns>
        public ushort GetTodaySkillBuyCount()
        {
            return m_oAccountInfo.m_oAccountMainData.m_oPlayerBasicInfo.m_wBuySkillPointTimes;
        }
        /// <summary>
        /// 获得vip等级
        /// </summary>
        /// <returns></returns>
        public byte GetVipLevel()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_btVipLevel;
        }
        /// <summary>
        /// 获得vip等级下一级需要的充值数目
        /// </summary>
        /// <returns></returns>
        public uint GetNextVipLevelChargeFen()
        {
            VipTableCfg cfg = m_pCore.TableMgr.VipTable.GetVipTableCfg((byte)(GetVipLevel() + 1));
            if (cfg == null)
            {
                return m_pCore.TableMgr.VipTable.GetAllVipTableCfg().Last().Value.m_dwNeedChargeFen;
            }
            return cfg.m_dwNeedChargeFen;
        }
        /// <summary>
        /// 获得vip等级当前充值数目
        /// </summary>
        /// <returns></returns>
        public ulong GetVipLevelChargeFen()
        {
            // Recorded charge plus the external VIP amount stored on the summary.
            return m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen + m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwExteralVipChargeRmb;
        }
        /// <summary>
        /// 获得vip配置
        /// </summary>
        /// <returns></returns>
        public VipTableCfg GetVipCfg()
        {
            return m_pCore.TableMgr.VipTable.GetVipTableCfg(GetVipLevel());
        }
        /// <summary>
        /// 得到 vip最大等级
        /// </summary>
        /// <returns></returns>
        public ushort GetMaxVipLevel()
        {
            byte btMax = m_pCore.TableMgr.VipTable.GetAllVipTableCfg().Last().Key;
            return btMax;
        }

        /// <summary>
        /// Sends through the singleton core instead of m_pCore, marking the entry as tutorial with
        /// a begin flag and elapsed time.
        /// </summary>
        public void SendTutorialLogInfo(string name,bool isBegin,uint costTime)
        {
            //发送协议
            PtcC2GReq_SaveRelatedLogInfo ptvReq = new PtcC2GReq_SaveRelatedLogInfo();
            ptvReq.m_bistutorial = true;
            ptvReq.m_strname = name;
            ptvReq.m_bisbegin = isBegin;
            ptvReq.m_dwtime = costTime;
            CSingletonCore.Instance().Core.SendProtocol(ptvReq);
        }

        /// <summary>
        /// 获得vip礼包
        /// </summary>
        /// <param name="btVipLevel"></param>
        /// <returns></returns>
        public DropConf GetVipPackage(byte btVipLevel)
        {
            VipTableCfg oCfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(btVipLevel);
            DropConf load = m_pCore.TableMgr.DropTable.GetDropConf((ushort)oCfg.m_dwVipPackageDropID);
            return load;
        }
        /// <summary>
        /// 能否购买vip礼包
        /// </summary>
        /// <param name="btVipLevel"></param>
        /// <returns></returns>
        public bool CanBuyVipPackage(byte btVipLevel)
        {
            return !m_oAccountInfo.m_oAccountMainData.m_oSetHasBuyVipPackage.Contains(btVipLevel);
        }
        /// <summary>
        /// 当购买vip礼包成功后
        /// </summary>
        /// <param name="btVipLevel"></param>
        public void OnBuyVipPackage(byte btVipLevel)
        {
            m_oAccountInfo.m_oAccountMainData.m_oSetHasBuyVipPackage.Add(btVipLevel);
        }

        /// <summary>
        /// 购买vip礼包
        /// </summary>
        /// <param name="btVipLevel"></param>
        /// <returns></returns>
        public bool BuyVipPackage(byte btVipLevel)
        {
            PtcC2GReq_BuyVipPackage oPtc = (PtcC2GReq_BuyVipPackage)m_pCore.GetSendProtocolTemplate(534);
            oPtc.m_wVipLevel = btVipLevel;
            m_pCore.SendProtocol(oPtc);
            return true;
        }
        /// <summary>
        /// 是否购买了月卡
        /// </summary>
        /// <returns></returns>
        public bool HasMonthCard()
        {
            CSecTime curTime = CSecTime.GetCurTime();
            if (m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwMonthCardEndTime == 0 || curTime.GetTimeSec() > m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwMonthCardEndTime) 
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 能否使用月卡
        /// </summary>
        /// <returns></returns>
        public bool CanUseMonthCard()
        {
            if (!HasMonthCard())
            {
                return false;
            }

            CSecTime curTime = CSecTime.GetCurTime();
            CSecTime lastGaveTime = new CSecTime();
            lastGaveTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwLastGaveMonthCardPackageTime);
            if (lastGaveTime.GetTimeModDay() == curTime.GetTimeModDay())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 当购买月卡成功后
        /// </summary>
        public void OnBuyMonthCard(uint dwMonthCardEndTime)
        {
            m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwMonthCardEndTime = dwMonthCardEndTime;
        }
        /// <summary>
        /// 领取月卡礼包
        /// </summary>
        /// <returns></returns>
        public bool GiveMonthCardPackage()
        {
            PtcC2GReq_GiveMonthCardPackage oPtc = (PtcC2GReq_GiveMonthCardPackage)m_pCore.GetSendProtocolTemplate(543);
            m_pCore.SendProtocol(oPtc);
            return true;
        }
        /// <summary>
        /// 领取月卡礼包成功后
        /// </summary>
        /// <param name="dwLastGaveMonthCardPackageTime"></param>
        public void OnGiveMonthCardPackage(uint dwLastGaveMonthCardPackageTime)
        {
            m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwLastGaveMonthCardPackageTime = dwLastGaveMonthCardPackageTime;
        }

        /// <summary>
        /// 能否领取终身卡奖励
        /// </summary>
        /// <returns></returns>
        public bool CanUseForeverCard()
        {
            if (!HasForeverCard())
            {
                return false;
            }

            CSecTime curTime = CSecTime.GetCurTime();
            CSecTime lastGaveTime = new CSecTime();
            lastGaveTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwLastGaveForeverCardPackageTime);
            if (lastGaveTime.GetTimeModDay() == curTime.GetTimeModDay())
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 获取月卡剩余天数
        /// </summary>
        /// <returns></returns>
        public uint GetMonthCardRemainDay()
        {
            CSecTime curTime = CSecTime.GetCurTime();
            CSecTime endTime = new CSecTime();
            endTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwMonthCardEndTime);
            if (endTime.GetTimeSec() <= curTime.GetTimeSec())
            {
                return 0;
            }
            return (endTime.GetTimeModDay() - curTime.GetTimeModDay()) / 86400;
        }

        /// <summary>
        /// 是否购买了终身卡
        /// </summary>
        /// <returns></returns>
        public bool HasForeverCard()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_bHasForeverCard;
        }
        /// <summary>
        /// 领取终身卡礼包成功后
        /// </summary>
        public void OnGiveForeverCardPackage(uint dwLastGaveForeverCardPackageTime)
        {
            m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwLastGaveForeverCardPackageTime = dwLastGaveForeverCardPackageTime;
        }
        /// <summary>
        /// 当购买终身卡成功后
        /// </summary>
        public void OnBuyForeverCard()
        {
            m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_bHasForeverCard = true;
        }
        /// <summary>
        /// 领取终身卡礼包
        /// </summary>
        /// <returns></returns>
        public bool GiveForeverCardPackage()
        {
            PtcC2GReq_GiveForeverCardPackage oPtc = (PtcC2GReq_GiveForeverCardPackage)m_pCore.GetSendProtocolTemplate(546);
            m_pCore.SendProtocol(oPtc);
            return true;
        }
        
        /// <summary>
        /// 是否达到首充标准
        /// </summary>
        /// <returns></returns>
        public bool HasFirstCharge(uint dwFen)
        {
            return m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_oSetFirstChargeRecord.Contains(dwFen);
        }
        /// <summary>
        /// 获得下一档累计充值所需金额
        /// </summary>
        /// <returns></returns>
        public uint GetNextChargePackageFen()
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            uint dwFen = GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
            if (string.Empty == strCurSumChargeTimeString)
            {
                return 0;
            }
            RewardCharge cfg = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge()[strCurSumChargeTimeString];
            uint nextFen = 0;
            foreach (var mapRewardDropID in cfg.m_oMapRewardDropID)
            {
                nextFen = mapRewardDropID.Key;
                if (mapRewardDropID.Key > dwFen)
                {
                    break;
                }
            }
            return nextFen;
        }
        /// <summary>
        /// 能否领取累计充值奖励
        /// </summary>
        /// <returns></returns>
        public bool CanGiveSumChargePackage(uint dwIndex)
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            uint dwFen = GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
            if (dwFen == 0)
            {
                return false;
            }
            if (dwCurChargeBeginTime != m_oAccountInfo.m_oAccountMainData.m_dwSumChargeBeginTime)
            {
                m_oAccountInfo.m_oAccountMainData.m_dwSumChargeBeginTime = dwCurChargeBeginTime;
                m_oAccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge.Clear();
            }
            if (m_oAccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge.ContainsKey(dwCurSumChargeSeq)
                && m_oAccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge[dwCurSumChargeSeq].Contains(dwIndex))
            {
                return false;
            }

            uint dwMaxPackageLevel = GetSumChargePackageLevel();
            if (dwMaxPackageLevel <= dwIndex)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获得累计充值礼包
        /// </summary>
        /// <param name="dwIndex"></param>
        /// <returns></returns>
        public DropConf GetSumChargePackage(uint dwIndex)
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            uint dwFen = GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
            if (string.Empty == strCurSumChargeTimeString)
            {
                return null;
            }
            RewardCharge cfg = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge()[strCurSumChargeTimeString];
            uint i = 0;
            foreach (var mapRewardDropID in cfg.m_oMapRewardDropID)
            {
                if (i == dwIndex)
                {
                    return m_pCore.TableMgr.DropTable.GetDropConf((ushort)mapRewardDropID.Value);
                }
                ++i;
            }
            return null;
        }
        /// <summary>
        /// 当前累计充值额可开启的苞苞
        /// </summary>
        /// <returns></returns>
        public uint GetSumChargePackageLevel()
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            uint dwFen = GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
            if (string.Empty == strCurSumChargeTimeString)
            {
                return 0;
            }
            RewardCharge cfg = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge()[strCurSumChargeTimeString];
            uint i = 0;
            foreach (var mapRewardDropID in cfg.m_oMapRewardDropID)
            {
                if (mapRewardDropID.Key > dwFen)
                {
                    return i;
                }
                ++i;
            }
            return i;
        }

        /// <summary>
        /// 领取累计充值礼包成功后
        /// </summary>
        /// <param name="dwSumChargeSeq">每周stime从0计算，第几周，即第几次循环</param>
        /// <param name="dwIndex"></param>
        public void OnGiveSumChargePackage(uint dwSumChargeSeq, uint dwIndex)
        {
            if (!m_oAccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge.ContainsKey(dwSumChargeSeq))
            {
                m_oAccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge.Add(dwSumChargeSeq, new OBBENOR.SortedSet<uint>());
            }
            m_oAccountInfo.m_oAccountMainData.m_oMapHasGaveSumCharge[dwSumChargeSeq].Add(dwIndex);
        }
        /// <summary>
        /// 获得当前累计充值活动起始时间
        /// </summary>
        /// <returns></returns>
        public string GetCurSumChargeStartTime()
        {
            string strCurSumChargeTimeString = string.Empty;
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            // 如果当前还没开始，取最近的即将开始的那个
            _GetSumChargeStartTime(out dwCurSumChargeSeq, out dwCurChargeBeginTime, out strCurSumChargeTimeString);
            if (strCurSumChargeTimeString != string.Empty)
            {
                return strCurSumChargeTimeString;
            }

            // 初始化为空串，表示当前没有任何活动
            // 历史就不算了
            CSecTime dateTime = new CSecTime();
            var rewardChargeMap = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge();
            foreach (var rewardCharge in rewardChargeMap)
            {
                CSecTime rewardChargeDateTime = new CSecTime();
                if (!rewardChargeDateTime.SetTime(rewardCharge.Key))
                {
                    continue;
                }
                rewardChargeDateTime.SetTime(rewardChargeDateTime.GetTimeModDay());
                if (strCurSumChargeTimeString == string.Empty ||
                    rewardChargeDateTime.GetTimeSec() < dateTime.GetTimeSec())
                {
                    strCurSumChargeTimeString = rewardCharge.Key;
                    dateTime.SetTime(rewardChargeDateTime.GetTimeSec());
                }
            }
            return strCurSumChargeTimeString;
        }

        /// <summary>
        /// Picks the latest parseable start, truncated to its day, that is not after now. Cycles
        /// are the configured number of days long, and the method returns the start of the current
        /// cycle and outputs the cycle number. Example: 7-day cycles and 17 days since the start
        /// give cycle 2 at the start plus 14 days. It returns 0 when nothing has started.
        /// </summary>
        private uint _GetSumChargeStartTime(out uint rdwBeginTime, out uint rdwSumChargeSeq, out string strSumChargeBeginTime)
        {
            strSumChargeBeginTime = string.Empty;
            rdwSumChargeSeq = 0;
            rdwBeginTime = 0;

            CSecTime curDateTime = CSecTime.GetCurTime();
            //< 开始时间小于当前就可以了
            CSecTime dateTime = new CSecTime();
            bool bFound = false;
            var rewardChargeMap = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge();
            foreach (var rewardCharge in rewardChargeMap)
            {
                CSecTime rewardChargeDateTime = new CSecTime();
                if (!rewardChargeDateTime.SetTime(rewardCharge.Key))
                {
                    continue;
                }
                rewardChargeDateTime.SetTime(rewardChargeDateTime.GetTimeModDay());
                if (curDateTime.GetTimeSec() >= rewardChargeDateTime.GetTimeSec() && rewardChargeDateTime.GetTimeSec() > dateTime.GetTimeSec())
                {
                    strSumChargeBeginTime = rewardCharge.Key;
                    dateTime.SetTime(rewardChargeDateTime.GetTimeSec());
                    bFound = true;
                }
            }
            if (!bFound)
            {
                return 0;
            }

            rdwBeginTime = dateTime.GetTimeSec();

            uint dwStartDayTime = dateTime.GetTimeModDay();
            uint dwCurDayTime = curDateTime.GetTimeModDay();
            uint dwTimeDuration = dwCurDayTime - dwStartDayTime;
            uint dwDayInterval = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwSumChargeRewardDayCount;
            uint dwTimeInterval = dwDayInterval * 24 * 60 * 60;
            uint dwCount = dwTimeDuration / dwTimeInterval;
            rdwSumChargeSeq = dwCount;
            return dwStartDayTime + dwCount * dwTimeInterval;
        }
        /// <summary>
        /// 创角天数计算
        /// </summary>
        /// <returns></returns>
        public uint GetRegisterDayCount()
        {
            // 创角天数计算方式客户端服务器一致。
            CSecTime rCreateDateTime = new CSecTime();
            rCreateDateTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime);
            uint dwCreateDayTime = rCreateDateTime.GetTimeModDay();

            CSecTime curDateTime = CSecTime.GetCurTime();
            uint dwCurDayTime = curDateTime.GetTimeModDay();
            if (dwCurDayTime <= dwCreateDayTime)
            {
                return 0;
            }
            uint registerDays = (dwCurDayTime - dwCreateDayTime) / 86400;
            return registerDays;
        }
        
        /// <summary>
        /// 获得当前累计充值额
        /// </summary>
        /// <returns></returns>
        public uint GetSumChargeFen()
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            return GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
        }
        /// <summary>
        /// 获得当前累计充值额
        /// </summary>
        /// <returns></returns>
        public uint GetSumChargeFenCount(out uint rdwBeginTime, out uint rdwSumChargeSeq, out string strSumChargeBeginTime)
        {
            uint dwBeginTime = _GetSumChargeStartTime(out rdwBeginTime, out rdwSumChargeSeq, out strSumChargeBeginTime);
            if (dwBeginTime == 0)
            {
                return 0;
            }


            //统计当前玩家充值记录
            ChargeInfo oChargeInfo = m_oAccountInfo.m_oAccountSummary.m_oChargeInfo;
            if (oChargeInfo.m_oVecChargeLog.Count == 0)
            {
                return 0;
            }
            uint dwFen = 0;

            CSecTime rCreateDateTime = new CSecTime();
            rCreateDateTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime);
            uint dwCreateDayTime = rCreateDateTime.GetTimeModDay();

            //累计充值数目
            for (int i = oChargeInfo.m_oVecChargeLog.Count - 1; i >= 0; --i)
            {
                ChargeLog oChargeLog = oChargeInfo.m_oVecChargeLog[i];
                if (oChargeLog.m_dwChargeTime < dwBeginTime || oChargeLog.m_dwChargeTime < dwCreateDayTime + 604800)
                {
                    break;
                }
                dwFen += oChargeLog.m_dwChargeFen;
            }
            return dwFen;
        }
        /// <summary>
        /// 领取累计充值礼包
        /// </summary>
        /// <returns></returns>
        public bool GiveSumChargePackage(uint dwIndex)
        {
            PtcC2GReq_GiveSumChargePackage oPtc = (PtcC2GReq_GiveSumChargePackage)m_pCore.GetSendProtocolTemplate(435);
            oPtc.m_dwIndex = dwIndex;
            m_pCore.SendProtocol(oPtc);
            return true;
        }

        /// <summary>
        /// 获得最大累计充值礼包档位
        /// </summary>
        /// <returns></returns>
        public int GetMaxSumChargePackageIndex()
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            uint dwFen = GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
            if (string.Empty == strCurSumChargeTimeString)
            {
                return 0;
            }
            RewardCharge cfg = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge()[strCurSumChargeTimeString];
            return cfg.m_oMapRewardDropID.Count - 1;
        }
        /// <summary>
        /// 累计充值礼包可开启状态
        /// </summary>
        /// <returns></returns>
        public uint GetSumChargePackageLevelNeed(uint dwIndex)
        {
            uint dwCurChargeBeginTime;
            uint dwCurSumChargeSeq;
            string strCurSumChargeTimeString;
            uint dwFen = GetSumChargeFenCount(out dwCurChargeBeginTime, out dwCurSumChargeSeq, out strCurSumChargeTimeString);
            if (string.Empty == strCurSumChargeTimeString)
            {
                return 0;
            }
            RewardCharge cfg = m_pCore.TableMgr.RewardChargeTable.GetAllRewardCharge()[strCurSumChargeTimeString];
            uint i = 0;
            foreach (var mapRewardDropID in cfg.m_oMapRewardDropID)
            {
                if (i == dwIndex)
                {
                    return mapRewardDropID.Key;
                }
                ++i;
            }
            return 0;
        }

        /// <summary>
        /// 能否领取首次充值礼包
        /// </summary>
        /// <returns></returns>
        public bool CanGiveChargePackage()
        {
            if (m_oAccountInfo.m_oAccountMainData.m_bHasGaveChangePackage)
            {
                return false;
            }
            if (m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwChargePackageFenCount > m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 首次充值礼包是否已经开启
        /// </summary>
        /// <returns></returns>
        public bool HasChargePackage()
        {
            if (m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwChargePackageFenCount > m_oAccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 领取首次充值礼包成功后
        /// </summary>
        public void OnGiveChargePackage()
        {
            m_oAccountInfo.m_oAccountMainData.m_bHasGaveChangePackage = true;
        }
        /// <summary>
        /// 领取首次充值礼包
        /// </summary>
        /// <returns></returns>
        public bool GiveChargePackage()
        {
            PtcC2GReq_GiveChargePackage oPtc = (PtcC2GReq_GiveChargePackage)m_pCore.GetSendProtocolTemplate(536);
            m_pCore.SendProtocol(oPtc);
            return true;
        }
        /// <summary>
        /// 获得首次充值礼包
        /// </summary>
        /// <returns></returns>
        public DropConf GetChargePackage()
        {
            // The global drop ID is narrowed to ushort for the drop table lookup.
            DropConf load = m_pCore.TableMgr.DropTable.GetDropConf((ushort)m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwChargePackageDropID);
            return load;
        }
        
        /// <summary>
        /// 获得防御开封 每10波 宝箱
        /// </summary>
        /// <returns></returns>
        public DropConf GetGuardDrop()
        {
            DropConf load = m_pCore.TableMgr.DropTable.GetDropConf(m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wDefendKaiFengBoxDropID);
            return load;
        }

        /// <summary>
        /// Same log protocol as the tutorial version, sent through the singleton core with the
        /// tutorial flag false and only the name set.
        /// </summary>
        public void SendStoryLogInfo(string name)
        {
             //发送协议
            PtcC2GReq_SaveRelatedLogInfo ptvReq = new PtcC2GReq_SaveRelatedLogInfo();
            ptvReq.m_bistutorial = false;
            ptvReq.m_strname = name;
            CSingletonCore.Instance().Core.SendProtocol(ptvReq);
        }

        public void UpdateFirstLogin(byte btFirstLogin)
        {
            m_oAccountInfo.m_oAccountMainData.m_btFirstLogin = btFirstLogin;
        }

        public TutorialProgressInfo GetTutorialProgressInfo()
        {
            return m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oTutorialInfo;
        }

        /// <summary>
        /// Adds or overwrites the key locally, then sends only this one pair in a new protocol
        /// object.
        /// </summary>
        public void SetTutorialProgressInfo(string key, string value)
        {
            TutorialProgressInfo tutorial = m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oTutorialInfo;
            string tmp;
            if(tutorial.m_oprogress.TryGetValue(key, out tmp))
            {
                tutorial.m_oprogress[key] = value;
            }
            else
            {
                tutorial.m_oprogress.Add(key , value);
            }
            PtcC2GReq_SaveTutorialInfo proto = new PtcC2GReq_SaveTutorialInfo();
            proto.m_oProgressInfo.m_oprogress.Add(key , value);
            m_pCore.SendProtocol(proto);
        }
        /// <summary>
        /// Set by ChangeHero from the swap source and the HP limit; the public setter lets other
        /// code change it.
        /// </summary>
        public bool IsChangeByPlayer
        {
            get { return m_bIsChangeByPlayer; }
            set { m_bIsChangeByPlayer = value; }
        }
        private bool m_bIsChangeByPlayer;
        public bool HasChangePlayer
        {
            get { return m_bHasChangePlayer; }
            set { m_bHasChangePlayer = value; }
        }
        private bool m_bHasChangePlayer;

        /// <summary>
        /// Returns closed with an empty tip before Init. Features without a config row count as
        /// open. Otherwise the account's unlocked set decides, and a closed feature gets a hint:
        /// the level is formatted into the tip, campaign and VIP gates use the tip as written, and
        /// any other gate gets an empty string.
        /// </summary>
        public FeatureResult IsFeatureOpened(EOpenFeature feature)
        {
            FeatureResult ret = new FeatureResult();
            ret.isOpened = false;
            ret.hintTip = string.Empty;
            if (m_pCore == null)
            {
                return ret;
            }
            if (m_oAccountInfo == null)
            {
                return ret;
            }
            if (m_pCore.TableMgr.OpenFeatureTable.GetOpenFeatureCfg(feature) == null)
            {
                ret.isOpened = true;
                return ret;
            }
            if (!m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oOpenFeature.Contains(feature))
            {
                StringBuilder builder = new StringBuilder();
                OpenFeatureCfg cfg = m_pCore.TableMgr.OpenFeatureTable.GetOpenFeatureCfg(feature);
                if (cfg.m_wOpenLevel > 0)
                {
                    //构建提示
                    builder.AppendFormat(cfg.m_strHintTip, cfg.m_wOpenLevel);
                }
                else if (cfg.m_wCampaignID > 0)
                {
                    
                    builder.Append(cfg.m_strHintTip);
                }
                else if (cfg.m_btVipLevel > 0)
                {
                    builder.Append(cfg.m_strHintTip);
                }
                //返回提示
                ret.hintTip = builder.ToString();
                return ret;
            }
            ret.isOpened = true;
            return ret;
        }

        /// <summary>
        /// Value pair returned by IsFeatureOpened: the open flag and the hint text for a closed
        /// feature.
        /// </summary>
        public struct FeatureResult
        {
            public bool isOpened;
            public string hintTip;
        }

        /// <summary>
        /// 能否购买成长基金
        /// </summary>
        /// <returns></returns>
        public bool CanBuyFund()
        {
            if (m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_bAlreadyBuy)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 购买成长基金
        /// </summary>
        /// <returns></returns>
        public bool BuyFund()
        {
            uint dwYuanbao = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwFundYuanBao;
            if (GetYuanBao() < dwYuanbao)
            {
                return false;
            }
            PtcC2GReq_BuyFund oPtc = (PtcC2GReq_BuyFund)m_pCore.GetSendProtocolTemplate(560);
            return m_pCore.SendProtocol(oPtc);
        }
        /// <summary>
        /// 当购买成长基金成功后
        /// </summary>
        public void OnBuyFund()
        {
            m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_bAlreadyBuy = true;
        }
        /// <summary>
        /// 能否领取成长基金
        /// </summary>
        /// <returns></returns>
        public bool CanGetFundPrize(ushort level)
        {
            if (m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wLevel < level)
            {
                return false;
            }
            if (m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_oFundPrize.Contains(level))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 领取成长基金
        /// </summary>
        /// <returns></returns>
        public bool GetFundPrize(ushort level)
        {
            PtcC2GReq_GetFundPrize oPtc = (PtcC2GReq_GetFundPrize)m_pCore.GetSendProtocolTemplate(562);
            oPtc.m_wLevel = level;
            return m_pCore.SendProtocol(oPtc);
        }
        /// <summary>
        /// 领取成长基金成功后
        /// </summary>
        /// <param name="level"></param>
        public void OnGetFundPrize(ushort level)
        {
            m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_oFundPrize.Add(level);
        }

        /// <summary>
        /// 获得成长基金销量
        /// </summary>
        public bool GetFundSaleNumber()
        {
            PtcC2MReq_GetFundSaleNumber oPtc = (PtcC2MReq_GetFundSaleNumber)m_pCore.GetSendProtocolTemplate(564);
            return m_pCore.SendProtocol(oPtc);
        }
        /// <summary>
        /// Builds level and yuanbao pairs in the order the table enumerates them.
        /// </summary>
        public List<KeyValuePair<ushort, uint>> GetFundPrizeListForU3D()
        {
            List<KeyValuePair<ushort, uint>> livst = new List<KeyValuePair<ushort, uint>>();
            var all = m_pCore.TableMgr.FundPrizeTable.GetAllFundPrizeCfg();
            foreach (var pair in all)
            {
                livst.Add(new KeyValuePair<ushort, uint>(pair.Value.m_wLevel, pair.Value.m_dwYuanbao));
            }
            return livst;
        }
        /// <summary>
        /// 能否领取国民福利
        /// </summary>
        /// <returns></returns>
        public bool CanGetNationalWelfare()
        {
            if (CanBuyFund())
            {
                return false;
            }
            foreach (var iter in m_pCore.TableMgr.NationalWelfareTable.GetAllNationalWelfareCfg())
            {
                bool flag = CanGetNationalWelfare(iter.Key, m_dwTotalFundNumber);
                if (flag)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 能否领取国民福利，用于界面显示提示，用传入的参数进行计算
        /// </summary>
        /// <param name="dwPeopleCount"></param>
        /// <param name="dwFundSaleNumber"></param>
        /// <returns></returns>
        public bool CanGetNationalWelfare(uint dwPeopleCount, uint dwFundSaleNumber)
        {
            if (!m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_bAlreadyBuy)
            {
                return false;
            }
            if (dwPeopleCount > dwFundSaleNumber)
            {
                return false;
            }
            NationalWelfareCfg config = m_pCore.TableMgr.NationalWelfareTable.GetNationalWelfareCfg(dwPeopleCount);
            if (config == null)
            {
                return false;
            }
            if (m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_oNationalWelfare.Contains(dwPeopleCount))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 领取国民福利
        /// </summary>
        /// <returns></returns>
        public bool GetNationalWelfare(uint peopleCount)
        {
            PtcC2MReq_GetNationalWelfare oPtc = (PtcC2MReq_GetNationalWelfare)m_pCore.GetSendProtocolTemplate(566);
            oPtc.m_dwPeopleCount = peopleCount;
            return m_pCore.SendProtocol(oPtc);
        }
        public List<NationalWelfareCfg> GetNationalWelfareListForU3D()
        {
            List<NationalWelfareCfg> array = new List<NationalWelfareCfg>();
            var all = m_pCore.TableMgr.NationalWelfareTable.GetAllNationalWelfareCfg();
            foreach(var pair in all)
            {
                array.Add(pair.Value);
            }
            return array;
        }
        /// <summary>
        /// 领取体力请求
        /// </summary>
        /// <returns></returns>
        public bool TiliReceiveReq(ushort wTimeID)
        {
            PtcC2GReq_TiliReceive oPtc = new PtcC2GReq_TiliReceive();
            oPtc.m_wTimeID = wTimeID;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 查询是否已经领取某个体力
        /// </summary>
        /// <param name="wTimeID"></param>
        /// <returns></returns>
        public bool IsTiliReceived(ushort wTimeID)
        {
            return (m_oAccountInfo.m_oAccountMainData.m_btTimeReceive & (1 << (wTimeID))) > 0;
        }
        /// <summary>
        /// 更新领取体力信息
        /// </summary>
        /// <param name="btTimeReceive"></param>
        public void UpdateTimeReceive(byte btTimeReceive)
        {
            m_oAccountInfo.m_oAccountMainData.m_btTimeReceive = btTimeReceive;
        }

        /// <summary>
        /// 累计充值红点提示
        /// </summary>
        public bool CanAccumulativeRechargeNotice()
        {
            for (uint i = 0; i <= GetMaxSumChargePackageIndex(); ++i)
            {
                if (GetSumChargePackageLevel() > i && CanGiveSumChargePackage(i))
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// /成长基金红点提示
		/// </summary>
		public bool CanGrowthFundNotice()
		{
			if(CanBuyFund())
			{
				return false;
			}
			SortedDictionary<ushort,FundPrizeCfg> dic = m_pCore.TableMgr.FundPrizeTable.GetAllFundPrizeCfg();
			foreach(var v in dic)
			{
				if(v.Key <= this.GetLevel() && !m_oAccountInfo.m_oAccountMainData.m_oFundInfo.m_oFundPrize.Contains(v.Key))
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// 能否购买体力红点提示
        /// </summary>
        /// <returns></returns>
        public bool CanBuyTiliNotice()
        {
            SortedDictionary<ushort, TimeReceiveCfg> dic = m_pCore.TableMgr.TimeReceiveTable.GetAllTimeReceiveCfg();
            foreach (var v in dic)
            {
                DateTime datetime = m_pCore.GetRoughCurrentServerDateTime();
                if (datetime.Hour >= v.Value.m_wHourBegin)
                {
                    DateTime datetime1 = m_pCore.GetRoughCurrentServerDateTime();
                    if (datetime1.Hour < v.Value.m_wHourEnd)
                    {
                        if (!this.IsTiliReceived(v.Key))
                        {
                            return true;
                        }
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// 能否抽转盘红点提示
        /// </summary>
        /// <returns></returns>
        public bool CanZhuanPanNotice()
        {
            object [] ret;
            ret = (this.m_oClientCallBack as ILuaCallBack).CallLuaFunction("CanPlayZhuanPan");
            if (ret != null)
            {
                if (ret.Length >= 1)
                {
                    if ((double)ret[0] == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 战斗外合伙人招募红点提示
        /// </summary>
        public bool CanHeroListNotice()
        {
            var heroItemCfgs = m_pCore.TableMgr.HeroItemTable.GetAllHeroItemTableCfg();
            ushort count = 0;
            foreach (var pair in heroItemCfgs)
            {
                NoticeNode node = m_pCore.NoticeProcessor.GetNoticeNode3(ENoticeType.NOTICE_TYPE_HERO_CALLING, pair.Value.m_dwHeroID);
                if (node != null)
                {
                    count += node.NoticeValue;
                }
            }
            return count > 0;
        }
        /// <summary>
        /// 尝试获取玩家名字
        /// </summary>
        /// <returns></returns>
        public string TryGetOtherAccountName(ulong accountID)
        {
            if (m_oAccountToName == null || !m_oAccountToName.ContainsKey(accountID))
            {
                return string.Empty;
            }
            return m_oAccountToName[accountID];
        }

        /// <summary>
        /// 节日兑换
        /// </summary>
        /// <returns></returns>
        public bool FestivalExchange(uint dwItemID)
        {
            PtcC2GReq_FestivalExchange oPtc = new PtcC2GReq_FestivalExchange();
            oPtc.m_dwItemID = dwItemID;
            return m_pCore.SendProtocol(oPtc);
        }
        /// <summary>
        /// 节日打开
        /// </summary>
        /// <returns></returns>
        public bool OpenFestivalItem(uint dwItemID, bool bSingle)
        {
            PtcC2GReq_OpenFestivalItem oPtc = new PtcC2GReq_OpenFestivalItem();
            oPtc.m_dwItemID = dwItemID;
            oPtc.m_bSingle = bSingle;
            return m_pCore.SendProtocol(oPtc);
        }

        /// <summary>
        /// 购买节日物品
        /// </summary>
        /// <returns></returns>
        public bool BuyFestivalItem(uint dwItemID)
        {
            PtcC2GReq_BuyFestivalItem oPtc = new PtcC2GReq_BuyFestivalItem();
            oPtc.m_dwItemID = dwItemID;
            return m_pCore.SendProtocol(oPtc);
        }
        /// <summary>
        /// 节日是否开启
        /// </summary>
        /// <returns></returns>
        public bool IsFestivalOpen()
        {
            FestivalDropCfg festivalConfig = GetOpenedFestival();
            if (festivalConfig == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 节日是否需要报告
        /// </summary>
        /// <returns></returns>
        public bool IsShowFestival()
        {
            FestivalDropCfg festivalConfig = m_pCore.TableMgr.FestivalDropTable.GetFestivalDropCfg(1);
            DateTime dtCurTime = m_pCore.GetRoughCurrentServerDateTime();
            DateTime dtShowTime = new DateTime((int)festivalConfig.m_oShowDate.m_wYear, (int)festivalConfig.m_oShowDate.m_wMonth, (int)festivalConfig.m_oShowDate.m_wDay);
            DateTime dtExceptionShowTime = new DateTime((int)festivalConfig.m_oBeginDate.m_wYear, (int)festivalConfig.m_oBeginDate.m_wMonth, (int)festivalConfig.m_oBeginDate.m_wDay);
            return dtShowTime <= dtCurTime && dtCurTime < dtExceptionShowTime;
        }
        /// <summary>
        /// 节日开启配置
        /// </summary>
        /// <returns></returns>
        public FestivalDropCfg GetOpenedFestival()
        {
            FestivalDropCfg festivalConfig = m_pCore.TableMgr.FestivalDropTable.GetFestivalDropCfg(1);
            //默认节日
            DateTime dtCurTime = m_pCore.GetRoughCurrentServerDateTime();
            DateTime dtBeginData = new DateTime((int)festivalConfig.m_oBeginDate.m_wYear, (int)festivalConfig.m_oBeginDate.m_wMonth, (int)festivalConfig.m_oBeginDate.m_wDay);
            DateTime dtEndDate = new DateTime((int)festivalConfig.m_oEndDate.m_wYear, (int)festivalConfig.m_oEndDate.m_wMonth, (int)festivalConfig.m_oEndDate.m_wDay);
            return dtBeginData <= dtCurTime && dtCurTime < dtEndDate ? festivalConfig: null;
        }

        /// <summary>
        /// 开服时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetFestivalBeginDate(FestivalDropCfg config)
        {
            return new DateTime((int)config.m_oBeginDate.m_wYear, (int)config.m_oBeginDate.m_wMonth, (int)config.m_oBeginDate.m_wDay);
        }
        /// <summary>
        /// 开服结束时间，用于显示结束时间1.31
        /// </summary>
        /// <returns></returns>
        public DateTime GetFestivalEndDate(FestivalDropCfg config)
        {
            return new DateTime((int)config.m_oEndDate.m_wYear, (int)config.m_oEndDate.m_wMonth, (int)config.m_oEndDate.m_wDay).AddDays(-1);
        }
        /// <summary>
        /// 得到小号礼包配置
        /// </summary>
        /// <returns></returns>
        public FestivalItemCfg GetSmallFestivalItemCfg()
        {
            //获取小号礼包
            SortedDictionary<uint, FestivalItemCfg> festivalItemList = m_pCore.TableMgr.FestivalItemTable.GetAllFestivalItemCfg();
            
            return festivalItemList.Count == 0 ? new FestivalItemCfg() : festivalItemList.First().Value;
        }
        /// <summary>
        /// 得到大号宝箱配置
        /// </summary>
        /// <returns></returns>
        public FestivalItemCfg GetBigFestivalItemCfg()
        {
            SortedDictionary<uint, FestivalItemCfg> festivalItemList = m_pCore.TableMgr.FestivalItemTable.GetAllFestivalItemCfg();
            return festivalItemList.Count==0?new FestivalItemCfg(): festivalItemList.Last().Value;
        }
        /// <summary>
        /// 计算所有武将的战力
        /// </summary>
        /// <returns></returns>
        public uint TotalFightingGrade()
        {
            uint fightingGrade = 0;
            foreach (var pair in m_oAccountInfo.m_oAccountSummary.m_oHeroList)
            {
                fightingGrade += (uint)HeroDevelop.GetHeroFightingGrade(pair.Value);
            }
            return fightingGrade;
        }
        /// <summary>
        /// 得到双倍掉落配置
        /// </summary>
        /// <returns></returns>
        public DoubleDropConf GetCurrentDoubleDropConfig()
        {
            DateTime dtCurTime = m_pCore.GetRoughCurrentServerDateTime();
            var doubleDropConfs = m_pCore.TableMgr.DoubleDropTable.GetAllDoubleDropConf();
            foreach (var pair in doubleDropConfs)
            {
                DateTime dtBeginData = new DateTime((int)pair.Value.m_oBeginDate.m_wYear, (int)pair.Value.m_oBeginDate.m_wMonth, (int)pair.Value.m_oBeginDate.m_wDay);
                DateTime dtEndDate = new DateTime((int)pair.Value.m_oEndDate.m_wYear, (int)pair.Value.m_oEndDate.m_wMonth, (int)pair.Value.m_oEndDate.m_wDay);
                if (dtBeginData <= dtCurTime && dtCurTime < dtEndDate)
                {
                    return pair.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// 得到显示的双倍掉落配置
        /// </summary>
        /// <returns></returns>
        public DoubleDropConf GetShowDoubleDropConfig()
        {
            DateTime dtCurTime = m_pCore.GetRoughCurrentServerDateTime();
            var doubleDropConfs = m_pCore.TableMgr.DoubleDropTable.GetAllDoubleDropConf();
            foreach (var pair in doubleDropConfs)
            {
                DateTime dtBeginData = new DateTime((int)pair.Value.m_oBeginDate.m_wYear, (int)pair.Value.m_oBeginDate.m_wMonth, (int)pair.Value.m_oBeginDate.m_wDay);
                if (pair.Value.m_oShowDate.m_wYear == 0 || pair.Value.m_oShowDate.m_wMonth == 0 || pair.Value.m_oShowDate.m_wDay == 0)
                {
                    continue;
                }
                DateTime dtShowData = new DateTime((int)pair.Value.m_oShowDate.m_wYear, (int)pair.Value.m_oShowDate.m_wMonth, (int)pair.Value.m_oShowDate.m_wDay);
                if (dtShowData <= dtCurTime&&dtCurTime<dtBeginData)
                {
                    return pair.Value;
                }
            }
            return null;
        }

        public void ResetSP(List<CUnit> battleHeros)
        {
            for (int i = 0; i < battleHeros.Count; i++)
            {
                ResetSingleSP(battleHeros[i]);
            }
        }

        /// <summary>
        /// Applies the map's init SP once per unit, guarded by canInitSP, and only in valid map
        /// types with a non-zero configured value.
        /// </summary>
        public void ResetSingleSP(CUnit unit)
        {
            LearnedSkill oLearnedSkill = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (unit.canInitSP && oLearnedSkill != null && m_pCore.Scene.MapCfg.MapType != EMapType.EMT_INVALID && m_pCore.Scene.MapCfg.m_dwInitSP > 0)
            {
                unit.canInitSP = false;//< 初始SP仅初始化一次
                oLearnedSkill.ResetSkillSP(m_pCore.Scene.MapCfg.m_dwInitSP);
            }
        }
        /// <summary>
        /// 购买节日礼包
        /// </summary>
        /// <param name="wPackageID"></param>
        /// <returns></returns>
        public bool BuyFestivalPackage(ushort wPackageID)
        {
            PtcC2GReq_BuyFestivalPackage oPtc = new PtcC2GReq_BuyFestivalPackage();
            oPtc.m_wPackageID = wPackageID;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 剩余购买次数
        /// </summary>
        /// <param name="wPackageID"></param>
        /// <returns></returns>
        public ushort GetRemainBuyCount(ushort wPackageID)
        {
            FestivalPackageCfg packageConfig = m_pCore.TableMgr.FestivalPackageTable.GetFestivalPackageCfg(wPackageID);
            if (packageConfig == null)
            {
                return 0;
            }
            if (m_oAccountInfo.m_oAccountMainData.m_oFestivalPackageCount.ContainsKey(wPackageID))
            {
                return (ushort)(packageConfig.m_wDayBuyCount - m_oAccountInfo.m_oAccountMainData.m_oFestivalPackageCount[wPackageID]) ;
            }
            return packageConfig.m_wDayBuyCount;

        }

        /// <summary>
        /// 活动期间花费元宝数量
        /// </summary>
        /// <returns></returns>
        public uint GetSpendYuanBaoInTime(uint dwStartTime, uint dwEndTime)
        {
            if (dwStartTime > dwEndTime)
            {
                return 0;
            }
            uint dwSum = 0;
            for (int i = 0; i < m_oAccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord.Count; ++i)
            {
                SpendYuanBaoRecord record = m_oAccountInfo.m_oAccountMainData.m_oVecSpendYuanBaoRecord[i];
                if (record.m_dwTime > dwEndTime)
                {
                    return dwSum;
                }
                if (record.m_dwTime >= dwStartTime && record.m_dwTime <= dwEndTime)
                {
                    dwSum += record.m_dwCount;
                }
            }
            return dwSum;
        }

        /// <summary>
        /// 节日期间花费元宝数量
        /// </summary>
        /// <returns></returns>
        public uint GetSpendYuanBaoInFestival()
        {
            FestivalDropCfg config = m_pCore.TableMgr.FestivalDropTable.GetFestivalDropCfg(1);
            CSecTime cfgStartTime = new CSecTime();
            cfgStartTime.SetTime((int)config.m_oBeginDate.m_wYear, (int)config.m_oBeginDate.m_wMonth, (int)config.m_oBeginDate.m_wDay, 0, 0, 0);
            CSecTime cfgEndTime = new CSecTime();
            cfgEndTime.SetTime((int)config.m_oEndDate.m_wYear, (int)config.m_oEndDate.m_wMonth, (int)config.m_oEndDate.m_wDay, 0, 0, 0);
            return GetSpendYuanBaoInTime(cfgStartTime.GetTimeSec(), cfgEndTime.GetTimeSec());
        }

        /// <summary>
        /// 是否领取七天红包
        /// </summary>
        /// <returns></returns>
        public bool HasGive7DayHongBao()
        {
            return m_oAccountInfo.m_oAccountMainData.m_bHasGive7DayHongBao;
        }

        /// <summary>
        /// 七天红包元宝数量
        /// </summary>
        public uint Get7DayHongBaoYuanBaoCount()
        {
            CSecTime cfgStartTime = new CSecTime();
            cfgStartTime.SetTime(m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwCreateTime);
            //计算七天的时间戳
            return GetSpendYuanBaoInTime(cfgStartTime.GetTimeModDay(), cfgStartTime.GetTimeModDay() + 604800 - 1);
        }

        /// <summary>
        /// 领取7天招聘红包
        /// </summary>
        /// <returns></returns>
        public void Give7DayHongBao()
        {
            PtcC2GReq_Give7DayHongBao oPtc = new PtcC2GReq_Give7DayHongBao();
            m_pCore.SendProtocol(oPtc);
        }
        /// <summary>
        /// 是否领取花费元宝礼包了
        /// </summary>
        /// <param name="dwSpendYuanBao"></param>
        /// <returns></returns>
        public bool HasGiveSpendYuanBaoFestivalPackage(uint dwSpendYuanBao)
        {
            return m_oAccountInfo.m_oAccountMainData.m_oSetHasGiveSpendYuanBaoPackage.Contains(dwSpendYuanBao);
        }
        /// <summary>
        /// 领取花费元宝礼包
        /// </summary>
        /// <param name="dwIndex"></param>
        public void GiveSpendYuanBaoFestivalPackage(uint dwIndex)
        {
            PtcC2GReq_GiveSpendYuanBaoFestivalPackage oPtc = new PtcC2GReq_GiveSpendYuanBaoFestivalPackage();
            oPtc.m_dwIndex = dwIndex;
            m_pCore.SendProtocol(oPtc);
        }
        
    }
	
}
