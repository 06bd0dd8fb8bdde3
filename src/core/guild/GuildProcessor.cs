/*
 * Keeps the client's cached guild state and turns guild actions into RPC calls or protocol sends
 * through the core. Request methods only send. Replies come back through the Load methods, which
 * cache the data and post an update message on the core's dispatcher, and through
 * ProcessConstructData and UpdateMyInfo, which only store it. Many member actions return false
 * without sending while myGuild is null, so LoadMyGuild must have run first. The construct reward
 * box states are sized from the reward table in the constructor and recomputed from the same table
 * whenever construct data arrives.
 */
using System;
using System.Collections.Generic;
using core.message;

namespace core.guild
{
	public class GuildProcessor
	{
		private GuildConstructClientData constructData = null;
		private GuildClientData myGuild = null;
		/// <summary>
		/// Starts as an empty list rather than null, and LoadGuildApplierList replaces it as a
		/// whole.
		/// </summary>
		private List<GuildApplierData> guildApplierList = new List<GuildApplierData>();
		private List<GuildForApplyData> guildForApplyList = null;
		private List<GuildMsg> guildMsgList = null;
		/// <summary>
		/// One state per construct reward entry, in the table's order. Each value is one of the
		/// three constants below.
		/// </summary>
		private List<int> constructRewardBoxState = new List<int>();
		private GameCore.CCore core;

		/// <summary>
		/// MAY_CAN_OPEN means the progress threshold is reached and that reward has not been taken.
		/// </summary>
		private const int MAY_CAN_OPEN = 0;
		private const int OPENED = 1;
		private const int CANNOT_OPEN = 2;

		/// <summary>
		/// Minimum yuanbao balance needed before CreateGuild sends its request.
		/// </summary>
		private const uint CREATING_YUANBAO_COST = 1000;

		public GuildProcessor(GameCore.CCore core)
		{
			this.core = core;
			GuildConstructRewardTable table = core.TableMgr.GuildConstructRewardTable;
			// Every box starts as CANNOT_OPEN until construct data arrives. ProcessConstructData
			// indexes this list by the position of each entry in the reward table's list, so both
			// must have the same length.
			int count = table.GetAllGuildConstructRewardConfig().Count;
			for (int i = 0; i < count; ++i)
			{
				constructRewardBoxState.Add(CANNOT_OPEN);
			}
		}

		public bool Init()
		{
			return true;
		}

		public void UpdateMyGuild()
		{
			GetMyGuildArg arg = new GetMyGuildArg();
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetMyGuild, arg);
		}

