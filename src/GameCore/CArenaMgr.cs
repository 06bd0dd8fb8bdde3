/*
 * Keeps the client's arena state and sends arena requests. Each *Req method builds one protocol
 * object and returns whether m_pCore.SendProtocol accepted it; none of them changes local data.
 * The Update*, ReadBattleInfo and CancelShowBonus methods write into the account data reached
 * through m_pCore.GetAccount(), and the query methods read the same objects back, so they see
 * whatever was last stored. The rank list is the only state held here: UpdateRankInfo stores it
 * and GetMatchInfo sorts and returns it.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class CArenaMgr
    {
        public RankInfo EnemyInfo;
        public Int32 MyCapacity;
        /// <summary>
        /// Holds the list reference passed to UpdateRankInfo, not a copy. It stays null until that
        /// call, and GetMatchInfo needs it set.
        /// </summary>
        private List<RankInfo> m_oRankInfo;

        private CCore m_pCore;

        public CArenaMgr(CCore pCore)
        {
            m_pCore = pCore;
        }

        ~CArenaMgr()
        {
        }

        public bool BuyArenaFightTimesReq()
        {
            PtcC2GReq_PurchaseArenaFightTimes oPtc = new PtcC2GReq_PurchaseArenaFightTimes();

            // 发送协议
            if (!m_pCore.SendProtocol(oPtc)) {
                return false;
            }

            return true;
        }

        public bool ResetArenaFightCDReq()
        {
            PtcC2GReq_ResetArenaFightCD oPtc = new PtcC2GReq_ResetArenaFightCD();

            // 发送协议
            if (!m_pCore.SendProtocol(oPtc)) {
                return false;
            }

            return true;
        }

        public bool SetArenaTeamReq(List<uint> oArenaTeam)
        {
            PtcC2MReq_SetArenaTeam oPtc = new PtcC2MReq_SetArenaTeam();
            // The caller's list object is placed in the request as is, not copied.
            oPtc.m_oArenaTeam = oArenaTeam;

            // 发送协议
            if (!m_pCore.SendProtocol(oPtc)) {
                return false;
            }

            return true;
        }

        public bool GetMatchInfoReq()
        {
            PtcC2MReq_GetMatchInfo oPtc = new PtcC2MReq_GetMatchInfo();

            // 发送协议
            if (!m_pCore.SendProtocol(oPtc)) {
                return false;
            }

            return true;
        }

        public bool ReadBattleInfoReq()
        {
            // 发送协议
            PtcC2MReq_ReadBattleInfo oPtc = new PtcC2MReq_ReadBattleInfo();
            if (!m_pCore.SendProtocol(oPtc)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks every battle record as read in place. Afterwards CanArenaBattleInfoNotice returns
        /// false until a record with m_btIsRead 0 is stored again.
        /// </summary>
        public void ReadBattleInfo()
        {
            List<ArenaBattleInfo> list = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList;
            for (int i = 0; i < list.Count; i++) {
                list[i].m_btIsRead = 1;
            }
        }

        public void UpdateRankInfo(List<RankInfo> oRankInfo)
        {
            m_oRankInfo = oRankInfo;
        }

        /// <summary>
        /// Replaces the whole arena object in the account summary, so the battle list and defence
        /// team read later come from this object.
        /// </summary>
        public void UpdateArenaDBData(ArenaDBData oArenaData)
        {
            m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData = oArenaData;
        }

        public void UpdateArenaTeam(List<uint> oArenaTeam)
        {
            m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaDefenceHeros = oArenaTeam;
        }

        /// <summary>
        /// True as soon as one record is unread, has m_btBeAttacked 1 and has m_btBeWinner 0.
        /// Records with any other combination of these flags never trigger the notice.
        /// </summary>
        public bool CanArenaBattleInfoNotice()
        {
            List<ArenaBattleInfo> list = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaBattleInfoList;
            for (int i = 0; i < list.Count; i++) {
                if (list[i].m_btIsRead == 0 && list[i].m_btBeAttacked == 1 && list[i].m_btBeWinner == 0) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires remaining fight times, purchase config entry 1, and enough time since the last
        /// fight. For example, with m_dwLastFightTime 1000, server time 1300 and m_dwArenaFightTime
        /// 600, the difference 300 is below 600, so there is no notice; at time 1600 the difference
        /// of 600 passes.
        /// </summary>
        public bool CanArenaNotice()
        {
            ArenaMainData arenaMainData = m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData;
            if (arenaMainData.m_dwArenaFightTimes == 0)
            {
                return false;
            }

            ArenaPurchaseConf oItem = m_pCore.TableMgr.ArenaPurchaseTable.GetArenaPurchaseConf(1);
            if (oItem == null)
            {
                return false;
            }

            if (m_pCore.GetRoughCurrentServerTime() - arenaMainData.m_dwLastFightTime < oItem.m_dwArenaFightTime)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the hero list in defence-team order and skips any hero id not found in
        /// m_oHeroList, so the result can be shorter than the team.
        /// </summary>
        public List<HeroInfo> GetArenaTeam()
        {
            List<HeroInfo> oTeam = new List<HeroInfo>();
            AccountSummary oSummary = m_pCore.GetAccount().AccountInfo.m_oAccountSummary;
            List<uint> oArenaTeam = oSummary.m_oArenaData.m_oArenaDefenceHeros;
            for (int i = 0; i < oArenaTeam.Count; i++) {
                if (oSummary.m_oHeroList.ContainsKey(oArenaTeam[i])) {
                    oTeam.Add(oSummary.m_oHeroList[oArenaTeam[i]]);
                }
            }

            return oTeam;
        }

        /// <summary>
        /// Sums each defence hero's fighting grade as given by HeroDevelop; an empty team gives 0.
        /// </summary>
        public int GetArenaTeamFightingGrade()
        {
            int wFightingGrade = 0;
            AccountSummary oSummary = m_pCore.GetAccount().AccountInfo.m_oAccountSummary;
            List<uint> oArenaTeam = oSummary.m_oArenaData.m_oArenaDefenceHeros;
            for (int i = 0; i < oArenaTeam.Count; i++) {
                wFightingGrade += m_pCore.GetAccount().HeroDevelop.GetHeroFightingGrade(oArenaTeam[i]);
            }

            return wFightingGrade;
        }

        public bool CancelShowBonusReq()
        {
            PtcC2GReq_CancelShowBonus oPtc = new PtcC2GReq_CancelShowBonus();

            // 发送协议
            if (!m_pCore.SendProtocol(oPtc)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears only the show flag. m_qwBonusYuanbao keeps the last amount, so GetBonus still
        /// returns it.
        /// </summary>
        public void CancelShowBonus()
        {
            m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_btShowBonus = 0;
        }

        public uint GetRankChanged()
        {
            return m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_dwRaiseRank;
        }

        public bool IsShowBonus()
        {
            return m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_btShowBonus == 1;
        }

        /// <summary>
        /// Sets the show flag to 1 together with the amount, so IsShowBonus stays true until
        /// CancelShowBonus clears it.
        /// </summary>
        public void UpdateBonus(UInt64 qwBonusYuanbao)
        {
            m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_btShowBonus = 1;
            m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_qwBonusYuanbao = qwBonusYuanbao;
        }

        public UInt64 GetBonus()
        {
            return m_pCore.GetAccount().AccountInfo.m_oAccountMainData.m_oArenaData.m_qwBonusYuanbao;
        }

        /// <summary>
        /// Orders by ascending m_dwRank, so ranks 5, 2, 9 sort to 2, 5, 9. Equal ranks compare as 0
        /// and keep no guaranteed order under List.Sort.
        /// </summary>
        public int Compare(RankInfo oParam1, RankInfo oParam2)
        {
            if (oParam1.m_dwRank > oParam2.m_dwRank) {
                return 1;
            }
            if (oParam1.m_dwRank < oParam2.m_dwRank) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Sorts the stored list in place and returns that same list, so the new order also shows
        /// for any other holder of the list passed to UpdateRankInfo.
        /// </summary>
        public List<RankInfo> GetMatchInfo()
        {
            RankInfo.Sort(Compare);
            return RankInfo;
        }

        public List<RankInfo> RankInfo
        {
            get { return m_oRankInfo; }
        }
    }
}
