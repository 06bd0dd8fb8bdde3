// Protocol and RPC ids named by call sites. Each value is the id that CProtocolCfgMgr registers
// (GetAllProtocolTemplate / GetAllRpcTemplate) for the message class used at that call site; the
// system ids come from OBBENOR.ESystemProtocolID.

/// <summary>
/// Ids the RpcC2MReq_* classes pass to their base constructor.
/// </summary>
public enum RpcDefine : uint
{
    RPC_C2M_GUILD_CONSTRUCT = 436, // RpcC2MReq_GuildConstruct
    RPC_C2M_INVITE_COLLECTION_MEMBER = 684, // RpcC2MReq_InviteCollectionMember
    RPC_C2M_INVITE_FIGHT = 804, // RpcC2MReq_InviteFight
    RPC_C2M_JOIN_COLLECTION = 689, // RpcC2MReq_JoinCollection
    RPC_C2M_JOIN_GROUP = 597, // RpcC2MReq_JoinGroup
    RPC_C2M_KICKOUT_GUILD_MEMBER = 381, // RpcC2MReq_KickoutGuildMember
    RPC_C2M_LEAVE_GUILD = 382, // RpcC2MReq_LeaveGuild
    RPC_C2M_QUERYTEAM = 263, // RpcC2MReq_QueryTeam
    RPC_C2M_QUEUECANCEL = 289, // RpcC2MReq_QueueCancel
    RPC_C2M_SEND_MAIL_TO_MEMBER = 702, // RpcC2MReq_SendMailToMember
    RPC_C2M_SET_DEFEND_HERO = 598, // RpcC2MReq_SetDefendHero
    RPC_C2M_SETHEADIMAGEID = 221, // RpcC2MReq_SetHeadImageID
    RPC_C2M_SETSEX = 222, // RpcC2MReq_SetSex
    RPC_C2M_SINGLE_CHALLENGE = 599, // RpcC2MReq_SingleChallenge
}

/// <summary>
/// Ladder (TianTi) and queue messages sent by CTianTiProcessor.
/// </summary>
public enum EGameProtocol
{
    EProtocol_GetTianTiRank = 614, // PtcC2MReq_GetTianTiRank
    EProtocol_QueueApply = 290, // RpcC2GReq_QueueApply
    EProtocol_GetQueueList = 297, // RpcC2MReq_GetQueueList
    EProtocol_QueueEnterSceneConfirm = 280, // PtcC2MAck_QueueEnterSceneConfirm
    EProtocol_QueueCancel = 289, // RpcC2MReq_QueueCancel
    EProtocol_GetTianTiRank50 = 629, // RpcC2BReq_GetAllServerTianTiTopAccount
    EProtocol_GetLocalRollDataTop = 459, // RpcC2MReq_GetLocalServerTianTiTopAccount
}

/// <summary>
/// Team messages sent by CRelationProcessor, each named after its class.
/// </summary>
public enum ERelationProtocols
{
    PtcC2MNtf_AnswerInvite = 254, // PtcC2MNtf_AnswerInvite
    PtcC2MReq_AcceptApply = 522, // PtcC2MReq_AcceptApply
    PtcC2MReq_ChangeTeamLeader = 246, // PtcC2MReq_ChangeTeamLeader
    PtcC2MReq_GetApplyList = 248, // PtcC2MReq_GetApplyList
    PtcC2MReq_KickoutTeam = 244, // PtcC2MReq_KickoutTeam
    PtcC2MReq_LeaveTeam = 243, // PtcC2MReq_LeaveTeam
    PtcC2MReq_RejectAllApply = 533, // PtcC2MReq_RejectAllApply
    PtcC2MReq_RejectApply = 532, // PtcC2MReq_RejectApply
    PtcC2MReq_SendJoinTeamRequest = 241, // PtcC2MReq_SendJoinTeamRequest
    PtcC2MReq_SendJoinTeamRequestByRoleID = 242, // PtcC2MReq_SendJoinTeamRequestByRoleID
    PtcC2MReq_SendTeamInvite = 240, // PtcC2MReq_SendTeamInvite
    PtcC2MReq_TeamChangeName = 262, // PtcC2MReq_TeamChangeName
}

/// <summary>
/// Shop RPCs called by CShopBag.
/// </summary>
public enum ERpcCmd
{
    ERPC_OPEN_SHOP_REQ = 205, // RpcC2GReq_OpenShop
    ERPC_REFRESH_SHOP_GOODS_REQ = 207, // RpcC2GReq_RefreshShop
    ERPC_SHOP_BUY_GOODS_REQ = 206, // RpcC2GReq_ShopBuyItem
}

