/*
 * Keeps the client's TianTi ladder state and builds its requests. UpdateTianTiSeason stores the
 * year and season numbers, and GetTianTiSeasonInfo matches that pair against the account summary.
 * The score-level lookups read the score-level table, and GetTianTiScoreLevelCfg leaves the gap to
 * the next level in RemainScore. The other methods fill a protocol object taken from m_pCore by
 * protocol ID and send it as a one-way message or an RPC. Ranks, player and enemy queue data and
 * the battle result are public state that this class only stores.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    // 天梯管理器
    public class CTianTiProcessor
    {
        private CCore m_pCore;
        /// <summary>
        /// Gap from the last looked-up score to the next level's minimum. Only
        /// GetTianTiScoreLevelCfg writes it, and only when a higher level exists; otherwise it
        /// keeps its previous value.
        /// </summary>
        private uint m_dwRemainScore;
        /// <summary>
        /// Season key set by UpdateTianTiSeason. Both values are 0 until then, and
        /// GetTianTiSeasonInfo matches entries on the pair.
        /// </summary>
        private uint m_dwTianTiNian;
        private uint m_dwTianTiSeason;
        private uint m_dwAllServerRank;
        private uint m_dwLocalServerRank;
        /// <summary>
        /// Null until a caller assigns them; this class never reads either one.
        /// </summary>
        public RoleQueueData MyInfo = null;
        public RoleQueueData EnemyInfo = null;
        /// <summary>
        /// Starts as an empty message object, so it is never null unless a caller replaces it.
        /// </summary>
        public PtcG2CNtf_TianTiSeasonResult TianTiBattleResult
            = new PtcG2CNtf_TianTiSeasonResult();
        public CTianTiProcessor(CCore pCore)
        {
            m_pCore = pCore;
        }

        // 天梯赛季信息更新
        public void UpdateTianTiSeason(uint dwTianTiNian, uint dwTianTiSeason)
        {
            m_dwTianTiNian = dwTianTiNian;
            m_dwTianTiSeason = dwTianTiSeason;
        }

        // 是否是天梯开放时间
        public bool DuringOpenTime()
        {
            // Each entry is a "begin-end" pair of times of day parsed with TimeSpan.Parse. An
            // empty list means the ladder is never open.
            List<string> openTimeCfgs = m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_oTianTiSeasonEveryDayOpenTime;
            foreach (string tdwOpenTimes in openTimeCfgs)
            {
                // An entry without '-' leaves openTimes with one element, so openTimes[1] throws
                // IndexOutOfRangeException. A time that cannot be parsed throws FormatException.
                string[] openTimes = tdwOpenTimes.Split('-');
                TimeSpan timeBegin = TimeSpan.Parse(openTimes[0]);
                TimeSpan timeEnd = TimeSpan.Parse(openTimes[1]);
                TimeSpan timeNow = m_pCore.GetRoughCurrentServerDateTime().TimeOfDay;
                TimeSpan timeDiffBegin = timeNow - timeBegin;
                // Both bounds are exclusive. With "10:00-12:00" and now 11:30, the differences are
                // +90 and +30 minutes, so the result is true; exactly 10:00 or 12:00 gives 0 and
                // falls through. A window whose end is earlier than its begin can never pass both
                // tests.
                if (timeDiffBegin.TotalMinutes > 0)
                {
                    TimeSpan timeDiffEnd = timeEnd - timeNow;
                    if (timeDiffEnd.TotalMinutes > 0)
                        return true;
                }
            }

            return false;
        }

        // 获取当前天梯赛季信息
        public TianTiSeasonInfo GetTianTiSeasonInfo()
        {
            // Linear search for the entry whose year and season both equal the stored pair;
            // returns null when no entry does.
            TianTiInfo pInfo = m_pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_oTianTiInfo;
            for (int i = 0; i < pInfo.m_oVecTianTiSeasonInfo.Count; i++)
            {
                if (pInfo.m_oVecTianTiSeasonInfo[i].m_dwTianTiNian == m_dwTianTiNian
                    && pInfo.m_oVecTianTiSeasonInfo[i].m_dwTianTiSeason == m_dwTianTiSeason)
                {
                    return pInfo.m_oVecTianTiSeasonInfo[i];
                }
            }

            return null;
        }

        // 通过天梯积分获取等级配置
        public TianTiScoreLevelCfg GetTianTiScoreLevelCfg(uint dwTianTiScore)
        {
            // SortedDictionary yields keys in ascending order. The walk assumes m_dwMinScore rises
            // with the key and keeps the last level whose minimum is at or below the score.
            SortedDictionary<uint, TianTiScoreLevelCfg> scoreLvelCfgs
                = m_pCore.TableMgr.TianTiScoreLevelTable.GetAllTianTiScoreLevelCfg();
            // Returned as is when the score is below the first level's minimum, so callers get a
            // default config rather than null.
            TianTiScoreLevelCfg pUpMostSuitableCfg = new TianTiScoreLevelCfg();
            foreach (var kvScoreLevelCfg in scoreLvelCfgs)
            {
                // Example: with minimums 0, 100 and 250 and score 180, the 100 level is kept, and
                // the walk stops at 250 with RemainScore 70. A score at or above every minimum
                // never reaches this branch, so RemainScore is left unchanged. The subtraction
                // cannot wrap, because the branch requires the minimum to exceed the score.
                if (dwTianTiScore < kvScoreLevelCfg.Value.m_dwMinScore)
                {
                    m_dwRemainScore = kvScoreLevelCfg.Value.m_dwMinScore - dwTianTiScore;
                    break;
                }

                pUpMostSuitableCfg = kvScoreLevelCfg.Value;
            }

            return pUpMostSuitableCfg;
        }

        // 获取所有奖励配置
        public SortedDictionary<uint, TianTiScoreLevelCfg> GetAllTianTiLevelupRewardCfg()
        {
            // The result holds the lowest-keyed level plus every level with a level-up reward
            // drop. For example, keys 1 (drop 0), 2 (drop 5) and 3 (drop 0) give {1, 2}.
            SortedDictionary<uint, TianTiScoreLevelCfg> kScoreLvelCfgs
                = m_pCore.TableMgr.TianTiScoreLevelTable.GetAllTianTiScoreLevelCfg();
            SortedDictionary<uint, TianTiScoreLevelCfg> kAllCfgs = new SortedDictionary<uint, TianTiScoreLevelCfg>();
            int i = 0;
            foreach (KeyValuePair<uint, TianTiScoreLevelCfg> kPair in kScoreLvelCfgs)
            {
                if (i == 0)
                {
                    kAllCfgs.Add(kPair.Key, kPair.Value);
                }

                // ContainsKey stops the first entry, already added above, from being added a
                // second time, which Add would reject with ArgumentException.
                if (kPair.Value.m_dwLevelUpRewardDropID > 0 && !kAllCfgs.ContainsKey(kPair.Key))
                {
                    kAllCfgs.Add(kPair.Key, kPair.Value);
                }

                i++;
            }

            return kAllCfgs;
        }

        // 申请刷新天梯赛排名信息
        public void ReqFlushTianTiRank()
        {
            // The request carries no parameters; the template is sent exactly as returned.
            PtcC2MReq_GetTianTiRank pProto = (PtcC2MReq_GetTianTiRank)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_GetTianTiRank);
            m_pCore.SendProtocol(pProto);
        }

        // 申请进入单人排队
        public void ApplySingleQueue(UInt16 wQueueCfgID)
        {
            // Queue applications go through CallRpc rather than SendProtocol. The queue is marked
            // single and the item a role; CancelSingleQueue must pass the same queue config ID.
            QueueApplyArg arg = (QueueApplyArg)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_QueueApply);
            arg.m_wQueueCfgID = wQueueCfgID;
            arg.m_eQueueType = EQueueType.EQT_SINGLE;
            arg.m_eQueueItemType = EQueueItemType.EQIT_ROLE;
            m_pCore.CallRpc((ushort)EGameProtocol.EProtocol_QueueApply, arg);
        }

        // 请求排队列表
        public void ReqQueueList()
        {
            GetQueueListArg arg = (GetQueueListArg)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_GetQueueList);
            m_pCore.CallRpc((ushort)EGameProtocol.EProtocol_GetQueueList, arg);
        }

        // 进入匹配场景，属于接受操作
        public void AcceptEnterScene(UInt64 qwSceneID, bool bIsCrossServer)
        {
            // Accept and reject send the same confirm message and differ only in m_bAccepted. The
            // scene ID and cross-server flag are passed through unchanged.
            PtcC2MAck_QueueEnterSceneConfirm pProto = (PtcC2MAck_QueueEnterSceneConfirm)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_QueueEnterSceneConfirm);
            pProto.m_bAccepted = true;
            pProto.m_bIsCrossServer = bIsCrossServer;
            pProto.m_qwSceneID = qwSceneID;
            m_pCore.SendProtocol(pProto);
        }

        // 进入匹配场景，属于拒绝操作
        public void RejectEnterScene(UInt64 qwSceneID, bool bIsCrossServer)
        {
            PtcC2MAck_QueueEnterSceneConfirm pProto = (PtcC2MAck_QueueEnterSceneConfirm)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_QueueEnterSceneConfirm);
            pProto.m_bAccepted = false;
            pProto.m_bIsCrossServer = bIsCrossServer;
            pProto.m_qwSceneID = qwSceneID;
            m_pCore.SendProtocol(pProto);
        }

        // 取消单人排队
        public void CancelSingleQueue(UInt16 wQueueCfgID)
        {
            // Cancel sets only the queue config ID and the single type; unlike ApplySingleQueue,
            // it sets no item type.
            QueueCancelArg arg = (QueueCancelArg)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_QueueCancel);
            arg.m_wQueueCfgID = wQueueCfgID;
            arg.m_eQueueType = EQueueType.EQT_SINGLE;
            m_pCore.CallRpc((ushort)EGameProtocol.EProtocol_QueueCancel, arg);
        }

        // 请求所有服排名
        public void ReqTianTiAllServerTop(UInt64 qwBeginAccountID, uint dwCount)
        {
            // Paged request: qwBeginAccountID and dwCount select the slice of the all-server list.
            // ReqTianTiLocalServerTop builds the same argument type for the local list.
            TianTiTopAccountArg arg = (TianTiTopAccountArg)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_GetTianTiRank50);
            arg.m_qwBeginAccountID = qwBeginAccountID;
            arg.m_dwCount = dwCount;
            m_pCore.CallRpc((ushort)EGameProtocol.EProtocol_GetTianTiRank50, arg);
        }

        // 请求本服排名
        public void ReqTianTiLocalServerTop(UInt64 qwBeginAccountID, uint dwCount)
        {
            TianTiTopAccountArg arg = (TianTiTopAccountArg)m_pCore.GetSendProtocolTemplate((ushort)EGameProtocol.EProtocol_GetLocalRollDataTop);
            arg.m_qwBeginAccountID = qwBeginAccountID;
            arg.m_dwCount = dwCount;
            m_pCore.CallRpc((ushort)EGameProtocol.EProtocol_GetLocalRollDataTop, arg);
        }

        // 设置天梯卡组
        public void SetTianTiHeroID(List<uint> oVecTianTiHeroID)
        {
            // Built with new instead of a protocol template, so the hero ID list is the only field
            // filled.
            var Proto = new PtcC2GReq_SetTianTiHeroID();
            Proto.m_oVecTianTiHeroID = oVecTianTiHeroID;
            m_pCore.SendProtocol(Proto);
        }

        // 获取升段需要的积分
        public uint RemainScore
        {
            // Meaningful only after GetTianTiScoreLevelCfg; see m_dwRemainScore for when it keeps
            // an older value.
            get
            {
                return m_dwRemainScore;
            }
        }

        // 天梯年
        public uint TianTiNian
        {
            get
            {
                return m_dwTianTiNian;
            }
        }

        // 天梯赛季
        public uint TianTiSeason
        {
            get
            {
                return m_dwTianTiSeason;
            }
        }

        // 全服排名
        public uint AllServerRank
        {
            get
            {
                return m_dwAllServerRank;
            }
            // The rank setters only store values; nothing in this class computes them.
            set
            {
                m_dwAllServerRank = value;
            }
        }

        // 本服排名
        public uint LocalServerRank
        {
            get
            {
                return m_dwLocalServerRank;
            }
            set
            {
                m_dwLocalServerRank = value;
            }
        }

        // 是否处于天梯状态
        public bool InTianTi = false;
        /// <summary>
        /// A second flag beside InTianTi; this class neither sets nor reads either one.
        /// </summary>
        public bool IsTianTi = false;
    }
}
