/*
 * Runs the client side of ZhengBa boss fights. Requests to open, close, buy plays, finish and
 * SaoDang go out as protocols, and entering the fight map goes through the core. The server's
 * damage and buy data are kept in m_oZhengBaData. Boss-attack reports are queued and posted one at
 * a time as AttackBossMessage. m_dwIndex remembers the last report shown, so a refreshed list
 * skips the ones already posted, and m_bFinished stops AutoFinishZhengBa from finishing twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.message;
using OBBENOR;

namespace GameCore
{
    public class ZhengBaProcessor
    {
        CCore m_pCore;
        /// <summary>
        /// The constructor replaces this initial value with the map from global config row 1.
        /// </summary>
        public ushort ZhengBaMapID = 58;
        ZhengBaData m_oZhengBaData;
        /// <summary>
        /// Index of the last attack report ShowAttackBoss posted. It is 0 before any has been
        /// posted.
        /// </summary>
        uint m_dwIndex;
        /// <summary>
        /// Attack reports waiting to be posted, oldest first, capped at 30.
        /// </summary>
        List<AttackBoss> m_oVecAttackBoss = new List<AttackBoss>();
        bool m_bFirst = true;
        bool m_bFinished;

        public ZhengBaProcessor(CCore pCore, ZhengBaData oZhengBaData)
        {
            m_pCore = pCore;
            m_oZhengBaData = oZhengBaData;
            ZhengBaMapID = pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wZhengbaMap;
        }

        /// <summary>
        /// This method and the other request methods return only whether the protocol was sent.
        /// </summary>
        public bool OpenZhengBaReq()
        {
            PtcC2MReq_GetZhengBaInfo oPtc = new PtcC2MReq_GetZhengBaInfo();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            
            return true;
        }

        public bool CloseZhengBaReq()
        {
            PtcC2MReq_CloseZhengBa oPtc = new PtcC2MReq_CloseZhengBa();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }

            return true;
        }

        public bool BuyZhengBaTimesReq()
        {
            PtcC2GReq_BuyZhengBaTimes oPtc = new PtcC2GReq_BuyZhengBaTimes();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }

            return true;
        }

        public void UpdateZhengBaData(uint dwDayAllDamage, uint dwDayMaxDamage)
        {
            m_oZhengBaData.m_dwDayAllDamage = dwDayAllDamage;
            m_oZhengBaData.m_dwDayMaxDamage = dwDayMaxDamage;
        }

        public void UpdateDayBuyTimes(ushort wRemainTimes, ushort wBuyCount)
        {
            m_oZhengBaData.m_wRemainTimes = wRemainTimes;
            m_oZhengBaData.m_wBuyCount = wBuyCount;
        }

        /// <summary>
        /// Needs 1 to 4 owned heroes and a fight map of either ZhengBa map type. Unlike WuShuang,
        /// there is no hero-type, account-level or play-count check.
        /// </summary>
        public bool CanStartZhengBa(List<uint> heroTeam)
        {
            if (heroTeam == null)
            {
                return false;
            }
            if (heroTeam.Count > 4 || heroTeam.Count < 1)
            {
                return false;
            }

            for (int i = 0; i < heroTeam.Count; ++i)
            {
                HeroInfo oHeroInfo = m_pCore.GetAccount().GetSingleHero(heroTeam[i]);
                if (oHeroInfo == null)
                {
                    return false;
                }
            }
            
            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(ZhengBaMapID);
            if (oMapCfg == null || (oMapCfg.MapType != EMapType.EMT_ZHENGBA && oMapCfg.MapType != EMapType.EMT_REAL_ZHENGBA))
            {
                return false;
            }

            return true;
        }

        public bool StartZhengBa(List<uint> heroTeam)
        {
            if (!CanStartZhengBa(heroTeam))
            {
                return false;
            }
            EnterSceneInfo oEnterSceneInfo = new EnterSceneInfo();
            oEnterSceneInfo.m_oVecHeroID = heroTeam;
            if (!m_pCore.EnterScene(ZhengBaMapID, oEnterSceneInfo))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the damage the caller passes as the fight's result.
        /// </summary>
        public bool FinishZhengBa(uint dwDamageValue)
        {
            PtcC2GReq_FinishZhengBa oPtc = new PtcC2GReq_FinishZhengBa();
            oPtc.m_dwDamageValue = dwDamageValue;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends the fight once. It stops all AI and the scene's keep posting, posts a campaign
        /// failure, sets an arena controller's AllDamage to m_dwDayMaxDamage, and reports that same
        /// value as the result. Does nothing without a scene or if it has already run.
        /// </summary>
        public void AutoFinishZhengBa()
        {
            if (m_pCore.Scene == null || m_bFinished)
            {
                return;
            }

            m_pCore.Scene.StopAllAi();

            m_pCore.Scene.StopSceneKeepPost();  
            m_pCore.MessageDispatcher.PostMessage(new FailCampaignMessage());

            CArenaSceneController ctrl = m_pCore.Scene.SceneController as CArenaSceneController;
            if (ctrl != null)
            {
                ctrl.AllDamage = m_oZhengBaData.m_dwDayMaxDamage;
            }
            
            FinishZhengBa(m_oZhengBaData.m_dwDayMaxDamage);

            // Set last, after the finish request, whether or not sending it succeeded.
            m_bFinished = true;
        }

        public bool SaoDang()
        {
            PtcC2GReq_ZhengBaSaoDang oPtc = new PtcC2GReq_ZhengBaSaoDang();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        public ushort GetDayRemainTimes()
        {
            return m_oZhengBaData.m_wRemainTimes;
        }

        /// <summary>
        /// The cost row is chosen by m_wBuyCount, so a buy count of 2 reads row 2. Returns 0 if
        /// that row is missing.
        /// </summary>
        public uint GetBuyCost()
        {
            SystemBuyCostCfg costCfg = m_pCore.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg(m_oZhengBaData.m_wBuyCount);
            if (costCfg == null)
            {
                return 0;
            }
            return costCfg.m_dwZhengBaCost;
        }

        /// <summary>
        /// Replaces the queue with the given reports whose index is above m_dwIndex, so reports
        /// already shown are not posted again. For example, with m_dwIndex 5, indexes 4, 5 and 6
        /// leave only 6.
        /// </summary>
        public void UpdateAttackBoss(List<AttackBoss> oVecAttackBoss)
        {
            m_oVecAttackBoss.Clear();
            for (int i = 0; i < oVecAttackBoss.Count; ++i)
            {
                if (oVecAttackBoss[i].m_dwIndex <= m_dwIndex)
                {
                    continue;
                }
                m_oVecAttackBoss.Add(oVecAttackBoss[i]);
            }
        }

        /// <summary>
        /// A new report is queued behind any pending ones so their order is kept. It is posted at
        /// once only when the queue is empty, and in that case m_dwIndex is left unchanged.
        /// </summary>
        public void AddAttackBoss(AttackBoss oAttackBoss)
        {
            if (m_oVecAttackBoss.Count > 0)
            {
                m_oVecAttackBoss.Add(oAttackBoss);
            }
            else
            {
                AttackBossMessage msg = new AttackBossMessage(oAttackBoss.m_strName, oAttackBoss.m_dwHeroID, oAttackBoss.m_dwDamageValue, oAttackBoss.m_dwCurBoss, oAttackBoss.m_dwBossCurHP);
                m_pCore.MessageDispatcher.PostMessage(msg);
            }


            // Drops the oldest pending report once the queue passes 30, so at most 30 are kept.
            if (m_oVecAttackBoss.Count > 30)
            {
                m_oVecAttackBoss.RemoveAt(0);
            }
        }

        /// <summary>
        /// Posts and removes the oldest pending report and records its index. Returns false when
        /// nothing is pending.
        /// </summary>
        public bool ShowAttackBoss()
        {
            if (m_oVecAttackBoss.Count > 0)
            {
                AttackBossMessage oMessage = new AttackBossMessage(m_oVecAttackBoss[0].m_strName, m_oVecAttackBoss[0].m_dwHeroID, m_oVecAttackBoss[0].m_dwDamageValue, m_oVecAttackBoss[0].m_dwCurBoss, m_oVecAttackBoss[0].m_dwBossCurHP);
                m_pCore.MessageDispatcher.PostMessage(oMessage);
                m_dwIndex = m_oVecAttackBoss[0].m_dwIndex;
                m_oVecAttackBoss.RemoveAt(0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Attack-boss bonus item ID and count, taken from ZhengBa config row 1.
        /// </summary>
        public KeyValuePair<uint, uint> GetBattleReward()
        {
            ZhengBaConf zhengBaConf = m_pCore.TableMgr.ZhengBaTable.GetZhengBaConf(1);
            return new KeyValuePair<uint, uint>(zhengBaConf.m_dwAttackBossBonusItemID, zhengBaConf.m_wAttackBossBonusItemCount);
        }

        /// <summary>
        /// Writable from outside, so a caller can clear it and let AutoFinishZhengBa run again.
        /// </summary>
        public bool Finished
        {
            get
            {
                return m_bFinished;
            }
            set
            {
                m_bFinished = value;
            }
        }
    }
}