/// <summary>
/// Guild RPCs called by GuildProcessor.
/// </summary>
public enum FriendRpcStubDefine : uint
{
    MsgRpcReq_GetMyGuild = 383, // RpcC2MReq_GetMyGuild
    MsgRpcReq_GetGuildApplierList = 402, // RpcC2MReq_GetGuildApplierList
    MsgRpcReq_GetGuildListForApply = 378, // RpcC2MReq_GetGuildListForApply
    MsgRpcReq_GetGuildMsgList = 392, // RpcC2MReq_GetGuildMsgList
    MsgRpcReq_CreateGuild = 315, // RpcC2MReq_CreateGuild
    MsgRpcReq_ApplyForGuild = 379, // RpcC2MReq_ApplyForGuild
    MsgRpcReq_AckApplyForGuild = 380, // RpcC2MAck_ApplyForguild
    MsgRpcReq_KickoutGuildMember = 381, // RpcC2MReq_KickoutGuildMember
    MsgRpcReq_LeaveGuild = 382, // RpcC2MReq_LeaveGuild
    MsgRpcReq_ChangeGuildMemberTitle = 384, // RpcC2MReq_ChangeGuildMemberTitle
    MsgRpcReq_TransferGuildLeader = 385, // RpcC2MReq_TransferGuildLeader
    MsgRpcReq_DismissGuild = 386, // RpcC2MReq_DismissGuild
    MsgRpcReq_ChangeGuildSetting = 387, // RpcC2MReq_ChangeGuildSetting
    MsgRpcReq_ChangeGuildNotice = 390, // RpcC2MReq_ChangeGuildNotice
    MsgRpcReq_GetGuildForApplyDataByName = 404, // RpcC2MReq_GetGuildForApplyDataByName
    MsgRpcReq_GuildConstruct = 436, // RpcC2MReq_GuildConstruct
    MsgRpcReq_GetGuildConstructData = 451, // RpcC2MReq_GetGuildConstructData
    MsgRpcReq_TakeGuildConstructReward = 449, // RpcC2MReq_TakeGuildConstructReward
    MsgRpcReq_GetGuildRankFullData = 445, // RpcC2MReq_GetGuildRankFullData
    MsgRpcReq_GetGuildOfAccount = 467, // RpcC2MReq_GetGuildOfAccount
    MsgRpcReq_GetGuildBossStatus = 742, // RpcC2MReq_GetGuildBossStatus
    MsgRpcReq_GetGuildBossDetail = 738, // RpcC2MReq_GetGuildBossDetail
    MsgRpcReq_GetGuildBossRankList = 741, // RpcC2MReq_GetGuildBossRankList
    MsgRpcReq_GetGuildBossTopRank = 740, // RpcC2MReq_GetGuildBossTopRank
    MsgRpcReq_TakeGuildBossReward = 728, // RpcC2MReq_TakeGuildBossReward
    MsgRpcReq_GetGuildBossHeroList = 748, // RpcC2GReq_GetGuildBossHeroList
}

public enum MailRpcStubDefine : uint
{
    MsgRpcReq_SendMailToMember = 702, // RpcC2MReq_SendMailToMember
}

/// <summary>
/// Friend and fight-invite RPCs called by the friend module.
/// </summary>
public enum PtcOpC2MRPC : uint
{
    GetFriends = 231, // RpcC2MReq_GetFriends
    GetAppliers = 309, // RpcC2MReq_GetAppliers
    GetBlackAccounts = 310, // RpcC2MReq_GetBlackAccounts
    GetRecommandFriends = 311, // RpcC2MReq_GetRecommandFriends
    ReqInviteFight = 804, // RpcC2MReq_InviteFight
    ReqAnswerFight = 816, // RpcC2MReq_AnswerFight
}

/// <summary>
/// Reward RPCs called by the activity modules.
/// </summary>
public enum RSFunctionID : ushort
{
    EFunctionBuyLevelReward = 723, // RpcC2GReq_BuyLevelReward
    EFunctionGetOnlineRewards = 704, // RpcC2GReq_GetOnlineRewards
    EFunctionGetUnlockFeatureRewards = 820, // RpcC2GReq_GetUnlockFeatureRewards
}

/// <summary>
/// Received protocols whose handlers are removed by id.
/// </summary>
public enum EPTCMID
{
    PTC_MID_M2CFINISH_TIANTI = 623, // PtcG2CNtf_TianTiSeasonResult, handled by MessageHandler.FinishTianTi
}

