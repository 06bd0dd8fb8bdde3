/*
 * Client-side logic for a daily rotating challenge mode with seven types. Each type has a fixed
 * row of map IDs, one per level, and the server decides which type is open today. The constructor
 * copies the player's saved progress and loads map rows, level limits, costs and per-type buff
 * heroes from the config tables, and UpdateEnChouInfo later replaces that progress with fresh
 * data. Entry checks, sweep checks and mission display all read the map grid m_nMapID[type, level]
 * together with the progress in m_oInfo, while the in-scene queries read the current room
 * controller. The hero sorting helpers order candidate teams so that heroes favoured by a type
 * come first.
 */
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public class EnChouProcessor
	{
		/// <summary>
		/// GetRealMapType adds the type index to this base, so type 2 maps to (EMapType)13.
		/// </summary>
		private const int EnChouMapTypeBase = 11;

		private EnChouInfo m_oInfo = new EnChouInfo();
		private CCore m_pCore;
		/// <summary>
		/// One entry per weekday index 0–6, filled from the config's week open types.
		/// </summary>
		private EEnChouType[] m_oOpenType = new EEnChouType[7];
		/// <summary>
		/// Rows are the seven types in a fixed order (the YYL, CM, DN, THD, SZZT, BWZQ and NZQT
		/// config lists), and columns are levels 0 to m_nLevelCount-1.
		/// </summary>
		private ushort[,] m_nMapID;
		private int m_nLevelCount;
		private int[] m_nLevelLimit;
		private int[] m_nSaoDangLevelLimit;
		private int m_nMaxPlayTimes;
        /// <summary>
        /// Starts at 8, which is not a row of m_nMapID, and changes only after StartEnChou enters a
        /// scene successfully.
        /// </summary>
        private int m_nLastEnChouType = 8;
        private int m_nCurGroup;

		/// <summary>
		/// Indexed by the type value given in each enchouhero row, not by the row number.
		/// </summary>
		public List<uint>[] HighBuffHero;
		public List<uint>[] LowBuffHero;
		public uint[] m_nBossID;

        private List<uint> m_oChangeTypeYuanBaoCost;
        private ushort m_wSaoDangVip;

		public List<string> heroSelectionTips;

		public EnChouProcessor(CCore pCore, EnChouInfo oEnChouInfo)
		{
			m_pCore = pCore;
			// Copies the saved last-level dictionary entry by entry into this processor's own
			// dictionary. The fields below are assigned directly.
			foreach(var it in oEnChouInfo.m_oLastLevel){
				m_oInfo.m_oLastLevel[it.Key] = it.Value;
			}
			m_oInfo.m_nPlayedCount = oEnChouInfo.m_nPlayedCount;
			m_oInfo.m_eTypeToday = oEnChouInfo.m_eTypeToday;
			m_oInfo.m_oCanSaoDang = oEnChouInfo.m_oCanSaoDang;
			m_oInfo.m_oMaxStar = oEnChouInfo.m_oMaxStar;
			m_oInfo.m_dwChangeTypeTimes = oEnChouInfo.m_dwChangeTypeTimes;

			// All settings come from config row 1 of the EnChou table.
			EnChouCfg oEnChouCfg = m_pCore.TableMgr.EnChouTable.GetEnChouCfg(1);
            m_oChangeTypeYuanBaoCost = new List<uint>();
            foreach (var it in oEnChouCfg.m_oChangeTypeYuanBaoCost)
            {
                m_oChangeTypeYuanBaoCost.Add(it);
            }
			m_nLevelCount = oEnChouCfg.m_nLevelCount;
			m_nLevelLimit = new int[oEnChouCfg.m_nLevelCount];
			m_nSaoDangLevelLimit = new int[oEnChouCfg.m_nLevelCount];
			for(int i = 0; i < oEnChouCfg.m_nLevelCount; ++i){
				m_nLevelLimit[i] = oEnChouCfg.m_oLevelLimit[i];
				m_nSaoDangLevelLimit[i] = oEnChouCfg.m_oSaoDangLevelLimit[i];
			}
			m_wSaoDangVip = oEnChouCfg.m_wSaoDangVip;

			m_nMapID = new ushort[7, oEnChouCfg.m_nLevelCount];
			// Each of the seven per-type map lists must have at least m_nLevelCount entries. A
			// short list logs and returns from the constructor, so the later fields (max play
			// times, open types and buff heroes) keep their defaults.
			for(int i = 0; i < oEnChouCfg.m_nLevelCount; ++i){
				if(oEnChouCfg.m_oYYLMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oYYLMapID is not enough");
					return;
				}
				if(oEnChouCfg.m_oCMMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oCMMapID is not enough");
					return;
				}
				if(oEnChouCfg.m_oDNMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oDNMapID is not enough");
					return;
				}
				if(oEnChouCfg.m_oTHDMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oTHDMapID is not enough");
					return;
				}
				if(oEnChouCfg.m_oSZZTMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oSZZTMapID is not enough");
					return;
				}
				if(oEnChouCfg.m_oBWZQMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oBWZQMapID is not enough");
					return;
				}
				if(oEnChouCfg.m_oNZQTMapID.Count() < i + 1){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchou.txt wrong m_oNZQTMapID is not enough");
					return;
				}
				m_nMapID[0, i] = oEnChouCfg.m_oYYLMapID[i];
				m_nMapID[1, i] = oEnChouCfg.m_oCMMapID[i];
				m_nMapID[2, i] = oEnChouCfg.m_oDNMapID[i];
				m_nMapID[3, i] = oEnChouCfg.m_oTHDMapID[i];
				m_nMapID[4, i] = oEnChouCfg.m_oSZZTMapID[i];
				m_nMapID[5, i] = oEnChouCfg.m_oBWZQMapID[i];
				m_nMapID[6, i] = oEnChouCfg.m_oNZQTMapID[i];
			}
			m_nMaxPlayTimes = oEnChouCfg.m_nEnChouTimes;
			for(int i = 0; i < 7; ++i){
				m_oOpenType[i] = oEnChouCfg.m_oWeekOpenType[i];
			}

			HighBuffHero = new List<uint>[7];
			LowBuffHero = new List<uint>[7];
			m_nBossID = new uint[7];
			for(int i = 0; i < 7; ++i){
				// Rows 1–7 are read, but each one is stored under its own m_eEnChouType, so the
				// rows may appear in any order. A missing row stops loading the same way as above.
				EnChouHeroCfg oCfg = m_pCore.TableMgr.EnChouHeroTable.GetEnChouHeroCfg((byte)(i + 1));
				if(oCfg == null){
					OBBENOR.CLogProcessor.Instance().LOG_CRI("enchouhero.txt wrong line is not enough");
					return;
				}
				HighBuffHero[(int)oCfg.m_eEnChouType] = new List<uint>();
				LowBuffHero[(int)oCfg.m_eEnChouType] = new List<uint>();
				m_nBossID[(int)oCfg.m_eEnChouType] = oCfg.m_dwBossID;
				for(int j = 0; j < oCfg.m_oLevel1.Count; ++j){
					HighBuffHero[(int)oCfg.m_eEnChouType].Add(oCfg.m_oLevel1[j]);
				}
				for(int j = 0; j < oCfg.m_oLevel2.Count; ++j){
					LowBuffHero[(int)oCfg.m_eEnChouType].Add(oCfg.m_oLevel2[j]);
				}
			}
			heroSelectionTips = oEnChouCfg.m_oHeroSelectTips;
		}
		
		public int LastEnChouType
        {
            get { return m_nLastEnChouType; }
        }
        public int CurGroup
        {
            get { return m_nCurGroup; }
            set { m_nCurGroup = value; }
        }

		/// <summary>
		/// Only sends the request and returns whether the send succeeded. No local state changes
		/// here.
		/// </summary>
		public bool ChangeEnChouType()
		{
			PtcC2GReq_ChangeEnChouType oPtc = new PtcC2GReq_ChangeEnChouType();
			if(m_pCore.SendProtocol(oPtc) == false) return false;
			return true;
        }

		public int GetTypeToday()
		{
			return (int)m_oInfo.m_eTypeToday;
		}
		public bool IsToday(int type)
		{
			bool bRet = type == this.GetTypeToday();
			return bRet;
		}

		public void debug()
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("cur type {0} {1}", m_oInfo.m_eTypeToday, (int)m_oInfo.m_eTypeToday);
			OBBENOR.CLogProcessor.Instance().LOG_INF("");
			
			string strLog = string.Empty;
			OBBENOR.CLogProcessor.Instance().LOG_INF("m_oPlayedCount {0}", m_oInfo.m_nPlayedCount);
			strLog = string.Empty;
			for(int i = 0; i < 7; ++i){
				strLog += (int)m_oInfo.m_oLastLevel[(byte)i] + " ";
			}
			OBBENOR.CLogProcessor.Instance().LOG_INF("m_oLastLevel {0}", strLog);
		}

		/// <summary>
		/// Only today's type gets the configured maximum, and every other type gets 0, so starts
		/// and sweeps for other types always fail the play-count check.
		/// </summary>
		public int GetMaxCanPlayTimes(int eect)
		{
			return this.GetTypeToday() == eect ? m_nMaxPlayTimes : 0;
		}

		public int GetMaxCanPlayTimes2()
		{
			return m_nMaxPlayTimes;
		}
		/// <summary>
		/// Returns the single shared played count. The type argument is not read.
		/// </summary>
		public int GetTimesPlayed(int eect)
		{
			return this.m_oInfo.m_nPlayedCount;
		}
		/// <summary>
		/// A start needs a team of 1 to 4 heroes that the account owns, a level inside
		/// 0..m_nLevelCount-1 whose map is an EnChou map, and plays left for that type.
		/// </summary>
		private bool CanStartEnChou(int eect, int level, List<uint> heroTeam)
		{
			if (heroTeam == null)
			{
				return false;
			}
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
				HeroInfo pHero = this.m_pCore.GetAccount().GetSingleHero(heroTeam[i]);
				if (pHero == null)
				{
					return false;
				}
			}
			MapCfg map = this.m_pCore.MapTableMgr.GetMap(m_nMapID[eect, level]);
			if (map == null || map.MapType != EMapType.EMT_ENCHOU)
			{
				return false;
			}
			if (GetTimesPlayed(eect) >= GetMaxCanPlayTimes(eect))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null unless the current scene is an EnChou map.
		/// </summary>
		public List<RewardStarState> GetRewardStarState()
		{
			if (m_pCore.Scene == null)
				return null;
			if (m_pCore.Scene.MapCfg == null)
				return null;
			if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
				return null;
			CRoomSceneController roomCtr = m_pCore.Scene.SceneController as CRoomSceneController;
			return roomCtr.VecRewardStarState;
		}

		public int GetCurRegion()
		{
			CRoomSceneController roomCtr = m_pCore.Scene.SceneController as CRoomSceneController;
			return roomCtr.GetCurGroupIndex();
		}

		public int GetRegionCount()
		{
			CRoomSceneController roomCtr = m_pCore.Scene.SceneController as CRoomSceneController;
			return roomCtr.RegionCount;
		}

		public int GetCurGroup()
		{
			return m_nCurGroup;
		}

		public int GetGroupCount()
		{
			CRoomSceneController roomCtr = m_pCore.Scene.SceneController as CRoomSceneController;
			return roomCtr.GetNpcGroupCount(0);
		}

		/// <summary>
		/// Passes through any GetCanSaoDang code below 100 unchanged, returns 0 if the request
		/// cannot be sent, and returns 100 once it is sent.
		/// </summary>
		public int SaoDang(int eect,int level, int times)
		{
			int ncanSaoDang = GetCanSaoDang(eect,level, times);
			if (ncanSaoDang < 100)
			{
				return ncanSaoDang;
			}
			PtcC2GReq_SaoDangEnChou ptc = new PtcC2GReq_SaoDangEnChou();
			ptc.m_eEnChouType = (EEnChouType)eect;
			ptc.m_nLevel = level;
            ptc.m_nTimes = times;
			if (!m_pCore.SendProtocol(ptc))
			{
				return 0;
			}
			return 100;
		}

		/// <summary>
		/// An out-of-range level returns 100000, a value no limit in the table is compared against
		/// here.
		/// </summary>
		public int GetSaoDangLevel(int level)
		{
			if (level < 0 || level >= m_nLevelCount)
			{
				return 100000;
			}
			return m_nSaoDangLevelLimit[level];
		}

		/// <summary>
		/// Result codes: 0 means a bad level or map, 1 means not enough plays left for the
		/// requested times, 2 means this level has not been unlocked for sweeping, 3 means both the
		/// account level and VIP level are too low, and 100 means the sweep is allowed. For
		/// example, with 2 of 3 plays used, times 2 gives 2+2 &gt; 3, so the result is 1.
		/// </summary>
		public int GetCanSaoDang(int eect,int level, int times = 1)
		{
			if (level < 0 || level >= m_nLevelCount)
			{
				return 0;
			}
			MapCfg map = this.m_pCore.MapTableMgr.GetMap(m_nMapID[eect, level]);
			if (map == null || map.MapType != EMapType.EMT_ENCHOU)
			{
				return 0;
			}
			if (GetTimesPlayed(eect) + times > GetMaxCanPlayTimes(eect))
			{
				return 1;
			}
            if (!m_oInfo.m_oCanSaoDang.ContainsKey((byte)eect))
            {
                return 2;
            }
            // One bit per level, with bit n set when level n can be swept. For level 3 the mask is
            // 8, so a state of 10 (binary 1010) passes.
            ulong state = m_oInfo.m_oCanSaoDang[(byte)eect];
            bool bCan = ((state & ((ulong)1 << level)) != 0)?true:false;
			if (!bCan)
			{
				return 2;
			}

			// Either meeting the level's account-level limit or reaching the sweep VIP level is
			// enough.
			if (this.m_pCore.Account.GetLevel() < m_nSaoDangLevelLimit[level] 
			&&	this.m_pCore.Account.GetVipLevel() < m_wSaoDangVip)
			{
				return 3;
			}
			return 100;
		}

		/// <summary>
		/// The chosen team list is handed to the scene entry as it is.
		/// </summary>
		public bool StartEnChou(int eect,int level, List<uint> heroTeam)
		{
			if (!CanStartEnChou(eect, level, heroTeam))
			{
				return false;
			}
			EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
			enterSceneInfo.m_oVecHeroID = heroTeam;
			if (!m_pCore.EnterScene(m_nMapID[eect, level], enterSceneInfo))
			{
				return false;
			}
			m_nLastEnChouType = eect;
			return true;
		}
		public uint GetMaxStar(int eect, int level)
		{
			if (level < 0 || level >= m_nLevelCount)
			{
				return 0;
			}
			// Best stars are keyed by map ID, not by type and level.
			if (!this.m_oInfo.m_oMaxStar.ContainsKey(m_nMapID[eect, level]))
			{
				return 0;
			}
			return this.m_oInfo.m_oMaxStar[m_nMapID[eect, level]];
		}
		/// <summary>
		/// Reports the room's current reward stars with the win flag left false, along with the
		/// current AI state. It returns false outside an EnChou scene or when the RPC call fails.
		/// </summary>
		public bool FinishEnChou()
		{
			if (m_pCore.Scene == null)
				return false;
			if (m_pCore.Scene.MapCfg == null)
				return false;
			if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
				return false;
			FinishSceneArg oFinishSceneArg = new FinishSceneArg();
			oFinishSceneArg.m_oFinishSceneInfo.m_dwGrade = GetRewardStar();
			oFinishSceneArg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_ENCHOU;
			oFinishSceneArg.m_oFinishSceneInfo.m_bIsWin = false;
			oFinishSceneArg.m_oFinishSceneInfo.m_btAiState = (byte)m_pCore.GetCurAiState();
			if (!m_pCore.CallRpc(134u, oFinishSceneArg))
			{
				return false;
			}
			return true;
		}

		public uint GetRewardStar()
		{
			if (m_pCore.Scene == null)
				return 0;
			if (m_pCore.Scene.MapCfg == null)
				return 0;
			if (m_pCore.Scene.MapCfg.MapType != EMapType.EMT_ENCHOU)
				return 0;
			CRoomSceneController roomCtr = m_pCore.Scene.SceneController as CRoomSceneController;
			return roomCtr.GetRewardStar();
		}
		/// <summary>
		/// Merges the first-pass drops of every level of a type. A repeated item ID keeps the entry
		/// from the lowest level where it first appears.
		/// </summary>
		public List<DropItemConf> GetEnChouTypeAllDropItems(int eect)
		{
            HashSet<uint> setItemID = new HashSet<uint>();
            List<DropItemConf> lstRet = new List<DropItemConf>();
			for (int i = 0; i < m_nLevelCount; ++i)
			{
				ushort nMapID = m_nMapID[eect, i];
				MapCfg map = m_pCore.MapTableMgr.GetMap(nMapID);
                DropConf drop = m_pCore.TableMgr.DropTable.GetDropConf(map.m_wFirstPassDropID);

                for (int j = 0; j < drop.m_oVecDropsItem.Count; ++j)
                {
                    if (setItemID.Contains(drop.m_oVecDropsItem[j].m_dwItemID))
                    {
                        continue;
                    }
                    lstRet.Add(drop.m_oVecDropsItem[j]);
                    setItemID.Add(drop.m_oVecDropsItem[j].m_dwItemID);
                }
			}
			return lstRet;
		}
		/// <summary>
		/// Returns null for an out-of-range level or a map missing from the table. The buff-hero
		/// lists are returned as the stored lists.
		/// </summary>
		public EnChouMapInfo GetEnChouMissionInfo(int eect, int nLevel)
		{
			if (nLevel < 0 || nLevel >= m_nLevelCount)
			{
				return null;
			}
			ushort nMapID = m_nMapID[eect, nLevel];
			EnChouMapInfo ret = new EnChouMapInfo();
			MapCfg map = m_pCore.MapTableMgr.GetMap(nMapID);
            if (map == null)
            {
                return null;
            }
			ret.mapID = map.ID;
			ret.MapName = map.MapName;
			ret.MapDesc = map.m_strDesc;
			ret.MissionName = map.m_strMissionName;
			ret.enChouType = (EEnChouType)eect;
			ret.playedTimes = GetTimesPlayed(eect);
			ret.maxCanPlay = GetMaxCanPlayTimes(eect);
			ret.level = nLevel;
			// Shown stamina cost is the entry cost plus the finish cost.
			ret.TiLiCost = map.EnterTiLiCost + map.FinishTiLiCost;
			ret.MaybeDropItemIDList = map.MaybeDropItemIDList;
			ret.EnemeyRoleIDList = map.EnemeyRoleIDList;
			ret.HighBuffHero = HighBuffHero[eect];
            ret.LowBuffHero = LowBuffHero[eect];
			ret.BossID = m_nBossID[eect];
			return ret;
		}	
		/// <summary>
		/// Returns -1 below the range and 99999999 above it, so an out-of-range level never looks
		/// reachable.
		/// </summary>
		public int GetLevelLimit(int nLevel)
		{
			if (nLevel < 0)
			{
				return -1;
			}
			if (nLevel >= m_nLevelCount)
			{
				return 99999999;
			}
			return m_nLevelLimit[nLevel];
		}
		
		/// <summary>
		/// Order: heroes whose template is in the type's high-buff list, then those in the low-buff
		/// list, each in the account dictionary's key order, then all others sorted by fighting
		/// grade. A hero listed in both buff lists counts as high. Null entries are dropped.
		/// </summary>
		public List<HeroInfo> GetSortedHeroList(int ewst)
        {
			List<HeroInfo> vecHighBuff = new List<HeroInfo>();
            List<HeroInfo> vecLowBuff = new List<HeroInfo>();
            List<HeroInfo> other = new List<HeroInfo>();
            SortedDictionary<uint, HeroInfo> dict = m_pCore.GetAccount().GetAllHero();
            foreach (KeyValuePair<uint, HeroInfo> item in dict)
            {
                HeroInfo heroInfo = item.Value;
				if(heroInfo == null){
				}else if(HighBuffHero[(int)ewst].Contains(heroInfo.m_dwTemplateID))
				{
					vecHighBuff.Add(heroInfo);
				}
				else if(LowBuffHero[(int)ewst].Contains(heroInfo.m_dwTemplateID))
				{
					vecLowBuff.Add(heroInfo);
				}
				else
                {
					other.Add(heroInfo);
                }
            }
			GetFightingOrder(other);
			for (int i = 0;i < vecLowBuff.Count; ++i)
			{
				vecHighBuff.Add(vecLowBuff[i]);
			}
			for (int i = 0; i < other.Count; ++i)
			{
				vecHighBuff.Add(other[i]);
			}
			return vecHighBuff;
		}

		/// <summary>
		/// Sorts the list in place by fighting grade, highest first. After a swap, iScore holds the
		/// grade of the hero now at position i, so later comparisons use the current front hero.
		/// </summary>
		public void GetFightingOrder(List<HeroInfo> old)
		{
			int i = 0,j = 0;
			for (i = 0; i < old.Count; ++i)
			{
				int iScore = m_pCore.GetAccount().HeroDevelop.GetHeroFightingGrade(old[i].m_dwTemplateID);
				for (j = i + 1; j < old.Count; ++j)
				{
					int iScore2 = m_pCore.GetAccount().HeroDevelop.GetHeroFightingGrade(old[j].m_dwTemplateID);
					if (iScore < iScore2)
					{
						int iTmp = iScore;
						iScore = iScore2;
						iScore2 = iTmp;
						HeroInfo heroTmp = old[i];
						old[i] = old[j];
						old[j] = heroTmp;
					}
				}
			}
		}

		/// <summary>
		/// Scans from the top level down and returns the highest level whose limit the account
		/// meets. For example, with limits [1, 20, 40] and account level 30 it returns 1. It also
		/// returns 0 when no limit is met.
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
		public int GetLastLevelPlayed(int eect)
		{
            // The bound is the dictionary's entry count, so keys are expected to be 0..Count-1.
            if (eect < 0 || eect >= m_oInfo.m_oLastLevel.Count)
            {
                return 0;
            }
            return m_oInfo.m_oLastLevel[(byte)(eect)];
		}

		/// <summary>
		/// Replaces every progress field, including swapping in the incoming last-level dictionary
		/// itself.
		/// </summary>
		public void UpdateEnChouInfo(EnChouInfo eci)
		{
			m_oInfo.m_eTypeToday = eci.m_eTypeToday;
            m_oInfo.m_nPlayedCount = eci.m_nPlayedCount;
            m_oInfo.m_oLastLevel = eci.m_oLastLevel;
            m_oInfo.m_oCanSaoDang = eci.m_oCanSaoDang;
            m_oInfo.m_oMaxStar = eci.m_oMaxStar;
			m_oInfo.m_dwChangeTypeTimes = eci.m_dwChangeTypeTimes;
		}

		public uint GetChangeTypeTimes()
		{
			return m_oInfo.m_dwChangeTypeTimes;
		}

        /// <summary>
        /// Uses the number of changes so far as an index into the cost list and clamps it to the
        /// last entry. With costs [10, 20, 50] and 5 changes, the cost is 50.
        /// </summary>
        public uint GetChangeTypeCost()
        {
            int ncur_index = (int)GetChangeTypeTimes();
            if(ncur_index  > m_oChangeTypeYuanBaoCost.Count - 1){
                ncur_index = m_oChangeTypeYuanBaoCost.Count - 1;
            }
            return m_oChangeTypeYuanBaoCost[ncur_index];
        }

		/// <summary>
		/// Linear search over all seven rows. It returns EECT_INVALID when the map belongs to no
		/// type.
		/// </summary>
		public EEnChouType GetECTypeByMap(ushort mapID){
			for(int i = 0; i < 7; ++i){
				for(int j = 0; j < m_nLevelCount; ++j){
					if(m_nMapID[i, j] == mapID){
						return (EEnChouType)i;
					}
				}
			}
			return EEnChouType.EECT_INVALID;
		}

		public EMapType GetRealMapType(int eect){
			return (EMapType)(EnChouMapTypeBase + eect);
		}

		/// <summary>
		/// Used as a comparison for Sort. A positive result puts lhs after rhs, so heroes with more
		/// stars come first: lhs 3 and rhs 5 gives 2.
		/// </summary>
		public static int HeroInfoCompareWithStarLevel(HeroInfo lhs, HeroInfo rhs) {
			return rhs.m_wStarLevel - lhs.m_wStarLevel;
		}
		
		/// <summary>
		/// Builds high-buff heroes sorted by stars, then low-buff heroes sorted by stars, then the
		/// remaining heroes in their original order. Membership is tracked by index in allHeros so
		/// that the last pass can skip heroes already placed.
		/// </summary>
		public List<HeroInfo> GetMissionSortedTeam(List<HeroInfo> allHeros, List<uint> highBuffHeroIDs, List<uint> lowBuffHeroIDs) {
			Dictionary<uint, bool> used = new Dictionary<uint, bool>();
			List<HeroInfo> highTeam = new List<HeroInfo>();
			for (int i = 0; i < allHeros.Count; ++i) {
				uint enumeratedID = allHeros[i].m_dwTemplateID;
				for (int k = 0; k < highBuffHeroIDs.Count; ++k) {
					if (enumeratedID == highBuffHeroIDs[k]) {
						highTeam.Add(allHeros[i]);
						used.Add((uint)i, true);
						break;
					}
				}
			}
			
			highTeam.Sort(HeroInfoCompareWithStarLevel);

			List<HeroInfo> lowTeam = new List<HeroInfo>();
			for (int i = 0; i < allHeros.Count; ++i) {
				uint enumeratedID = allHeros[i].m_dwTemplateID;
				for (int k = 0; k < lowBuffHeroIDs.Count; ++k) {
					if (enumeratedID == lowBuffHeroIDs[k]) {
						lowTeam.Add(allHeros[i]);
						used.Add((uint)i, true);
						break;
					}
				}
			}
			
			lowTeam.Sort(HeroInfoCompareWithStarLevel);
			
			List<HeroInfo> ret = new List<HeroInfo>();
			for (int i = 0; i < highTeam.Count; ++i) {
				ret.Add(highTeam[i]);
			}
			for (int i = 0; i < lowTeam.Count; ++i) {
				ret.Add(lowTeam[i]);
			}
			for (int i = 0; i < allHeros.Count; ++i) {
				if (used.ContainsKey((uint)i) == false) {
					ret.Add(allHeros[i]);
				}
			}
			
			return ret;
		}
	}
}
