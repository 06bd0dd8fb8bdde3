/*
 * Keeps the client's copy of leaderboard data: it sends rank-list and first-rank requests through
 * the core, and stores the replies that are handed to UpdateRankList and UpdateTheFirstRank.
 * Per-type state lives in three arrays indexed by the rank type's integer value, so each getter
 * range-checks against ERT_RANK_NONE and ERT_RANK_END before indexing. The request methods only
 * send and never fill the arrays themselves, so data appears only after an update call.
 * Fighting-grade totals are not stored but computed on demand from the account's heroes or its
 * arena defence team.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
using core;

namespace GameCore
{
    public class CRankMgr
    {
        /// <summary>
        /// The Core
        /// </summary>
        CCore m_pCore;
        /// <summary>
        /// 排行榜信息
        /// </summary>
        List<RankInfo>[] m_oRankList = new List<RankInfo>[(int)ERankType.ERT_RANK_END];
        /// <summary>
        /// 自己的排名
        /// </summary>
        uint[] m_dwRank = new uint[(int)ERankType.ERT_RANK_END];
        /// <summary>
        /// 自己的上一次名次
        /// </summary>
        uint[] m_dwLastRank = new uint[(int)ERankType.ERT_RANK_END];
        /// <summary>
        /// 各称号最前面显示的RankInfo
        /// </summary>
        Dictionary<ERankType, RankInfo> m_oTheFirstRank = new Dictionary<ERankType, RankInfo>();


        /// <summary>
        /// 构造函数
        /// </summary>
        public CRankMgr(CCore pCore)
        {
            // The core is used both to send protocols and to read the account, so it must be
            // non-null before any request, an arena UpdateRankList or a fighting-grade call runs.
            m_pCore = pCore;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~CRankMgr()
        {

        }

        /// <summary>
        /// Returns only whether the core accepted the request for sending; the list itself arrives
        /// later and must be stored through UpdateRankList.
        /// </summary>
        public bool GetRankListReq(ERankType eRankType)
        {
            PtcC2MReq_GetRankList oPtc = new PtcC2MReq_GetRankList();
            oPtc.m_eRankType = eRankType;
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns only whether the request was handed off; the answer has to be stored later
        /// through UpdateTheFirstRank.
        /// </summary>
        public bool GetTheFirstRankReq()
        {
            PtcC2MReq_GetTheFirstRank oPtc = new PtcC2MReq_GetTheFirstRank();
            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Puts a newline between each pair of adjacent characters, so "abc" becomes "a\nb\nc"; it
        /// works on UTF-16 chars, so for non-ASCII text the two logged lengths differ.
        /// </summary>
        public string TransferName(string name)
        {
            // Both lengths are logged before the empty check, so a null name throws here.
            OBBENOR.CLogProcessor.Instance().LOG_INF("name length: {0}", new object[] { name.Length });
            byte[] byte_name = System.Text.Encoding.UTF8.GetBytes(name);
            OBBENOR.CLogProcessor.Instance().LOG_INF("byte length: {0}", new object[] { byte_name.Length });

            //名字为空的处理
            if (name.Length == 0)
            {
                // Without this early return, name[name.Length-1] below would index -1 on an empty
                // string.
                return String.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // The loop stops one short of the end so the final character is appended without a
            // trailing newline.
            for (int i = 0; i < name.Length-1; i++)
            {
                sb.AppendFormat("{0}\n", name[i]);
            }
            sb.Append(name[name.Length-1]);
            return sb.ToString();

        }
        /// <summary>
        /// 返回一个排行榜信息
        /// </summary>
        public void UpdateRankList(ERankType eRankType, List<RankInfo> oRankList, uint dwRank, uint dwLastRank)
        {
            // The list reference is stored as given, not copied, so later changes by the caller
            // show through GetRankList.
            m_oRankList[(int)eRankType] = oRankList;
            // For the arena board the passed dwRank and dwLastRank are ignored, and both ranks are
            // read from the account's arena data instead.
            if (eRankType == ERankType.ERT_RANK_ARENA)
            {
                m_dwRank[(int)eRankType] = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_dwArenaRank;
                m_dwLastRank[(int)eRankType] = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_dwLastArenaRank;
            }
            else
            {
                m_dwRank[(int)eRankType] = dwRank;
                m_dwLastRank[(int)eRankType] = dwLastRank;
            } 
        }

        public void UpdateTheFirstRank(SortedDictionary<ERankType, RankInfo> oTheFirstRank)
        {
            // Clearing first makes this a full replacement, so types absent from the new set
            // disappear instead of keeping stale entries.
            m_oTheFirstRank.Clear();
            foreach (KeyValuePair<ERankType, RankInfo> k in oTheFirstRank)
            {
                if (m_oTheFirstRank.ContainsKey(k.Key))
                {
                    m_oTheFirstRank[k.Key] = k.Value;
                }
                else
                {
                    m_oTheFirstRank.Add(k.Key, k.Value);
                }
            }
        }
        public Dictionary<ERankType, RankInfo> GetTheFirstRank()
        {
            // Returns the live dictionary, so a caller that edits it changes the manager's state.
            return m_oTheFirstRank;
        }

        /// <summary>
        /// 获取某排行榜信息
        /// </summary>
        public List<RankInfo> GetRankList(ERankType eRankType)
        {
            // A type outside the open range (ERT_RANK_NONE, ERT_RANK_END) yields null; an in-range
            // type that was never updated also yields null, because array slots start empty.
            if (eRankType <= ERankType.ERT_RANK_NONE 
                || eRankType >= ERankType.ERT_RANK_END)
            {
                return null;
            }
            return m_oRankList[(int)eRankType];
        }
        /// <summary>
        /// 获取自己的排名
        /// </summary>
        public uint GetMyRank(ERankType eRankType)
        {
            // uint.MaxValue marks an invalid type, while a valid type that was never updated
            // returns 0, the array default.
            if (eRankType <= ERankType.ERT_RANK_NONE
                || eRankType >= ERankType.ERT_RANK_END)
            {
                return uint.MaxValue;
            }
            return m_dwRank[(int)eRankType];

        }
        /// <summary>
        /// 获取自己的上一次排名
        /// </summary>
        public uint GetMyLastRank(ERankType eRankType)
        {
            // Same range rule and sentinel as GetMyRank, read from the previous-rank array.
            if (eRankType <= ERankType.ERT_RANK_NONE
                || eRankType >= ERankType.ERT_RANK_END)
            {
                return uint.MaxValue;
            }
            return m_dwLastRank[(int)eRankType];

        }
        //获取自己的总战斗力
        public uint GetAllHeroFightingGrade()
        {
            // Sums the grade of each owned hero, cast to uint; an account with no heroes yields 0.
            uint fightingGrade = 0;
            foreach (KeyValuePair<uint, HeroInfo> k in m_pCore.GetAccount().GetAllHero())
            {
                fightingGrade += (uint)m_pCore.GetAccount().HeroDevelop.GetHeroFightingGrade(k.Key);
            }
            return fightingGrade;
        }
        //获取自己竞技场队伍的战斗力
        public uint GetArenaTeamFightingGrade()
        {
            uint fightingGrade = 0;
            // Only the heroes listed as arena defenders count, in list order; an empty list yields
            // 0.
            List<uint> playerTeam = m_pCore.GetAccount().AccountInfo.m_oAccountSummary.m_oArenaData.m_oArenaDefenceHeros;
            for (int i = 0; i < playerTeam.Count; i++)
            {
                fightingGrade += (uint)m_pCore.GetAccount().HeroDevelop.GetHeroFightingGrade(playerTeam[i]);
            }
            return fightingGrade;
        }


    }
}
