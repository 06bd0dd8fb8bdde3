/*
 * Drives the guild boss battle overlay: a death panel that offers either a paid in-place revive or
 * a switch to the next hero in the team, plus a damage leaderboard. Initialize must run first. It
 * attaches both panels, registers the server handlers that Destroy later removes, and reads the
 * per-hero revive counts. Update runs each frame. It polls the top rank on a fixed interval and,
 * while the current hero is dead, runs the countdown that switches heroes automatically. Server
 * callbacks for the revive notice, hero change success and rank reply hide the panel, refresh the
 * revive cost or redraw the ranking.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BRAVANIA;
using BRAVANIA.UI;
using OBBENOR;
using core.unit;
using GameCore;

namespace BRAVANIA {
    class BossControllerUI {
        /// <summary>
        /// Seconds between top rank requests, read once in the constructor from global config row
        /// 1.
        /// </summary>
        float REFRESH_TOPRANK_SEC ;
        /// <summary>
        /// Length in seconds of the death countdown before Update switches hero automatically;
        /// every show or hide of the panel restores it.
        /// </summary>
        float REVIVE_SEC;


        // UI
        GameObject m_reviveUI;
        GameObject m_timeReviveUI;
        GameObject m_topRankUI;
        GameObject m_myRankUI;
        GameObject m_myDamageUI;
        GameObject m_rankGrid;

        /// <summary>
        /// Counts down to the next rank request. Update adds the interval back rather than
        /// resetting, so any overshoot carries into the next period.
        /// </summary>
        float m_timeRfreshTopRankSec;
        bool m_isAlive;
        float m_timeReviveSec;
        /// <summary>
        /// Set by NotifyFinishCampain; once true, Update keeps the revive panel hidden but still
        /// refreshes the ranking.
        /// </summary>
        bool m_isFinished;
        List<CUnit> m_unitTeam;
        /// <summary>
        /// Position in m_unitTeam of the hero in play; a value equal to the team size means every
        /// hero has been used.
        /// </summary>
        int m_currentHeroIndex;
        /// <summary>
        /// Dead hero that ReviveInPlace asks the server to revive. OnUnitDead sets it, or
        /// ReviveInPlace sets it lazily, and each hero switch clears it.
        /// </summary>
        CUnit m_currentDeadUnit;

        /// <summary>
        /// Account data holding how many times each role ID has been revived, used to pick the
        /// revive cost row.
        /// </summary>
        GuildBossHeroInfo heroinfos;
        /// <summary>
        /// Yuan bao price shown on the revive button and checked against the balance before a paid
        /// revive.
        /// </summary>
        uint currentReviveCost;

        /// <summary>
        /// Both timing values come from the global config table here, so they stay fixed for the
        /// life of this object.
        /// </summary>
        public BossControllerUI() {
            CCore core = CoreProxy.GetGameCore();
            GlobalCfg globalProp = core.TableMgr.GlobalTable.GetGlobalCfg(1);
            REFRESH_TOPRANK_SEC = globalProp.m_fGuildBossTopRankRefreshSec;

            REVIVE_SEC = globalProp.m_fGuildBossChangeHeroAfterDeadCountDownSec;
        }


        /// <summary>
        /// Resets per-battle state and builds the UI under transform. The team list is kept by
        /// reference, so its order decides which hero comes next.
        /// </summary>
        public void Initialize(Transform transform, List<CUnit> unitTeam) {
            m_currentHeroIndex = 0;
            m_currentDeadUnit = null;

            m_unitTeam = unitTeam;
            m_isFinished = false;

            CCore core = CoreProxy.GetGameCore();
            heroinfos = core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList;

            // 死亡复活
            m_timeReviveSec = REVIVE_SEC;


            m_reviveUI = Client.UIProxy.AttachtUI("UI/Guild/Boss/UI_pause02", transform.gameObject);
            Client.UIProxy.RegisterClickEvent(m_reviveUI.transform.FindChild("Return_bn").gameObject, ReviveInPlace);
            // Needs m_unitTeam and heroinfos set above, since the cost depends on the first hero's
            // revive count.
            SetCostToRevive();
            // With a single hero the switch button can only end the fight, so its caption and
            // countdown text are replaced at once; ChangeToNextHero does the same when the last
            // hero comes up.
            if (unitTeam.Count == 1) {
                Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/YDFH").gameObject, MultiLang.GetText("退出战斗"));
                Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/Info").gameObject, MultiLang.GetText("退出战斗倒计时："));
            }
            Client.UIProxy.RegisterClickEvent(m_reviveUI.transform.FindChild("Main_bn").gameObject, ChangeToNextHero);
            m_timeReviveUI = m_reviveUI.transform.FindChild("Main_bn/Number").gameObject;
            // Starts hidden; Update or OnUnitDead shows it when the current hero dies.
            m_reviveUI.SetActive(false);

            // Server revive notices hide the panel. This registration and the rank one below are
            // undone in Destroy.
            core.AddProtocolHandlerDelegate(PtcG2CNtf_ReviveUnit.PROTOCOL_TYPE, OnUnitRevive);

            // 伤害排行
            m_timeRfreshTopRankSec = REFRESH_TOPRANK_SEC;

            m_topRankUI = Client.UIProxy.AttachtUI("UI/Guild/Boss/UI_Guild_Boss_TopRank", transform.gameObject);
            m_myRankUI = m_topRankUI.transform.FindChild("Ranking/Number").gameObject;
            m_myDamageUI = m_topRankUI.transform.FindChild("Hurt/Number").gameObject;
            Client.UIProxy.SetLabelText(m_myRankUI, "0");
            Client.UIProxy.SetLabelText(m_myDamageUI, "0");

            m_rankGrid = m_topRankUI.transform.FindChild("Hurt_Ranking/Grid").gameObject;
            // All rank rows start hidden until the first reply fills them.
            Client.UIProxy.SetAllChildrenVisible(m_rankGrid, false);
            core.AddRpcHandlerDelegate(RpcC2MReq_GetGuildBossTopRank.PROTOCOL_TYPE, OnTopRankReceive);
        }


        public void Update() {

            // Rank polling runs even after the fight is finished. Example: interval 5, timer 0.01
            // and a 0.02 frame give -0.01, then 4.99 after adding the interval.
            m_timeRfreshTopRankSec -= Time.deltaTime;
            if (m_timeRfreshTopRankSec <= 0) {
                m_timeRfreshTopRankSec += REFRESH_TOPRANK_SEC;
                RequestTopRank();
            }

            if (m_isFinished) {
                m_reviveUI.SetActive(false);
                return;
            }

            // Alive state is polled from the hero's attributes every frame, so the panel also
            // appears for deaths that OnUnitDead did not report. An index past the team counts as
            // dead.
            if (m_currentHeroIndex < m_unitTeam.Count) {
                IAttributes iAttr = m_unitTeam[m_currentHeroIndex].GetComponent(EUnitComponentType.Attribute) as IAttributes;
                m_isAlive = !iAttr.IsDead;
            } else {
                m_isAlive = false;
            }

            if (m_isAlive) {
                return;
            }

            m_reviveUI.SetActive(true);

            // 自动复活
            m_timeReviveSec -= Time.deltaTime;
            UpdateTime();
            // When the countdown runs out, the interval is added back and the next hero is chosen
            // as if the switch button were pressed, with a null button.
            if (m_timeReviveSec <= 0) {
                m_timeReviveSec += REVIVE_SEC;
                ChangeToNextHero(null);
            }
        }

        /// <summary>
        /// Unregisters the two handlers added in Initialize; without this the core would keep
        /// calling into this object.
        /// </summary>
        public void Destroy() {
            CCore core = CoreProxy.GetGameCore();
            core.RemoveProtocolHandlerDelegate(PtcG2CNtf_ReviveUnit.PROTOCOL_TYPE, OnUnitRevive);
            core.RemoveRpcHandlerDelegate(RpcC2MReq_GetGuildBossTopRank.PROTOCOL_TYPE, OnTopRankReceive);
        }


        /// <summary>
        /// The revive price grows with how often the current hero was revived: the row key is count
        /// + 1, capped at the table's row count. Example with 5 rows: count 0 gives key 1 and count
        /// 7 gives key 5. Past the end of the team it returns and leaves the shown cost unchanged.
        /// </summary>
        void SetCostToRevive() {
            if (m_currentHeroIndex >= m_unitTeam.Count) {
                return;
            }
            CCore core = CoreProxy.GetGameCore();
            GuildBossHeroReviveTable reviveTable = core.TableMgr.GuildBossHeroReviveTable;
            uint reviveCount = 0;
            Logger.Log("role ID: " + m_unitTeam[m_currentHeroIndex].RoleItem.ID);
            if (heroinfos.m_oReviveCount.ContainsKey(m_unitTeam[m_currentHeroIndex].RoleItem.ID)) {
                reviveCount = heroinfos.m_oReviveCount[m_unitTeam[m_currentHeroIndex].RoleItem.ID];
            }
            Logger.Log("reviveCount: " + reviveCount); 
            ushort key = (ushort)(reviveCount + 1);
            if (reviveCount >= reviveTable.GetAllGuildBossHeroReviveCfg().Count) {
                // 超出最大复活次数，取最大值
                key = (ushort)reviveTable.GetAllGuildBossHeroReviveCfg().Count;
            }
            Logger.Log("key: " + key);
            GuildBossHeroReviveCfg cfg = reviveTable.GetGuildBossHeroReviveCfg(key);
            currentReviveCost = cfg.m_dwCostYuanbao;
            Logger.Log("yuanbao: " + currentReviveCost);
            Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Return_bn/Number").gameObject, currentReviveCost.ToString());
        }

        /// <summary>
        /// Handler for the paid revive button. It only sends the request; the panel is hidden when
        /// the server's revive notice reaches OnUnitRevive.
        /// </summary>
        public void ReviveInPlace(GameObject reviveInPlaceBtn) {
            // 钻石复活
            CCore core = CoreProxy.GetGameCore();

            // Covers a death seen only by Update's polling, where OnUnitDead never recorded the
            // unit.
            if (m_currentDeadUnit == null) {
                IAttributes iAttr = m_unitTeam[m_currentHeroIndex].GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (iAttr.IsDead) {
                    m_currentDeadUnit = m_unitTeam[m_currentHeroIndex];
                }
            }
            // Compares the balance with the cost set by SetCostToRevive. On a shortfall a tip
            // shows for 3 seconds and nothing is sent.
            if (core.Account.GetYuanBao() < currentReviveCost) {
                Client.UIProxy.ShowTip(MultiLang.GetText("钻石不足"), 3f); 
                return;
            }
            if (m_currentDeadUnit != null) {
                core.GuildProcessor.ReviveHero(m_currentDeadUnit.RoleItem.ID);
                
            } else {
                Logger.LogError("No Unit");
            }
        }

        /// <summary>
        /// Advances to the next hero, either from the switch button or from Update's countdown.
        /// Running past the last hero fails the boss fight. Otherwise the account switches hero,
        /// and hiding the panel and repricing are left to OnChangeHeroSuccess.
        /// </summary>
        public void ChangeToNextHero(GameObject reviveSafelyBtn) {
            ++m_currentHeroIndex;
            // The dead unit belonged to the previous hero, so it is cleared to keep ReviveInPlace
            // from reviving it.
            m_currentDeadUnit = null;
            if (m_currentHeroIndex >= m_unitTeam.Count) {
                // 平安医院也没有，死着吧
				CoreProxy.FailGuildBoss();
                HideReviveUI();
            } else {
                CAccount acc = Player.Instance.GetAccount();
                acc.ChangeHero(m_unitTeam[m_currentHeroIndex].HeroInfo.m_dwTemplateID, false, false);
                // When the new hero is the last one, the switch button is relabelled as the exit
                // action, matching the single-hero case in Initialize.
                if (m_currentHeroIndex == m_unitTeam.Count - 1) {
                    Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/YDFH").gameObject, MultiLang.GetText("退出战斗"));
                    Client.UIProxy.SetLabelText(m_reviveUI.transform.FindChild("Main_bn/Info").gameObject, MultiLang.GetText("退出战斗倒计时："));
                }
            }
        }

        /// <summary>
        /// Stops Update from showing the revive panel from now on.
        /// </summary>
        public void NotifyFinishCampain(bool isSuccess) {
            m_isFinished = true;
        }

        /// <summary>
        /// Called after a hero switch; reprices the revive for the hero now at m_currentHeroIndex.
        /// </summary>
        public void OnChangeHeroSuccess(uint roleId)
        {
            HideReviveUI();
            SetCostToRevive();
        }

        void RequestTopRank() {
            CCore core = CoreProxy.GetGameCore();
            core.GuildProcessor.RequestBossTopRank();
        }
        /// <summary>
        /// Rank reply from the server; only the result object is used.
        /// </summary>
        void OnTopRankReceive(uint rpcID, object oArg, object oRes, object oExtendRes) {
            GetGuildBossTopRankRes getRes = oRes as GetGuildBossTopRankRes;
            UpdateTopRank(getRes);
        }

        /// <summary>
        /// Reuses the grid's existing children as rows: all are hidden, then child i is filled for
        /// entry i and shown. Each row is renamed with a zero-padded index, e.g. i 3 gives "03" and
        /// a label of "4. " plus the account name. The grid is laid out again afterwards.
        /// </summary>
        void UpdateTopRank(GetGuildBossTopRankRes data) {
            Client.UIProxy.SetLabelText(m_myRankUI, data.m_btRank.ToString());
            Client.UIProxy.SetLabelText(m_myDamageUI, data.m_qwDamage.ToString());
            Client.UIProxy.SetAllChildrenVisible(m_rankGrid, false);
            for (int i = 0; i < data.m_oGuildBossTopRankList.Count; ++i) {
                GuildBossTopRankItem item = data.m_oGuildBossTopRankList[i];
                Transform child = m_rankGrid.transform.GetChild(i);
                child.name = string.Format("{0}", i).PadLeft(2, '0');
                
                Client.UIProxy.SetLabelText(child.FindChild("Name").gameObject, string.Empty + (i + 1) + ". "  + item.m_strAccountName);
                Client.UIProxy.SetLabelText(child.FindChild("Number").gameObject, item.m_qwDamage.ToString());
                child.gameObject.SetActive(true);
            }
            Client.UIProxy.GridRepositionNow(m_rankGrid);
        }

        /// <summary>
        /// Reacts only when the dying unit is the hero in play, compared by UnitID. It then records
        /// the unit for ReviveInPlace and restarts the countdown; other deaths are only logged.
        /// </summary>
        public void OnUnitDead(UnitDiedMessage m) {
            if (m_currentHeroIndex >= m_unitTeam.Count) {
                return;
            }
            if (m_unitTeam[m_currentHeroIndex].UnitID == m.Unit.UnitID) {
                m_currentDeadUnit = m.Unit;
                ShowReviveUI();
            } else {
                Logger.Log("Dead UnitID: " + m_unitTeam[m_currentHeroIndex].UnitID);
                Logger.Log("Dead ID: " + m_unitTeam[m_currentHeroIndex].UnitTemplate.ID);
            }
            
        }

        /// <summary>
        /// Restarts the countdown at full length and draws it straight away.
        /// </summary>
        void ShowReviveUI() {
            m_timeReviveSec = REVIVE_SEC;
            m_isAlive = false;
            m_reviveUI.SetActive(true);
            UpdateTime();
        }


        // 主角复活
        void OnUnitRevive(uint dwProtocolID, object oProtocol, object oExtendProtocol) {
            // A confirmed revive closes the panel and recomputes the cost from the current revive
            // counts.
            HideReviveUI();
            SetCostToRevive();
        }

        /// <summary>
        /// Resets the countdown and marks the hero alive. Update shows the panel again by itself if
        /// the hero is still dead.
        /// </summary>
        void HideReviveUI() {
            m_timeReviveSec = REVIVE_SEC;
            m_isAlive = true;
            m_reviveUI.SetActive(false);
        }


        void UpdateTime() {
            Client.UIProxy.SetLabelText(m_timeReviveUI, FormatTime(m_timeReviveSec));
        }

        /// <summary>
        /// Truncates to whole seconds and prints mm:ss. Example: 75.9 gives 75, so "01:15". A
        /// countdown just below zero, such as -0.3, truncates to 0 and shows "00:00".
        /// </summary>
        string FormatTime(float countDown) {
            int totoalSec = (int)countDown;
            string min = (totoalSec / 60).ToString().PadLeft(2, '0');
            string sec = (totoalSec % 60).ToString().PadLeft(2, '0');
            return min + ":" + sec;
        }
    }
} 
