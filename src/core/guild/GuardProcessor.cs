/*
 * Turns client actions for a guild group activity into requests sent through the shared
 * GameCore.CCore, and caches server results that local reward checks read. Requests use two
 * styles: a new Arg object passed to core.CallRpc, or a protocol taken from
 * core.GetSendProtocolTemplate, filled in and passed to core.SendProtocol; request methods return
 * that send result. Server results are handed to UpdateDefendKaiFendInfo and UpdateMyGroupInfo,
 * which replace kaifengInfo and myGroupInfo, and the reward checks read those cached objects plus
 * config tables. The scene methods at the end act only while the current map type is
 * EMT_DEFEND_KAIFENG.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameCore;
using OBBENOR;
namespace core.guild
{
    /// <summary>
    /// Holds the local player's group: leader ID, name and member list. The constructor stores the
    /// given list reference rather than a copy.
    /// </summary>
    public class MyGroupInfo
    {
        public ulong groupLeaderID;
        public string groupName;
        public List<CollectionClientMember> groupMembers;
        public MyGroupInfo(ulong leaderID, string name, List<CollectionClientMember> members)
        {
            groupLeaderID = leaderID;
            groupName = name;
            groupMembers = members;
        }
    };
    public class GuardProcessor
    {
        GameCore.CCore core;
        /// <summary>
        /// Starts with leader 0, an empty name and a null member list. UpdateMyGGroupInfo replaces
        /// all three fields on this same object, so anyone holding a reference to it sees the
        /// updates.
        /// </summary>
        public MyGroupInfo groupInfo = new MyGroupInfo(0, string.Empty, null);
        /// <summary>
        /// The last successful GetMyGroupRes. It stays null until UpdateMyGroupInfo receives a
        /// success result, and CanOpenGuardBox checks for that null.
        /// </summary>
        GetMyGroupRes myGroupInfo;
        /// <summary>
        /// A default instance, so reward checks can read fields before any server info arrives;
        /// UpdateDefendKaiFendInfo swaps in the server's object.
        /// </summary>
        GetDefendKaiFengInfoRes kaifengInfo = new GetDefendKaiFengInfoRes();
        /// <summary>
        /// This field and m_dwGuildExp are copied from myGroupInfo on each successful
        /// UpdateMyGroupInfo.
        /// </summary>
        public uint m_dwGuildContribution = 0;
        /// <summary>
        /// A one-shot flag. GetExtraGuildContribution sets it and the next
        /// GetChallengedGuildContribution clears it, so the extra amount is counted at most once
        /// each time it is set.
        /// </summary>
        public bool GetExtraContribution = false;
        public uint m_dwGuildExp = 0;
        public GuardProcessor(GameCore.CCore core)
        {
            this.core = core;
        }

        public bool Init()
        {
            return true;
        }
        
        public uint GetChallengedGuildExp()
        {
            return m_dwGuildExp;
        }

        public uint GetChallengedGuildContribution()
        {
            // The config is chosen by the weekday in the cached kaifengInfo. The base is 0 once
            // the normal reward was taken, otherwise the config's guild contribution. For example,
            // with config values 100 and extra 50, normal reward not taken and the flag set, the
            // call returns 150.
            uint contribution = 0;
            DefendKaiFengConfig defendCfg = core.TableMgr.DefendKaiFengTable.GetDefendKaiFengConfig(kaifengInfo.m_btWeekDay);
            if (kaifengInfo.m_bGotNormalReward == true)
                contribution = 0;
            else
                contribution = defendCfg.m_dwGuildContribution;

            uint totalContribution = contribution;
            if(GetExtraContribution == true)
            {
                totalContribution += defendCfg.m_dwExtraContribution;
                // Clearing the flag here means a repeated call returns only the base amount (100
                // in the example) until GetExtraGuildContribution is called again.
                GetExtraContribution = false;
            }
            return totalContribution;
        }

        public void GetExtraGuildContribution()
        {
            GetExtraContribution = true;
        }

        public void UpdateDefendKaiFendInfo(GetDefendKaiFengInfoRes info)
        {
            // Replaces the cached reference, so all later checks read the server's object
            // directly.
            kaifengInfo = info;
        }

        public bool CanGetFinalReward()
        {
            // True only while the final reward is not yet taken and the cached enemy head total is
            // exactly 7; any other total, higher or lower, gives false.
            return kaifengInfo.m_bGotFinalReward==false&&kaifengInfo.m_dwTotalEnemyHead==7;
        }
        public bool CanGetSpecialReward()
        {
            if (kaifengInfo.m_bCanGetSpecialReward)
            {
                // The two log lines only trace the flags and do not affect the result.
                CLogProcessor.Instance().LOG_INF("can get special");
            }
            if (kaifengInfo.m_bGotSpecialReward == false)
            {
                CLogProcessor.Instance().LOG_INF("not got special yet");
            }
            return kaifengInfo.m_bCanGetSpecialReward == true && kaifengInfo.m_bGotSpecialReward == false;
        }

        public List<string> GetOpenTimes()
        {
            // The open time ranges come from the global config entry looked up with key 1.
            return core.TableMgr.GlobalTable.GetGlobalCfg(1).m_oDefendKaiFengOpenTime;
        }


        public bool isOpenTime()
        {
            // Each entry is split on '-' into a begin and an end that TimeSpan.Parse reads as
            // times of day, and the rough server time's TimeOfDay must lie strictly between them.
            // For example, "20:00-21:00" checked at 20:30 gives 30 minutes on both sides and
            // returns true; exactly 20:00 or 21:00 gives 0, which fails the > 0 test. The first
            // matching range wins; no match, or an empty list, returns false.
            List<string> openTimes = GetOpenTimes();
            foreach (string timeRange in openTimes)
            {
                string[] times = timeRange.Split('-');
                TimeSpan beginTime = TimeSpan.Parse(times[0]);
                // Both bounds are times within one day, so a range whose end is earlier than its
                // begin, such as one spanning midnight, never passes both tests.
                TimeSpan endTime = TimeSpan.Parse(times[1]);
                TimeSpan currentTime = core.GetRoughCurrentServerDateTime().TimeOfDay;
                TimeSpan beginToCurrent = currentTime - beginTime;
                if (beginToCurrent.TotalMinutes > 0)
                {
                    TimeSpan currentToEnd = endTime - currentTime;
                    if (currentToEnd.TotalMinutes > 0)
                        return true;
                }
            }
            return false;
        }

        public bool RequestGroupInfo()
        {
            // Unlike the Arg-based requests, this sends a protocol template with no fields set.
            PtcC2MReq_GetMyCollection pProtocol = (PtcC2MReq_GetMyCollection)core.GetSendProtocolTemplate((uint)PROTOCOL.GET_MY_COLLECTION);
            return core.SendProtocol(pProtocol);
        }

        public bool RequestMyGuardInfo()
        {
            GetDefendKaiFengInfoArg pArg = new GetDefendKaiFengInfoArg();
            return core.CallRpc((ushort)PROTOCOL.GETDEFENDKAIFENGINFO, pArg);
        }

        public bool RequestOpenExtraReward()
        {
            GetDefendKaiFengSpecialRewardArg pArg = new GetDefendKaiFengSpecialRewardArg();
            return core.CallRpc((ushort)PROTOCOL.GETSPECIALREWARD, pArg);
        }

        public bool RequestGetFinalReward()
        {
            GetDefendKaiFengFinalRewardArg pArg = new GetDefendKaiFengFinalRewardArg();
            return core.CallRpc((ushort)PROTOCOL.GETFINALREWARD, pArg);
        }

        public bool RequestCreateGroup(bool isPrivate, string name)
        {
            CreateCollectionArg pArg = new CreateCollectionArg();
            // The caller passes a private flag while the server field means public, so the value
            // is inverted. CreateGroup below passes its flag straight through instead.
            pArg.m_bIsPublic = !isPrivate;
            pArg.m_strCollectionName = name;
            return core.CallRpc((ushort)PROTOCOL.CREATECOLLECTION, pArg);
        }

        public bool RequestGroupList()
        {
            GetCollectionListArg pArg = new GetCollectionListArg();
            return core.CallRpc((ushort)PROTOCOL.GETCOLLECTIONLIST, pArg);
        }

        public bool RequestJoinGroup(ulong groupID)
        {
            JoinCollectionArg pArg = new JoinCollectionArg();
            pArg.m_qwCollectionID = groupID;
            return core.CallRpc((ushort)PROTOCOL.JOINCOLLECTION, pArg);

        }

        public bool RequestGroupDetail(ulong groupID)
        {
            GetCollectionDetailArg pArg = new GetCollectionDetailArg();
            pArg.m_qwCollectionID = groupID;
            return core.CallRpc((ushort)PROTOCOL.GETCOLLECTIONDETAIL, pArg);
        }

        /// <summary>
        /// Replaces all three fields of the existing groupInfo object and keeps the object itself;
        /// the members list is stored by reference.
        /// </summary>
        public void UpdateMyGGroupInfo(ulong leaderID, string groupName, List<CollectionClientMember> members)
        {
            groupInfo.groupLeaderID = leaderID;
            groupInfo.groupName = groupName;
            groupInfo.groupMembers = members;
        }

        public void UpdateMyGGroupInfoByQueueEnterSceneConfirm(List<RoleQueueData> queueData)
        {
            // Rebuilds the member list from the queue data. The leader ID is reset to 0, the name
            // is kept, and the existing list is cleared and refilled, so groupMembers must already
            // hold a list. Only the first hero entry of each queue member is read, so every entry
            // needs at least one hero. Enemy head totals start at 0.
            groupInfo.groupLeaderID = 0;
            groupInfo.groupMembers.Clear();
            for (int i = 0; i < queueData.Count; i++)
            {
                CollectionClientMember member = new CollectionClientMember();
                member.m_wLevel = queueData[i].m_wLevel;
                member.m_dwHeadImageID = queueData[i].m_dwHeadImage;
                member.m_strAccountName = queueData[i].m_strName;
                member.m_wHeroLevel = queueData[i].m_oVecHeroQueueData[0].m_wLevel;
                // The star level is narrowed from a 32-bit field to UInt16.
                member.m_wStarLevel = (UInt16)queueData[i].m_oVecHeroQueueData[0].m_dwStarLevel;
                member.m_qwGuildID = queueData[i].m_oVecHeroQueueData[0].m_qwGuildID;
                member.m_wHeroKungfuLevel = queueData[i].m_oVecHeroQueueData[0].m_wKungfuLevel;
                member.m_dwDefendHeroID = queueData[i].m_oVecHeroQueueData[0].m_dwHeroID;
                member.m_qwAccountID = queueData[i].m_qwAccountID;
                member.m_dwTotalEnemyHead = 0;
                groupInfo.groupMembers.Add(member);
            }
        }

        public bool AnswerInvite(ulong groupID, bool accept)
        {
            AnswerCollectionArg pArg = new AnswerCollectionArg();
            pArg.m_qwCollectionID = groupID;
            pArg.m_bAccept = accept;
            return core.CallRpc((ushort)PROTOCOL.ANSWERCOLLECTION, pArg);
        }

        public bool StartMatch()
        {
            DefendKaiFengMatchArg pArg = new DefendKaiFengMatchArg();
            return core.CallRpc((ushort)PROTOCOL.DEFENDKAIFENGMATCH, pArg);
        }

        public bool CancelMatch()
        {
            PtcC2MReq_QueueCancel pProtocol = (PtcC2MReq_QueueCancel)(core.GetSendProtocolTemplate((uint)PROTOCOL.REQ_QUEUE_CANCEL));
            pProtocol.m_eQueueType = EQueueType.EQT_GUILD_TEAM;
            // The stop request is sent only after the queue cancel for EQT_GUILD_TEAM has gone
            // out. If that first send fails, nothing more is sent and false is returned; otherwise
            // the result is that of the second send.
            bool sended = core.SendProtocol(pProtocol);
            if (sended)
            {
                PtcC2MReq_StopKaiFengMatch pProtocol1 = (PtcC2MReq_StopKaiFengMatch)(core.GetSendProtocolTemplate((uint)PROTOCOL.STOPKAIFENGMATCH));
                return core.SendProtocol(pProtocol1);
            }
            return false;
        }

        public bool KickMember(ulong accountID)
        {
            PtcC2MReq_KickCollection pProtocol = (PtcC2MReq_KickCollection)(core.GetSendProtocolTemplate((uint)PROTOCOL.KICKCOLLECTION));
            pProtocol.m_qwMemberID = accountID;
            return core.SendProtocol(pProtocol);
        }

        public bool InviteMember(ulong accountID)
        {
            InviteCollectionMemberArg pArg = new InviteCollectionMemberArg();
            pArg.m_qwMemberID = accountID;
            return core.CallRpc((ushort)PROTOCOL.INVITECOLLECTIONMEMBER, pArg);
        }

        public bool QuitGroup()
        {
            PtcC2MReq_QuitCollection pProtocol = (PtcC2MReq_QuitCollection)(core.GetSendProtocolTemplate((uint)PROTOCOL.QUITCOLLECTION));
            return core.SendProtocol(pProtocol);
        }

        public bool SetDefendHero(uint heroID)
        {
            SetDefendHeroArg pArg = new SetDefendHeroArg();
            pArg.m_dwHeroID = heroID;
            return core.CallRpc((ushort)PROTOCOL.SETDEFENDHERO, pArg);
        }

        public bool GetMyGroup()
        {
            GetMyGroupArg pArg = new GetMyGroupArg();
            return core.CallRpc((ushort)PROTOCOL.GETMYGROUP, pArg);
        }

        public bool CreateGroup(bool isPublic, string teamName)
        {
            CreateGroupArg pArg = new CreateGroupArg();
            pArg.m_bIsPublic = isPublic;
            pArg.m_strGroupName = teamName;
            return core.CallRpc((ushort)PROTOCOL.CREATEGROUP, pArg);
        }

        public bool GroupSetting(bool isPublic, string teamName)
        {
            GroupSettingArg pArg = new GroupSettingArg();
            pArg.m_bIsPublic = isPublic;
            pArg.m_strGroupName = teamName;
            return core.CallRpc((ushort)PROTOCOL.GROUPSETTING, pArg);
        }

        public bool MessageSetting(string msg)
        {
            PtcC2MReq_SetLeaderMessage pProtocol = (PtcC2MReq_SetLeaderMessage)(core.GetSendProtocolTemplate((uint)PROTOCOL.SET_LEADER_MESSAGE));
            pProtocol.m_strMessage = msg;
            return core.SendProtocol(pProtocol);
        }

        public bool GetInviteList()
        {
            GetInviteListArg pArg = new GetInviteListArg();
            return core.CallRpc((ushort)PROTOCOL.GETINVITELIST, pArg);
        }

        public bool Invite(ulong inviteeID)
        {
            StartGroupInviteArg pArg = new StartGroupInviteArg();
            pArg.m_qwInviteeID = inviteeID;
            return core.CallRpc((ushort)PROTOCOL.STARTGROUPINVITE, pArg);
        }

        public bool GetGroupList()
        {
            GetGroupListArg pArg = new GetGroupListArg();
            return core.CallRpc((ushort)PROTOCOL.GETGROUPLIST, pArg);
        }

        public bool JoinGroup(ulong groupID)
        {
            JoinGroupArg pArg = new JoinGroupArg();
            pArg.m_qwGroupID = groupID;
            return core.CallRpc((ushort)PROTOCOL.JOINGROUP, pArg);
        }

        public bool GetGroupInfo(ulong groupID)
        {
            GetGroupInfoArg pArg = new GetGroupInfoArg();
            pArg.m_qwGroupID = groupID;
            return core.CallRpc((ushort)PROTOCOL.GETGROUPINFO, pArg);
        }

        public void UpdateMyGroupInfo(GetMyGroupRes groupInfo)
        {
            // Non-success results are ignored, which leaves the previous myGroupInfo, guild exp
            // and contribution in place.
            if (groupInfo.m_eResult == ECliRetCode.ECRC_SUCCESS)
            {
                myGroupInfo = groupInfo;
                m_dwGuildExp = myGroupInfo.m_dwGuildExp;
                m_dwGuildContribution = myGroupInfo.m_dwGuildContribution;
            }
        }

        public bool CanOpenGuardBox()
        {
            // Returns false while no successful group info is cached, while remaining days are
            // above 0, or once the box has been opened.
            if (myGroupInfo == null || myGroupInfo.m_dwRemainDays > 0 || myGroupInfo.m_bOpenDefendBossBox == true)
                return false;
            ulong myID = core.Account.GetAccountID();
            // Scans the cached member list for the current account. The result is true only if
            // that member's enemy head count is exactly 6, and false if the account is not listed.
            for (int i = 0; i < myGroupInfo.m_oMemberList.Count; ++i )
            {
                if(myID==myGroupInfo.m_oMemberList[i].m_qwAccountID)
                    return myGroupInfo.m_oMemberList[i].m_dwEnemyHead==6;
            }
            return false;
        }

        public bool ResponseInvite(ulong groupID, bool agree)
        {
            AnswerGroupInviteArg pArg = new AnswerGroupInviteArg();
            pArg.m_qwGroupID = groupID;
            pArg.m_bAccept = agree;
            return core.CallRpc((ushort)PROTOCOL.ANSWERGROUPINVITE, pArg);
        }

        public bool SingleChallenge()
        {
            SingleChallengeArg pArg = new SingleChallengeArg();
            return core.CallRpc((ushort)PROTOCOL.SINGLECHALLENGE, pArg);
        }

        public bool GroupChallenge()
        {
            GroupChallengeArg pArg = new GroupChallengeArg();
            return core.CallRpc((ushort)PROTOCOL.GROUPCHALLENGE, pArg);
        }


        public bool StartDefendInvite()
        {
            StartDefendInviteArg pArg = new StartDefendInviteArg();
            return core.CallRpc((ushort)PROTOCOL.STARTDEFENDINVITE, pArg);
        }

        public bool OpenDefendBossBox()
        {
            PtcC2MReq_OpenDefendBossBox pProtocol = (PtcC2MReq_OpenDefendBossBox)(core.GetSendProtocolTemplate((uint)PROTOCOL.C2M_OPENDEFENDBOSSBOX));
            return core.SendProtocol(pProtocol);
        }

        public bool OpenTeamProgressBox(UInt16 enemyHead)
        {
            PtcC2MReq_TakeKaiFengReward pProtocol = (PtcC2MReq_TakeKaiFengReward)(core.GetSendProtocolTemplate((uint)PROTOCOL.TAKE_KAI_FENG_REWARD));
            pProtocol.m_wEnemyHeadCount = enemyHead;
            return core.SendProtocol(pProtocol);
        }

        public HeroInfo CreateHeroInfo(ushort level, ushort heroKungfuLevel, ushort starLevel, uint defendHeroID)
        {
            HeroInfo heroInfo = new HeroInfo();
            heroInfo.m_wLevel = level;
            heroInfo.m_wKungfuLevel = heroKungfuLevel;
            heroInfo.m_wStarLevel = starLevel;
            // The defend hero ID goes into the template ID; the other HeroInfo fields keep their
            // defaults.
            heroInfo.m_dwTemplateID = defendHeroID;
            return heroInfo;
        }

        public bool GroupChallengeReady(bool isReady)
        {
            PtcC2MReq_GroupChallengeReady pProtocol = (PtcC2MReq_GroupChallengeReady)(core.GetSendProtocolTemplate((uint)PROTOCOL.GROUPCHALLENGEREADY));
            pProtocol.m_bIsReady = isReady;

            return core.SendProtocol(pProtocol);
        }

        public bool SetGroupChallengeHero(uint heroID)
        {
            // Sends the same SETDEFENDHERO call that SetDefendHero sends.
            SetDefendHeroArg pArg = new SetDefendHeroArg();
            pArg.m_dwHeroID = heroID;
            return core.CallRpc((ushort)PROTOCOL.SETDEFENDHERO, pArg);
        }

        public EnemyHeadConfig GetGroupFightInfo(int level)
        {
            // The table is keyed by byte, so level is narrowed and is expected to be in 0 to 255.
            return core.TableMgr.EnemyHeadTable.GetEnemyHeadConfig((byte)level);
        }

        public bool SingleChallengeEnterScene(UInt16 mapID, List<uint> heroIDList)
        {
            EnterSceneInfo oEnterSceneInfo = new EnterSceneInfo();
            // The caller's list object itself is stored in the scene info, not a copy.
            oEnterSceneInfo.m_oVecHeroID = heroIDList;
            if (!core.EnterScene(mapID, oEnterSceneInfo))
                return false;
            return true;
        }

        public List<RewardStarState> GetRewardStarState()
        {
            // GetReward and FinishGuard share these three guards. No scene, no map config, or a
            // map type other than EMT_DEFEND_KAIFENG ends the method with null here, 0 in
            // GetReward and false in FinishGuard.
            if (core.Scene == null)
                return null;
            if (core.Scene.MapCfg == null)
                return null;

            if (core.Scene.MapCfg.MapType != EMapType.EMT_DEFEND_KAIFENG)
                return null;
            // In a defend map the scene controller is expected to be a CRoomSceneController, and
            // the reward star state is read from it.
            CRoomSceneController oSceneController = core.Scene.SceneController as CRoomSceneController;
            return oSceneController.VecRewardStarState;
        }

        public uint GetReward()
        {
            if (core.Scene == null)
                return 0;
            if (core.Scene.MapCfg == null)
                return 0;

            if (core.Scene.MapCfg.MapType != EMapType.EMT_DEFEND_KAIFENG)
                return 0;
            CRoomSceneController oSceneController = core.Scene.SceneController as CRoomSceneController;
            return oSceneController.GetRewardStar();
        }


        public bool FinishGuard()
        {
            if (core.Scene == null)
                return false;
            if (core.Scene.MapCfg == null)
                return false;

            if (core.Scene.MapCfg.MapType != EMapType.EMT_DEFEND_KAIFENG)
                return false;
            CRoomSceneController oSceneController = core.Scene.SceneController as CRoomSceneController;

            FinishSceneArg pArg = new FinishSceneArg();
            // The grade is taken from GetReward, which repeats the guards already passed above and
            // returns the controller's reward star count.
            pArg.m_oFinishSceneInfo.m_dwGrade = GetReward();
            pArg.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_DEFEND_KAIFENG;
            pArg.m_oFinishSceneInfo.m_bIsWin = oSceneController.Win;
            // The current AI state is narrowed to a byte for the finish record.
            pArg.m_oFinishSceneInfo.m_btAiState = (byte)core.GetCurAiState();
            if (!core.CallRpc((ushort)PROTOCOL.FINISHSCENE, pArg))
                return false;

            return true;
        }
    }
}