namespace OBBENOR
{
    /// <summary>
    /// Message ids used by the session layer (CProtocolProcessor) and by GuardProcessor: the
    /// system protocols, then the guard/collection messages (protocol or RPC ids by call site).
    /// </summary>
    public enum PROTOCOL : uint
    {
        PTC_KEEPLIVE = 1, // ESystemProtocolID.PTC_ID_KEEP_LIVE
        PTC_SENDSESSIONID = 3, // ESystemProtocolID.PTC_ID_SEND_SESSION_ID
        PTC_RECONNECTSESSIONSUCCESS = 4, // ESystemProtocolID.PTC_ID_SESSION_RECONNECT_SUCCESS
        PTC_NEWSESSIONSUCCESS = 5, // ESystemProtocolID.PTC_ID_NEW_SESSION_CONNECT_SUCCESS
        PTC_CLOSESESSION = 6, // ESystemProtocolID.PTC_ID_CLOSE_SESSION
        PTC_SESSIONCLOSEDNOTIFY = 7, // ESystemProtocolID.PTC_ID_SESSION_CLOSED_NOTIFY
        PTC_KEEPLIVEACK = 8, // ESystemProtocolID.PTC_ID_KEEP_LIVE_ACK
        GET_MY_COLLECTION = 727, // PtcC2MReq_GetMyCollection
        GETDEFENDKAIFENGINFO = 693, // RpcC2GReq_GetDefendKaiFengInfo
        GETSPECIALREWARD = 692, // RpcC2GReq_GetDefendKaiFengSpecialReward
        GETFINALREWARD = 694, // RpcC2GReq_GetDefendKaiFengFinalReward
        CREATECOLLECTION = 688, // RpcC2MReq_CreateCollection
        GETCOLLECTIONLIST = 681, // RpcC2MReq_GetCollectionList
        JOINCOLLECTION = 689, // RpcC2MReq_JoinCollection
        GETCOLLECTIONDETAIL = 691, // RpcC2MReq_GetCollectionDetail
        ANSWERCOLLECTION = 686, // RpcC2MReq_AnswerCollection
        DEFENDKAIFENGMATCH = 682, // RpcC2MReq_DefendKaiFengMatch
        REQ_QUEUE_CANCEL = 275, // PtcC2MReq_QueueCancel
        STOPKAIFENGMATCH = 722, // PtcC2MReq_StopKaiFengMatch
        KICKCOLLECTION = 687, // PtcC2MReq_KickCollection
        INVITECOLLECTIONMEMBER = 684, // RpcC2MReq_InviteCollectionMember
        QUITCOLLECTION = 679, // PtcC2MReq_QuitCollection
        SETDEFENDHERO = 598, // RpcC2MReq_SetDefendHero
        GETMYGROUP = 579, // RpcC2MReq_GetMyGroup
        CREATEGROUP = 575, // RpcC2MReq_CreateGroup
        GROUPSETTING = 596, // RpcC2MReq_GroupSetting
        SET_LEADER_MESSAGE = 439, // PtcC2MReq_SetLeaderMessage
        GETINVITELIST = 578, // RpcC2MReq_GetInviteList
        STARTGROUPINVITE = 558, // RpcC2MReq_StartGroupInvite
        GETGROUPLIST = 577, // RpcC2MReq_GetGroupList
        JOINGROUP = 597, // RpcC2MReq_JoinGroup
        GETGROUPINFO = 576, // RpcC2MReq_GetGroupInfo
        ANSWERGROUPINVITE = 557, // RpcC2MNtf_AnswerGroupInvite
        SINGLECHALLENGE = 599, // RpcC2MReq_SingleChallenge
        GROUPCHALLENGE = 595, // RpcC2MReq_GroupChallenge
        STARTDEFENDINVITE = 569, // RpcC2MReq_StartDefendInvite
        C2M_OPENDEFENDBOSSBOX = 604, // PtcC2MReq_OpenDefendBossBox
        TAKE_KAI_FENG_REWARD = 526, // PtcC2MReq_TakeKaiFengReward
        GROUPCHALLENGEREADY = 442, // PtcC2MReq_GroupChallengeReady
        FINISHSCENE = 134, // RpcC2GReq_FinishScene
    }

    /// <summary>
    /// System protocol ids switched on by CPeerLink.
    /// </summary>
    public enum SysProtocolID : uint
    {
        EPID_KEEP_LIVE = 1, // ESystemProtocolID.PTC_ID_KEEP_LIVE
        EPID_RECONNECT_SESSION_SUCCESS = 4, // ESystemProtocolID.PTC_ID_SESSION_RECONNECT_SUCCESS
        EPID_NEW_SESSION_SUCCESS = 5, // ESystemProtocolID.PTC_ID_NEW_SESSION_CONNECT_SUCCESS
        EPID_SESSION_CLOSED_NOTIFY = 7, // ESystemProtocolID.PTC_ID_SESSION_CLOSED_NOTIFY
        EPID_KEEP_LIVE_ACK = 8, // ESystemProtocolID.PTC_ID_KEEP_LIVE_ACK
        EPID_REQ_RECV_SEQ = 9, // ESystemProtocolID.PTC_REQ_RECV_PTC_SEQ
        EPID_ACK_RECV_SEQ = 10, // ESystemProtocolID.PTC_ACK_RECV_PTC_SEQ
    }
}