		public void UpdateMyGuildApplierList()
		{
		    GetGuildApplierListArg arg = new GetGuildApplierListArg();
            core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildApplierList, arg);
		}

		public void UpdateGuildListForApply()
		{
			GetGuildListForApplyArg arg = new GetGuildListForApplyArg();
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildListForApply, arg);
		}
        
		public EGuildTitleType GetMemberTitle(UInt64 memberID)
		{
			// With no cached guild, this returns EGTT_INVALID. An ID that is not among the members
			// returns EGTT_MEMBER instead.
			if (myGuild == null)
			{
				return EGuildTitleType.EGTT_INVALID;
			}

			for (int i = 0; i < myGuild.m_oMembers.Count; ++i)
			{
				if (myGuild.m_oMembers[i].m_qwAccountID == memberID)
				{
					return myGuild.m_oMembers[i].m_eTitle;
				}
			}

			return EGuildTitleType.EGTT_MEMBER;
		}

		public void UpdateGuildMsgList()
		{
		    GetGuildMsgListArg arg = new GetGuildMsgListArg();
            core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildMsgList, arg);
		}

		public void SortMember(GuildClientData MyGuild)
		{
			MyGuild.m_oMembers.Sort(CMyGuildUpdatedMessage.MemberDisplayPriorityCompare);
		}

		public void LoadMyGuild(GuildClientData data)
		{
			// Sorts members by contribution, highest first. Members with equal contribution get no
			// guaranteed order, because List.Sort is unstable. The sort edits the passed data in
			// place before it is cached and posted.
			data.m_oMembers.Sort(
				delegate(GuildMemberClientData member1, GuildMemberClientData member2)
				{
					if (member1.m_dwContribution == member2.m_dwContribution)
					{
						return 0;
					}
					else if (member1.m_dwContribution < member2.m_dwContribution)
					{
						return 1;
					}
					else
					{
						return -1;
					}
                });

			myGuild = data;

			CMyGuildUpdatedMessage myGuildUpdatedMsg = new CMyGuildUpdatedMessage(data);
			core.MessageDispatcher.PostMessage(myGuildUpdatedMsg);
		}

		public void LoadGuildForApplyList(List<GuildForApplyData> list, List<UInt64> appliedGuildIDs)
		{
			// Sets each guild's applied flag by whether its ID is in appliedGuildIDs. This edits
			// the items of the passed list, and that list then becomes the cache.
			for (int i = 0; i < list.Count; ++i)
			{
				if (appliedGuildIDs.Contains(list[i].m_qwID))
				{
					list[i].m_bApplied = true;
				}
				else
				{
					list[i].m_bApplied = false;
				}
			}
			
			guildForApplyList = list;

			CGuildListForApplyUpdatedMessage msg = new CGuildListForApplyUpdatedMessage(list);
			core.MessageDispatcher.PostMessage(msg);
		}

		public void LoadGuildMsgList(List<GuildMsg> list)
		{
			guildMsgList = list;

			CGuildMsgListUpdatedMessage msg = new CGuildMsgListUpdatedMessage(list);
			core.MessageDispatcher.PostMessage(msg);
		}

		public void LoadGuildApplierList(List<GuildApplierData> list)
		{
			guildApplierList = list;

			CGuildApplierListUpdatedMessage msg = new CGuildApplierListUpdatedMessage(list);
			core.MessageDispatcher.PostMessage(msg);
		}

        public void AddApplier(GuildApplierData applier)
        {
            // Skips an applier that Contains already finds in the list. Unlike the Load methods,
            // this posts no update message.
            if (!guildApplierList.Contains(applier))
            {
                guildApplierList.Add(applier);
            }
        }


		public void SetNoGuild()
		{
			myGuild = null;
		}

		public GuildClientData GetGuildData()
		{
		    return myGuild;
		}

		public bool IsLeaveGuildToday()
		{
			var account = core.GetAccount();
			// Reads the flag from the account summary held by the core. It does not depend on the
			// cached guild.
			return account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_bLeaveGuildToday;
		}

		public bool IsBossFeatureOpened()
		{
			if (null != myGuild)
			{
				GlobalTable table = core.TableMgr.GlobalTable;
				// The boss feature is open when the guild level is at least the configured open
				// level. With no guild it is false.
				return table.GetGlobalCfg((ushort)EGlobalCfgType.EGCT_GuildBoss).m_dwGuildBossOpenLevel <= myGuild.m_dwLevel;
			}
			return false;
		}

		public bool isGuardFeatureOpened()
		{
			if (null != myGuild)
			{
				GlobalTable table = core.TableMgr.GlobalTable;
				// Reads a different open level from the same GuildBoss global config entry that
				// the boss check uses.
				return table.GetGlobalCfg((ushort)EGlobalCfgType.EGCT_GuildBoss).m_dwDefendKaiFengOpenLevel <= myGuild.m_dwLevel;
			}
			return false;
		}

		public List<GuildForApplyData> GetGuildForApplyList()
		{
			return guildForApplyList;
		}

		public GuildMemberClientData GetMyMemberData()
		{
			if (myGuild == null)
			{
				return null;
			}

			// Returns null when there is no guild or when the player's own account ID is not among
			// the members.
			UInt64 myAccountID = core.Account.GetAccountID();
			for (int i = 0; i < myGuild.m_oMembers.Count; ++i)
			{
				if (myGuild.m_oMembers[i].m_qwAccountID == myAccountID)
				{
					return myGuild.m_oMembers[i];
				}
			}

			return null;
		}

		public uint GetMaxMemberCount()
		{
			if (myGuild == null)
			{
				return 0;
			}

			// The guild level is narrowed to UInt16 for the config lookup. A level with no config
			// gives 0.
			GuildLevelConfig levelConfig = core.TableMgr.GuildLevelTable.GetGuildLevelConfig((UInt16)myGuild.m_dwLevel);

			if (levelConfig == null)
			{
				return 0;
			}

			return levelConfig.m_dwMemberCountLimit;
		}

		public bool IsConstructedToday()
		{
			// Reports true until ProcessConstructData has stored data. A true result also covers
			// any one of the three construct kinds done today.
			if (constructData == null)
			{
				return true;
			}

			return constructData.m_bDaLiConstructedToday ||
				constructData.m_bNormalConstructedToday ||
				constructData.m_bQuanLiConstructedToday;
		}

		public bool HasApplierToApprove()
		{
			if (null == guildApplierList)
			{
				return false;
			}
			return (guildApplierList.Count > 0);
		}
		
		public bool HasConstructRewardBoxCanOpen()
		{
			// True as soon as any box has reached its threshold without being taken.
			for (int i = 0; i < constructRewardBoxState.Count; ++i)
			{
				if (constructRewardBoxState[i] == MAY_CAN_OPEN)
				{
					return true;
				}
			}

			return false;
		}

		public bool CreateGuild(string name, uint iconID, string ad, string notice)
		{
			if (myGuild != null)
			{
				return false;
			}

			// Checks only the local balance. A true result means the request was sent, because
			// CallRpc's own result is ignored.
			if (core.Account.GetYuanBao() < CREATING_YUANBAO_COST)
			{
				return false;
			}

			CreateGuildArg arg = new CreateGuildArg();
			arg.m_oGuildCreateData.m_strGuildName = name;
			arg.m_oGuildCreateData.m_dwIconID = iconID;
			arg.m_oGuildCreateData.m_strGuildAd = ad;
			arg.m_oGuildCreateData.m_strGuildNotice = notice;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_CreateGuild, arg);

			return true;
		}

		public bool ApplyForGuild(ulong guildID)
		{
			if (myGuild != null)
			{
				return false;
			}

            ApplyForGuildArg arg = new ApplyForGuildArg();
			arg.m_qwGuildID = guildID;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_ApplyForGuild, arg);
			return true;
		}

		public bool ProcessApplicationForGuild(UInt64 accountID, bool accept)
		{
			if (myGuild == null)
			{
				return false;
			}

			AckApplyForGuildArg arg = new AckApplyForGuildArg();
			arg.m_qwAccountID = accountID;
			arg.m_bAccept = accept;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_AckApplyForGuild, arg);
			return true;
		}

		public bool KickoutMember(UInt64 memberID)
		{
			if (myGuild == null)
			{
				return false;
			}

			KickoutGuildMemberArg arg = new KickoutGuildMemberArg();
			arg.m_qwAccountID = memberID;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_KickoutGuildMember, arg);
			return true;
		}

		public bool LeaveGuild()
		{
			if (myGuild == null)
			{
				return false;
			}

			LeaveGuildArg arg = new LeaveGuildArg();
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_LeaveGuild, arg);

			return true;
		}

		public bool ChangeMemberTitle(UInt64 memberID, EGuildTitleType titleValue)
		{
			EGuildTitleType title = (EGuildTitleType)System.Enum.ToObject(typeof(EGuildTitleType), titleValue);
			// Returns false for a title value that names no defined member of the enum. This check
			// runs before the guild check.
			if (!System.Enum.IsDefined(typeof(EGuildTitleType), titleValue))
			{
				return false;
			}

			if (myGuild == null)
			{
				return false;
			}

			ChangeGuildMemberTitleArg arg = new ChangeGuildMemberTitleArg();
			arg.m_qwMemberID = memberID;
			arg.m_eTitle = title;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_ChangeGuildMemberTitle, arg);

			return true;
		}

		public bool TransferGuildLeader(UInt64 targetID)
		{
			if (myGuild == null)
			{
				return false;
			}

			TransferGuildLeaderArg arg = new TransferGuildLeaderArg();
			arg.m_qwTargetID = targetID;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_TransferGuildLeader, arg);

			return true;
		}

		public bool DismissGuild()
		{
			if (myGuild == null)
			{
				return false;
			}

			DismissGuildArg arg = new DismissGuildArg();
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_DismissGuild, arg);
			return true;
		}

		public bool SendMail(string title, string text)
		{
			// Has no guild check, and it returns CallRpc's result instead of a fixed true.
			SendMailToMemberArg arg = new SendMailToMemberArg();
			arg.m_strTitle = title;
			arg.m_strContent = text;
			return core.CallRpc((uint)MailRpcStubDefine.MsgRpcReq_SendMailToMember, arg);
		}

		public bool ChangeGuildSettting(uint iconID, EGuildAccessType accessTypeValue, uint dwNewMinMemberLevel, string ad)
		{
			EGuildAccessType accessType = (EGuildAccessType)System.Enum.ToObject(typeof(EGuildAccessType), accessTypeValue);
			// Validates the access type like ChangeMemberTitle. Unlike most actions here, it sends
			// even when no guild is cached.
			if (!System.Enum.IsDefined(typeof(EGuildAccessType), accessTypeValue))
			{
				return false;
			}

			ChangeGuildSettingArg arg = new ChangeGuildSettingArg();
			arg.m_dwIconID = iconID;
			arg.m_eAccessType = accessType;
			arg.m_dwMinMemberLevel = dwNewMinMemberLevel;
			arg.m_strAd = ad;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_ChangeGuildSetting, arg);
			return true;
		}

		public bool ChangeNotice(string notice)
		{
			if (myGuild == null)
			{
				return false;
			}

			ChangeGuildNoticeArg arg = new ChangeGuildNoticeArg();
			arg.m_strNotice = notice;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_ChangeGuildNotice, arg);
			return true;
		}

		/// <summary>
		/// Separate from myGuild and never assigned within this class.
		/// </summary>
		public bool HasGuild{get;set;}

		public void GetGuildIDByName(string name)
		{
			GetGuildForApplyDataByNameArg arg = new GetGuildForApplyDataByNameArg();
			arg.m_strName = name;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildForApplyDataByName, arg);
		}

		public void OnSettingChange(uint iconID, EGuildAccessType accessType, uint minMemberLevel, string ad)
		{
			// Applies new settings to the cached guild in place and posts no message. It does
			// nothing when no guild is cached.
			if (myGuild == null)
			{
				return;
			}

			myGuild.m_dwIconID = iconID;
			myGuild.m_eAccessType = accessType;
			myGuild.m_dwMinMemberLevel = minMemberLevel;
			myGuild.m_strAd = ad;
		}

		public void Construct(EGuildConstructType type)
		{
			GuildConstructArg arg = new GuildConstructArg();
			arg.m_eType = type;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GuildConstruct, arg);
		}

		public void UpdateConstructData()
		{
			GetGuildConstructDataArg arg = new GetGuildConstructDataArg();
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildConstructData, arg);
		}

		public List<int> GetConstructBoxState()
		{
			return constructRewardBoxState;
		}

		public void ProcessConstructData(GuildConstructClientData data)
		{
			// Each reward key is a progress threshold. For example, with progress 50, thresholds
			// 30 and 60, and 30 already taken, the states become OPENED and CANNOT_OPEN. With 30
			// not yet taken, they become MAY_CAN_OPEN and CANNOT_OPEN.
			constructData = data;

			GuildConstructRewardTable table = core.TableMgr.GuildConstructRewardTable;
			List<KeyValuePair<uint, GuildConstructRewardConfig>> constructRewardList = table.GetAllGuildConstructRewardConfigList();

			for (int i = 0; i < constructRewardList.Count; ++i)
			{
				if (constructData.m_dwConstructProgress < constructRewardList[i].Key)
				{
					constructRewardBoxState[i] = CANNOT_OPEN;
				}
				else if (constructData.m_oRewardTaken.Contains(constructRewardList[i].Key))
				{
					constructRewardBoxState[i] = OPENED;
				}
				else
				{
					constructRewardBoxState[i] = MAY_CAN_OPEN;
				}
			}
		}

		public void TakeConstructReward(uint relativeProgress)
		{
			TakeGuildConstructRewardArg arg = new TakeGuildConstructRewardArg();
			arg.m_dwRelativeProgress = relativeProgress;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_TakeGuildConstructReward, arg);
		}

		public void GetGuildRankFullData(ulong guildID)
		{
			GetGuildRankFullDataArg arg = new GetGuildRankFullDataArg();
			arg.m_qwGuildID = guildID;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildRankFullData, arg);
		}

		public void GetGuildOfAccount(ulong accountID)
		{
			GetGuildOfAccountArg arg = new GetGuildOfAccountArg();
			arg.m_qwAccountID = accountID;
			core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildOfAccount, arg);
		}

		public Boolean RequestBossStatus()
		{
			GetGuildBossStatusArg arg = new GetGuildBossStatusArg();
			return core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildBossStatus, arg);
		}

		public Boolean RequestBossDetail(ushort position)
		{
			GetGuildBossDetailArg arg = new GetGuildBossDetailArg();
			arg.m_wPosition = position;
			return core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildBossDetail, arg);
		}

		public Boolean RequestBossRanklist()
		{
			GetGuildBossRankListArg arg = new GetGuildBossRankListArg();
			return core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildBossRankList, arg);
		}

		public Boolean RequestBossTopRank()
		{
			GetGuildBossTopRankArg arg = new GetGuildBossTopRankArg();
			return core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildBossTopRank, arg);
		}

		public Boolean RequestOpenBossBox(ushort position)
		{
			TakeGuildBossRewardArg arg = new TakeGuildBossRewardArg();
			arg.m_wPosition = position;
			return core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_TakeGuildBossReward, arg);
		}

		public Boolean RequestBossHeroList()
		{
			GetGuildBossHeroListArg arg = new GetGuildBossHeroListArg();
			return core.CallRpc((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildBossHeroList, arg);
		}

		public Boolean RequestEnterBossMap(ushort position, List<uint> heroID)
		{
			// Builds a new protocol object, where ReviveHero and RequestSetMessage fill one
			// obtained from the core's template lookup.
			PtcC2GReq_EnterGuildBossMap res = new PtcC2GReq_EnterGuildBossMap();
			res.m_wPosition = position;
			res.m_oHeroID = heroID;
			return core.SendProtocol(res);
		}

		public Boolean RequestSetMessage(string message)
		{
			PtcC2MReq_SetGuildBossMessage res = core.GetSendProtocolTemplate((uint)GameCore.CCore.SendProtocolIndex.PtcC2MReq_SetGuildBossMessage) as PtcC2MReq_SetGuildBossMessage;
			res.m_strMessage = message;
			return core.SendProtocol(res);
		}

		public List<string> GetBossOpenTimes()
		{
			GlobalTable table = core.TableMgr.GlobalTable;
			return table.GetGlobalCfg((ushort)EGlobalCfgType.EGCT_GuildBoss).m_oGuildBossOpenTime;
		}

		public int GetRemainingTime()
		{
			// Each entry is split on '-' into a start and an end, and each part is read by
			// TimeSpan.Parse. The method returns the whole seconds left in the first window that
			// strictly contains the current server time of day, or -1 if there is none. For
			// example, with "20:00-20:30" at 20:10 it returns 1200. At exactly 20:00 or 20:30 that
			// window does not match.
			List<string> times = GetBossOpenTimes();

			foreach (string time in times)
			{
				string[] seg = time.Split('-');
				TimeSpan start = TimeSpan.Parse(seg[0]);
				TimeSpan end = TimeSpan.Parse(seg[1]);
				TimeSpan serverTimeNow = core.GetRoughCurrentServerDateTime().TimeOfDay;
				TimeSpan diffStart = serverTimeNow - start;
				if (diffStart.TotalSeconds > 0)
				{
					TimeSpan diffEnd = end - serverTimeNow;
					if (diffEnd.TotalSeconds > 0)
					{
						TimeSpan diff = end - serverTimeNow;
						return (int)diff.TotalSeconds;
					}
				}
			}

			return -1;
		}

		public Boolean ReviveHero(uint heroID)
		{
			PtcC2GReq_ReviveHero res = core.GetSendProtocolTemplate((uint)GameCore.CCore.SendProtocolIndex.PtcC2GReq_ReviveHero) as PtcC2GReq_ReviveHero;
			res.m_dwRoleID = heroID;
			return core.SendProtocol(res);
		}

		/// <summary>
		/// Filled only by UpdateMyInfo from a boss status response.
		/// </summary>
		public byte myBossRank = new byte();
		public ulong myBossDamage = new ulong();

		public void UpdateMyInfo(GetGuildBossStatusRes res)
		{
			this.myBossRank = res.m_btRank;
			this.myBossDamage = res.m_qwDamage;
		}
	}
}
