/*
 * Handles the three WuShuang modes (YCHG, DNWF, ZZDM) on the client. The constructor builds
 * per-mode and per-level tables from row 1 of the WuShuang config, and UpdateWuShuangInfo
 * refreshes a local copy of the player's progress. Start and SaoDang checks combine those tables
 * with the account's level, VIP level, Tili and heroes and with the current server weekday. Only
 * after those checks does StartWuShuang enter the map or SaoDang send its request. In-scene
 * queries read the current scene's room controller, and FinishWuShuang reports the star grade over
 * RPC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
    public class WuShuangProcessor
    {
        /// <summary>
        /// Source of the account, tables, scene, server time and network calls for every method
        /// here.
        /// </summary>
        CCore m_pCore;

        /// <summary>
        /// Map ID per [mode, level], filled in the constructor. Entries it never reaches stay 0.
        /// </summary>
        ushort[,] m_nMapID;

        /// <summary>
        /// Number of levels from config row 1. It sizes every per-level array.
        /// </summary>
        int m_nLevelCount;

        /// <summary>
        /// Minimum account level for each level index.
        /// </summary>
        int[] m_nLevelLimit;

        /// <summary>
        /// Account level needed to SaoDang each level. GetCanSaoDang also accepts the VIP level
        /// below in its place.
        /// </summary>
        int[] m_nSaoDangLevelLimit;

        ushort m_wSaoDangVip;

        /// <summary>
        /// Own copy of the player's counts, last levels and best stars. UpdateWuShuangInfo
        /// overwrites it field by field.
        /// </summary>
        WuShuangInfo m_oInfo = new WuShuangInfo();

        /// <summary>
        /// Open flags per [mode, weekday], where weekday 0 is Monday and 6 is Sunday. This is the
        /// same indexing GetMaxCanPlayTimes computes.
        /// </summary>
        bool[,] m_bOpenDay = new bool[3, 7];

        /// <summary>
        /// Hero type that every team member must have, per mode.
        /// </summary>
        EHeroType[] m_nHeroTypes = new EHeroType[3];

        /// <summary>
        /// Daily play cap, granted only on a mode's open days.
        /// </summary>
        int m_nMaxPlayTimes;
        /// <summary>
        /// Mode of the last successful StartWuShuang. It stays EWST_INVALID until one succeeds.
        /// </summary>
        int m_nLastWuShuangType = (int)EWuShuangType.EWST_INVALID;

        /// <summary>
        /// Set only from outside through CurGroup. Nothing here computes it.
        /// </summary>
        int m_nCurGroup;

        public WuShuangProcessor(CCore pCore, WuShuangInfo oWuShuangInfo)
        {
            m_pCore = pCore;
            // Progress is copied first, since it does not depend on the config read below.
            UpdateWuShuangInfo(oWuShuangInfo);
            WuShuangCfg oWuShuangCfg = m_pCore.TableMgr.WuShuangTable.GetWuShuangCfg(1);
            this.m_nLevelCount = oWuShuangCfg.m_nLevelCount;
            m_nLevelLimit = new int[oWuShuangCfg.m_nLevelCount];
            m_nSaoDangLevelLimit = new int[oWuShuangCfg.m_nLevelCount];
            // Copies the per-level limits. Both config lists must hold at least m_nLevelCount
            // entries.
            for (int i = 0; i < oWuShuangCfg.m_nLevelCount; ++i)
            {
                m_nLevelLimit[i] = oWuShuangCfg.m_oLevelLimit[i];
                m_nSaoDangLevelLimit[i] = oWuShuangCfg.m_oSaoDangLevelLimit[i];
            }
            m_wSaoDangVip = oWuShuangCfg.m_wSaoDangVip;

            m_nMapID = new ushort[(int)EWuShuangType.EWST_COUNT, oWuShuangCfg.m_nLevelCount];
            for (int i = 0; i < oWuShuangCfg.m_nLevelCount; ++i)
            {
                // Each map list is checked before it is indexed. On a short list this logs and
                // returns, so the hero types, play cap and open days below are never set.
                if (oWuShuangCfg.m_oYCHGMapID.Count() < i + 1)
                {
                    CLogProcessor.Instance().LOG_CRI("Wushuang.txt wrong m_oYCHGMapID is not enough");
                    return;
                }
                if (oWuShuangCfg.m_oDNWFMapID.Count() < i + 1)
                {
                    CLogProcessor.Instance().LOG_CRI("Wushuang.txt wrong m_oDNWFMapID is not enough");
                    return;
                }
                if (oWuShuangCfg.m_oZZDMMapID.Count() < i + 1)
                {
                    CLogProcessor.Instance().LOG_CRI("Wushuang.txt wrong m_oZZDMMapID is not enough");
                    return;
                }

                m_nMapID[(int)EWuShuangType.EWST_YCHG, i] = oWuShuangCfg.m_oYCHGMapID[i];
                m_nMapID[(int)EWuShuangType.EWST_DNWF, i] = oWuShuangCfg.m_oDNWFMapID[i];
                m_nMapID[(int)EWuShuangType.EWST_ZZDM, i] = oWuShuangCfg.m_oZZDMMapID[i];
            }
            m_nHeroTypes[(int)EWuShuangType.EWST_YCHG] = oWuShuangCfg.m_eYCHGHeroType;
            m_nHeroTypes[(int)EWuShuangType.EWST_DNWF] = oWuShuangCfg.m_eDNWFHeroType;
            m_nHeroTypes[(int)EWuShuangType.EWST_ZZDM] = oWuShuangCfg.m_eZZDMHeroType;
            m_nMaxPlayTimes = oWuShuangCfg.m_nWuShuangTimes;

            // Open-day entries are weekday numbers starting at 1. For example, 1 goes to column 0
            // (Monday) and 7 goes to column 6 (Sunday).
            for (int i = 0; i < oWuShuangCfg.m_oYCHGOpenDay.Count(); ++i)
            {
                m_bOpenDay[(int)EWuShuangType.EWST_YCHG, oWuShuangCfg.m_oYCHGOpenDay[i] - 1] = true;
            }
            for (int i = 0; i < oWuShuangCfg.m_oDNWFOpenDay.Count(); ++i)
            {
                m_bOpenDay[(int)EWuShuangType.EWST_DNWF, oWuShuangCfg.m_oDNWFOpenDay[i] - 1] = true;
            }
            for (int i = 0; i < oWuShuangCfg.m_oZZDMOpenDay.Count(); ++i)
            {
                m_bOpenDay[(int)EWuShuangType.EWST_ZZDM, oWuShuangCfg.m_oZZDMOpenDay[i] - 1] = true;
            }
        }

        public int LastWuShuangType
        {
            get
            {
                return m_nLastWuShuangType;
            }
        }

        public int CurGroup
        {
            get
            {
                return m_nCurGroup;
            }
            set
            {
                m_nCurGroup = value;
            }
        }

        /// <summary>
        /// Returns the daily cap if the mode is open on today's server weekday, otherwise 0. The
        /// weekday becomes a Monday-first index, and before 05:00 the previous day counts. For
        /// example, Sunday 10:00 gives 0, then 7, then 6. Monday 03:00 gives 1, then 0, then
        /// (0-1+7)%7, which after unsigned wraparound is 6, Sunday.
        /// </summary>
        public int GetMaxCanPlayTimes(int ewst)
        {
            uint nW = (uint)m_pCore.GetRoughCurrentServerDateTime().DayOfWeek;
            if (nW == (int)DayOfWeek.Sunday)
            {
                nW = 7;
            }
            --nW;
            if (nW < 0 || nW > 6)
            {
                return 0;
            }

            int nH = m_pCore.GetRoughCurrentServerDateTime().Hour;
            if (nH < 5)
            {
                nW = (nW - 1 + 7) % 7;
            }
            return m_bOpenDay[ewst, nW] ? m_nMaxPlayTimes : 0;
        }

        /// <summary>
        /// Today's play count for a mode, taken from the stored progress. Returns 0 for an unknown
        /// mode.
        /// </summary>
        public int GetTimesPlayed(int ewst)
        {
            if (ewst == (int)EWuShuangType.EWST_DNWF)
            {
                return m_oInfo.m_nDNWFCount;
            }
            else if (ewst == (int)EWuShuangType.EWST_YCHG)
            {
                return m_oInfo.m_nYCHGCount;
            }
            else if (ewst == (int)EWuShuangType.EWST_ZZDM)
            {
                return m_oInfo.m_nZZDMCount;
            }

            return 0;
        }

        /// <summary>
        /// Checks, in order: a team of 1 to 4 heroes, each owned and of the mode's hero type; an
        /// account level at or above the level's limit; a map of WuShuang type; enough Tili; and
        /// plays left today. Returns false at the first failing check.
        /// </summary>
        private bool CanStartWuShuang(int ewst, int level, List<uint> heroTeam)
        {
            if (heroTeam == null)
            {
                return false;
            }
            // This range check must come before m_nMapID and the limit arrays are indexed.
            if (level < 0 || level >= m_nLevelCount)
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

                RoleItem oRoleItem = m_pCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
                if (oRoleItem.nHeroType != m_nHeroTypes[ewst])
                {
                    return false;
                }
            }

            int nLevelLimit = GetLevelLimit(level);
            if (m_pCore.Account.GetLevel() < nLevelLimit)
            {
                return false;
            }

            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[ewst, level]);
            if (oMapCfg == null || oMapCfg.MapType != EMapType.EMT_WUSHUANG)
            {
                return false;
            }
            // Requires enough Tili for both the entry and the finish cost at once. For example,
            // costs of 6 and 4 need at least 10.
            if (m_pCore.Account.GetTili() < oMapCfg.EnterTiLiCost + oMapCfg.FinishTiLiCost)
            {
                return false;
            }
            // On a closed day the cap is 0, so this check fails even with no plays made.
            if (GetTimesPlayed(ewst) >= GetMaxCanPlayTimes(ewst))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null unless the player is in a scene whose map is of WuShuang type. In that case
        /// it returns the room controller's star-state list.
        /// </summary>
        public List<RewardStarState> GetRewardStarState()
        {
            if (m_pCore.Scene == null)
            {
                return null;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return null;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
            {
                return null;
            }

            CRoomSceneController ctrl = m_pCore.Scene.SceneController as CRoomSceneController;

            return ctrl.VecRewardStarState;
        }

        /// <summary>
        /// This method and the region and group queries below it read the scene's controller as a
        /// CRoomSceneController. They skip the map-type checks that the star methods make, so they
        /// expect a current scene that has such a controller.
        /// </summary>
        public int GetCurRegion()
        {
            CRoomSceneController ctrl = m_pCore.Scene.SceneController as CRoomSceneController;
            return ctrl.GetCurGroupIndex();
        }

        public int GetRegionCount()
        {
            CRoomSceneController ctrl = m_pCore.Scene.SceneController as CRoomSceneController;
            return ctrl.RegionCount;
        }

        /// <summary>
        /// Returns the same value as the CurGroup property.
        /// </summary>
        public int GetCurGroup()
        {
            return m_nCurGroup;
        }

        public int GetGroupCount()
        {
            CRoomSceneController ctrl = m_pCore.Scene.SceneController as CRoomSceneController;
            // Asks the controller for the group count at index 0.
            return ctrl.GetNpcGroupCount(0);
        }

        /// <summary>
        /// Enters the level's map with the given team, but only after CanStartWuShuang passes.
        /// </summary>
        public bool StartWuShuang(int ewst, int level, List<uint> heroTeam)
        {
            if (!CanStartWuShuang(ewst, level, heroTeam))
            {
                return false;
            }
            EnterSceneInfo oEnterSceneInfo = new EnterSceneInfo();
            oEnterSceneInfo.m_oVecHeroID = heroTeam;
            if (!m_pCore.EnterScene(m_nMapID[ewst, level], oEnterSceneInfo))
            {
                return false;
            }
            // Recorded only after EnterScene succeeds, so a failed entry keeps the previous mode.
            m_nLastWuShuangType = ewst;
            return true;
        }

        /// <summary>
        /// Reports the scene result through RPC 134, with the current reward star as the grade, the
        /// win flag cleared and the core's AI state. Returns false outside a WuShuang map or when
        /// the call fails.
        /// </summary>
        public bool FinishWuShuang()
        {
            if (m_pCore.Scene == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return false;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
            {
                return false;
            }

            FinishSceneArg oArg = new FinishSceneArg();
            oArg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
            oArg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_WUSHUANG;
            oArg.m_oFinishSceneInfo.m_bIsWin = false;
            oArg.m_oFinishSceneInfo.m_btAiState = (byte)m_pCore.GetCurAiState();

            if (!m_pCore.CallRpc(134u, oArg))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 outside a WuShuang map, otherwise the room controller's reward star.
        /// </summary>
        public uint GetRewardStar()
        {
            if (m_pCore.Scene == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg == null)
            {
                return 0;
            }
            if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_WUSHUANG)
            {
                return 0;
            }

            CRoomSceneController ctrl = m_pCore.Scene.SceneController as CRoomSceneController;
            return ctrl.GetRewardStar();
        }

        /// <summary>
        /// Builds display data for one mode and level. Returns null for an out-of-range level or
        /// for a map missing from the table.
        /// </summary>
        public WuShuangMapInfo GetWuShuangMissionInfo(int ewst, int nLevel)
        {
            if (nLevel < 0 || nLevel >= m_nLevelCount)
            {
                return null;
            }
            ushort mapID = m_nMapID[ewst, nLevel];

            WuShuangMapInfo wsmi = new WuShuangMapInfo();
            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(mapID);
            if (oMapCfg == null)
            {
                return null;
            }
            wsmi.mapID = oMapCfg.ID;
            wsmi.MapName = oMapCfg.MapName;
            wsmi.MapDesc = oMapCfg.m_strDesc;
            wsmi.MissionName = oMapCfg.m_strMissionName;
            wsmi.wuShuangType = (EWuShuangType)ewst;
            wsmi.playedTimes = GetTimesPlayed(ewst);
            wsmi.maxCanPlay = GetMaxCanPlayTimes(ewst);
            wsmi.level = nLevel;
            // The same combined cost that CanStartWuShuang checks against the account's Tili.
            wsmi.TiLiCost = oMapCfg.EnterTiLiCost + oMapCfg.FinishTiLiCost;
            wsmi.EnemeyRoleIDList = oMapCfg.EnemeyRoleIDList;

            wsmi.MaybeDropItemIDList = new List<uint>();
            // Lists the main drop when the map has one (ID above 0), otherwise the first-pass
            // drop.
            if (oMapCfg.m_wMainDropID > 0)
            {
                m_pCore.GetCampaign().GetMaybeDropItemIDList(oMapCfg.m_wMainDropID, ref wsmi.MaybeDropItemIDList);
            }
            else
            {
                m_pCore.GetCampaign().GetMaybeDropItemIDList(oMapCfg.m_wFirstPassDropID, ref wsmi.MaybeDropItemIDList);
            }
            
            return wsmi;
        }

        /// <summary>
        /// Out-of-range levels return a limit of 99999999 instead of throwing.
        /// </summary>
        public int GetLevelLimit(int nLevel)
        {
            if (nLevel < 0)
            {
                return 99999999;
            }
            if (nLevel >= m_nLevelCount)
            {
                return 99999999;
            }
            return m_nLevelLimit[nLevel];
        }

        /// <summary>
        /// Scans from the highest level down and returns the first level whose limit the account
        /// meets. For example, limits {10, 20, 30} with account level 25 give 1. Returns 0 when no
        /// limit is met, which is the same result as when only level 0 is met.
        /// </summary>
        public int GetMaxLevelCanPlay()
        {
            for (int i = m_nLevelCount - 1; i >= 0; --i)
            {
                if (m_pCore.Account.GetLevel() >= m_nLevelLimit[i])
                {
                    return i;
                }
            }
            return 0;
        }

        public int GetLastLevelPlayed(int ewst)
        {
            if (ewst == (int)EWuShuangType.EWST_DNWF)
            {
                return m_oInfo.m_nDNWFLevel;
            }
            else if (ewst == (int)EWuShuangType.EWST_YCHG)
            {
                return m_oInfo.m_nYCHGLevel;
            }
            else if (ewst == (int)EWuShuangType.EWST_ZZDM)
            {
                return m_oInfo.m_nZZDMLevel;
            }

            return 0;
        }

        /// <summary>
        /// Returns the owned heroes whose role has the mode's hero type, in the dictionary's
        /// ascending key order. Null entries are skipped.
        /// </summary>
        public List<HeroInfo> GetValidHeroList(int ewst)
        {
            List<HeroInfo> heroList = new List<HeroInfo>();
            SortedDictionary<uint, HeroInfo> oHeroList = m_pCore.GetAccount().GetAllHero();
            foreach (var kv in oHeroList)
            {
                HeroInfo oHeroInfo = kv.Value;
                if (oHeroInfo == null)
                {
                    continue;
                }
                RoleItem oRoleItem = m_pCore.RoleTableMgr.GetRole(oHeroInfo.m_dwTemplateID);
                if(oRoleItem.nHeroType == m_nHeroTypes[ewst])
                {
                    heroList.Add(oHeroInfo);
                }
            }

            return heroList;
        }

        /// <summary>
        /// Copies each value into the existing m_oInfo rather than keeping wsi.
        /// </summary>
        public void UpdateWuShuangInfo(WuShuangInfo wsi)
        {
            m_oInfo.m_nDNWFCount = wsi.m_nDNWFCount;
            m_oInfo.m_nYCHGCount = wsi.m_nYCHGCount;
            m_oInfo.m_nZZDMCount = wsi.m_nZZDMCount;

            m_oInfo.m_nDNWFLevel = wsi.m_nDNWFLevel;
            m_oInfo.m_nYCHGLevel = wsi.m_nYCHGLevel;
            m_oInfo.m_nZZDMLevel = wsi.m_nZZDMLevel;

            m_oInfo.m_oDNWFMaxStar = wsi.m_oDNWFMaxStar;
            m_oInfo.m_oYCHGMaxStar = wsi.m_oYCHGMaxStar;
            m_oInfo.m_oZZDMMaxStar = wsi.m_oZZDMMaxStar;
        }

        /// <summary>
        /// Searches mode by mode, then level by level, and returns the first mode whose table holds
        /// the map ID. Returns EWST_INVALID if none does.
        /// </summary>
        public EWuShuangType GetWSTypeByMap(ushort mapID)
        {
            for (int i = 0; i < (int)EWuShuangType.EWST_COUNT; ++i)
            {
                for (int j = 0; j < m_nLevelCount; ++j)
                {
                    if (m_nMapID[i, j] == mapID)
                    {
                        return (EWuShuangType)i;
                    }
                }
            }

            return EWuShuangType.EWST_INVALID;
        }

        /// <summary>
        /// Casts the mode index plus 7 to EMapType. For example, mode 0 gives value 7.
        /// </summary>
        public EMapType GetRealMapType(int ewst)
        {
            return (EMapType)(7 + ewst);
        }

        /// <summary>
        /// Best star count recorded for a mode and level. Returns 0 when the level has no record or
        /// the mode is unknown.
        /// </summary>
        public int GetMaxStar(int ewst, int level)
        {
            if (ewst == (int)EWuShuangType.EWST_DNWF)
            {
                if (!m_oInfo.m_oDNWFMaxStar.ContainsKey(level))
                {
                    return 0;
                }
                return m_oInfo.m_oDNWFMaxStar[level];
            }
            else if (ewst == (int)EWuShuangType.EWST_YCHG)
            {
                if (!m_oInfo.m_oYCHGMaxStar.ContainsKey(level))
                {
                    return 0;
                }
                return m_oInfo.m_oYCHGMaxStar[level];
            }
            else if (ewst == (int)EWuShuangType.EWST_ZZDM)
            {
                if (!m_oInfo.m_oZZDMMaxStar.ContainsKey(level))
                {
                    return 0;
                }
                return m_oInfo.m_oZZDMMaxStar[level];
            }

            return 0;
        }

        /// <summary>
        /// Returns the largest count, starting from today's cap, that fits the plays left and whose
        /// full Tili cost the account covers. For example, with cap 5, 3 played, cost 10 and Tili
        /// 15: counts 5 to 3 exceed the cap and 2 needs 20, so the result is 1. Returns 0 if the
        /// map is missing or not of WuShuang type.
        /// </summary>
        public int GetMaxCanSaoDang(int ewst, int level)
        {
            // The level must be in range, because it indexes m_nMapID directly here.
            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[ewst, level]);
            if (oMapCfg == null || oMapCfg.MapType != EMapType.EMT_WUSHUANG)
            {
                return 0;
            }

            for (int i = GetMaxCanPlayTimes(ewst); i > 0; --i)
            {
                if (GetTimesPlayed(ewst) + i > GetMaxCanPlayTimes(ewst))
                {
                    continue;
                }
                if (m_pCore.Account.GetTili() >= (oMapCfg.EnterTiLiCost + oMapCfg.FinishTiLiCost) * i)
                {
                    return i;
                }
            }

            return 0;
        }

        public ushort GetSaoDangVIP()
        {
            return m_wSaoDangVip;
        }

        /// <summary>
        /// Out-of-range levels return 100000 instead of throwing.
        /// </summary>
        public int GetSaoDangLevel(int level)
        {
            if (level < 0 || level >= m_nSaoDangLevelLimit.Length)
            {
                return 100000;
            }
            return m_nSaoDangLevelLimit[level];
        }

        /// <summary>
        /// Returns a status code, and the first failing check decides it. 0 means a bad level or
        /// map. 1 means count more plays would pass today's cap. 2 means the best star is under 3.
        /// 3 means the account is below both the level's SaoDang level and the SaoDang VIP level.
        /// 100 means allowed.
        /// </summary>
        public int GetCanSaoDang(int ewst, int level, int count = 1)
        {
            if (level < 0 || level >= m_nLevelCount)
            {
                return 0;
            }

            MapCfg oMapCfg = m_pCore.MapTableMgr.GetMap(m_nMapID[ewst, level]);
            if (oMapCfg == null || oMapCfg.MapType != EMapType.EMT_WUSHUANG)
            {
                return 0;
            }

            if (GetTimesPlayed(ewst) + count > GetMaxCanPlayTimes(ewst))
            {
                return 1;
            }

            if (GetMaxStar(ewst, level) < 3)
            {
                return 2;
            }

            // Either enough account level or enough VIP level passes this check.
            if (m_pCore.Account.GetLevel() < m_nSaoDangLevelLimit[level]
                && m_pCore.Account.GetVipLevel() < (int)m_wSaoDangVip)
            {
                return 3;
            }

            return 100;
        }

        /// <summary>
        /// Sends the SaoDang request for the mode, level and count without any local checks. A true
        /// result only means the protocol was sent.
        /// </summary>
        public bool SaoDang(int ewst, int level, int count)
        {
            PtcC2GReq_SaoDangWuShuang oPtc = new PtcC2GReq_SaoDangWuShuang();
            oPtc.m_eWuShuangType = (EWuShuangType)ewst;
            oPtc.m_nLevel = level;
            oPtc.m_nTimes = count;

            if (!m_pCore.SendProtocol(oPtc))
            {
                return false;
            }

            return true;
        }
    }
}
