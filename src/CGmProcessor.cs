/// <summary>
/// Builds and fronts a table of GM command handlers held in a single manager object. Init first
/// calls the manager's own Init. It then registers a freshly created handler object for each
/// command, and returns false at the first registration that fails. Execute passes the caller's
/// user data and the raw command text straight to that manager and returns its success flag and
/// reply text. GmMgr exposes the same manager. Init has to run before Execute, because this class
/// makes no Register call anywhere else.
/// </summary>
public class CGmProcessor
{
    /// <summary>
    /// This is the processor's only state. It is created together with the object, so it exists
    /// before Init runs, and it is the manager that Execute forwards to and GmMgr returns.
    /// </summary>
    OBBENOR.CGMMgr m_pGmMgr = new OBBENOR.CGMMgr();

	/// <summary>
	/// Does no setup, so the handler table stays empty until Init is called.
	/// </summary>
	public CGmProcessor()
    {
    }

	/// <summary>
	/// Returns true only when every Register call below returns true. The calls run strictly in the
	/// listed order, so after one returns false no later entry is registered. Handlers such as
	/// GM_AddBuff keep their parsed arguments in instance fields of the one object created here,
	/// not in locals.
	/// </summary>
	public bool Init()
    {
        // The manager is initialized before the first Register call. Nothing here checks the
        // outcome of that call, so registration goes ahead regardless.
        m_pGmMgr.Init();
        // Entries follow ordinal, case-sensitive order of the class names, so capital letters sort
        // before lowercase ones. For example, GM_CYaBiao comes before GM_CancelSingleQueue, and
        // GM_AckApplyForGuild follows GM_AccountRename.
        if (!m_pGmMgr.Register(new GM_AcceptApplyTeam()))
        {
            // Leaves Init at the first failed registration. Handlers registered above are not
            // removed here, so the manager can hold a partial table when Init returns false.
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AcceptEnterScene()))
        {
            return false;
        }
        // GM_AccountRename takes one string and passes it to the current account's ReqRename,
        // reaching the account by casting the user data to CCore.
        if (!m_pGmMgr.Register(new GM_AccountRename()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AckApplyForGuild()))
        {
            return false;
        }
        // GM_AckFriend takes an applier account ID and an accept flag and hands both to
        // FriendProcessor.AckForApplication. It still returns true when that call returns false
        // because the ID was not a pending applier.
        if (!m_pGmMgr.Register(new GM_AckFriend()))
        {
            return false;
        }
        // GM_AddBlackAccount forwards one account ID to FriendProcessor.AddAccountToBlackList.
        // That method leaves the list unchanged and returns false when the ID is already present.
        if (!m_pGmMgr.Register(new GM_AddBlackAccount()))
        {
            return false;
        }
        // Of the four handlers above, only GM_AddBuff puts a result in its reply text: "OK" or
        // "Fail", depending on whether the current hero's buff list accepted the buff.
        if (!m_pGmMgr.Register(new GM_AddBuff()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AddFriend()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AllNpcFollow()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AnswerTeamInvite()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ApplyForGuild()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ApplySingleQueue()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AttachAi()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AutoAddKungfu()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_AutoSkillLevelup()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_BlockChannel()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_BuyVipPackage()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CYaBiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CancelSingleQueue()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CastSkill()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeAI()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeEnChou()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeGuildAccessType()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeGuildAd()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeGuildIcon()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeGuildMemberTitle()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeGuildMinMemberLevel()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeGuildNotice()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeHero()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeTeamLeader()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ChangeTeamName()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_Chat()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Close()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CloseDoor()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CloseSS()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CreateGuild()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_CreateNpc()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_DebugSkill()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_DettachAi()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_DianJin()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_DoMeridian()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_FSkill()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_FinishMission()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_FireEvent()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetAppliers()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetApplyTeamList()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetBlackAccounts()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetChannelBlockInfo()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetChatList()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetFriends()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetGuildListForApply()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetGuildMsgList()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GetMyGuild()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Gfuchou()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Ghubiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GiveChargePackage()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GiveForeverPackage()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_GiveMonthCardPackage()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GiveSumChargePackage()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_GmList()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_HideMe()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_InviteTeam()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_JoinTeamByLeaderID()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_JoinTeamByTeamID()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_KickoutGuildMember()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_KickoutTeam()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_KillMe()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Leave()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_LeaveGuild()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_LeaveTeam()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_LoadTextBuff()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_LoadTextSkill()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Login()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_LoginByID()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Logout()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_MeiHuo()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_MoveTo()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Notice()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_OpenDoor()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_OpenStarBaoBox()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_PYaBiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_PrintDeadNpc()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_PrintMyGuild()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_PrintNpc()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_RJieBiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_RejectAllApplyTeam()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_RejectApplyTeam()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_RejectEnterScene()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ReloadBuff()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ReloadSkill()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_RemoveBuffID()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_RemoveNpc()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ReoLoadCoreLua()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ReqAccountBriefInfoList()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ReqFlushTianTiRank()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ReqQueueList()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ResetSaoDang()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ResetTowers()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SJieBiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SYaBiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SaoDang()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Script()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ServerTime()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SetHP()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SetHeadImage()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SetSex()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SetTianTiHeroID()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_SetYaBiaoteam()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Sfuchou()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ShowAttr()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ShowBuff()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Shubiao()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StPW()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartArena()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartAuto()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartEnChou()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartMission()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartMove()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartTowers()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StartWuShuang()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_Stfree()))
        {
            return false;
        }

        if (!m_pGmMgr.Register(new GM_StopAuto()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StopMove()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_StopNpc()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_TeamInfo()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_TianTiAllServerTop()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_TianTiLocalServerTop()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_TimerInfo()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ToTopTower()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_TransferGuildLeader()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_UpdateAppliers()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_UpdateBlackAccounts()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_UpdateFriends()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_WinCampaign()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_WinScene()))
        {
            return false;
        }
        // From here on, the part after GM_ starts with a lowercase letter. Under ordinal order
        // these sort after every capitalized name, which is why they follow GM_WinScene.
        if (!m_pGmMgr.Register(new GM_changespecial()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_dolua()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_ecsaodang()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_edPW()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_edfree()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_serverai()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_thBaoBox()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_thBigBaoBox()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_thOpenHigh()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_thenter()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_thfight()))
        {
            return false;
        }
        if (!m_pGmMgr.Register(new GM_wssaodang()))
        {
            return false;
        }
        // Reached only when every registration above returned true.
        return true;
    }

	/// <summary>
	/// Returns the manager's flag unchanged and takes strReturnMessage from it; this class does no
	/// parsing or checking of its own. GM_AccountRename and the other handlers that cast pUserData
	/// with "as CCore" use the result without a null check, so those commands need the CCore as
	/// user data.
	/// </summary>
	public bool Execute(object pUserData, string strMessage, out string strReturnMessage)
    {
        return m_pGmMgr.Execute(pUserData, strMessage, out strReturnMessage);
    }

    /// <summary>
    /// Exposes the manager that Init fills and Execute calls. There is no setter, so callers cannot
    /// replace the instance through this property.
    /// </summary>
    public OBBENOR.CGMMgr GmMgr
    {
        get
        {
            return m_pGmMgr;
        }
    }

}
