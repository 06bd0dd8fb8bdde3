/*
 * Builds and animates the result screen shown when a PvE battle ends. Start reads the hero team
 * and then takes one of two paths. On a win, or when IgnoreResult is set, it records pre-battle
 * experience values and registers UpdateExp for the finish-scene RPC. It then tells the matching
 * mode processor that the mission is finished and starts the ShowStarAndRequirement coroutine.
 * UpdateExp fills in the post-battle values in m_progressChange and starts PlayExpAmiamation,
 * which waits for the hero-info animation that ShowStarAndRequirement begins. On a loss, Start
 * wires the exit and improvement buttons. Back presses go first to an open popup's handler and
 * then to a one-shot default handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCore;
using System;
using core;
using LuaInterface;
using BRAVANIA.Data;
using BRAVANIA.UI;

namespace BRAVANIA
{
    public class PveFinishUI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened result
        /// screen.
        /// </summary>
        public static PveFinishUI Instance;
        /// <summary>
        /// When false, ShowGiftUI returns at once and the hero-gift popup never appears.
        /// </summary>
        public static bool AllowShowGiftUI = true;
        /// <summary>
        /// Hero id that ShowGiftUI checks for ownership and for the fragment count it displays.
        /// </summary>
        public static int GiftHeroId = 2;
        /// <summary>
        /// Index 0 holds the team row and index i + 1 holds hero m_roleIds[i]. InitProgressParam
        /// adds the pre-battle entries and UpdateExp fills the rest, so UpdateExp must not run
        /// before InitProgressParam.
        /// </summary>
        private List<ProgressParam> m_progressChange = new List<BRAVANIA.PveFinishUI.ProgressParam>();
        /// <summary>
        /// Becomes true when ShowStarAndRequirement starts the hero-info animation.
        /// PlayExpAmiamation spins on it before it starts filling bars.
        /// </summary>
        private bool m_headAniBegin = false;
        public bool IgnoreResult = false;
        /// <summary>
        /// Default delay; it is overwritten with the real length of the "Loot_Hero_Info" clip once
        /// that clip plays.
        /// </summary>
        private float m_headAniLength = 0.8333333f;
        public bool IsSuccessed = true;
        /// <summary>
        /// True when the experience update arrives through the finish-scene RPC. Start clears it
        /// for the arena-like map types, and ShowStarAndRequirement then calls UpdateExp directly.
        /// </summary>
        private bool m_isUpdateExpByRPC = true;
        /// <summary>
        /// Seconds each star requirement stays before the next one appears, and also the full
        /// length of the experience bar fill.
        /// </summary>
        private const float Duration = 0.5f;
        private LuaFunction m_luaSetItemInfo;
        private LuaFunction m_luaSetHeroInfo;
        private LuaFunction m_luaGotoMenu;
        private LuaFunction m_luaShowTeamLevelUp;
        private LuaFunction m_luaNextMission;
        private LuaFunction m_luaRestartMission;
        /// <summary>
        /// Hero ids of the team used for this map. Only the first four get head slots in the
        /// Hero_Grid.
        /// </summary>
        private List<uint> m_roleIds = new List<uint>();
        private GameObject m_btnExit;
        /// <summary>
        /// Campaign mission status read before FinishMission runs. It stays null for every other
        /// map type, and a null value is what lets the first-reward gem popup show.
        /// </summary>
        private CampaignMissionStatus m_cmStatus = null;
        /// <summary>
        /// Handler of the popup that is currently open. Each popup handler clears this field itself
        /// when it closes.
        /// </summary>
        private VoidDelegate m_curBackHandler = null;
        /// <summary>
        /// Fallback back action. It is consumed once by OnBackClick and is only set after the
        /// result sequence ends, or at once on the failure path.
        /// </summary>
        private VoidDelegate m_defaultBackHandler = null;

        /// <summary>
        /// Returns true when a back press was handled. An open popup's handler takes priority, and
        /// the default handler is cleared after one use so a second back press returns false.
        /// </summary>
        public bool OnBackClick()
        {
            if (null != m_curBackHandler)
            {
                m_curBackHandler(null);
                return true;
            }
            if (null != m_defaultBackHandler)
            {
                m_defaultBackHandler(null);
                m_defaultBackHandler = null;
                return true;
            }
            return false;
        }

        void Awake()
        {
            // Publishes this component through the static Instance so other code can reach the
            // live result screen.
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
            // Unregisters the RPC handler here too, because the screen can be destroyed without
            // going through Exit or the mission buttons.
            CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate(RpcC2GReq_FinishScene.PROTOCOL_TYPE, UpdateExp);
        }
   
        // Use this for initialization
        void Start()
        {
            // Start builds the whole screen. Both back handlers are cleared first, so a back press
            // before setup finishes is not consumed.
            m_curBackHandler = null;
            m_defaultBackHandler = null;

            CCore core = CSingletonCore.Instance().Core;
            MapCfg mapCfg = core.Scene.MapCfg;

            // The team lookup key depends on the mode: EnChou and WuShuang pass their last played
            // sub-type, and every other map passes -1.
            if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_ENCHOU)
            {
                m_roleIds = core.Account.GetHeroTeamInfo(core.Scene.MapCfg.m_eMapType, core.GetEnChou().LastEnChouType).m_oHeros;
            }
            else if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_WUSHUANG)
            {
                m_roleIds = core.Account.GetHeroTeamInfo(core.Scene.MapCfg.m_eMapType, core.GetWuShuang().LastWuShuangType).m_oHeros;
            }
            else
            {
                m_roleIds = core.Account.GetHeroTeamInfo(core.Scene.MapCfg.m_eMapType, -1).m_oHeros;
            }

            // IgnoreResult sends a lost battle down the reward path as well, so the experience and
            // loot display still run.
            if (IsSuccessed || IgnoreResult)
            {
                // Captures the level, experience and Tili values before any mode processor is told
                // the mission finished and before UpdateExp can run.
                InitProgressParam(core);

                // The exit button is shown at once. PlayExpAmiamation activates it again when the
                // bars finish.
                m_btnExit = transform.Find("Loot_Item/Loot/bn").gameObject;
                m_btnExit.SetActive(true);
                Client.UIProxy.RegisterClickEvent(m_btnExit, Exit);

                // No default back action during the reward sequence. ShowStarAndRequirement sets
                // it when it ends.
                m_defaultBackHandler = null;
                GameObject btnNext = transform.Find("Loot_Item/Loot/bn02").gameObject;
                GameObject btnRightAway = transform.Find("Loot_Item/Loot/bn03").gameObject;

                // Both quick-continue buttons start hidden when the feature is open, and only
                // campaign maps can reveal them.
                var isFeatureOpened = core.Account.IsFeatureOpened(EOpenFeature.FEATURE_NEXT_BATTLE);
                if (isFeatureOpened.isOpened)
                {
                    // m_luaGotoMenu is only fetched here, on the open-feature branch, and on the
                    // failure path. ToMain and GotoMenu call it.
                    m_luaGotoMenu = LuaScriptMgr.Instance.GetLuaFunction("gCacheGotoMenu");
                    btnNext.SetActive(false);
                    btnRightAway.SetActive(false);
                    
                    // bn02 (btnNext) shows for major and boss campaign missions and restarts the
                    // mission. bn03 (btnRightAway) starts the next mission.
                    if(PVEState.Instance.CurrentMapCfg.m_eMapType == EMapType.EMT_CAMPAIGN)
                    {
                        if(PVEState.Instance.CurrentMapCfg.m_eCampaignMissionType == ECampaignMissionType.ECMT_MAJOR ||
                            PVEState.Instance.CurrentMapCfg.m_eCampaignMissionType == ECampaignMissionType.ECMT_BOSS)
                        {
                            btnNext.SetActive(true);
                        }

                        // Linear search for the current map in its chapter's mission list for this
                        // difficulty. If the search ends with i equal to the count, the map was
                        // not found. Example: 5 missions with the current one at index 2 stops at
                        // i = 2, so bn03 is shown.
                        var missions = CSingletonCore.Instance().Core.GetCampaign().GetMissionsInChapter(PVEState.Instance.CurrentMapCfg.m_wChapterID, PVEState.Instance.CurrentMapCfg.m_wDifficulty);
                        int i = 0;
                        for (; i < missions.Count; ++i)
                        {
                            if (missions[i].MissionID == PVEState.Instance.CurrentMapCfg.m_wMapID) break;
                        }

                        if (i >= missions.Count)
                        {
                            btnRightAway.SetActive(false);
                        }
                        else
                        {
                            btnRightAway.SetActive(true);
                        }
                    }

                    // Click handlers are registered whenever the feature is open, even while a
                    // button is hidden.
                    Client.UIProxy.RegisterClickEvent(btnNext, RestartMission);
                    Client.UIProxy.RegisterClickEvent(btnRightAway, StartNextMission);
                }
                else
                {
                    btnNext.SetActive(false);
                    btnRightAway.SetActive(false);
                }

                m_luaSetItemInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetItemInfo");
                m_luaSetHeroInfo = LuaScriptMgr.Instance.GetLuaFunction("gSetHeroInfo2");
      
                // UpdateExp is called back when the finish-scene RPC completes. Exit,
                // RestartMission, StartNextMission and OnDestroy remove this registration.
                core.AddRpcHandlerDelegate(RpcC2GReq_FinishScene.PROTOCOL_TYPE, UpdateExp);
                m_isUpdateExpByRPC = true;

                // Each supported mode gets its own finish call. The arena-like types in the next
                // branch have no finish call and no RPC, so they switch UpdateExp to a direct
                // call.
                if (mapCfg.MapType == EMapType.EMT_CAMPAIGN)
                {
                    CampaignProcessor campaign = GameCore.CSingletonCore.Instance().Core.GetCampaign();
                    m_cmStatus = campaign.GetCampaignMissionStatus(mapCfg.ID);
                    campaign.FinishMission();
                }
                else if (mapCfg.MapType == EMapType.EMT_WUSHUANG)
                {
                    WuShuangProcessor wushuang = GameCore.CSingletonCore.Instance().Core.GetWuShuang();
                    wushuang.FinishWuShuang();
                }
                else if (mapCfg.MapType == EMapType.EMT_ENCHOU)
                {
                    EnChouProcessor enchou = GameCore.CSingletonCore.Instance().Core.GetEnChou();
                    enchou.FinishEnChou();
                }
                else if (mapCfg.MapType == EMapType.EMT_TAOHUA)
                {
                    TaoHuaProcessor tao = GameCore.CSingletonCore.Instance().Core.GetTaoHua();
                    tao.FinishTaoHua();
                }
                else if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
                {
                    HundredsTowersProcessor towers = GameCore.CSingletonCore.Instance().Core.GetHundredsTowers();
                    towers.FinishHundredsTowers();
                }
                else if (mapCfg.MapType == EMapType.EMT_OFFLINE_ARENA || mapCfg.MapType == EMapType.EMT_ONLINE_ARENA
                    || mapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN || mapCfg.MapType == EMapType.EMT_REAL_ARENA || mapCfg.MapType == EMapType.EMT_REAL_ZHENGBA || mapCfg.MapType == EMapType.EMT_ZHENGBA
                    || mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS || mapCfg.MapType == EMapType.EMT_GUILD_BOSS)

                {
                    // Makes ShowStarAndRequirement call UpdateExp itself after the loot panel
                    // appears.
                    m_isUpdateExpByRPC = false;
                }
                else if (mapCfg.MapType == EMapType.EMT_DEFEND_KAIFENG)
                {
                    core.guild.GuardProcessor guard = CSingletonCore.Instance().Core.GetGuard();
                    guard.FinishGuard();
                }
                else
                {
                    // An unsupported map type logs and leaves Start before the coroutine runs, so
                    // no stars, loot or experience are shown. The RPC handler stays registered.
                    Logger.LogError("Not support this map type: " + mapCfg.MapType.ToString());
                    return;
                }

                // Runs the timed reveal: stars, first-reward popup, hero info, loot and
                // experience.
                StartCoroutine(ShowStarAndRequirement());
            }
            else
            {
                // Failure path. TaoHua reports a failure, Hundreds Towers still calls its finish
                // method, and every other mode reports nothing.
                if (mapCfg.MapType == EMapType.EMT_TAOHUA)
                {
                    TaoHuaProcessor tao = GameCore.CSingletonCore.Instance().Core.GetTaoHua();
                    tao.FailTaoHua();
                }
                else if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
                {
                    HundredsTowersProcessor iht = CSingletonCore.Instance().Core.GetHundredsTowers();
                    iht.FinishHundredsTowers();
                }

                // On failure the exit button and the back press both leave through Exit.
                m_luaGotoMenu = LuaScriptMgr.Instance.GetLuaFunction("gCacheGotoMenu");
                GameObject btnExit = transform.Find("bn").gameObject;
                Client.UIProxy.RegisterClickEvent(btnExit, Exit);
                m_defaultBackHandler = Exit;

                // The three improvement buttons share one feature gate and all lead to the same
                // menu.
                GameObject grid = transform.Find("BattleFailure/Grid").gameObject;
                GameObject btnGotoSkill = grid.transform.Find("Info0/Requests_bn").gameObject;
                GameObject btnGotoXuexi = grid.transform.Find("Info1/Requests_bn").gameObject;
                GameObject btnGotoEquip = grid.transform.Find("Info2/Requests_bn").gameObject;

                Client.UIProxy.RegisterClickEvent(btnGotoSkill, GotoSkill);
                Client.UIProxy.RegisterClickEvent(btnGotoXuexi, GotoWuxue);
                Client.UIProxy.RegisterClickEvent(btnGotoEquip, GotoEquip);
            }
        }
        /// <summary>
        /// Coroutine that reveals the result in timed steps. It ends by setting the default back
        /// handler, so Back only works through this class after the sequence finishes.
        /// </summary>
        IEnumerator ShowStarAndRequirement()
        {
            CCore core = CSingletonCore.Instance().Core;

            MapCfg mapCfg = core.Scene.MapCfg;

            // Map Name
            GameObject uiMapName = transform.Find("Map_Name/Title").gameObject;

            GameObject teamLevelObj = transform.Find("Hero_Info/Team_Title/Team_Level/number").gameObject;
            Client.UIProxy.SetLabelText(teamLevelObj, core.Account.GetLevel().ToString());
            
            // 隐藏头像
            GameObject heros = transform.Find("Hero_Info/Hero_Grid").gameObject;
            // The grid has four fixed hero slots. Slots past the team size are hidden here, and
            // UpdateExp later destroys them.
            for (int i = 0; i < 4; i++)
            {
                GameObject hero = heros.transform.GetChild(i).gameObject;
                if (i < (m_roleIds.Count))
                {               
                    HeroInfo info = Player.Instance.GetHeroInfo((int)m_roleIds[i], false);                  

                    GameObject attachHead = hero.transform.Find("Hero_Head").gameObject;
                    SetHeroInfo(attachHead, info);
                }
                else
                {
                    hero.SetActive(false);
                }
            }

            // Star conditions exist only for major and boss campaign missions and the listed
            // modes. A null list switches to the plain Win or Fail banner.
            List<RewardStarState> stars = null;
            if (mapCfg.MapType ==  EMapType.EMT_CAMPAIGN)
            {
                if (mapCfg.CampaignMissionType == ECampaignMissionType.ECMT_MAJOR || 
                    mapCfg.CampaignMissionType == ECampaignMissionType.ECMT_BOSS)
                {
                    CampaignProcessor cp = core.GetCampaign();
                    stars = cp.GetRewardStarState();
                }
            }
            else if (mapCfg.MapType == EMapType.EMT_WUSHUANG)
            {
                WuShuangProcessor wsp = CSingletonCore.Instance().Core.GetWuShuang();
                stars = wsp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_ENCHOU)
            {
                EnChouProcessor ecp = CSingletonCore.Instance().Core.GetEnChou();
                stars = ecp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS)
            {
                HundredsTowersProcessor ihp = CSingletonCore.Instance().Core.GetHundredsTowers();
                stars = ihp.GetRewardStarState();
            }
            else if(mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
            {
                HundredsTowersProcessor realihp = CSingletonCore.Instance().Core.GetHundredsTowers();
                stars = realihp.GetRewardStarState();
            }
            else if (mapCfg.MapType == EMapType.EMT_DEFEND_KAIFENG)
            {
                core.guild.GuardProcessor gp = CSingletonCore.Instance().Core.GetGuard();
                stars = gp.GetRewardStarState();
            }
            
            GameObject medalRequire = transform.Find("Medal_Requirement").gameObject;
            GameObject medalBg = transform.Find("Map_Name/Medal_bg").gameObject;
            if (stars != null)
            {
                uiMapName.SetActive(true);
                Client.UIProxy.SetLabelText(uiMapName.transform.Find("Text").gameObject, mapCfg.MapName);

                // starIndex counts lit medals in order, capped at three by starCount.
                int starIndex = 0;
                int starCount = 3;
                GameObject uiStars = transform.Find("Map_Name/Medal_Grid").gameObject;

                GameObject reqGrid = medalRequire.transform.Find("Requirement_Grid").gameObject;
                GameObject reqInfo = reqGrid.transform.Find("Requirement_Info").gameObject;

                // The first condition reuses the existing Requirement_Info row. reqObj is set to
                // null at the end of each pass, so later conditions clone that row. Example: three
                // conditions give the template plus two clones.
                GameObject reqObj = reqInfo;
                foreach (var star in stars)
                {
                    medalBg.SetActive(true);
                    string requirement = string.Empty;
                    // MCCondition parses the condition expression, and its Key and Value are
                    // joined to form the requirement text.
                    BRAVANIA.Utility.MCCondition.Instance.SetExpression(star.RewardStarCondition);
                    requirement = BRAVANIA.Utility.MCCondition.Instance.Key
                        + BRAVANIA.Utility.MCCondition.Instance.Value;

                    if (reqObj == null)
                    {
                        reqObj = Instantiate(reqInfo) as GameObject;
                        reqObj.transform.parent = reqGrid.transform;
                        reqObj.transform.localPosition = Vector3.zero;
                        reqObj.transform.localScale = reqGrid.transform.localScale;

                        Client.UIProxy.GridRepositionNow(reqGrid);
                    }

                    GameObject reqCompleteObj = reqObj.transform.Find("Complete").gameObject;
                    GameObject reqNotCompleteObj = reqObj.transform.Find("Normal").gameObject;
                    if (star.Success)
                    {
                        reqCompleteObj.SetActive(true);

                        GameObject reqCompleteText = reqCompleteObj.transform.Find("Info").gameObject;
                        Client.UIProxy.SetLabelText(reqCompleteText, requirement);
                        reqNotCompleteObj.SetActive(false);

                        // Medals light in order of successes, not by condition position. Example:
                        // results [fail, success, success] light medals 0 and 1.
                        if (starIndex < starCount)
                        {
                            GameObject uiStar = uiStars.transform.GetChild(starIndex).gameObject;

                            uiStar.SetActive(true);
                            starIndex++;
                        }
                    }
                    else
                    {
                        reqCompleteObj.SetActive(false);

                        reqNotCompleteObj.SetActive(true);
                        GameObject reqText = reqNotCompleteObj.transform.Find("Info").gameObject;
                        Client.UIProxy.SetLabelText(reqText, requirement);
                    }

                    // For tower modes a successful condition also lights medals by challenge mode.
                    // Mode 2 adds medal 1, and mode 3 adds medals 1 and 2. Medal 0 was already lit
                    // by the success branch above.
                    if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS || mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
                    {
                        if (star.Success)
                        {
                            HundredsTowersProcessor hp = CSingletonCore.Instance().Core.GetHundredsTowers();
                            uint mode = hp.GetPreChallengeMod();
                            if (mode > 1)
                            {
                                GameObject uiStar = uiStars.transform.GetChild(1).gameObject;
                                uiStar.SetActive(true);
                            }
                            if (mode > 2)
                            {
                                GameObject uiStar = uiStars.transform.GetChild(2).gameObject;
                                uiStar.SetActive(true);
                            }
                        }
                    }
                    // Each condition stays for Duration. Example: three conditions take 1.5 s,
                    // then 1 s more before the requirement animation and 0.8 s after it.
                    yield return new WaitForSeconds(Duration);
                    // Tower modes stop after the first condition, so they show only one
                    // requirement row.
                    if (mapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS || mapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS)
                    {
                        break;
                    }
                    reqObj = null;
                }

                yield return new WaitForSeconds(1.0f);

                medalRequire.animation.Play("Loot_Medal_Requirement");
                yield return new WaitForSeconds(0.8f);
            }
            else
            {
                uiMapName.SetActive(false);
                if (IsSuccessed)
                {
                    transform.Find("Map_Name/Win").gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("Map_Name/Fail").gameObject.SetActive(true);
                }
                medalRequire.SetActive(false);
                medalBg.SetActive(false);
            }

            if (IsSuccessed)
            {
                // The gem popup shows when m_cmStatus is null and the map has a positive
                // first-clear reward. Closing it by the background or by Back destroys it and then
                // tries the hero-gift popup.
                if (m_cmStatus == null && mapCfg.m_dwFirstRewardYuanBao > 0)
                {
                    GameObject ybFx = Client.UIProxy.AttachtUI("UI/Widget/UI_GetGem");
                    GameObject ybNum = ybFx.transform.Find("GetGem/Number/Number").gameObject;

                    Client.UIProxy.SetLabelText(ybNum, mapCfg.m_dwFirstRewardYuanBao.ToString());

                    GameObject btnBG = ybFx.transform.Find("black_bg").gameObject;

                    m_curBackHandler = delegate(GameObject obj) {
                        m_curBackHandler = null;

                        GameObject.Destroy(ybFx);
						ShowGiftUI(mapCfg);
                    };

                    Client.UIProxy.RegisterClickEvent(btnBG, m_curBackHandler);

                    // Turning the popup off and then on a frame later makes its components receive
                    // OnEnable again after they are created.
                    ybFx.SetActive(false);
                    yield return null;
                    ybFx.SetActive(true);
                }
            }

            GameObject herosInfo = transform.Find("Hero_Info").gameObject;

            // Setting m_headAniBegin releases PlayExpAmiamation, which then waits the clip length
            // read on the next line.
            herosInfo.animation.Play("Loot_Hero_Info");
            m_headAniBegin = true;
            m_headAniLength = herosInfo.animation["Loot_Hero_Info"].length;

            GameObject lootItem = transform.Find("Loot_Item/Loot").gameObject;
            lootItem.SetActive(true);
            lootItem.animation.Play("Loot_Item");
            // Map types without the finish-scene RPC fill the experience bars here. The arguments
            // are placeholders because UpdateExp ignores them.
            if(m_isUpdateExpByRPC == false)
            {
                UpdateExp(0, null, null, null);
            }

            GameObject gridNode = lootItem.transform.Find("Grid").gameObject;

            // Gold shows only when the drop has gold, and its text is "0" on a loss.
            BattleDropInfo dropInfo = core.GetBattleDrop(mapCfg.ID);
            GameObject goldObj = lootItem.transform.Find("Grid/Gold").gameObject;

            goldObj.SetActive(dropInfo.m_nGold > 0);
            Client.UIProxy.SetLabelText(goldObj.transform.Find("number_have").gameObject, 
                IsSuccessed ? dropInfo.m_nGold.ToString() : "0");

            // Gem and currency cells start hidden, and only the mode branches below turn them back
            // on.
            GameObject diamondObj = lootItem.transform.Find("Grid/Gem").gameObject;
            diamondObj.SetActive(false);

            GameObject currencyObj = lootItem.transform.Find("Grid/Currency").gameObject;
            currencyObj.SetActive(false);

            Client.UIProxy.GridRepositionNow(gridNode);

            GameObject itemGrid = lootItem.transform.Find("Item_ScrollView/Item_Grid").gameObject;

            // Arena modes list dropped items and hide the gold grid. A non-revenge win also shows
            // the rank change.
            if(EMapType.EMT_OFFLINE_ARENA == mapCfg.MapType || EMapType.EMT_REAL_ARENA == mapCfg.MapType)
            {
                ShowDropItem(itemGrid, dropInfo);

                gridNode.SetActive(false);

                if (IsSuccessed)
                {
                    CArenaSceneController arenaSceneController = core.Scene.SceneController as CArenaSceneController;
                    if(null != arenaSceneController && false == arenaSceneController.IsRevenge)
                    {
                        GameObject labelNode = lootItem.transform.Find("HSLJ").gameObject;
                        labelNode.SetActive(true);
                        GameObject label = labelNode.transform.Find("Number").gameObject;
                        Client.UIProxy.SetLabelText(label, core.Account.ArenaMgr.GetRankChanged().ToString());
                    }
                }
            }
            else if(EMapType.EMT_ONLINE_ARENA == mapCfg.MapType)
            {
                // Online arena reads its rewards from the TianTi battle result. Only when
                // m_bMatchedRoleQueue is false are the team title hidden and the credits, gold,
                // yuanbao and items shown.
                var tianTiBattleResult = CoreProxy.GetGameCore().TianTiProcessor.TianTiBattleResult;
                //临时处理上线赛季进入匹配战获取排名系数问题
                if(false == tianTiBattleResult.m_bMatchedRoleQueue)
                {
                    transform.Find("Hero_Info/Team_Title").gameObject.SetActive(false);

                    GameObject creditsNode = transform.Find("Loot_Item/Loot/Credits").gameObject;
                    creditsNode.SetActive(true);
                    goldObj.SetActive(tianTiBattleResult.m_oBattleRewardDropInfo.m_nGold > 0);
                    Client.UIProxy.SetLabelText(goldObj.transform.Find("number_have").gameObject,
                        tianTiBattleResult.m_oBattleRewardDropInfo.m_nGold.ToString());
                    diamondObj.SetActive(true);
                    // This overrides the previous line, so the gem cell ends up visible only when
                    // the reward yuanbao is positive.
                    diamondObj.SetActive(tianTiBattleResult.m_oBattleRewardDropInfo.m_wYuanBao > 0);
                    Client.UIProxy.SetLabelText(diamondObj.transform.Find("number_have").gameObject,
                        tianTiBattleResult.m_oBattleRewardDropInfo.m_wYuanBao.ToString());
                    Client.UIProxy.GridRepositionNow(gridNode);

                    // Same template-and-clone fill as ShowDropItem, but over the TianTi reward
                    // items.
                    GameObject itemTemplate = itemGrid.transform.GetChild(0).gameObject;
                    List<ItemChangeInfo> items = tianTiBattleResult.m_oBattleRewardDropInfo.m_oItems;
                    for (int i = 0; i < items.Count; ++i)
                    {
                        GameObject itemObj = null;
                        if (i == 0)
                        {
                            itemObj = itemTemplate;
                        }
                        else
                        {
                            itemObj = Instantiate(itemTemplate) as GameObject;
                            itemObj.transform.parent = itemGrid.transform.transform;
                            itemObj.transform.localPosition = Vector3.zero;
                            itemObj.transform.localScale = itemTemplate.transform.localScale;
                        }

                        ItemChangeInfo item = items[i];
                        SetItemInfo(itemObj, item.m_dwItemID, item.m_wItemDelta);
                    }

                    Client.UIProxy.GridRepositionNow(itemGrid);

                    // A zero or positive score change uses the UP arrow and Number label. A
                    // negative change uses Down and Number02, and the text keeps its minus sign.
                    int creditsDelta = tianTiBattleResult.m_nRewardScore;
                    if (creditsDelta >= 0)
                    {
                        creditsNode.transform.Find("UP").gameObject.SetActive(true);
                        GameObject labelNum = creditsNode.transform.Find("Number").gameObject;
                        labelNum.SetActive(true);
                        Client.UIProxy.SetLabelText(labelNum, creditsDelta.ToString());
                    }
                    else
                    {
                        creditsNode.transform.Find("Down").gameObject.SetActive(true);
                        GameObject labelNum = creditsNode.transform.Find("Number02").gameObject;
                        labelNum.SetActive(true);
                        Client.UIProxy.SetLabelText(labelNum, creditsDelta.ToString());
                    }
                }
            }
            else if (EMapType.EMT_ZHENGBA == mapCfg.MapType || EMapType.EMT_REAL_ZHENGBA == mapCfg.MapType)
            {
                // ZhengBa modes show the Over banner in place of Win or Fail, hide the item grid,
                // and show the reward currency and the total damage dealt.
                transform.Find("Map_Name/Over").gameObject.SetActive(true);
                transform.Find("Map_Name/Win").gameObject.SetActive(false);
                transform.Find("Map_Name/Fail").gameObject.SetActive(false);

                itemGrid.SetActive(false);

                var currency = core.GetZhengBa().GetBattleReward();
                SetCurrencyItem(currencyObj, currency.Key, currency.Value);
                Client.UIProxy.GridRepositionNow(gridNode);

                CArenaSceneController sceneCtrl = core.Scene.SceneController as CArenaSceneController;
                GameObject labelNode = lootItem.transform.Find("QXZB").gameObject;
                labelNode.SetActive(true);
                GameObject label = labelNode.transform.Find("Number").gameObject;
                Client.UIProxy.SetLabelText(label, sceneCtrl.AllDamage.ToString());
            }
            else if (EMapType.EMT_ONLINE_CAMPAIGN == mapCfg.MapType || EMapType.EMT_DEFEND_KAIFENG == mapCfg.MapType)
            {
                // Online campaign and Kaifeng defence show guild contribution in the currency cell
                // with item id 107.
                uint guildContribution = Player.Instance.GetGuardProcessor().GetChallengedGuildContribution();
                SetCurrencyItem(currencyObj, 107, guildContribution);
                Client.UIProxy.GridRepositionNow(gridNode);
            }
            else
            {
                ShowDropItem(itemGrid, dropInfo);
            }


            // From here a back press runs Exit.
            m_defaultBackHandler = Exit;
        }

        /// <summary>
        /// Shows the gift-hero fragment progress after a first-difficulty campaign map. It is
        /// skipped when the feature is disabled, when the player already owns the hero, or when
        /// they hold more fragments than needed. Example: 12 owned of 30 needed shows "12" with a
        /// fill of 0.4.
        /// </summary>
        private void ShowGiftUI(MapCfg mapCfg)
        {
			if (PveFinishUI.AllowShowGiftUI == false) {
				return;
			}
            if (mapCfg.MapType != EMapType.EMT_CAMPAIGN || mapCfg.m_wDifficulty != 1) {
               return;
            }

            if(Player.Instance.GetHeroInfo(PveFinishUI.GiftHeroId, false) != null)
            {
                return;
            }

            RoleItem roleItem = CoreProxy.GetGameCore().GetRoleItem((uint)PveFinishUI.GiftHeroId);
            int fragNum = (int)Player.Instance.GetHeroDevelop().GetNeedSoulNumber(roleItem.StarLevel);

            int oweFrangNum = (int)Player.Instance.GetHeroDevelop().GetHeroFragmentCount((uint)PveFinishUI.GiftHeroId);
            if(oweFrangNum > fragNum)
            {
                return;
            }

            GameObject ybFx = Client.UIProxy.AttachtUI("UI/Widget/UI_Herogift");
            GameObject ybNum = ybFx.transform.Find("Herogift/Number/01").gameObject;

            GameObject func = ybFx.transform.Find("Herogift/pr/pr_f").gameObject;

            GameObject btnBG = ybFx.transform.Find("Black_bg").gameObject;

            // Only the background click or Back closes this popup. Closing it clears the active
            // back handler.
            m_curBackHandler = delegate(GameObject obj) {
                m_curBackHandler = null;

                GameObject.Destroy(ybFx);
            };

            Client.UIProxy.RegisterClickEvent(btnBG, m_curBackHandler);

            Client.UIProxy.SetLabelText(ybNum, oweFrangNum.ToString());
            Client.UIProxy.SetFillAmount(func, (float)(oweFrangNum) / (float)(fragNum));
        }

        /// <summary>
        /// Tili values before and after the battle, passed to the Lua team level-up screen.
        /// </summary>
        private class TeamLevelUpInfo
        {
            public string TeamName;
            public ushort PreTili;
            public ushort CurTili;
            public ushort PreMaxTili;
            public ushort CurMaxTili;
        }

        /// <summary>
        /// Animation state for one experience bar. Pre values come from InitProgressParam and Cur
        /// values from UpdateExp. CurProgress holds the last bar value drawn, and FxLevelUp is only
        /// set for heroes.
        /// </summary>
        private class ProgressParam
        {
            public GameObject FxLevelUp;
            public GameObject ExpLabel;
            public uint AddExp;
            public GameObject ProgressBar;
            public GameObject LevelLabel;
            public ushort PreLevel;
            public ushort CurLevel;
            public float PrePercent;
            public float CurPercent;
            public float CurProgress;
            public TeamLevelUpInfo TeamInfo;
        }
        /// <summary>
        /// The grid's first child is the template and is reused for the first item. Each further
        /// item is a clone of it. An empty list leaves the template as it is in the prefab.
        /// </summary>
        private void ShowDropItem(GameObject itemGrid, BattleDropInfo dropInfo)
        {
            GameObject itemTemplate = itemGrid.transform.GetChild(0).gameObject;
            List<ItemChangeInfo> items = dropInfo.m_oItems;
            for (int i = 0; i < items.Count; ++i)
            {
                GameObject itemObj = null;
                if (i == 0)
                {
                    itemObj = itemTemplate;
                }
                else
                {
                    itemObj = Instantiate(itemTemplate) as GameObject;
                    itemObj.transform.parent = itemGrid.transform.transform;
                    itemObj.transform.localPosition = Vector3.zero;
                    itemObj.transform.localScale = itemTemplate.transform.localScale;
                }

                ItemChangeInfo item = items[i];
                SetItemInfo(itemObj, item.m_dwItemID, item.m_wItemDelta);
            }

            Client.UIProxy.GridRepositionNow(itemGrid);
        }

        /// <summary>
        /// Shows the currency icon by taking the item's icon name and replacing "Item_" with
        /// "Coin_", then writes the count.
        /// </summary>
        private void SetCurrencyItem(GameObject uiItem, uint itemID, uint count)
        {
            uiItem.SetActive(true);
            var config = Player.Instance.GetItemMgr().GetItem(itemID);
            string icon = IconTable.Instance.GetIcon((int)config.m_dwIconID).Name;
            icon = icon.Replace("Item_", "Coin_");

            Client.UIProxy.SetTexture(uiItem.transform.Find("Icon").gameObject, icon);
            Client.UIProxy.SetLabelText(uiItem.transform.Find("number_have").gameObject, count.ToString());
        }

        /// <summary>
        /// Clears both back handlers, drops the RPC handler on a win, and asks the core to leave
        /// the scene with PVEState's callback.
        /// </summary>
        private void Exit(GameObject obj)
        {
            m_curBackHandler = null;
            m_defaultBackHandler = null;

            if (IsSuccessed)
            {
                CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate(RpcC2GReq_FinishScene.PROTOCOL_TYPE, UpdateExp);
            }

            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);
        }

        /// <summary>
        /// Opens the home menu through Lua and then leaves the scene.
        /// </summary>
        private void ToMain(GameObject obj)
        {
            m_luaGotoMenu.Call("HomeUI");

            Exit(null);
        }

        private void ToNext(GameObject obj)
        {
            Exit(null);
        }

        private void GotoMenu(string menu)
        {
            // Passes the first team hero to the menu, or 7 when the team is empty.
            uint heroId = m_roleIds.Count > 0 ? m_roleIds[0] : (uint)7;

            m_luaGotoMenu.Call(menu, heroId);

            Exit(null);
        }

        /// <summary>
        /// All three failure buttons check the same feature and open "HeroRaise". When the feature
        /// is locked they show its hint for one second.
        /// </summary>
        private void GotoSkill(GameObject obj)
        {
            var featureResult = CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_CAMPAIGN_FAILED);
            if (featureResult.isOpened)
            {
                GotoMenu("HeroRaise");
            }
            else
            {
                Client.UIProxy.ShowTip(featureResult.hintTip, 1.0f);
            }
        }

        void GotoWuxue(GameObject obj)
        {
            var featureResult = CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_CAMPAIGN_FAILED);
            if (featureResult.isOpened)
            {
                GotoMenu("HeroRaise");
            }
            else
            {
                Client.UIProxy.ShowTip(featureResult.hintTip, 1.0f);
            }
        }

        void GotoEquip(GameObject obj)
        {
            var featureResult = CSingletonCore.Instance().Core.Account.IsFeatureOpened(EOpenFeature.FEATURE_CAMPAIGN_FAILED);
            if (featureResult.isOpened)
            {
                GotoMenu("HeroRaise");
            }
            else
            {
                Client.UIProxy.ShowTip(featureResult.hintTip, 1.0f);
            }
        }

        /// <summary>
        /// Item cells are drawn by Lua. Nothing happens when gSetItemInfo was not found.
        /// </summary>
        private void SetItemInfo(GameObject attach, uint itemId, ushort count)
        {
            if (null != m_luaSetItemInfo)
            {
                m_luaSetItemInfo.Call(attach, itemId, count, true);
            }
        }

        /// <summary>
        /// Hero heads are drawn by Lua through gSetHeroInfo2. Nothing happens when it is missing.
        /// </summary>
        private void SetHeroInfo(GameObject attach, HeroInfo heroInfo)
        {
            if (null != m_luaSetHeroInfo)
            {
                m_luaSetHeroInfo.Call(attach, heroInfo, false, false, false);
            }
        }

        /// <summary>
        /// Records pre-battle values: team first, then one entry per hero in m_roleIds order.
        /// Percentages are capped at 1. Example: 450 of 1000 experience gives 0.45.
        /// </summary>
        private void InitProgressParam(GameCore.CCore core)
        {
            ProgressParam param = new ProgressParam();
            param.TeamInfo = new TeamLevelUpInfo();
            param.TeamInfo.TeamName = core.Account.GetAccountName();
            param.TeamInfo.PreTili = core.Account.GetTili();
            param.TeamInfo.PreMaxTili = core.Account.GetCurMaxTiLi();

            param.PreLevel = core.Account.GetLevel();
            
            param.PrePercent = Mathf.Min(1.0f, (float)core.Account.GetExp() / (float)core.Account.GetLevelExp(param.PreLevel));
            m_progressChange.Add(param);
            foreach(var role in m_roleIds)
            {
                param = new ProgressParam();
                param.TeamInfo = null;
                HeroInfo info = Player.Instance.GetHeroInfo((int)role, false);
                float maxExp = (float)core.Account.GetHeroLevelExp(info.m_wLevel);

                param.PreLevel = info.m_wLevel;
                param.PrePercent = Mathf.Min(1.0f, (float)info.m_dwHeroExp / maxExp);
                m_progressChange.Add(param);
            }
        }

        /// <summary>
        /// Signature matches an RPC handler, but the arguments are unused. Current values are read
        /// back from the account and hero data once the server update has arrived.
        /// </summary>
        void UpdateExp(uint rpcID, object oArg1, object oRes1, object oRes2)
        {
            CCore core = CSingletonCore.Instance().Core;
            if (core.Scene == null)
            {
                Logger.LogError("core.Scene is null");
                return;
            }

            MapCfg mapCfg = core.Scene.MapCfg;

            // Team Exp
            // Progress Ctrl
            m_progressChange[0].ExpLabel = transform.Find("Hero_Info/Team_Title/Team_EXP/number").gameObject;
            // The team gain shown is the map's enter plus finish Tili cost, and it is used as the
            // experience amount in the label animation.
            m_progressChange[0].AddExp = mapCfg.EnterTiLiCost + mapCfg.FinishTiLiCost;

            ushort level = core.Account.GetLevel();

            float exp = core.Account.GetExp();
            float maxExp = core.Account.GetLevelExp(level);
            m_progressChange[0].ProgressBar = transform.Find("Hero_Info/Team_Title/Team_EXP/pr_bg").gameObject;
            m_progressChange[0].LevelLabel = transform.Find("Hero_Info/Team_Title/Team_Level/number").gameObject;
            m_progressChange[0].CurLevel = level;
            m_progressChange[0].CurPercent = Mathf.Min(1.0f, exp / maxExp);
            // CurProgress starts at the pre-battle fill so the first animated frame can detect a
            // wrap.
            m_progressChange[0].CurProgress = m_progressChange[0].PrePercent;

            m_progressChange[0].TeamInfo.CurTili = core.Account.GetTili();
            m_progressChange[0].TeamInfo.CurMaxTili = core.Account.GetCurMaxTiLi();

            // A team level gain opens the Lua level-up screen with the Tili before and after.
            if (m_progressChange[0].CurLevel - m_progressChange[0].PreLevel > 0)
            {
                ShowTeamLevelUp(m_progressChange[0]);
            }

            // Heros Exp
            // Progress Ctrl
            GameObject heros = transform.Find("Hero_Info/Hero_Grid").gameObject;

            // Update data
            for (int i = 0; i < m_roleIds.Count; ++i)
            {
                // Stops before indexing past the grid's children when the team has more heroes
                // than slots.
                if (i >= heros.transform.childCount)
                {
                    Logger.LogError("heros out of range 0, i = {0}, count = {1}", i, heros.transform.childCount);
                    break;
                }
                GameObject hero = heros.transform.GetChild(i).gameObject;                
                HeroInfo info = Player.Instance.GetHeroInfo((int)m_roleIds[i], false);              

                m_progressChange[i + 1].FxLevelUp = hero.transform.Find("FxLevelUp").gameObject;
                m_progressChange[i + 1].ExpLabel = hero.transform.Find("EXP/number").gameObject;
                m_progressChange[i + 1].AddExp = mapCfg.HeroExp;

                float maxHeroExp = core.Account.GetHeroLevelExp(info.m_wLevel);
                GameObject progress = hero.transform.Find("EXP/pr_bg").gameObject;
                m_progressChange[i + 1].ProgressBar = progress;
                m_progressChange[i + 1].LevelLabel = hero.transform.Find("Hero_Head/Hero_Head(Clone)/Lv/Number").gameObject;
                m_progressChange[i + 1].CurLevel = info.m_wLevel;
                m_progressChange[i + 1].CurPercent = Mathf.Min(1.0f, (float)info.m_dwHeroExp / maxHeroExp);
                m_progressChange[i + 1].CurProgress = m_progressChange[i + 1].PrePercent;
            }

            // 去掉多余的
            for (int i = 3; i >= m_roleIds.Count; --i)
            {
                if (i >= heros.transform.childCount)
                {
                    Logger.LogError("heros out of range 1, i = {0}, count = {1}", i, heros.transform.childCount);
                    break;
                }
                GameObject hero = heros.transform.GetChild(i).gameObject;
                GameObject.Destroy(hero);
            }

            // Repositions the grid for the remaining heroes, then starts the bar animation.
            Client.UIProxy.GridRepositionNow(heros);
            StartCoroutine(PlayExpAmiamation());
        }

        /// <summary>
        /// If the hero-info animation has not started yet, waits for it and then for its clip
        /// length. If it already started, filling begins at once.
        /// </summary>
        IEnumerator PlayExpAmiamation()
        {
            if (!m_headAniBegin)
            {
                while (!m_headAniBegin)
                {
                    yield return null;
                }

                yield return new WaitForSeconds(m_headAniLength);
            }

            float cur = 0;
            float percent = 0;
            do
            {
                cur += Time.deltaTime;
                percent = Mathf.Min(1.0f, cur / Duration);

                foreach (var progress in m_progressChange)
                {
                    // Bars with no change are set to their final value and skip the gain label.
                    if (progress.CurLevel == progress.PreLevel && progress.CurPercent == progress.PrePercent)
                    {
                        Client.UIProxy.SetProgressValue(progress.ProgressBar, progress.CurPercent);
                        continue;
                    }
                    int expAdd = (int)((float)progress.AddExp * percent);
                    Client.UIProxy.SetLabelText(progress.ExpLabel, string.Format("{0}{1}", "+", expAdd.ToString()));

                    // Total fill distance in bar lengths. Example: pre level 5 at 0.8 and current
                    // level 6 at 0.3 gives total 0.5. At half time the value is 1.05, which wraps
                    // to 0.05 with one level up.
                    float total = progress.CurPercent + (progress.CurLevel - progress.PreLevel) - progress.PrePercent;
                    float value = total * percent + progress.PrePercent;
                    int levelUpCount = 0;
                    // Exactly 1.0 also wraps, unless the final fill is itself full. This keeps a
                    // finished full bar at 1 instead of 0.
                    while (value > 1.0f || (value == 1.0f && progress.CurPercent < 1.0f))
                    {
                        --value;
                        ++levelUpCount;

                        // Heroes replay their level-up effect on each wrap by toggling it. The
                        // team entry has TeamInfo and is skipped.
                        if (progress.TeamInfo == null && progress.FxLevelUp != null)
                        {
                            progress.FxLevelUp.SetActive(false);
                            progress.FxLevelUp.SetActive(true);
                        }
                    }
                    Client.UIProxy.SetProgressValue(progress.ProgressBar, value);

                    // The level text changes only when the bar did not grow since the last frame,
                    // which happens on a wrap.
                    if (value <= progress.CurProgress)
                    {
                        Client.UIProxy.SetLabelText(progress.LevelLabel, (progress.PreLevel + levelUpCount).ToString());
                    }
                    progress.CurProgress = value;
                }
                yield return null;
            } while (cur < Duration);

            // Re-shows the exit button once all bars reach their final value.
            m_btnExit.SetActive(true);
        }

        /// <summary>
        /// Leaves the scene, then asks Lua gRestartMission to open "MissionInfo" at the current
        /// difficulty. The Lua function is fetched on first use.
        /// </summary>
        private void RestartMission(GameObject obj)
        {
            if (IsSuccessed)
            {
                CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate(RpcC2GReq_FinishScene.PROTOCOL_TYPE, UpdateExp);
            }

            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);

            if (m_luaRestartMission == null)
            {
                m_luaRestartMission = LuaScriptMgr.Instance.GetLuaFunction("gRestartMission");
            }

            uint nDifficulty = PVEState.Instance.CurrentMapCfg.m_wDifficulty;
            m_luaRestartMission.Call("MissionInfo", nDifficulty);
        }

        /// <summary>
        /// Same flow as RestartMission, but it calls gGoToNextMission.
        /// </summary>
        private void StartNextMission(GameObject obj)
        {
            if (IsSuccessed)
            {
                CSingletonCore.Instance().Core.RemoveRpcHandlerDelegate(RpcC2GReq_FinishScene.PROTOCOL_TYPE, UpdateExp);
            }

            CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);

            if (m_luaNextMission == null)
            {
                m_luaNextMission = LuaScriptMgr.Instance.GetLuaFunction("gGoToNextMission");
            }

            uint nDifficulty = PVEState.Instance.CurrentMapCfg.m_wDifficulty;

            m_luaNextMission.Call("MissionInfo", nDifficulty);

        }


        /// <summary>
        /// Fetches gShowTeamLevelUpUI on first use and passes the team name, the old and new
        /// levels, and the Tili and max Tili values before and after.
        /// </summary>
        private void ShowTeamLevelUp(ProgressParam param)
        {
            if (m_luaShowTeamLevelUp == null)
            {
                m_luaShowTeamLevelUp = LuaScriptMgr.Instance.GetLuaFunction("gShowTeamLevelUpUI");
            }
            m_luaShowTeamLevelUp.Call(param.TeamInfo.TeamName, param.PreLevel, param.CurLevel, 
                param.TeamInfo.PreTili, param.TeamInfo.CurTili, param.TeamInfo.PreMaxTili, param.TeamInfo.CurMaxTili); 
        }
    }
}
