/*
 * Tracks campaign progress from the account's per-map CampaignMissionStatus table and turns it
 * into chapter and mission views, start checks, SaoDang requests and StarBaoBox handling. The
 * constructor and OnChangeCampaignMissionStatus rebuild m_oMapCurChapterInfo, a per-difficulty
 * record of the furthest reachable chapter and mission index, which _CanStartMission and the
 * current-chapter getters read. Most status reads go through GetCampaignMissionStatus, which
 * zeroes daily counters once the day key changes. Requests leave as CCore RPCs or protocols, and
 * replies return through the On handlers, which update state, refresh notices and post messages to
 * the dispatcher.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
	/// <summary>
	/// Posted by OnSaoDangResult to pass the server's SaoDang reply on to listeners.
	/// </summary>
	public class SaoDangResultMessage : core.message.Message
	{
		public SaoDangResultMessage(SaoDangRes oSaoDangRes) : base(core.message.MessageType.SaoDangResult)
		{
			this.m_oSaoDangRes = oSaoDangRes;
		}

		public SaoDangRes m_oSaoDangRes;
	}

	/// <summary>
	/// Posted by OnOpenStarBaoBox whether or not the open succeeded; it carries the chapter and
	/// index but not the difficulty.
	/// </summary>
	public class OpenStarBaoBoxMessage : core.message.Message
	{
		public OpenStarBaoBoxMessage(ushort wChapterID, uint dwIndex, OpenStarBaoBoxRes oOpenStarBaoBoxRes) : base(core.message.MessageType.OpenBoxBoxResult)
		{
			this.m_wChapterID = wChapterID;
			this.m_dwIndex = dwIndex;
			this.m_oOpenStarBaoBoxRes = oOpenStarBaoBoxRes;
		}

		public OpenStarBaoBoxRes m_oOpenStarBaoBoxRes;

		public ushort m_wChapterID;

		public uint m_dwIndex;
	}

	/// <summary>
	/// One entry of the list GetRewardStarState returns from the running campaign scene.
	/// </summary>
	public class RewardStarState
	{
		public RewardStarState()
		{
		}

		public string RewardStarCondition;

		public bool Success;
	}

	/// <summary>
	/// Filled by GetMissionsInChapter from map config plus the stored status for the map.
	/// </summary>
	public class CampaignMissionBriefInfo
	{
		public CampaignMissionBriefInfo()
		{
		}

		public uint MissionID;

		public string MissionName;

		public ECampaignMissionType MissionType;

		public int IndexInChapter;

		public bool Accomplished;

		public uint Grade;

		public string Desc;

		public List<uint> MaybeDropItemIDList;

		public List<RoomEnemyRoleInfo> EnemeyRoleIDList;

		public ushort DailyLimitCount;

		public ushort HasEnterCount;
	}

	public class CampaignChapterBriefInfo
	{
		public CampaignChapterBriefInfo()
		{
		}

		public string ChapterName;

		public uint TotalRewardCount;
	}

	/// <summary>
	/// Progress for one difficulty; the defaults of chapter 1, index 0 make the first mission of
	/// chapter 1 the next one to play.
	/// </summary>
	internal class CCurChapterInfo
	{
		public CCurChapterInfo()
		{
			this.m_wCurChapterID = 1;
			this.m_wCurrentIndexInChapter = 0;
		}

		public ushort m_wCurChapterID;

		public ushort m_wCurrentIndexInChapter;
	}

	public class CampaignProcessor
	{
		public CampaignProcessor(CCore pCore, CampaignMissionInfo oCampaignMissionInfo)
		{
			this.m_pCore = pCore;
			this.m_oCampaignMissionInfo = oCampaignMissionInfo;
			// Progress must be built before any start check, because _CanStartMission reads
			// m_oMapCurChapterInfo.
			this._UpdateChapterInfo();
		}

		public CampaignChapterBriefInfo GetChapter(int chapterID, int difficulty)
		{
			// TotalRewardCount adds the grade of each accomplished mission; reading through
			// GetCampaignMissionStatus can also reset that mission's daily counters.
			CampaignChapter chapter = this.m_pCore.ChapterMgr.GetChapter(chapterID, difficulty);
			CampaignChapterBriefInfo campaignChapterBriefInfo = new CampaignChapterBriefInfo();
			campaignChapterBriefInfo.ChapterName = chapter.ChapterName;
			campaignChapterBriefInfo.TotalRewardCount = 0U;
			for (int i = 0; i < chapter.Missions.Count; i++)
			{
				ushort key = chapter.Missions[i];
				CampaignMissionStatus campaignMissionStatus = this.GetCampaignMissionStatus(key);
				if (campaignMissionStatus != null)
				{
					if (campaignMissionStatus.m_btAccomplished != 0)
					{
						campaignChapterBriefInfo.TotalRewardCount += campaignMissionStatus.m_dwGrade;
					}
				}
			}
			return campaignChapterBriefInfo;
		}

		public List<CampaignMissionBriefInfo> GetMissionsInChapter(int chapterID, int difficulty)
		{
			CampaignChapter chapter = this.m_pCore.ChapterMgr.GetChapter(chapterID, difficulty);
			if (chapter == null)
			{
				// A missing chapter yields null, which ChapterHasAccomplished treats as
				// accomplished and the permission checks treat as no access.
				return null;
			}
			List<CampaignMissionBriefInfo> list = new List<CampaignMissionBriefInfo>();
			for (int i = 0; i < chapter.Missions.Count; i++)
			{
				ushort key = chapter.Missions[i];
				CampaignMissionBriefInfo campaignMissionBriefInfo = new CampaignMissionBriefInfo();
				MapCfg map = this.m_pCore.MapTableMgr.GetMap(key);
				// Missions without map config are skipped, so the list can be shorter than
				// chapter.Missions.
				if (map != null)
				{
					campaignMissionBriefInfo.MissionID = map.ID;
					campaignMissionBriefInfo.MissionName = map.MapName;
					campaignMissionBriefInfo.MissionType = map.CampaignMissionType;
					campaignMissionBriefInfo.IndexInChapter = map.IndexInChapter;
					campaignMissionBriefInfo.Desc = map.Desc;
					campaignMissionBriefInfo.EnemeyRoleIDList = map.EnemeyRoleIDList;
					campaignMissionBriefInfo.DailyLimitCount = map.DailyLimitCount;
					campaignMissionBriefInfo.MaybeDropItemIDList = new List<uint>();
					// The main drop table is shown when set; otherwise the first-pass drop table
					// is used.
					if (map.m_wMainDropID > 0)
					{
						this.GetMaybeDropItemIDList(map.m_wMainDropID, ref campaignMissionBriefInfo.MaybeDropItemIDList);
					}
					else
					{
						this.GetMaybeDropItemIDList(map.m_wFirstPassDropID, ref campaignMissionBriefInfo.MaybeDropItemIDList);
					}
					// The status is read straight from the table here, so no daily rollover is
					// applied and HasEnterCount is the stored count.
					if (!this.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.ContainsKey(map.ID))
					{
						CampaignMissionStatus campaignMissionStatus = new CampaignMissionStatus();
						campaignMissionBriefInfo.Accomplished = false;
						campaignMissionBriefInfo.Grade = 0U;
						campaignMissionStatus.m_btAccomplished = 0;
						campaignMissionBriefInfo.HasEnterCount = 0;
					}
					else
					{
						CampaignMissionStatus campaignMissionStatus = this.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus[map.ID];
						campaignMissionBriefInfo.Accomplished = (campaignMissionStatus.m_btAccomplished != 0);
						campaignMissionBriefInfo.Grade = campaignMissionStatus.m_dwGrade;
						campaignMissionBriefInfo.HasEnterCount = (ushort)campaignMissionStatus.m_dwCountToday;
					}
					list.Add(campaignMissionBriefInfo);
				}
			}
			return list;
		}

		public void ResetSaoDangCount(ushort wMapID)
		{
			PtcC2GReq_ResetSaoDang ptcC2GReq_ResetSaoDang = new PtcC2GReq_ResetSaoDang();
			ptcC2GReq_ResetSaoDang.m_wMapID = wMapID;
			this.m_pCore.SendProtocol(ptcC2GReq_ResetSaoDang);
		}

		public uint GetMaxResetSaoDangCount()
		{
			VipTableCfg vipTableCfg = this.m_pCore.TableMgr.VipTable.GetVipTableCfg(this.m_pCore.Account.GetVipLevel());
			if (vipTableCfg == null)
			{
				return 0U;
			}
			return vipTableCfg.m_dwResetSaoDangCount;
		}

		/// <summary>
		/// The cap of 5 counts entries already in the list, so a list that enters with 5 or more
		/// items gets nothing added.
		/// </summary>
		public void GetMaybeDropItemIDList(ushort wDropID, ref List<uint> oMaybeDropItemIDList)
		{
			DropConf dropConf = this.m_pCore.TableMgr.DropTable.GetDropConf(wDropID);
			if (dropConf == null)
			{
				return;
			}
			for (int i = 0; i < dropConf.m_oVecDropsItem.Count; i++)
			{
				DropItemConf dropItemConf = dropConf.m_oVecDropsItem[i];
				if (oMaybeDropItemIDList.Count >= 5)
				{
					break;
				}
				oMaybeDropItemIDList.Add(dropItemConf.m_dwItemID);
			}
		}

		public void Print()
		{
			Console.Write("######################Campaign Info####################\n");
			ushort wDifficult = 0;
			for (wDifficult = 1; wDifficult <= this.m_pCore.ChapterMgr.DifficultyCount; wDifficult += 1)
			{
				Console.Write("Difficult={0}, CurChapterID={1}, CurrentIndexInChapter={2}\n", wDifficult, this.GetCurChapterID(wDifficult), this.GetCurrentIndexInChapter(wDifficult));
			}
			foreach (KeyValuePair<ushort, CampaignMissionStatus> keyValuePair in this.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus)
			{
				Console.Write("MapID={0}, Accomplished={1}, Grade={2}, CountToday={3}, ResetSaoDangCount:{4}\n", new object[]
				{
					keyValuePair.Key,
					keyValuePair.Value.m_btAccomplished,
					keyValuePair.Value.m_dwGrade,
					keyValuePair.Value.m_dwCountToday,
					keyValuePair.Value.m_dwResetSaoDangCount
				});
			}
		}

		public bool CanStartMission(ushort wMapID, List<uint> heroTeam)
		{
			// Team size must be 1 to 4; hero ownership is not checked here, and StartMission drops
			// unknown IDs instead.
			return this.MissionHasPermission(wMapID) && (heroTeam != null && (heroTeam.Count <= 4 && heroTeam.Count >= 1) && this._CanStartMission(wMapID));
		}

		private bool _CanStartMission(ushort wMapID)
		{
			MapCfg map = this.m_pCore.MapTableMgr.GetMap(wMapID);
			if (map == null || map.MapType != EMapType.EMT_CAMPAIGN)
			{
				return false;
			}
			// With no progress record for this difficulty, the chapter and index limits are
			// skipped.
			CCurChapterInfo ccurChapterInfo = null;
			this.m_oMapCurChapterInfo.TryGetValue(map.Difficulty, out ccurChapterInfo);
			if (ccurChapterInfo != null)
			{
				if (map.ChapterID > ccurChapterInfo.m_wCurChapterID)
				{
					return false;
				}
				// The current chapter may be played up to and including m_wCurrentIndexInChapter;
				// for example, index 2 allows missions 0, 1 and 2.
				if (map.ChapterID == ccurChapterInfo.m_wCurChapterID && map.IndexInChapter > ccurChapterInfo.m_wCurrentIndexInChapter)
				{
					return false;
				}
			}
			// Above difficulty 1, the chapter must be fully cleared on the difficulty below: if
			// that difficulty's current chapter is 3, chapters 1 and 2 are open here and chapter 3
			// is not.
			if (map.m_wDifficulty > 1)
			{
				CCurChapterInfo lowerChapterInfo;
				if (!this.m_oMapCurChapterInfo.TryGetValue((ushort)(map.Difficulty - 1), out lowerChapterInfo))
				{
					return false;
				}
				if (lowerChapterInfo == null)
				{
					return false;
				}
				if (lowerChapterInfo.m_wCurChapterID - 1 < map.m_wChapterID)
				{
					return false;
				}
			}
			CampaignMissionStatus campaignMissionStatus = this.GetCampaignMissionStatus(wMapID);
			if (campaignMissionStatus != null)
			{
				// A cleared mission is blocked once today's count reaches DailyLimitCount.
				if (campaignMissionStatus.m_btAccomplished != 0)
				{
					if (campaignMissionStatus.m_dwCountToday >= (uint)map.DailyLimitCount)
					{
						return false;
					}
				}
				// A minor mission with any status entry cannot be started again.
				if (map.m_eCampaignMissionType == ECampaignMissionType.ECMT_MINOR)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the live stored object and changes it in place, so callers see the reset
		/// counters.
		/// </summary>
		public CampaignMissionStatus GetCampaignMissionStatus(ushort wMapID)
		{
			CampaignMissionStatus campaignMissionStatus;
			if (!this.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.TryGetValue(wMapID, out campaignMissionStatus))
			{
				return null;
			}
			CSecTime curTime = CSecTime.GetCurTime();
			CSecTime csecTime = new CSecTime();
			// The day key is taken from the current time shifted back by the flush hour, so a
			// m_wEveryDayFlushTime of 5 subtracts 5*60*60 = 18000 seconds before GetTimeModDay is
			// applied.
			csecTime.SetTime((ulong)(curTime.GetTimeSec() - (uint)this.m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_wEveryDayFlushTime * 60U * 60U));
			csecTime.SetTime(csecTime.GetTimeModDay());
			if (csecTime.GetTimeSec() != campaignMissionStatus.m_dwDayTime)
			{
				// A new day key zeroes today's count and the reset-SaoDang count.
				campaignMissionStatus.m_dwDayTime = csecTime.GetTimeSec();
				campaignMissionStatus.m_dwResetSaoDangCount = 0U;
				campaignMissionStatus.m_dwCountToday = 0U;
			}
			return campaignMissionStatus;
		}

		public uint GetGrade(ushort wMapID)
		{
			CampaignMissionStatus campaignMissionStatus = this.GetCampaignMissionStatus(wMapID);
			if (campaignMissionStatus == null)
			{
				return 0U;
			}
			return campaignMissionStatus.m_dwGrade;
		}

		public bool HasAccomplished(ushort wMapID)
		{
			// This tests only for a status entry, not for the m_btAccomplished flag.
			return this.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus.ContainsKey(wMapID);
		}

		public bool ChapterHasAccomplished(int chapterID, int difficulty)
		{
			List<CampaignMissionBriefInfo> missionsInChapter = this.GetMissionsInChapter(chapterID, difficulty);
			if (missionsInChapter == null)
			{
				// A chapter with no config, or with no listed missions, counts as accomplished, so
				// a prerequisite pointing at such a chapter does not block anything.
				return true;
			}
			for (int i = 0; i < missionsInChapter.Count; i++)
			{
				if (!missionsInChapter[i].Accomplished)
				{
					return false;
				}
			}
			return true;
		}

		public ushort GetPrerequisiteLevel(int chapterID, int difficulty)
		{
			List<CampaignMissionBriefInfo> missionsInChapter = this.GetMissionsInChapter(chapterID, difficulty);
			if (missionsInChapter == null)
			{
				return 0;
			}
			if (missionsInChapter.Count == 0)
			{
				return 0;
			}
			// The level comes from the chapter's first listed mission.
			MapCfg map = this.m_pCore.MapTableMgr.GetMap((ushort)missionsInChapter[0].MissionID);
			if (map == null)
			{
				return 0;
			}
			return map.m_wPrerequisiteLevel;
		}

		public bool MissionHasPermission(ushort mapID)
		{
			MapCfg map = this.m_pCore.MapTableMgr.GetMap(mapID);
			// Requires both the account level and a fully accomplished prerequisite chapter at the
			// configured difficulty.
			return map != null && this.m_pCore.Account.GetLevel() >= map.m_wPrerequisiteLevel && this.ChapterHasAccomplished(map.m_wPrerequisiteChapterID, map.m_wPrerequisiteChapterDifficulty);
		}

		public bool ChapterHasPermission(int chapterID, int difficulty)
		{
			List<CampaignMissionBriefInfo> missionsInChapter = this.GetMissionsInChapter(chapterID, difficulty);
			// Chapter access is decided by its first mission, so an empty or missing chapter is
			// closed.
			return missionsInChapter != null && missionsInChapter.Count != 0 && this.MissionHasPermission((ushort)missionsInChapter[0].MissionID);
		}

		public void _UpdateChapterInfo()
		{
			// Progress is rebuilt from scratch on each call, starting from the CCurChapterInfo
			// defaults for each difficulty that has a campaign map.
			this.m_oMapCurChapterInfo.Clear();
			foreach (KeyValuePair<ushort, CampaignMissionStatus> keyValuePair in this.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus)
			{
				ushort key = keyValuePair.Key;
				CampaignChapter chapterByMapID = this.m_pCore.ChapterMgr.GetChapterByMapID(key);
				if (chapterByMapID != null)
				{
					MapCfg map = this.m_pCore.MapTableMgr.GetMap(key);
					if (map != null)
					{
						if (map != null && map.MapType == EMapType.EMT_CAMPAIGN)
						{
							if (!this.m_oMapCurChapterInfo.ContainsKey(map.Difficulty))
							{
								this.m_oMapCurChapterInfo[map.Difficulty] = new CCurChapterInfo();
							}
							CCurChapterInfo ccurChapterInfo = this.m_oMapCurChapterInfo[map.Difficulty];
							// A status from a later chapter moves progress up to that chapter; the
							// index is not changed at this step.
							if (chapterByMapID.ID > ccurChapterInfo.m_wCurChapterID)
							{
								ccurChapterInfo.m_wCurChapterID = (ushort)chapterByMapID.ID;
							}
							if (chapterByMapID.ID == ccurChapterInfo.m_wCurChapterID)
							{
								// Within the current chapter, the index becomes one past the
								// highest mission seen.
								if (map.IndexInChapter >= ccurChapterInfo.m_wCurrentIndexInChapter)
								{
									ccurChapterInfo.m_wCurrentIndexInChapter = (ushort)(map.IndexInChapter + 1);
								}
								// Passing the last mission moves to the next chapter: in a chapter
								// of 3 missions, clearing index 2 sets the index to 3, which
								// equals MissionCount, so progress becomes the next chapter at
								// index 0.
								if (ccurChapterInfo.m_wCurrentIndexInChapter >= chapterByMapID.MissionCount)
								{
									ccurChapterInfo.m_wCurChapterID += 1;
									ccurChapterInfo.m_wCurrentIndexInChapter = 0;
								}
							}
						}
					}
				}
			}
		}

		public bool StartMission(ushort wMapID, List<uint> heroTeam)
		{
			// Heroes the account cannot find are dropped, so the scene can be entered with fewer
			// heroes than requested, or with none.
			List<uint> list = new List<uint>();
			for (int i = 0; i < heroTeam.Count; i++)
			{
				if (this.m_pCore.GetAccount().GetSingleHero(heroTeam[i]) != null)
				{
					list.Add(heroTeam[i]);
				}
			}
			EnterSceneInfo enterSceneInfo = new EnterSceneInfo();
			enterSceneInfo.m_oVecHeroID = list;
			return this.m_pCore.EnterScene(wMapID, enterSceneInfo);
		}

		public List<RewardStarState> GetRewardStarState()
		{
			if (this.m_pCore.Scene == null)
			{
				return null;
			}
			if (this.m_pCore.Scene.MapCfg == null)
			{
				return null;
			}
			if (this.m_pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
			{
				return null;
			}
			// The scene controller is read as CRoomSceneController for campaign maps.
			CRoomSceneController croomSceneController = this.m_pCore.Scene.SceneController as CRoomSceneController;
			return croomSceneController.VecRewardStarState;
		}

		public uint GetRewardStar()
		{
			if (this.m_pCore.Scene == null)
			{
				return 0U;
			}
			if (this.m_pCore.Scene.MapCfg == null)
			{
				return 0U;
			}
			if (this.m_pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
			{
				return 0U;
			}
			CRoomSceneController croomSceneController = this.m_pCore.Scene.SceneController as CRoomSceneController;
			return croomSceneController.GetRewardStar();
		}

		public bool FinishMission()
		{
			if (this.m_pCore.Scene == null)
			{
				return false;
			}
			if (this.m_pCore.Scene.MapCfg == null)
			{
				return false;
			}
			if (this.m_pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
			{
				return false;
			}
			FinishSceneArg finishSceneArg = new FinishSceneArg();
			finishSceneArg.m_oFinishSceneInfo.m_dwGrade = this.GetRewardStar();
			finishSceneArg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_CAMPAIGN;
			// The result counts as a win only when at least one reward star was earned.
			finishSceneArg.m_oFinishSceneInfo.m_bIsWin = (finishSceneArg.m_oFinishSceneInfo.m_dwGrade != 0U);
			finishSceneArg.m_oFinishSceneInfo.m_btAiState = (byte)this.m_pCore.GetCurAiState();
			return this.m_pCore.CallRpc(134U, finishSceneArg);
		}

		public void OnChangeCampaignMissionStatus(ushort wMapID, CampaignMissionStatus oCampaignMissionStatus)
		{
			// The status is written to the account data, and progress and both box notices are
			// refreshed afterwards.
			this.m_pCore.Account.AccountInfo.m_oAccountMainData.m_oCampaignMissionInfo.m_oMapCampaignMissionStatus[wMapID] = oCampaignMissionStatus;
			this._UpdateChapterInfo();
			this.m_pCore.NoticeProcessor.UpdateGateBoxNotice();
			this.m_pCore.NoticeProcessor.UpdateEliteGateBoxNotice();
		}

		public int GetCurChapterID(ushort wDifficult)
		{
			CCurChapterInfo ccurChapterInfo = null;
			if (!this.m_oMapCurChapterInfo.TryGetValue(wDifficult, out ccurChapterInfo))
			{
				// Defaults to chapter 1, the same value a new CCurChapterInfo starts with.
				return 1;
			}
			return ccurChapterInfo.m_wCurChapterID;
		}

		public bool SaoDang(ushort wMapID, uint dwCount = 1U)
		{
			// A request larger than the remaining daily count is rejected before any RPC is sent.
			if (this.GetMaxSaoDangCount(wMapID) < dwCount)
			{
				return false;
			}
			SaoDangArg saoDangArg = new SaoDangArg();
			saoDangArg.m_wMapID = wMapID;
			saoDangArg.m_dwCount = dwCount;
			this.m_pCore.CallRpc(405U, saoDangArg);
			// True means only that the request was sent; the server's answer arrives through
			// OnSaoDangResult.
			return true;
		}

		public void OnSaoDangResult(SaoDangRes oSaoDangRes)
		{
			SaoDangResultMessage message = new SaoDangResultMessage(oSaoDangRes);
			this.m_pCore.MessageDispatcher.PostMessage(message);
		}

		public uint GetMaxSaoDangCount(ushort wMapID)
		{
			MapCfg map = this.m_pCore.MapTableMgr.GetMap(wMapID);
			if (map == null || map.MapType != EMapType.EMT_CAMPAIGN)
			{
				return 0U;
			}
			uint dwMaxCount = 0U;
			uint dwCountToday = 0U;
			CampaignMissionStatus campaignMissionStatus = this.GetCampaignMissionStatus(wMapID);
			if (campaignMissionStatus != null)
			{
				dwCountToday = campaignMissionStatus.m_dwCountToday;
			}
			// The remaining count is the daily limit minus today's count after any daily reset; a
			// limit of 3 with 1 run today leaves 2.
			dwMaxCount = map.DailyLimitCount - dwCountToday;
			return dwMaxCount;
		}

		public uint GetSaoDangTicket()
		{
			uint saoDangTicket = this.m_pCore.TableMgr.GlobalTable.GetGlobalCfg(1).m_dwSaoDangTicket;
			// Counts the ticket item, whose ID comes from global config 1, in the account's item
			// bag.
			return this.m_pCore.Account.ItemBag.GetItemCount(saoDangTicket);
		}

		public int GetCurrentIndexInChapter(ushort wDifficult)
		{
			CCurChapterInfo ccurChapterInfo = null;
			if (!this.m_oMapCurChapterInfo.TryGetValue(wDifficult, out ccurChapterInfo))
			{
				return 0;
			}
			return ccurChapterInfo.m_wCurrentIndexInChapter;
		}

		public uint GetChapterGrade(ushort wChapterID, ushort wDifficult)
		{
			List<ushort> list;
			// GetAllMission can return missions of several difficulties, so each map is filtered
			// by difficulty below; minor missions do not add to the grade.
			this.m_pCore.ChapterMgr.GetAllMission(wChapterID, out list);
			int i = 0;
			uint dwGrade = 0U;
			for (i = 0; i < list.Count; i++)
			{
				MapCfg map = this.m_pCore.MapTableMgr.GetMap(list[i]);
				if (map != null)
				{
					if (map.Difficulty == wDifficult)
					{
						if (map.CampaignMissionType != ECampaignMissionType.ECMT_MINOR)
						{
							CampaignMissionStatus campaignMissionStatus = this.GetCampaignMissionStatus(list[i]);
							if (campaignMissionStatus != null)
							{
								dwGrade += campaignMissionStatus.m_dwGrade;
							}
						}
					}
				}
			}
			return dwGrade;
		}

		public uint GetMaxChapterGrade(ushort wChapterID, ushort wDifficult)
		{
			List<ushort> list;
			this.m_pCore.ChapterMgr.GetAllMission(wChapterID, out list);
			int i = 0;
			uint dwMaxGrade = 0U;
			for (i = 0; i < list.Count; i++)
			{
				MapCfg map = this.m_pCore.MapTableMgr.GetMap(list[i]);
				if (map != null)
				{
					if (map.Difficulty == wDifficult)
					{
						if (map.CampaignMissionType != ECampaignMissionType.ECMT_MINOR)
						{
							// Each non-minor mission at this difficulty adds 3, so 4 such missions
							// give a maximum of 12.
							dwMaxGrade += 3U;
						}
					}
				}
			}
			return dwMaxGrade;
		}

		public uint GetBaoBoxGrade(uint dwChapterID, uint dwIdx)
		{
			CampaignChapter campaignChapter = this.m_pCore.TableMgr.ChapterCfgTable.GetCampaignChapter((ushort)dwChapterID);
			if (campaignChapter == null)
			{
				return 0U;
			}
			int nIndex = 0;
			uint dwGrade = 0U;
			// Returns the key at position dwIdx in iteration order; past the end, the last key is
			// returned, and an empty table gives 0. With keys 10, 20 and 30, index 1 gives 20 and
			// index 5 gives 30.
			foreach (KeyValuePair<uint, ushort> keyValuePair in campaignChapter.m_oStarBaoBoxDropInfo)
			{
				dwGrade = keyValuePair.Key;
				if (nIndex == (int)dwIdx)
				{
					break;
				}
				nIndex++;
			}
			return dwGrade;
		}

		public uint GetNextBaoBoxGrade(ushort wChapterID, uint dwGrade)
		{
			CampaignChapter campaignChapter = this.m_pCore.TableMgr.ChapterCfgTable.GetCampaignChapter(wChapterID);
			if (campaignChapter == null)
			{
				return 0U;
			}
			uint dwNextGrade = 0U;
			// Returns the first key greater than dwGrade, or the last key when none is greater:
			// with keys 10, 20 and 30, grade 15 gives 20 and grade 30 gives 30.
			foreach (KeyValuePair<uint, ushort> keyValuePair in campaignChapter.m_oStarBaoBoxDropInfo)
			{
				dwNextGrade = keyValuePair.Key;
				if (keyValuePair.Key > dwGrade)
				{
					break;
				}
			}
			return dwNextGrade;
		}

		public void OnAddStarBaoBoxInfo(ushort wChapterID, ushort wDifficult, StarBaoBoxInfo oStarBaoBoxInfo)
		{
			// The chapter and difficulty containers are created on first use; entries are appended
			// without a duplicate check.
			if (!this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo.ContainsKey(wChapterID))
			{
				this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo.Add(wChapterID, new SortedDictionary<ushort, List<StarBaoBoxInfo>>());
			}
			if (!this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo[wChapterID].ContainsKey(wDifficult))
			{
				this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo[wChapterID].Add(wDifficult, new List<StarBaoBoxInfo>());
			}
			this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo[wChapterID][wDifficult].Add(oStarBaoBoxInfo);
		}

		public List<StarBaoBoxInfo> GetStarBaoBoxInfo(ushort wChapterID, ushort wDifficult)
		{
			SortedDictionary<ushort, List<StarBaoBoxInfo>> sortedDictionary = null;
			if (!this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo.TryGetValue(wChapterID, out sortedDictionary))
			{
				return null;
			}
			// Returns the stored list itself, so state changes made by callers such as
			// OnOpenStarBaoBox persist.
			List<StarBaoBoxInfo> result = null;
			if (!sortedDictionary.TryGetValue(wDifficult, out result))
			{
				return null;
			}
			return result;
		}

		public int GetCurStarBaoBoxIndex(ushort wChapterID, ushort wDifficult)
		{
			List<StarBaoBoxInfo> starBaoBoxInfo = this.GetStarBaoBoxInfo(wChapterID, wDifficult);
			if (starBaoBoxInfo == null)
			{
				return -1;
			}
			for (int i = 0; i < starBaoBoxInfo.Count; i++)
			{
				if (starBaoBoxInfo[i].m_eStarBaoBoxState == EStarBaoBoxState.ESBBS_CAN_OPEN)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// With bElite, every difficulty except 1 is scanned; without it, only difficulties 0 and 1
		/// are scanned. The first openable box found returns true.
		/// </summary>
		public bool CanBaoBoxNotice(bool bElite)
		{
			foreach (KeyValuePair<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> keyValuePair in this.m_oCampaignMissionInfo.m_oAllStarBaoBoxInfo)
			{
				foreach (KeyValuePair<ushort, List<StarBaoBoxInfo>> difficultyPair in keyValuePair.Value)
				{
					if (!bElite || difficultyPair.Key != 1)
					{
						if (bElite || difficultyPair.Key <= 1)
						{
							for (int i = 0; i < difficultyPair.Value.Count; i++)
							{
								if (difficultyPair.Value[i].m_eStarBaoBoxState == EStarBaoBoxState.ESBBS_CAN_OPEN)
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		public bool OpenStarBaoBox(ushort wChapterID, ushort wDifficult, int dwIndex)
		{
			List<StarBaoBoxInfo> starBaoBoxInfo = this.GetStarBaoBoxInfo(wChapterID, wDifficult);
			if (starBaoBoxInfo == null)
			{
				return false;
			}
			// Only an existing box in the openable state leads to an RPC; the state changes when
			// OnOpenStarBaoBox handles the reply.
			if (dwIndex >= starBaoBoxInfo.Count)
			{
				return false;
			}
			if (starBaoBoxInfo[dwIndex].m_eStarBaoBoxState != EStarBaoBoxState.ESBBS_CAN_OPEN)
			{
				return false;
			}
			OpenStarBaoBoxArg openStarBaoBoxArg = new OpenStarBaoBoxArg();
			openStarBaoBoxArg.m_dwIndex = (uint)dwIndex;
			openStarBaoBoxArg.m_wChapterID = wChapterID;
			openStarBaoBoxArg.m_wDifficult = wDifficult;
			return this.m_pCore.CallRpc(416U, openStarBaoBoxArg);
		}

		public void OnOpenStarBaoBox(ushort wChapterID, ushort wDifficult, uint dwIndex, OpenStarBaoBoxRes oOpenStarBaoBoxRes)
		{
			// A box is marked opened only on success with an index in range; the notices and the
			// message go out in every case.
			if (oOpenStarBaoBoxRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
			{
				List<StarBaoBoxInfo> starBaoBoxInfo = this.GetStarBaoBoxInfo(wChapterID, wDifficult);
				if (starBaoBoxInfo != null)
				{
					if ((int)dwIndex < starBaoBoxInfo.Count)
					{
						starBaoBoxInfo[(int)dwIndex].m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_OPENED;
					}
				}
			}
			this.m_pCore.NoticeProcessor.UpdateGateBoxNotice();
			this.m_pCore.NoticeProcessor.UpdateEliteGateBoxNotice();
			OpenStarBaoBoxMessage message = new OpenStarBaoBoxMessage(wChapterID, dwIndex, oOpenStarBaoBoxRes);
			this.m_pCore.MessageDispatcher.PostMessage(message);
		}

		public CampaignMissionInfo CampaignMissionInfo
		{
			get
			{
				return this.m_oCampaignMissionInfo;
			}
		}

		private CCore m_pCore;

		private CampaignMissionInfo m_oCampaignMissionInfo;

		/// <summary>
		/// Keyed by difficulty and derived from the status table; it is only as current as the last
		/// _UpdateChapterInfo call.
		/// </summary>
		private SortedDictionary<ushort, CCurChapterInfo> m_oMapCurChapterInfo = new SortedDictionary<ushort, CCurChapterInfo>();
	}
}
