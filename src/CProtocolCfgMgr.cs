/*
 * Keeps four registries of handler delegates keyed by numeric ID: plain protocol handlers,
 * before-send hooks, after-send hooks and RPC handlers. It also builds fixed catalogues of the
 * protocol and RPC IDs the client sends and receives, plus template objects for every protocol and
 * RPC. Every registry follows one pattern: Add creates the list for an ID on first use and appends
 * to it, Remove drops one matching delegate but leaves the list in place, and Get returns the
 * stored list itself or null for an ID never added. The catalogue and template methods share no
 * state with the registries; each call builds a fresh collection from hard-coded IDs. Every ID in
 * the send and receive sets is a key of one of the two template dictionaries, with a class of the
 * same name, so adding a message means editing a set and a template method together.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Implements IProtocolCfgMgr. One instance owns all four handler maps, and no method here clears a
/// map or deletes a key. A registration therefore lasts as long as the instance unless it is
/// removed one delegate at a time. No lock is taken anywhere, so calls on one instance must not run
/// on several threads at once.
/// </summary>
public class CProtocolCfgMgr : IProtocolCfgMgr
{
    /// <summary>
    /// Maps each ID passed to AddProtocolHandlerDelegate to its delegates, held in the order they
    /// were added. The map is private and only ever read by key, never enumerated, so the ascending
    /// key order of SortedDictionary affects nothing here beyond a lookup cost that grows with the
    /// logarithm of the number of distinct IDs.
    /// </summary>
    private SortedDictionary<uint, List<ProtocolHandlerDelegate>> m_oMapProtocolHandlerDelegate = new SortedDictionary<uint, List<ProtocolHandlerDelegate>>();
    /// <summary>
    /// Has the same shape as the handler map but holds SendProtocolHandlerDelegate values for the
    /// before-send hooks. The after-send hooks use the same delegate type but sit in a separate
    /// dictionary. One delegate can therefore be registered as a before hook, an after hook or both
    /// for one ID, and each registration is removed independently.
    /// </summary>
    private SortedDictionary<uint, List<SendProtocolHandlerDelegate>> m_oMapBeforeSendProtocolHandlerDelegate = new SortedDictionary<uint, List<SendProtocolHandlerDelegate>>();
    /// <summary>
    /// Holds the after-send hooks. It shares its value type with the before-send map but never its
    /// lists, so nothing done through the after-send methods changes what
    /// GetBeforeSendProtocolHandlerDelegate returns for the same ID.
    /// </summary>
    private SortedDictionary<uint, List<SendProtocolHandlerDelegate>> m_oMapAfterSendProtocolHandlerDelegate = new SortedDictionary<uint, List<SendProtocolHandlerDelegate>>();
    /// <summary>
    /// Keyed by RPC ID, the numbers GetAllRpcTemplate uses as keys. Because it is its own
    /// dictionary, an RPC ID that happened to equal a protocol ID would get a separate list here
    /// and would not mix with the protocol handlers for that number.
    /// </summary>
    private SortedDictionary<uint, List<RpcHandlerDelegate>> m_oMapRpcHandlerDelegate = new SortedDictionary<uint, List<RpcHandlerDelegate>>();

    /// <summary>
    /// Has nothing to set up: the field initializers create all four maps before this body runs. A
    /// fresh instance therefore answers every Get call with null, and the first Add for any ID is
    /// the one that creates its list.
    /// </summary>
    public CProtocolCfgMgr()
    {
    }

    #region 发包前处理委托
    /// <summary>
    /// Appends the delegate to the before-send list for the ID, creating the list on first use.
    /// Duplicates are not checked. Adding the same delegate twice for ID 183 leaves a list of count
    /// 2, and whatever walks that list sees it twice. A null delegate is stored as given, since
    /// List.Add accepts null.
    /// </summary>
    public void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // A list is created only when the key is absent. Assigning a new list to a key that
        // already exists would throw away every delegate registered for that ID so far.
        if (!m_oMapBeforeSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID] = new List<SendProtocolHandlerDelegate>();
        }

        // Goes back through the indexer after the branch, so it always reaches the list now stored
        // in the map, whether that list was created just above or by an earlier call.
        m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID].Add(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Removes only the first entry equal to the given delegate. Equality is delegate equality:
    /// same target object and same method. With the same delegate added twice for ID 183, one call
    /// leaves count 1. A delegate that was never added is ignored, because the bool that
    /// List.Remove returns is dropped.
    /// </summary>
    public void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // An unknown ID returns early. Without this check the indexer would throw
        // KeyNotFoundException for an ID that was never added.
        if (!m_oMapBeforeSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return;
        }

        // The list stays in the map even when this call empties it. Later Get calls for the ID
        // then return an empty list rather than null, and the key remains for the life of the
        // instance.
        m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID].Remove(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so Add, Remove or direct edits by a caller
    /// change what every holder of the reference sees. Null means the ID was never registered. An
    /// empty list means it was registered and then emptied, so a caller has to handle both before
    /// iterating.
    /// </summary>
    public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID)
    {
        // A miss returns null instead of an empty list, so no list is allocated for an ID that has
        // no before-send hooks.
        if (!m_oMapBeforeSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return null;
        }

        // Because the live list is handed out, a caller that walks it with foreach while a hook
        // for the same ID is added or removed gets InvalidOperationException from List's
        // enumerator. Walking a copy does not throw.
        return m_oMapBeforeSendProtocolHandlerDelegate[dwProtocolID];
    }

    #endregion

    #region 发包后处理委托
    /// <summary>
    /// Mirrors AddBeforeSendProtocolHandlerDelegate for the after-send map. Registering a delegate
    /// here leaves the before-send list for the same ID untouched, and the reverse holds as well.
    /// </summary>
    public void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // Only the first Add for an ID creates its list. Two Adds for ID 501 produce one list of
        // two entries, not two lists.
        if (!m_oMapAfterSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID] = new List<SendProtocolHandlerDelegate>();
        }

        // Entries keep registration order. If hook a is added before hook b for one ID, index 0 of
        // the returned list is a.
        m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID].Add(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Removes from the after-send map only; the same delegate registered as a before-send hook for
    /// that ID stays there. A separately written lambda compiles to a different method and never
    /// equals the delegate that was added, so removal needs the same delegate reference, or one
    /// made from the same method and target.
    /// </summary>
    public void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // An ID with no after-send list returns without touching the map, so removing from an
        // unknown ID neither throws nor creates an empty entry.
        if (!m_oMapAfterSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return;
        }

        // Matching works on delegate equality, not on reference identity. Two delegates created
        // separately from the same instance method on the same object compare equal, so either one
        // removes the other.
        m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID].Remove(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Follows the same contract as the before-send getter: null when no hook was ever added for
    /// the ID, otherwise the live list, which may be empty after removals.
    /// </summary>
    public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID)
    {
        // A lookup miss is the only path that returns null. Once any after-send hook has been
        // added for an ID, this method never returns null for it again, even after that hook is
        // removed.
        if (!m_oMapAfterSendProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return null;
        }

        // The returned list is the one Add and Remove edit. A reference taken before a later Add
        // already shows the new hook, with no second Get needed.
        return m_oMapAfterSendProtocolHandlerDelegate[dwProtocolID];
    }
    #endregion

    #region 收包处理委托
    /// <summary>
    /// Handlers for one ID build up in registration order, so in the list from
    /// GetProtocolHandlerDelegate the earliest registration is at index 0. This class never calls
    /// the handlers; it only stores them.
    /// </summary>
    public void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // The first registration for an ID allocates its list. Later ones reuse it, so the map
        // holds one entry per distinct ID however many handlers share that ID.
        if (!m_oMapProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            m_oMapProtocolHandlerDelegate[dwProtocolID] = new List<ProtocolHandlerDelegate>();
        }

        // A handler already in the list is added again rather than skipped. Any code that runs the
        // list calls it once per entry.
        m_oMapProtocolHandlerDelegate[dwProtocolID].Add(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// The handlers that remain keep their relative order, because List.Remove shifts later entries
    /// down by one. Removing b from [a, b, c] leaves [a, c].
    /// </summary>
    public void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate)
    {
        // An unregistered ID is a silent no-op. There is no way to tell from the caller's side
        // whether anything was removed.
        if (!m_oMapProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return;
        }

        // The ID's list stays in the map even when it becomes empty, so later calls to
        // AddProtocolHandlerDelegate for that ID append to this same list object.
        m_oMapProtocolHandlerDelegate[dwProtocolID].Remove(oProtocolHandlerDelegate);
    }

    /// <summary>
    /// Returns null for an ID never registered, otherwise the live list, possibly empty. Code that
    /// receives it must check for null before reading Count or enumerating.
    /// </summary>
    public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID)
    {
        // The key check comes before the indexer, because SortedDictionary's indexer throws
        // KeyNotFoundException on a missing key.
        if (!m_oMapProtocolHandlerDelegate.ContainsKey(dwProtocolID))
        {
            return null;
        }

        // Handing out the list lets callers read it without a copy. It also means a caller's Clear
        // or Add changes the registry itself.
        return m_oMapProtocolHandlerDelegate[dwProtocolID];
    }
    #endregion

    #region RPC处理委托
    /// <summary>
    /// Uses the same append-on-first-use logic as the protocol maps, keyed by RPC ID. Nothing here
    /// checks which catalogue an ID belongs to, so a handler added under a number from
    /// GetAllProtocolTemplate still lands in this RPC map.
    /// </summary>
    public void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
    {
        // The first registration for an RPC ID creates its list, and later ones append. Two
        // handlers added for 645 share one list of count 2.
        if (!m_oMapRpcHandlerDelegate.ContainsKey(dwRpcID))
        {
            m_oMapRpcHandlerDelegate[dwRpcID] = new List<RpcHandlerDelegate>();
        }

        // Duplicates and null are kept, as in the other maps, so the list length equals the number
        // of Add calls for that ID minus the removals that matched.
        m_oMapRpcHandlerDelegate[dwRpcID].Add(oRpcHandlerDelegate);
    }

    /// <summary>
    /// Takes out at most one occurrence of the delegate, the earliest one, from the RPC map. A
    /// delegate that is not present leaves the list unchanged.
    /// </summary>
    public void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate)
    {
        // An RPC ID that never had a handler returns here instead of throwing, and no empty list
        // is created for it.
        if (!m_oMapRpcHandlerDelegate.ContainsKey(dwRpcID))
        {
            return;
        }

        // The list is kept even when it empties, so GetRpcHandlerDelegate then returns an empty
        // list for this ID instead of null.
        m_oMapRpcHandlerDelegate[dwRpcID].Remove(oRpcHandlerDelegate);
    }

    /// <summary>
    /// Same contract as the other getters: null only for an ID never registered, otherwise the live
    /// list. A caller holding the list sees later Add and Remove calls for that ID.
    /// </summary>
    public List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID)
    {
        // A miss gives null, so callers that treat null and empty the same way must check for
        // both.
        if (!m_oMapRpcHandlerDelegate.ContainsKey(dwRpcID))
        {
            return null;
        }

        // The caller gets the stored list, so enumerating it with foreach while a handler for the
        // same RPC ID is added or removed throws InvalidOperationException.
        return m_oMapRpcHandlerDelegate[dwRpcID];
    }
    #endregion

    #region 客户端发出的协议ID列表
    /// <summary>
    /// Builds a new set on every call from hard-coded IDs. A caller can modify the result without
    /// affecting later calls, and each call pays for building the set again. The set mixes two
    /// kinds of ID: the Ptc-named entries are keys of GetAllProtocolTemplate, and the Rpc-named
    /// entries are keys of GetAllRpcTemplate, with a class of the same name.
    /// </summary>
    public OBBENOR.SortedSet<uint> GetSendProtocolInfo()
    {
        // The entries are grouped by name prefix and sorted alphabetically by name within each
        // group, not by number. A new ID goes beside its name, and its number has to be checked
        // against the template methods by hand.
        OBBENOR.SortedSet<uint> allClientSendIDs = new OBBENOR.SortedSet<uint>();
        // From here through the PtcC2G entries, the IDs match the PtcC2G block of
        // GetAllProtocolTemplate entry for entry and in the same order. An ID added here without a
        // template entry has no object to look up there.
        allClientSendIDs.Add(713); // PtcC2GAck_SpeedHackDetector
        allClientSendIDs.Add(501); // PtcC2GNtf_CancelSkill
        allClientSendIDs.Add(502); // PtcC2GNtf_CastSkillSection
        allClientSendIDs.Add(128); // PtcC2GNtf_NtfGroundDelta
        allClientSendIDs.Add(690); // PtcC2GNtf_SetMissionStart
        allClientSendIDs.Add(473); // PtcC2GNtf_SetNotifyTag
        allClientSendIDs.Add(129); // PtcC2GNtf_StartServerAI
        allClientSendIDs.Add(127); // PtcC2GNtf_SyncUnitPosition
        allClientSendIDs.Add(703); // PtcC2GNtf_UpdateOnlineRewardsTime
        allClientSendIDs.Add(788); // PtcC2GReq_ActivityPackage
        allClientSendIDs.Add(454); // PtcC2GReq_ActivityReceive
        allClientSendIDs.Add(606); // PtcC2GReq_AutoAddKungfu
        allClientSendIDs.Add(491); // PtcC2GReq_AutoEquipLevelup
        allClientSendIDs.Add(602); // PtcC2GReq_AutoSkillLevelup
        allClientSendIDs.Add(585); // PtcC2GReq_BuyAttrForTowers
        allClientSendIDs.Add(463); // PtcC2GReq_BuyExpMedicine
        allClientSendIDs.Add(671); // PtcC2GReq_BuyFestivalItem
        allClientSendIDs.Add(733); // PtcC2GReq_BuyFestivalPackage
        allClientSendIDs.Add(560); // PtcC2GReq_BuyFund
        allClientSendIDs.Add(456); // PtcC2GReq_BuyPackage
        allClientSendIDs.Add(160); // PtcC2GReq_BuySkillPoint
        allClientSendIDs.Add(534); // PtcC2GReq_BuyVipPackage
        allClientSendIDs.Add(353); // PtcC2GReq_BuyZhengBaTimes
        allClientSendIDs.Add(364); // PtcC2GReq_CancelShowBonus
        allClientSendIDs.Add(396); // PtcC2GReq_ChangeEnChouType
        allClientSendIDs.Add(133); // PtcC2GReq_ChangeHero
        allClientSendIDs.Add(708); // PtcC2GReq_ChangeThemeShop
        allClientSendIDs.Add(434); // PtcC2GReq_ChargeReward
        allClientSendIDs.Add(410); // PtcC2GReq_CheckBaoBox
        allClientSendIDs.Add(154); // PtcC2GReq_CheckBiaoChe
        allClientSendIDs.Add(425); // PtcC2GReq_CheckBigBaoBox
        allClientSendIDs.Add(494); // PtcC2GReq_DayReceive
        allClientSendIDs.Add(170); // PtcC2GReq_DeleteMail
        allClientSendIDs.Add(530); // PtcC2GReq_DrawBoxPrize
        allClientSendIDs.Add(751); // PtcC2GReq_EnchantSublimate
        allClientSendIDs.Add(735); // PtcC2GReq_EnterGuildBossMap
        allClientSendIDs.Add(139); // PtcC2GReq_EnterScene
        allClientSendIDs.Add(388); // PtcC2GReq_EnterTaoHua
        allClientSendIDs.Add(673); // PtcC2GReq_FestivalExchange
        allClientSendIDs.Add(478); // PtcC2GReq_FinishArena
        allClientSendIDs.Add(412); // PtcC2GReq_FinishRevenge
        allClientSendIDs.Add(352); // PtcC2GReq_FinishZhengBa
        allClientSendIDs.Add(562); // PtcC2GReq_GetFundPrize
        allClientSendIDs.Add(173); // PtcC2GReq_GetMailAttachment
        allClientSendIDs.Add(591); // PtcC2GReq_GetRandomBuffList
        allClientSendIDs.Add(152); // PtcC2GReq_GetRevengeTeam
        allClientSendIDs.Add(785); // PtcC2GReq_Give7DayHongBao
        allClientSendIDs.Add(536); // PtcC2GReq_GiveChargePackage
        allClientSendIDs.Add(546); // PtcC2GReq_GiveForeverCardPackage
        allClientSendIDs.Add(543); // PtcC2GReq_GiveMonthCardPackage
        allClientSendIDs.Add(786); // PtcC2GReq_GiveSpendYuanBaoFestivalPackage
        allClientSendIDs.Add(435); // PtcC2GReq_GiveSumChargePackage
        allClientSendIDs.Add(796); // PtcC2GReq_GuildBossFail
        allClientSendIDs.Add(163); // PtcC2GReq_HeroCalling
        allClientSendIDs.Add(772); // PtcC2GReq_HeroDecompose
        allClientSendIDs.Add(524); // PtcC2GReq_HeroInherit
        allClientSendIDs.Add(654); // PtcC2GReq_HideVip
        allClientSendIDs.Add(667); // PtcC2GReq_JumpTower
        allClientSendIDs.Add(527); // PtcC2GReq_KungfuFragmentExchange
        allClientSendIDs.Add(715); // PtcC2GReq_LearnYokeSkill
        allClientSendIDs.Add(729); // PtcC2GReq_LevelupSuit
        allClientSendIDs.Add(192); // PtcC2GReq_Lottery
        allClientSendIDs.Add(157); // PtcC2GReq_NewJieBiaoTarget
        allClientSendIDs.Add(646); // PtcC2GReq_OneClickEnchant
        allClientSendIDs.Add(669); // PtcC2GReq_OpenFestivalItem
        allClientSendIDs.Add(423); // PtcC2GReq_OpenHighTaoHua
        allClientSendIDs.Add(589); // PtcC2GReq_OpenTowersStarBox
        allClientSendIDs.Add(373); // PtcC2GReq_PickHuBiaoEvent
        allClientSendIDs.Add(303); // PtcC2GReq_PurchaseArenaFightTimes
        allClientSendIDs.Add(372); // PtcC2GReq_ReFreshYaBiaoData
        allClientSendIDs.Add(168); // PtcC2GReq_ReadMail
        allClientSendIDs.Add(220); // PtcC2GReq_RenameAccount
        allClientSendIDs.Add(418); // PtcC2GReq_RequestRefreshTaohua
        allClientSendIDs.Add(306); // PtcC2GReq_ResetArenaFightCD
        allClientSendIDs.Add(580); // PtcC2GReq_ResetHundredsTowers
        allClientSendIDs.Add(476); // PtcC2GReq_ResetSaoDang
        allClientSendIDs.Add(774); // PtcC2GReq_ReviveHero
        allClientSendIDs.Add(428); // PtcC2GReq_SaoDangEnChou
        allClientSendIDs.Add(700); // PtcC2GReq_SaoDangTower
        allClientSendIDs.Add(496); // PtcC2GReq_SaoDangWuShuang
        allClientSendIDs.Add(540); // PtcC2GReq_SaveRelatedLogInfo
        allClientSendIDs.Add(584); // PtcC2GReq_SaveTowersInfo
        allClientSendIDs.Add(421); // PtcC2GReq_SaveTutorialInfo
        allClientSendIDs.Add(324); // PtcC2GReq_SetRobTeam
        allClientSendIDs.Add(618); // PtcC2GReq_SetTianTiHeroID
        allClientSendIDs.Add(447); // PtcC2GReq_Sign
        allClientSendIDs.Add(329); // PtcC2GReq_StartJieBiao
        allClientSendIDs.Add(368); // PtcC2GReq_StartRevenge
        allClientSendIDs.Add(323); // PtcC2GReq_StartYaBiao
        allClientSendIDs.Add(609); // PtcC2GReq_TiliReceive
        allClientSendIDs.Add(582); // PtcC2GReq_ToTheTopTower
        allClientSendIDs.Add(795); // PtcC2GReq_UpdateAiState
        allClientSendIDs.Add(696); // PtcC2GReq_WinOneTowerLayer
        allClientSendIDs.Add(753); // PtcC2GReq_ZhengBaSaoDang
        // The PtcC2M block starts here. It continues the one-to-one, same-order pairing with
        // GetAllProtocolTemplate.
        allClientSendIDs.Add(226); // PtcC2MAck_FriendApplication
        allClientSendIDs.Add(280); // PtcC2MAck_QueueEnterSceneConfirm
        allClientSendIDs.Add(254); // PtcC2MNtf_AnswerInvite
        allClientSendIDs.Add(187); // PtcC2MNtf_ChatMsgRead
        allClientSendIDs.Add(393); // PtcC2MNtf_UploadDump
        allClientSendIDs.Add(522); // PtcC2MReq_AcceptApply
        allClientSendIDs.Add(228); // PtcC2MReq_AddAccountToBlackList
        allClientSendIDs.Add(230); // PtcC2MReq_ApplyForFriend
        allClientSendIDs.Add(308); // PtcC2MReq_ApplyForFriendByName
        // 815 and 804 share the InviteFight theme but are different kinds: 815 is a protocol with
        // a template in GetAllProtocolTemplate, while 804 further down is an RPC whose template is
        // in GetAllRpcTemplate.
        allClientSendIDs.Add(815); // PtcC2MReq_CancelInviteFight
        allClientSendIDs.Add(246); // PtcC2MReq_ChangeTeamLeader
        allClientSendIDs.Add(183); // PtcC2MReq_Chat
        allClientSendIDs.Add(366); // PtcC2MReq_CloseZhengBa
        allClientSendIDs.Add(142); // PtcC2MReq_GMMessage
        allClientSendIDs.Add(248); // PtcC2MReq_GetApplyList
        allClientSendIDs.Add(665); // PtcC2MReq_GetCurrentTowersRank
        allClientSendIDs.Add(564); // PtcC2MReq_GetFundSaleNumber
        allClientSendIDs.Add(677); // PtcC2MReq_GetHeroInfo
        allClientSendIDs.Add(300); // PtcC2MReq_GetMatchInfo
        allClientSendIDs.Add(727); // PtcC2MReq_GetMyCollection
        allClientSendIDs.Add(566); // PtcC2MReq_GetNationalWelfare
        allClientSendIDs.Add(343); // PtcC2MReq_GetRankInfo
        allClientSendIDs.Add(175); // PtcC2MReq_GetRankList
        allClientSendIDs.Add(247); // PtcC2MReq_GetTeamSetting
        allClientSendIDs.Add(177); // PtcC2MReq_GetTheFirstRank
        allClientSendIDs.Add(614); // PtcC2MReq_GetTianTiRank
        allClientSendIDs.Add(361); // PtcC2MReq_GetZhengBaInfo
        allClientSendIDs.Add(442); // PtcC2MReq_GroupChallengeReady
        allClientSendIDs.Add(687); // PtcC2MReq_KickCollection
        allClientSendIDs.Add(244); // PtcC2MReq_KickoutTeam
        allClientSendIDs.Add(123); // PtcC2MReq_LeaveScene
        allClientSendIDs.Add(243); // PtcC2MReq_LeaveTeam
        allClientSendIDs.Add(510); // PtcC2MReq_NewbieCard
        allClientSendIDs.Add(604); // PtcC2MReq_OpenDefendBossBox
        // This entry is the protocol 275, and the RPC part below holds a separate
        // RpcC2MReq_QueueCancel under 289. Two classes with the same suffix carry different
        // numbers and live in different template dictionaries.
        allClientSendIDs.Add(275); // PtcC2MReq_QueueCancel
        allClientSendIDs.Add(679); // PtcC2MReq_QuitCollection
        allClientSendIDs.Add(471); // PtcC2MReq_ReadBattleInfo
        allClientSendIDs.Add(533); // PtcC2MReq_RejectAllApply
        allClientSendIDs.Add(532); // PtcC2MReq_RejectApply
        allClientSendIDs.Add(229); // PtcC2MReq_RemoveAccountFromBlackList
        allClientSendIDs.Add(227); // PtcC2MReq_RemoveFriend
        allClientSendIDs.Add(241); // PtcC2MReq_SendJoinTeamRequest
        allClientSendIDs.Add(242); // PtcC2MReq_SendJoinTeamRequestByRoleID
        allClientSendIDs.Add(240); // PtcC2MReq_SendTeamInvite
        allClientSendIDs.Add(349); // PtcC2MReq_SetArenaTeam
        allClientSendIDs.Add(736); // PtcC2MReq_SetGuildBossMessage
        allClientSendIDs.Add(439); // PtcC2MReq_SetLeaderMessage
        allClientSendIDs.Add(722); // PtcC2MReq_StopKaiFengMatch
        allClientSendIDs.Add(526); // PtcC2MReq_TakeKaiFengReward
        allClientSendIDs.Add(262); // PtcC2MReq_TeamChangeName
        allClientSendIDs.Add(261); // PtcC2MReq_TeamChangeSetting
        // The two PtcC2R IDs close the protocol part of the set. Counting back to the first entry
        // gives 147 protocol IDs, the same number as the client-sent block of
        // GetAllProtocolTemplate.
        allClientSendIDs.Add(203); // PtcC2RReq_Login
        allClientSendIDs.Add(116); // PtcC2RReq_Logout
        // From here to the end of the method every ID is an RPC ID. They match GetAllRpcTemplate
        // entry for entry, 95 in each, in the same order. They share this one set with the
        // protocol IDs above, so the set alone does not say which template dictionary to look in.
        allClientSendIDs.Add(629); // RpcC2BReq_GetAllServerTianTiTopAccount
        allClientSendIDs.Add(723); // RpcC2GReq_BuyLevelReward
        allClientSendIDs.Add(216); // RpcC2GReq_BuyTiLi
        // The RPC 500 sits next to the protocols 501 and 502 from the first block. The numbering
        // runs across both kinds rather than in separate ranges.
        allClientSendIDs.Add(500); // RpcC2GReq_CastSkillBegin
        allClientSendIDs.Add(406); // RpcC2GReq_DianJin
        allClientSendIDs.Add(422); // RpcC2GReq_DoEnchant
        allClientSendIDs.Add(218); // RpcC2GReq_DrawTaskPrize
        allClientSendIDs.Add(212); // RpcC2GReq_EquipLevelup
        allClientSendIDs.Add(213); // RpcC2GReq_EquipRefining
        allClientSendIDs.Add(134); // RpcC2GReq_FinishScene
        allClientSendIDs.Add(694); // RpcC2GReq_GetDefendKaiFengFinalReward
        allClientSendIDs.Add(693); // RpcC2GReq_GetDefendKaiFengInfo
        allClientSendIDs.Add(692); // RpcC2GReq_GetDefendKaiFengSpecialReward
        allClientSendIDs.Add(748); // RpcC2GReq_GetGuildBossHeroList
        allClientSendIDs.Add(704); // RpcC2GReq_GetOnlineRewards
        allClientSendIDs.Add(820); // RpcC2GReq_GetUnlockFeatureRewards
        allClientSendIDs.Add(214); // RpcC2GReq_HeroEvolution
        allClientSendIDs.Add(211); // RpcC2GReq_HeroLevelup
        allClientSendIDs.Add(204); // RpcC2GReq_ItemBag
        allClientSendIDs.Add(210); // RpcC2GReq_KungfuCompound
        allClientSendIDs.Add(209); // RpcC2GReq_KungfuLevelup
        allClientSendIDs.Add(208); // RpcC2GReq_LearnKungfu
        allClientSendIDs.Add(420); // RpcC2GReq_MeridianUp
        allClientSendIDs.Add(205); // RpcC2GReq_OpenShop
        allClientSendIDs.Add(416); // RpcC2GReq_OpenStarBaoBox
        allClientSendIDs.Add(645); // RpcC2GReq_Ping
        allClientSendIDs.Add(290); // RpcC2GReq_QueueApply
        allClientSendIDs.Add(207); // RpcC2GReq_RefreshShop
        allClientSendIDs.Add(405); // RpcC2GReq_SaoDang
        allClientSendIDs.Add(206); // RpcC2GReq_ShopBuyItem
        allClientSendIDs.Add(215); // RpcC2GReq_SkillLevelup
        allClientSendIDs.Add(380); // RpcC2MAck_ApplyForguild
        allClientSendIDs.Add(557); // RpcC2MNtf_AnswerGroupInvite
        allClientSendIDs.Add(686); // RpcC2MReq_AnswerCollection
        allClientSendIDs.Add(816); // RpcC2MReq_AnswerFight
        allClientSendIDs.Add(379); // RpcC2MReq_ApplyForGuild
        allClientSendIDs.Add(313); // RpcC2MReq_BlockChannel
        allClientSendIDs.Add(314); // RpcC2MReq_BlockVoice
        allClientSendIDs.Add(384); // RpcC2MReq_ChangeGuildMemberTitle
        allClientSendIDs.Add(390); // RpcC2MReq_ChangeGuildNotice
        allClientSendIDs.Add(387); // RpcC2MReq_ChangeGuildSetting
        allClientSendIDs.Add(688); // RpcC2MReq_CreateCollection
        allClientSendIDs.Add(575); // RpcC2MReq_CreateGroup
        allClientSendIDs.Add(315); // RpcC2MReq_CreateGuild
        allClientSendIDs.Add(682); // RpcC2MReq_DefendKaiFengMatch
        allClientSendIDs.Add(725); // RpcC2MReq_Define
        allClientSendIDs.Add(386); // RpcC2MReq_DismissGuild
        allClientSendIDs.Add(224); // RpcC2MReq_FindGMInfo
        allClientSendIDs.Add(699); // RpcC2MReq_ForbidTalk
        allClientSendIDs.Add(309); // RpcC2MReq_GetAppliers
        allClientSendIDs.Add(310); // RpcC2MReq_GetBlackAccounts
        allClientSendIDs.Add(427); // RpcC2MReq_GetChargeSn
        allClientSendIDs.Add(691); // RpcC2MReq_GetCollectionDetail
        allClientSendIDs.Add(681); // RpcC2MReq_GetCollectionList
        allClientSendIDs.Add(231); // RpcC2MReq_GetFriends
        allClientSendIDs.Add(576); // RpcC2MReq_GetGroupInfo
        allClientSendIDs.Add(577); // RpcC2MReq_GetGroupList
        allClientSendIDs.Add(402); // RpcC2MReq_GetGuildApplierList
        allClientSendIDs.Add(738); // RpcC2MReq_GetGuildBossDetail
        allClientSendIDs.Add(741); // RpcC2MReq_GetGuildBossRankList
        allClientSendIDs.Add(742); // RpcC2MReq_GetGuildBossStatus
        allClientSendIDs.Add(740); // RpcC2MReq_GetGuildBossTopRank
        allClientSendIDs.Add(451); // RpcC2MReq_GetGuildConstructData
        allClientSendIDs.Add(404); // RpcC2MReq_GetGuildForApplyDataByName
        allClientSendIDs.Add(378); // RpcC2MReq_GetGuildListForApply
        allClientSendIDs.Add(392); // RpcC2MReq_GetGuildMsgList
        allClientSendIDs.Add(467); // RpcC2MReq_GetGuildOfAccount
        allClientSendIDs.Add(445); // RpcC2MReq_GetGuildRankFullData
        allClientSendIDs.Add(578); // RpcC2MReq_GetInviteList
        allClientSendIDs.Add(459); // RpcC2MReq_GetLocalServerTianTiTopAccount
        allClientSendIDs.Add(579); // RpcC2MReq_GetMyGroup
        allClientSendIDs.Add(383); // RpcC2MReq_GetMyGuild
        allClientSendIDs.Add(297); // RpcC2MReq_GetQueueList
        allClientSendIDs.Add(311); // RpcC2MReq_GetRecommandFriends
        allClientSendIDs.Add(595); // RpcC2MReq_GroupChallenge
        allClientSendIDs.Add(596); // RpcC2MReq_GroupSetting
        allClientSendIDs.Add(436); // RpcC2MReq_GuildConstruct
        allClientSendIDs.Add(684); // RpcC2MReq_InviteCollectionMember
        allClientSendIDs.Add(804); // RpcC2MReq_InviteFight
        allClientSendIDs.Add(689); // RpcC2MReq_JoinCollection
        allClientSendIDs.Add(597); // RpcC2MReq_JoinGroup
        allClientSendIDs.Add(381); // RpcC2MReq_KickoutGuildMember
        allClientSendIDs.Add(382); // RpcC2MReq_LeaveGuild
        allClientSendIDs.Add(263); // RpcC2MReq_QueryTeam
        allClientSendIDs.Add(289); // RpcC2MReq_QueueCancel
        allClientSendIDs.Add(702); // RpcC2MReq_SendMailToMember
        allClientSendIDs.Add(598); // RpcC2MReq_SetDefendHero
        allClientSendIDs.Add(221); // RpcC2MReq_SetHeadImageID
        allClientSendIDs.Add(222); // RpcC2MReq_SetSex
        allClientSendIDs.Add(599); // RpcC2MReq_SingleChallenge
        allClientSendIDs.Add(569); // RpcC2MReq_StartDefendInvite
        allClientSendIDs.Add(558); // RpcC2MReq_StartGroupInvite
        allClientSendIDs.Add(728); // RpcC2MReq_TakeGuildBossReward
        allClientSendIDs.Add(449); // RpcC2MReq_TakeGuildConstructReward
        allClientSendIDs.Add(385); // RpcC2MReq_TransferGuildLeader

        // The caller gets the only reference to this set; the class keeps no copy, so the next
        // call builds an equal but separate set.
        return allClientSendIDs;
    }
    #endregion

    #region 客户端收到的协议ID列表
    /// <summary>
    /// Like GetSendProtocolInfo, builds a fresh set on each call. It holds protocol IDs only, with
    /// no Rpc-named entry, and each one is a key of GetAllProtocolTemplate with a class of the same
    /// name. Its 256 entries plus the 147 protocol IDs of the send set make up all 403 keys of that
    /// template dictionary.
    /// </summary>
    public OBBENOR.SortedSet<uint> GetRecvProtocolInfo()
    {
        OBBENOR.SortedSet<uint> allClientRecvIDs = new OBBENOR.SortedSet<uint>();
        // The single PtcB2C entry comes first here, and it is also the first entry of
        // GetAllProtocolTemplate, ahead of the client-sent protocols.
        allClientRecvIDs.Add(398); // PtcB2CNtf_GetAllAccountBriefInfo
        // Many entries in this PtcG2CAck block share a name suffix with a request in the send set
        // and sit one number above it: 788 PtcC2GReq_ActivityPackage is sent and 789 is listed
        // here. The numbers are not always adjacent, though; the sent 152 GetRevengeTeam pairs by
        // name with 375 here.
        allClientRecvIDs.Add(789); // PtcG2CAck_ActivityPackage
        allClientRecvIDs.Add(455); // PtcG2CAck_ActivityReceive
        allClientRecvIDs.Add(657); // PtcG2CAck_AddChargeTiLi
        allClientRecvIDs.Add(607); // PtcG2CAck_AutoAddKungfu
        allClientRecvIDs.Add(492); // PtcG2CAck_AutoEquipLevelup
        allClientRecvIDs.Add(603); // PtcG2CAck_AutoSkillLevelup
        allClientRecvIDs.Add(586); // PtcG2CAck_BuyAttrForTowers
        allClientRecvIDs.Add(464); // PtcG2CAck_BuyExpMedicine
        allClientRecvIDs.Add(672); // PtcG2CAck_BuyFestivalItem
        allClientRecvIDs.Add(755); // PtcG2CAck_BuyFestivalPackage
        allClientRecvIDs.Add(561); // PtcG2CAck_BuyFund
        allClientRecvIDs.Add(453); // PtcG2CAck_BuyPackage
        allClientRecvIDs.Add(161); // PtcG2CAck_BuySkillPoint
        allClientRecvIDs.Add(535); // PtcG2CAck_BuyVipPackage
        allClientRecvIDs.Add(354); // PtcG2CAck_BuyZhengBaTimes
        allClientRecvIDs.Add(468); // PtcG2CAck_CancelShowBonus
        allClientRecvIDs.Add(397); // PtcG2CAck_ChangeEnChouType
        allClientRecvIDs.Add(709); // PtcG2CAck_ChangeThemeShop
        allClientRecvIDs.Add(411); // PtcG2CAck_CheckBaoBox
        allClientRecvIDs.Add(155); // PtcG2CAck_CheckBiaoChe
        allClientRecvIDs.Add(426); // PtcG2CAck_CheckBigBaoBox
        allClientRecvIDs.Add(495); // PtcG2CAck_DayReceive
        allClientRecvIDs.Add(171); // PtcG2CAck_DeleteMail
        allClientRecvIDs.Add(531); // PtcG2CAck_DrawBoxPrize
        allClientRecvIDs.Add(752); // PtcG2CAck_EnchantSublimate
        allClientRecvIDs.Add(389); // PtcG2CAck_EnterTaoHua
        allClientRecvIDs.Add(674); // PtcG2CAck_FestivalExchange
        allClientRecvIDs.Add(563); // PtcG2CAck_GetFundPrize
        allClientRecvIDs.Add(174); // PtcG2CAck_GetMailAttachment
        allClientRecvIDs.Add(592); // PtcG2CAck_GetRandomBuffList
        allClientRecvIDs.Add(375); // PtcG2CAck_GetRevengeTeam
        allClientRecvIDs.Add(793); // PtcG2CAck_Give7DayHongBao
        allClientRecvIDs.Add(537); // PtcG2CAck_GiveChargePackage
        allClientRecvIDs.Add(547); // PtcG2CAck_GiveForeverCardPackage
        allClientRecvIDs.Add(544); // PtcG2CAck_GiveMonthCardPackage
        allClientRecvIDs.Add(787); // PtcG2CAck_GiveSpendYuanBaoFestivalPackage
        allClientRecvIDs.Add(541); // PtcG2CAck_GiveSumChargePackage
        allClientRecvIDs.Add(164); // PtcG2CAck_HeroCalling
        allClientRecvIDs.Add(773); // PtcG2CAck_HeroDecompose
        allClientRecvIDs.Add(525); // PtcG2CAck_HeroInherit
        allClientRecvIDs.Add(668); // PtcG2CAck_JumpTower
        allClientRecvIDs.Add(528); // PtcG2CAck_KungfuFragmentExchange
        allClientRecvIDs.Add(716); // PtcG2CAck_LearnYokeSkill
        allClientRecvIDs.Add(730); // PtcG2CAck_LevelupSuit
        allClientRecvIDs.Add(193); // PtcG2CAck_Lottery
        allClientRecvIDs.Add(328); // PtcG2CAck_NewJieBiaoTarget
        allClientRecvIDs.Add(647); // PtcG2CAck_OneClickEnchant
        allClientRecvIDs.Add(670); // PtcG2CAck_OpenFestivalItem
        allClientRecvIDs.Add(424); // PtcG2CAck_OpenHighTaoHua
        allClientRecvIDs.Add(590); // PtcG2CAck_OpenTowersStarBox
        allClientRecvIDs.Add(374); // PtcG2CAck_PickHuBiaoEvent
        allClientRecvIDs.Add(304); // PtcG2CAck_PurchaseArenaFightTimes
        allClientRecvIDs.Add(169); // PtcG2CAck_ReadMail
        allClientRecvIDs.Add(419); // PtcG2CAck_RequestRefreshTaohua
        allClientRecvIDs.Add(307); // PtcG2CAck_ResetArenaFightCD
        allClientRecvIDs.Add(581); // PtcG2CAck_ResetHundredsTowers
        allClientRecvIDs.Add(483); // PtcG2CAck_ResetSaoDang
        allClientRecvIDs.Add(429); // PtcG2CAck_SaoDangEnChou
        allClientRecvIDs.Add(701); // PtcG2CAck_SaoDangTower
        allClientRecvIDs.Add(497); // PtcG2CAck_SaoDangWuShuang
        allClientRecvIDs.Add(499); // PtcG2CAck_Sign
        allClientRecvIDs.Add(369); // PtcG2CAck_StartRevenge
        // StartYaBiao shows the gap the other way: the sent request is 323, while the ack with the
        // same suffix is 153, a lower number.
        allClientRecvIDs.Add(153); // PtcG2CAck_StartYaBiao
        allClientRecvIDs.Add(610); // PtcG2CAck_TiliReceive
        allClientRecvIDs.Add(583); // PtcG2CAck_ToTheTopTower
        allClientRecvIDs.Add(697); // PtcG2CAck_WinOneTowerLayer
        allClientRecvIDs.Add(754); // PtcG2CAck_ZhengBaSaoDang
        allClientRecvIDs.Add(407); // PtcG2CNtf_AccountDianJinInfo
        allClientRecvIDs.Add(414); // PtcG2CNtf_AccountGuildContribution
        allClientRecvIDs.Add(417); // PtcG2CNtf_AddStarBaoBoxInfo
        allClientRecvIDs.Add(124); // PtcG2CNtf_AddUnitToScene
        allClientRecvIDs.Add(639); // PtcG2CNtf_AfterEnterScene
        allClientRecvIDs.Add(217); // PtcG2CNtf_AttributeChanged
        allClientRecvIDs.Add(188); // PtcG2CNtf_BattleDrops
        allClientRecvIDs.Add(554); // PtcG2CNtf_BuffDOT
        allClientRecvIDs.Add(630); // PtcG2CNtf_BuffImmunize
        allClientRecvIDs.Add(572); // PtcG2CNtf_BuffReset
        allClientRecvIDs.Add(465); // PtcG2CNtf_BuffStart
        allClientRecvIDs.Add(553); // PtcG2CNtf_BuffStop
        allClientRecvIDs.Add(181); // PtcG2CNtf_BuyTiLiCountChange
        allClientRecvIDs.Add(503); // PtcG2CNtf_CastSkillBegin
        allClientRecvIDs.Add(505); // PtcG2CNtf_CastSkillEnd
        // CastSkillSection is 502 when sent and 504 here, so the same name in both sets does not
        // mean the same ID, and each set has to be given its own number.
        allClientRecvIDs.Add(504); // PtcG2CNtf_CastSkillSection
        allClientRecvIDs.Add(135); // PtcG2CNtf_ChangeCampaignMissionStatus
        allClientRecvIDs.Add(132); // PtcG2CNtf_ChangeHero
        allClientRecvIDs.Add(433); // PtcG2CNtf_ChargeRewardChange
        allClientRecvIDs.Add(131); // PtcG2CNtf_CreateUnit
        allClientRecvIDs.Add(555); // PtcG2CNtf_DebugPosition
        allClientRecvIDs.Add(172); // PtcG2CNtf_DeleteMail
        allClientRecvIDs.Add(552); // PtcG2CNtf_DianJinLevelUp
        allClientRecvIDs.Add(695); // PtcG2CNtf_DisplayTowersLayerPrize
        allClientRecvIDs.Add(612); // PtcG2CNtf_FinishOnlineScene
        allClientRecvIDs.Add(109); // PtcG2CNtf_FirstAccountInfo
        allClientRecvIDs.Add(568); // PtcG2CNtf_GetNationalWelfare
        allClientRecvIDs.Add(180); // PtcG2CNtf_GoldChange
        allClientRecvIDs.Add(819); // PtcG2CNtf_GotExtraGuildContribution
        allClientRecvIDs.Add(556); // PtcG2CNtf_HealUnit
        allClientRecvIDs.Add(158); // PtcG2CNtf_ItemChange
        allClientRecvIDs.Add(640); // PtcG2CNtf_MapSkill
        allClientRecvIDs.Add(705); // PtcG2CNtf_OnlineRewardsDayPassed
        allClientRecvIDs.Add(477); // PtcG2CNtf_OpenNewFeature
        allClientRecvIDs.Add(182); // PtcG2CNtf_PlayerExpChange
        allClientRecvIDs.Add(469); // PtcG2CNtf_ReInit
        allClientRecvIDs.Add(125); // PtcG2CNtf_RemoveUnitFromScene
        allClientRecvIDs.Add(490); // PtcG2CNtf_RenameCountChange
        allClientRecvIDs.Add(775); // PtcG2CNtf_ReviveUnit
        allClientRecvIDs.Add(642); // PtcG2CNtf_ScaleUnit
        allClientRecvIDs.Add(794); // PtcG2CNtf_SetSceneKeepTime
        allClientRecvIDs.Add(484); // PtcG2CNtf_SetStarBaoBoxCanOpen
        allClientRecvIDs.Add(319); // PtcG2CNtf_ShopListChange
        allClientRecvIDs.Add(719); // PtcG2CNtf_ShowDialog
        allClientRecvIDs.Add(520); // PtcG2CNtf_SpChanged
        allClientRecvIDs.Add(783); // PtcG2CNtf_StartAfraid
        allClientRecvIDs.Add(336); // PtcG2CNtf_StartJieBiao
        allClientRecvIDs.Add(159); // PtcG2CNtf_SuitAttrChange
        allClientRecvIDs.Add(130); // PtcG2CNtf_SyncAllUnitInfo
        allClientRecvIDs.Add(651); // PtcG2CNtf_SyncRegionClear
        allClientRecvIDs.Add(650); // PtcG2CNtf_SyncSceneProgress
        // SyncUnitPosition appears in both sets with different numbers, 127 when sent and 126 when
        // received. The direction in the name, not the suffix, decides which ID applies.
        allClientRecvIDs.Add(126); // PtcG2CNtf_SyncUnitPosition
        allClientRecvIDs.Add(757); // PtcG2CNtf_TakeGuildBossReward
        allClientRecvIDs.Add(189); // PtcG2CNtf_TaskDataChange
        allClientRecvIDs.Add(190); // PtcG2CNtf_TaskStateChange
        allClientRecvIDs.Add(225); // PtcG2CNtf_TiLiChange
        allClientRecvIDs.Add(623); // PtcG2CNtf_TianTiSeasonResult
        allClientRecvIDs.Add(641); // PtcG2CNtf_UnMapSkill
        allClientRecvIDs.Add(475); // PtcG2CNtf_UnitStatusChanged
        allClientRecvIDs.Add(460); // PtcG2CNtf_UpdateAbsoluteDayFromCreate
        allClientRecvIDs.Add(458); // PtcG2CNtf_UpdateActivityInfo
        allClientRecvIDs.Add(452); // PtcG2CNtf_UpdateAiState
        allClientRecvIDs.Add(305); // PtcG2CNtf_UpdateArenaData
        allClientRecvIDs.Add(121); // PtcG2CNtf_UpdateBattleLevel
        allClientRecvIDs.Add(365); // PtcG2CNtf_UpdateBonusYuanbao
        allClientRecvIDs.Add(529); // PtcG2CNtf_UpdateBoxActivity
        allClientRecvIDs.Add(395); // PtcG2CNtf_UpdateEnChouInfo
        allClientRecvIDs.Add(493); // PtcG2CNtf_UpdateEquipInfo
        allClientRecvIDs.Add(760); // PtcG2CNtf_UpdateFestivalPackageCount
        allClientRecvIDs.Add(457); // PtcG2CNtf_UpdateFirstLogin
        allClientRecvIDs.Add(119); // PtcG2CNtf_UpdateHero
        allClientRecvIDs.Add(165); // PtcG2CNtf_UpdateHeroLevel
        allClientRecvIDs.Add(633); // PtcG2CNtf_UpdateHeroList
        allClientRecvIDs.Add(120); // PtcG2CNtf_UpdateHeroTeam
        allClientRecvIDs.Add(762); // PtcG2CNtf_UpdateKungfuExchangeValue
        allClientRecvIDs.Add(655); // PtcG2CNtf_UpdateLastOpenShop
        allClientRecvIDs.Add(194); // PtcG2CNtf_UpdateLotteryInfo
        allClientRecvIDs.Add(636); // PtcG2CNtf_UpdateShopAutoRefresh
        allClientRecvIDs.Add(448); // PtcG2CNtf_UpdateSignInfo
        allClientRecvIDs.Add(162); // PtcG2CNtf_UpdateSkillLevel
        allClientRecvIDs.Add(122); // PtcG2CNtf_UpdateSkillPoint
        allClientRecvIDs.Add(784); // PtcG2CNtf_UpdateSpendYuanBaoRecord
        allClientRecvIDs.Add(776); // PtcG2CNtf_UpdateStartServerDay
        allClientRecvIDs.Add(409); // PtcG2CNtf_UpdateTaoHuaData
        allClientRecvIDs.Add(466); // PtcG2CNtf_UpdateTaskList
        allClientRecvIDs.Add(714); // PtcG2CNtf_UpdateThemeShopID
        allClientRecvIDs.Add(611); // PtcG2CNtf_UpdateTimeReceive
        allClientRecvIDs.Add(587); // PtcG2CNtf_UpdateTowersInfo
        allClientRecvIDs.Add(593); // PtcG2CNtf_UpdateTowersInfoDayPass
        allClientRecvIDs.Add(588); // PtcG2CNtf_UpdateTowersLayer
        allClientRecvIDs.Add(312); // PtcG2CNtf_UpdateWuShuangInfo
        allClientRecvIDs.Add(325); // PtcG2CNtf_UpdateYaBiaoData
        allClientRecvIDs.Add(359); // PtcG2CNtf_UpdateZhengBaDayBuyTimes
        allClientRecvIDs.Add(432); // PtcG2CNtf_VIPLevelChange
        allClientRecvIDs.Add(179); // PtcG2CNtf_YuanBaoChange
        // The two PtcG2CReq entries are requests that arrive at the client. 712 pairs by name with
        // 713, PtcC2GAck_SpeedHackDetector, in the send set.
        allClientRecvIDs.Add(634); // PtcG2CReq_CastSkill
        allClientRecvIDs.Add(712); // PtcG2CReq_SpeedHackDetector
        // The PtcM2CAck block repeats the request-and-ack pairing with the PtcC2MReq entries of
        // the send set, e.g. 666 here beside 665 PtcC2MReq_GetCurrentTowersRank sent.
        allClientRecvIDs.Add(666); // PtcM2CAck_GetCurrentTowersRank
        allClientRecvIDs.Add(565); // PtcM2CAck_GetFundSaleNumber
        allClientRecvIDs.Add(678); // PtcM2CAck_GetHeroInfo
        allClientRecvIDs.Add(617); // PtcM2CAck_GetTianTiRank
        allClientRecvIDs.Add(362); // PtcM2CAck_GetZhengBaInfo
        allClientRecvIDs.Add(472); // PtcM2CAck_ReadBattleInfo
        allClientRecvIDs.Add(413); // PtcM2CAck_RemoveFriend
        allClientRecvIDs.Add(350); // PtcM2CAck_SetArenaTeam
        allClientRecvIDs.Add(620); // PtcM2CAck_SetTianTiHeroID
        allClientRecvIDs.Add(167); // PtcM2CNtf_AddMail
        allClientRecvIDs.Add(149); // PtcM2CNtf_AfterAckFriendApplication
        allClientRecvIDs.Add(150); // PtcM2CNtf_AfterAddBlackList
        allClientRecvIDs.Add(148); // PtcM2CNtf_AfterApplyForFriend
        allClientRecvIDs.Add(151); // PtcM2CNtf_AppliedForFriend
        allClientRecvIDs.Add(355); // PtcM2CNtf_AttackBoss
        allClientRecvIDs.Add(627); // PtcM2CNtf_CanTakeConstructReward
        allClientRecvIDs.Add(797); // PtcM2CNtf_ChangeExteralVipChargeRmb
        allClientRecvIDs.Add(252); // PtcM2CNtf_ChangeTeamLeader
        allClientRecvIDs.Add(551); // PtcM2CNtf_ChargeSuccess
        allClientRecvIDs.Add(184); // PtcM2CNtf_Chat
        allClientRecvIDs.Add(186); // PtcM2CNtf_ChatList
        allClientRecvIDs.Add(756); // PtcM2CNtf_DeleteMail
        allClientRecvIDs.Add(739); // PtcM2CNtf_EnterGuildBossMap
        allClientRecvIDs.Add(446); // PtcM2CNtf_ForbidTalk
        // 900 stands apart from the rest of the numbers in the receive set but is handled like any
        // other ID: its class is in GetAllProtocolTemplate under the same key.
        allClientRecvIDs.Add(900); // PtcM2CNtf_ForbidTalkByPlayer
        allClientRecvIDs.Add(301); // PtcM2CNtf_GetMatchInfo
        allClientRecvIDs.Add(344); // PtcM2CNtf_GetRankInfo
        allClientRecvIDs.Add(176); // PtcM2CNtf_GetRankList
        allClientRecvIDs.Add(178); // PtcM2CNtf_GetTheFirstRank
        allClientRecvIDs.Add(643); // PtcM2CNtf_GuildApplierData
        allClientRecvIDs.Add(341); // PtcM2CNtf_GuildRequeue
        allClientRecvIDs.Add(403); // PtcM2CNtf_HasGuild
        allClientRecvIDs.Add(685); // PtcM2CNtf_InviteCollectionMember
        allClientRecvIDs.Add(808); // PtcM2CNtf_InviteFight
        allClientRecvIDs.Add(550); // PtcM2CNtf_LastChargeTiliTime
        allClientRecvIDs.Add(683); // PtcM2CNtf_LeaveCollection
        allClientRecvIDs.Add(509); // PtcM2CNtf_LeaveScene
        allClientRecvIDs.Add(340); // PtcM2CNtf_MatchedQueueCancel
        allClientRecvIDs.Add(680); // PtcM2CNtf_MyCollection
        allClientRecvIDs.Add(574); // PtcM2CNtf_MyGroup
        allClientRecvIDs.Add(513); // PtcM2CNtf_NewbieCard
        allClientRecvIDs.Add(298); // PtcM2CNtf_QueueConfirmInfo
        allClientRecvIDs.Add(461); // PtcM2CNtf_QueueOrder
        allClientRecvIDs.Add(648); // PtcM2CNtf_RefuseApplyGuild
        allClientRecvIDs.Add(818); // PtcM2CNtf_RefuseFight
        allClientRecvIDs.Add(266); // PtcM2CNtf_RemoveTeamApply
        allClientRecvIDs.Add(273); // PtcM2CNtf_ReturnLocalSever
        allClientRecvIDs.Add(292); // PtcM2CNtf_RoleJoinQueue
        allClientRecvIDs.Add(294); // PtcM2CNtf_RoleLeaveQueue
        allClientRecvIDs.Add(573); // PtcM2CNtf_SetCustomVariable
        allClientRecvIDs.Add(790); // PtcM2CNtf_SetLeaveGuildToday
        allClientRecvIDs.Add(269); // PtcM2CNtf_StartCrossSever
        allClientRecvIDs.Add(570); // PtcM2CNtf_StartDefendInvite
        allClientRecvIDs.Add(559); // PtcM2CNtf_StartGroupInvite
        allClientRecvIDs.Add(720); // PtcM2CNtf_StartKaiFengMatch
        allClientRecvIDs.Add(462); // PtcM2CNtf_StartNewServer
        allClientRecvIDs.Add(721); // PtcM2CNtf_StopKaiFengMatch
        allClientRecvIDs.Add(507); // PtcM2CNtf_SyncAccountInfo
        allClientRecvIDs.Add(401); // PtcM2CNtf_SystemMsg
        allClientRecvIDs.Add(259); // PtcM2CNtf_TeamApplyList
        allClientRecvIDs.Add(249); // PtcM2CNtf_TeamChangeName
        allClientRecvIDs.Add(260); // PtcM2CNtf_TeamConfig
        allClientRecvIDs.Add(256); // PtcM2CNtf_TeamFullData
        allClientRecvIDs.Add(264); // PtcM2CNtf_TeamInviteFailReason
        allClientRecvIDs.Add(265); // PtcM2CNtf_TeamJoinFailReason
        allClientRecvIDs.Add(255); // PtcM2CNtf_TeamMemberJoin
        allClientRecvIDs.Add(257); // PtcM2CNtf_TeamMemberLeave
        allClientRecvIDs.Add(258); // PtcM2CNtf_TeamNewApplication
        allClientRecvIDs.Add(253); // PtcM2CNtf_TeamSendInvite
        allClientRecvIDs.Add(191); // PtcM2CNtf_UpdateAccountName
        allClientRecvIDs.Add(698); // PtcM2CNtf_UpdateAllBossInfo
        allClientRecvIDs.Add(348); // PtcM2CNtf_UpdateArenaRankInfo
        allClientRecvIDs.Add(653); // PtcM2CNtf_UpdateAttackBoss
        allClientRecvIDs.Add(664); // PtcM2CNtf_UpdateFundNumber
        allClientRecvIDs.Add(250); // PtcM2CNtf_UpdateTeamMember
        allClientRecvIDs.Add(613); // PtcM2CNtf_UpdateTianTiSeason
        allClientRecvIDs.Add(356); // PtcM2CNtf_UpdateZhengBaData
        // 276 pairs by name with 280, PtcC2MAck_QueueEnterSceneConfirm, in the send set, the same
        // request-then-ack shape as the 712/713 pair.
        allClientRecvIDs.Add(276); // PtcM2CReq_QueueEnterSceneConfirm
        // The PtcM2X entries are still listed as received, so they sit in this set and in
        // GetAllProtocolTemplate just like the entries whose names end in C.
        allClientRecvIDs.Add(431); // PtcM2XNtf_ChargeLog
        allClientRecvIDs.Add(545); // PtcM2XNtf_ForeverCardInfo
        allClientRecvIDs.Add(542); // PtcM2XNtf_MonthCardInfo
        allClientRecvIDs.Add(626); // PtcM2XNtf_TianTiInfoChange
        // Login is 203 when sent as PtcC2RReq_Login and 320 here. Logout is 116 when sent and 115
        // here, the one pair in this group where the received number is lower by exactly one.
        allClientRecvIDs.Add(320); // PtcR2CAck_Login
        allClientRecvIDs.Add(798); // PtcR2CNtf_Chat
        allClientRecvIDs.Add(118); // PtcR2CNtf_EnterScene
        allClientRecvIDs.Add(138); // PtcR2CNtf_LeaveScene
        allClientRecvIDs.Add(115); // PtcR2CNtf_Logout
        // 144 pairs by name with the sent 142 PtcC2MReq_GMMessage, and 489 pairs with the sent 220
        // PtcC2GReq_RenameAccount.
        allClientRecvIDs.Add(144); // PtcX2CAck_GMMessage
        allClientRecvIDs.Add(489); // PtcX2CAck_RenameAccount
        allClientRecvIDs.Add(822); // PtcX2CNtf_DebugErrorMessage
        allClientRecvIDs.Add(267); // PtcX2CNtf_ErrorMessage

        // As with the send set, nothing keeps this object, so changes a caller makes to it do not
        // reach later calls.
        return allClientRecvIDs;
    }
    #endregion

    #region 所有协议
    /// <summary>
    /// Builds one new instance of every protocol class, keyed by its ID, and caches nothing. Each
    /// call allocates all 403 objects again, and two calls never share an instance. The IDs in
    /// GetSendProtocolInfo that belong to RPCs are not keys here; their templates come from
    /// GetAllRpcTemplate.
    /// </summary>
    public SortedDictionary<uint, CProtocol> GetAllProtocolTemplate()
    {
		// SortedDictionary.Add throws ArgumentException when a key repeats. Giving a new entry an
		// ID already used below makes the whole method throw rather than overwrite the earlier
		// entry.
		SortedDictionary<uint, CProtocol> allProtocols = new SortedDictionary<uint, CProtocol>();
		// The single PtcB2C class comes first, matching the first entry of GetRecvProtocolInfo.
		allProtocols.Add(398, new PtcB2CNtf_GetAllAccountBriefInfo());
		// The entries from here through the PtcC2RReq_Logout entry are the 147 client-sent
		// protocols, in the same order as the protocol part of GetSendProtocolInfo. Each key and
		// class name here matches the ID and comment on the corresponding line there.
		allProtocols.Add(713, new PtcC2GAck_SpeedHackDetector());
		allProtocols.Add(501, new PtcC2GNtf_CancelSkill());
		allProtocols.Add(502, new PtcC2GNtf_CastSkillSection());
		allProtocols.Add(128, new PtcC2GNtf_NtfGroundDelta());
		allProtocols.Add(690, new PtcC2GNtf_SetMissionStart());
		allProtocols.Add(473, new PtcC2GNtf_SetNotifyTag());
		allProtocols.Add(129, new PtcC2GNtf_StartServerAI());
		allProtocols.Add(127, new PtcC2GNtf_SyncUnitPosition());
		allProtocols.Add(703, new PtcC2GNtf_UpdateOnlineRewardsTime());
		allProtocols.Add(788, new PtcC2GReq_ActivityPackage());
		allProtocols.Add(454, new PtcC2GReq_ActivityReceive());
		allProtocols.Add(606, new PtcC2GReq_AutoAddKungfu());
		allProtocols.Add(491, new PtcC2GReq_AutoEquipLevelup());
		allProtocols.Add(602, new PtcC2GReq_AutoSkillLevelup());
		allProtocols.Add(585, new PtcC2GReq_BuyAttrForTowers());
		allProtocols.Add(463, new PtcC2GReq_BuyExpMedicine());
		allProtocols.Add(671, new PtcC2GReq_BuyFestivalItem());
		allProtocols.Add(733, new PtcC2GReq_BuyFestivalPackage());
		allProtocols.Add(560, new PtcC2GReq_BuyFund());
		allProtocols.Add(456, new PtcC2GReq_BuyPackage());
		allProtocols.Add(160, new PtcC2GReq_BuySkillPoint());
		allProtocols.Add(534, new PtcC2GReq_BuyVipPackage());
		allProtocols.Add(353, new PtcC2GReq_BuyZhengBaTimes());
		allProtocols.Add(364, new PtcC2GReq_CancelShowBonus());
		allProtocols.Add(396, new PtcC2GReq_ChangeEnChouType());
		allProtocols.Add(133, new PtcC2GReq_ChangeHero());
		allProtocols.Add(708, new PtcC2GReq_ChangeThemeShop());
		allProtocols.Add(434, new PtcC2GReq_ChargeReward());
		allProtocols.Add(410, new PtcC2GReq_CheckBaoBox());
		allProtocols.Add(154, new PtcC2GReq_CheckBiaoChe());
		allProtocols.Add(425, new PtcC2GReq_CheckBigBaoBox());
		allProtocols.Add(494, new PtcC2GReq_DayReceive());
		allProtocols.Add(170, new PtcC2GReq_DeleteMail());
		allProtocols.Add(530, new PtcC2GReq_DrawBoxPrize());
		allProtocols.Add(751, new PtcC2GReq_EnchantSublimate());
		allProtocols.Add(735, new PtcC2GReq_EnterGuildBossMap());
		allProtocols.Add(139, new PtcC2GReq_EnterScene());
		allProtocols.Add(388, new PtcC2GReq_EnterTaoHua());
		allProtocols.Add(673, new PtcC2GReq_FestivalExchange());
		allProtocols.Add(478, new PtcC2GReq_FinishArena());
		allProtocols.Add(412, new PtcC2GReq_FinishRevenge());
		allProtocols.Add(352, new PtcC2GReq_FinishZhengBa());
		allProtocols.Add(562, new PtcC2GReq_GetFundPrize());
		allProtocols.Add(173, new PtcC2GReq_GetMailAttachment());
		allProtocols.Add(591, new PtcC2GReq_GetRandomBuffList());
		allProtocols.Add(152, new PtcC2GReq_GetRevengeTeam());
		allProtocols.Add(785, new PtcC2GReq_Give7DayHongBao());
		allProtocols.Add(536, new PtcC2GReq_GiveChargePackage());
		allProtocols.Add(546, new PtcC2GReq_GiveForeverCardPackage());
		allProtocols.Add(543, new PtcC2GReq_GiveMonthCardPackage());
		allProtocols.Add(786, new PtcC2GReq_GiveSpendYuanBaoFestivalPackage());
		allProtocols.Add(435, new PtcC2GReq_GiveSumChargePackage());
		allProtocols.Add(796, new PtcC2GReq_GuildBossFail());
		allProtocols.Add(163, new PtcC2GReq_HeroCalling());
		allProtocols.Add(772, new PtcC2GReq_HeroDecompose());
		allProtocols.Add(524, new PtcC2GReq_HeroInherit());
		allProtocols.Add(654, new PtcC2GReq_HideVip());
		allProtocols.Add(667, new PtcC2GReq_JumpTower());
		allProtocols.Add(527, new PtcC2GReq_KungfuFragmentExchange());
		allProtocols.Add(715, new PtcC2GReq_LearnYokeSkill());
		allProtocols.Add(729, new PtcC2GReq_LevelupSuit());
		allProtocols.Add(192, new PtcC2GReq_Lottery());
		allProtocols.Add(157, new PtcC2GReq_NewJieBiaoTarget());
		allProtocols.Add(646, new PtcC2GReq_OneClickEnchant());
		allProtocols.Add(669, new PtcC2GReq_OpenFestivalItem());
		allProtocols.Add(423, new PtcC2GReq_OpenHighTaoHua());
		allProtocols.Add(589, new PtcC2GReq_OpenTowersStarBox());
		allProtocols.Add(373, new PtcC2GReq_PickHuBiaoEvent());
		allProtocols.Add(303, new PtcC2GReq_PurchaseArenaFightTimes());
		allProtocols.Add(372, new PtcC2GReq_ReFreshYaBiaoData());
		allProtocols.Add(168, new PtcC2GReq_ReadMail());
		allProtocols.Add(220, new PtcC2GReq_RenameAccount());
		allProtocols.Add(418, new PtcC2GReq_RequestRefreshTaohua());
		allProtocols.Add(306, new PtcC2GReq_ResetArenaFightCD());
		allProtocols.Add(580, new PtcC2GReq_ResetHundredsTowers());
		allProtocols.Add(476, new PtcC2GReq_ResetSaoDang());
		allProtocols.Add(774, new PtcC2GReq_ReviveHero());
		allProtocols.Add(428, new PtcC2GReq_SaoDangEnChou());
		allProtocols.Add(700, new PtcC2GReq_SaoDangTower());
		allProtocols.Add(496, new PtcC2GReq_SaoDangWuShuang());
		allProtocols.Add(540, new PtcC2GReq_SaveRelatedLogInfo());
		allProtocols.Add(584, new PtcC2GReq_SaveTowersInfo());
		allProtocols.Add(421, new PtcC2GReq_SaveTutorialInfo());
		allProtocols.Add(324, new PtcC2GReq_SetRobTeam());
		allProtocols.Add(618, new PtcC2GReq_SetTianTiHeroID());
		allProtocols.Add(447, new PtcC2GReq_Sign());
		allProtocols.Add(329, new PtcC2GReq_StartJieBiao());
		allProtocols.Add(368, new PtcC2GReq_StartRevenge());
		allProtocols.Add(323, new PtcC2GReq_StartYaBiao());
		allProtocols.Add(609, new PtcC2GReq_TiliReceive());
		allProtocols.Add(582, new PtcC2GReq_ToTheTopTower());
		allProtocols.Add(795, new PtcC2GReq_UpdateAiState());
		allProtocols.Add(696, new PtcC2GReq_WinOneTowerLayer());
		allProtocols.Add(753, new PtcC2GReq_ZhengBaSaoDang());
		allProtocols.Add(226, new PtcC2MAck_FriendApplication());
		allProtocols.Add(280, new PtcC2MAck_QueueEnterSceneConfirm());
		allProtocols.Add(254, new PtcC2MNtf_AnswerInvite());
		allProtocols.Add(187, new PtcC2MNtf_ChatMsgRead());
		allProtocols.Add(393, new PtcC2MNtf_UploadDump());
		allProtocols.Add(522, new PtcC2MReq_AcceptApply());
		allProtocols.Add(228, new PtcC2MReq_AddAccountToBlackList());
		allProtocols.Add(230, new PtcC2MReq_ApplyForFriend());
		allProtocols.Add(308, new PtcC2MReq_ApplyForFriendByName());
		allProtocols.Add(815, new PtcC2MReq_CancelInviteFight());
		allProtocols.Add(246, new PtcC2MReq_ChangeTeamLeader());
		allProtocols.Add(183, new PtcC2MReq_Chat());
		allProtocols.Add(366, new PtcC2MReq_CloseZhengBa());
		allProtocols.Add(142, new PtcC2MReq_GMMessage());
		allProtocols.Add(248, new PtcC2MReq_GetApplyList());
		allProtocols.Add(665, new PtcC2MReq_GetCurrentTowersRank());
		allProtocols.Add(564, new PtcC2MReq_GetFundSaleNumber());
		allProtocols.Add(677, new PtcC2MReq_GetHeroInfo());
		allProtocols.Add(300, new PtcC2MReq_GetMatchInfo());
		allProtocols.Add(727, new PtcC2MReq_GetMyCollection());
		allProtocols.Add(566, new PtcC2MReq_GetNationalWelfare());
		allProtocols.Add(343, new PtcC2MReq_GetRankInfo());
		allProtocols.Add(175, new PtcC2MReq_GetRankList());
		allProtocols.Add(247, new PtcC2MReq_GetTeamSetting());
		allProtocols.Add(177, new PtcC2MReq_GetTheFirstRank());
		allProtocols.Add(614, new PtcC2MReq_GetTianTiRank());
		allProtocols.Add(361, new PtcC2MReq_GetZhengBaInfo());
		allProtocols.Add(442, new PtcC2MReq_GroupChallengeReady());
		allProtocols.Add(687, new PtcC2MReq_KickCollection());
		allProtocols.Add(244, new PtcC2MReq_KickoutTeam());
		allProtocols.Add(123, new PtcC2MReq_LeaveScene());
		allProtocols.Add(243, new PtcC2MReq_LeaveTeam());
		allProtocols.Add(510, new PtcC2MReq_NewbieCard());
		allProtocols.Add(604, new PtcC2MReq_OpenDefendBossBox());
		allProtocols.Add(275, new PtcC2MReq_QueueCancel());
		allProtocols.Add(679, new PtcC2MReq_QuitCollection());
		allProtocols.Add(471, new PtcC2MReq_ReadBattleInfo());
		allProtocols.Add(533, new PtcC2MReq_RejectAllApply());
		allProtocols.Add(532, new PtcC2MReq_RejectApply());
		allProtocols.Add(229, new PtcC2MReq_RemoveAccountFromBlackList());
		allProtocols.Add(227, new PtcC2MReq_RemoveFriend());
		allProtocols.Add(241, new PtcC2MReq_SendJoinTeamRequest());
		allProtocols.Add(242, new PtcC2MReq_SendJoinTeamRequestByRoleID());
		allProtocols.Add(240, new PtcC2MReq_SendTeamInvite());
		allProtocols.Add(349, new PtcC2MReq_SetArenaTeam());
		allProtocols.Add(736, new PtcC2MReq_SetGuildBossMessage());
		allProtocols.Add(439, new PtcC2MReq_SetLeaderMessage());
		allProtocols.Add(722, new PtcC2MReq_StopKaiFengMatch());
		allProtocols.Add(526, new PtcC2MReq_TakeKaiFengReward());
		allProtocols.Add(262, new PtcC2MReq_TeamChangeName());
		allProtocols.Add(261, new PtcC2MReq_TeamChangeSetting());
		allProtocols.Add(203, new PtcC2RReq_Login());
		allProtocols.Add(116, new PtcC2RReq_Logout());
		// From here to the end come the other 255 received protocols, in the same order as
		// GetRecvProtocolInfo after its first entry. The class built for each key has the name
		// that set's comment gives for the same ID.
		allProtocols.Add(789, new PtcG2CAck_ActivityPackage());
		allProtocols.Add(455, new PtcG2CAck_ActivityReceive());
		allProtocols.Add(657, new PtcG2CAck_AddChargeTiLi());
		allProtocols.Add(607, new PtcG2CAck_AutoAddKungfu());
		allProtocols.Add(492, new PtcG2CAck_AutoEquipLevelup());
		allProtocols.Add(603, new PtcG2CAck_AutoSkillLevelup());
		allProtocols.Add(586, new PtcG2CAck_BuyAttrForTowers());
		allProtocols.Add(464, new PtcG2CAck_BuyExpMedicine());
		allProtocols.Add(672, new PtcG2CAck_BuyFestivalItem());
		allProtocols.Add(755, new PtcG2CAck_BuyFestivalPackage());
		allProtocols.Add(561, new PtcG2CAck_BuyFund());
		allProtocols.Add(453, new PtcG2CAck_BuyPackage());
		allProtocols.Add(161, new PtcG2CAck_BuySkillPoint());
		allProtocols.Add(535, new PtcG2CAck_BuyVipPackage());
		allProtocols.Add(354, new PtcG2CAck_BuyZhengBaTimes());
		allProtocols.Add(468, new PtcG2CAck_CancelShowBonus());
		allProtocols.Add(397, new PtcG2CAck_ChangeEnChouType());
		allProtocols.Add(709, new PtcG2CAck_ChangeThemeShop());
		allProtocols.Add(411, new PtcG2CAck_CheckBaoBox());
		allProtocols.Add(155, new PtcG2CAck_CheckBiaoChe());
		allProtocols.Add(426, new PtcG2CAck_CheckBigBaoBox());
		allProtocols.Add(495, new PtcG2CAck_DayReceive());
		allProtocols.Add(171, new PtcG2CAck_DeleteMail());
		allProtocols.Add(531, new PtcG2CAck_DrawBoxPrize());
		allProtocols.Add(752, new PtcG2CAck_EnchantSublimate());
		allProtocols.Add(389, new PtcG2CAck_EnterTaoHua());
		allProtocols.Add(674, new PtcG2CAck_FestivalExchange());
		allProtocols.Add(563, new PtcG2CAck_GetFundPrize());
		allProtocols.Add(174, new PtcG2CAck_GetMailAttachment());
		allProtocols.Add(592, new PtcG2CAck_GetRandomBuffList());
		allProtocols.Add(375, new PtcG2CAck_GetRevengeTeam());
		allProtocols.Add(793, new PtcG2CAck_Give7DayHongBao());
		allProtocols.Add(537, new PtcG2CAck_GiveChargePackage());
		allProtocols.Add(547, new PtcG2CAck_GiveForeverCardPackage());
		allProtocols.Add(544, new PtcG2CAck_GiveMonthCardPackage());
		allProtocols.Add(787, new PtcG2CAck_GiveSpendYuanBaoFestivalPackage());
		allProtocols.Add(541, new PtcG2CAck_GiveSumChargePackage());
		allProtocols.Add(164, new PtcG2CAck_HeroCalling());
		allProtocols.Add(773, new PtcG2CAck_HeroDecompose());
		allProtocols.Add(525, new PtcG2CAck_HeroInherit());
		allProtocols.Add(668, new PtcG2CAck_JumpTower());
		allProtocols.Add(528, new PtcG2CAck_KungfuFragmentExchange());
		allProtocols.Add(716, new PtcG2CAck_LearnYokeSkill());
		allProtocols.Add(730, new PtcG2CAck_LevelupSuit());
		allProtocols.Add(193, new PtcG2CAck_Lottery());
		allProtocols.Add(328, new PtcG2CAck_NewJieBiaoTarget());
		allProtocols.Add(647, new PtcG2CAck_OneClickEnchant());
		allProtocols.Add(670, new PtcG2CAck_OpenFestivalItem());
		allProtocols.Add(424, new PtcG2CAck_OpenHighTaoHua());
		allProtocols.Add(590, new PtcG2CAck_OpenTowersStarBox());
		allProtocols.Add(374, new PtcG2CAck_PickHuBiaoEvent());
		allProtocols.Add(304, new PtcG2CAck_PurchaseArenaFightTimes());
		allProtocols.Add(169, new PtcG2CAck_ReadMail());
		allProtocols.Add(419, new PtcG2CAck_RequestRefreshTaohua());
		allProtocols.Add(307, new PtcG2CAck_ResetArenaFightCD());
		allProtocols.Add(581, new PtcG2CAck_ResetHundredsTowers());
		allProtocols.Add(483, new PtcG2CAck_ResetSaoDang());
		allProtocols.Add(429, new PtcG2CAck_SaoDangEnChou());
		allProtocols.Add(701, new PtcG2CAck_SaoDangTower());
		allProtocols.Add(497, new PtcG2CAck_SaoDangWuShuang());
		allProtocols.Add(499, new PtcG2CAck_Sign());
		allProtocols.Add(369, new PtcG2CAck_StartRevenge());
		allProtocols.Add(153, new PtcG2CAck_StartYaBiao());
		allProtocols.Add(610, new PtcG2CAck_TiliReceive());
		allProtocols.Add(583, new PtcG2CAck_ToTheTopTower());
		allProtocols.Add(697, new PtcG2CAck_WinOneTowerLayer());
		allProtocols.Add(754, new PtcG2CAck_ZhengBaSaoDang());
		allProtocols.Add(407, new PtcG2CNtf_AccountDianJinInfo());
		allProtocols.Add(414, new PtcG2CNtf_AccountGuildContribution());
		allProtocols.Add(417, new PtcG2CNtf_AddStarBaoBoxInfo());
		allProtocols.Add(124, new PtcG2CNtf_AddUnitToScene());
		allProtocols.Add(639, new PtcG2CNtf_AfterEnterScene());
		allProtocols.Add(217, new PtcG2CNtf_AttributeChanged());
		allProtocols.Add(188, new PtcG2CNtf_BattleDrops());
		allProtocols.Add(554, new PtcG2CNtf_BuffDOT());
		allProtocols.Add(630, new PtcG2CNtf_BuffImmunize());
		allProtocols.Add(572, new PtcG2CNtf_BuffReset());
		allProtocols.Add(465, new PtcG2CNtf_BuffStart());
		allProtocols.Add(553, new PtcG2CNtf_BuffStop());
		allProtocols.Add(181, new PtcG2CNtf_BuyTiLiCountChange());
		allProtocols.Add(503, new PtcG2CNtf_CastSkillBegin());
		allProtocols.Add(505, new PtcG2CNtf_CastSkillEnd());
		allProtocols.Add(504, new PtcG2CNtf_CastSkillSection());
		allProtocols.Add(135, new PtcG2CNtf_ChangeCampaignMissionStatus());
		allProtocols.Add(132, new PtcG2CNtf_ChangeHero());
		allProtocols.Add(433, new PtcG2CNtf_ChargeRewardChange());
		allProtocols.Add(131, new PtcG2CNtf_CreateUnit());
		allProtocols.Add(555, new PtcG2CNtf_DebugPosition());
		allProtocols.Add(172, new PtcG2CNtf_DeleteMail());
		allProtocols.Add(552, new PtcG2CNtf_DianJinLevelUp());
		allProtocols.Add(695, new PtcG2CNtf_DisplayTowersLayerPrize());
		allProtocols.Add(612, new PtcG2CNtf_FinishOnlineScene());
		allProtocols.Add(109, new PtcG2CNtf_FirstAccountInfo());
		allProtocols.Add(568, new PtcG2CNtf_GetNationalWelfare());
		allProtocols.Add(180, new PtcG2CNtf_GoldChange());
		allProtocols.Add(819, new PtcG2CNtf_GotExtraGuildContribution());
		allProtocols.Add(556, new PtcG2CNtf_HealUnit());
		allProtocols.Add(158, new PtcG2CNtf_ItemChange());
		allProtocols.Add(640, new PtcG2CNtf_MapSkill());
		allProtocols.Add(705, new PtcG2CNtf_OnlineRewardsDayPassed());
		allProtocols.Add(477, new PtcG2CNtf_OpenNewFeature());
		allProtocols.Add(182, new PtcG2CNtf_PlayerExpChange());
		allProtocols.Add(469, new PtcG2CNtf_ReInit());
		allProtocols.Add(125, new PtcG2CNtf_RemoveUnitFromScene());
		allProtocols.Add(490, new PtcG2CNtf_RenameCountChange());
		allProtocols.Add(775, new PtcG2CNtf_ReviveUnit());
		allProtocols.Add(642, new PtcG2CNtf_ScaleUnit());
		allProtocols.Add(794, new PtcG2CNtf_SetSceneKeepTime());
		allProtocols.Add(484, new PtcG2CNtf_SetStarBaoBoxCanOpen());
		allProtocols.Add(319, new PtcG2CNtf_ShopListChange());
		allProtocols.Add(719, new PtcG2CNtf_ShowDialog());
		allProtocols.Add(520, new PtcG2CNtf_SpChanged());
		allProtocols.Add(783, new PtcG2CNtf_StartAfraid());
		allProtocols.Add(336, new PtcG2CNtf_StartJieBiao());
		allProtocols.Add(159, new PtcG2CNtf_SuitAttrChange());
		allProtocols.Add(130, new PtcG2CNtf_SyncAllUnitInfo());
		allProtocols.Add(651, new PtcG2CNtf_SyncRegionClear());
		allProtocols.Add(650, new PtcG2CNtf_SyncSceneProgress());
		allProtocols.Add(126, new PtcG2CNtf_SyncUnitPosition());
		allProtocols.Add(757, new PtcG2CNtf_TakeGuildBossReward());
		allProtocols.Add(189, new PtcG2CNtf_TaskDataChange());
		allProtocols.Add(190, new PtcG2CNtf_TaskStateChange());
		allProtocols.Add(225, new PtcG2CNtf_TiLiChange());
		allProtocols.Add(623, new PtcG2CNtf_TianTiSeasonResult());
		allProtocols.Add(641, new PtcG2CNtf_UnMapSkill());
		allProtocols.Add(475, new PtcG2CNtf_UnitStatusChanged());
		allProtocols.Add(460, new PtcG2CNtf_UpdateAbsoluteDayFromCreate());
		allProtocols.Add(458, new PtcG2CNtf_UpdateActivityInfo());
		allProtocols.Add(452, new PtcG2CNtf_UpdateAiState());
		allProtocols.Add(305, new PtcG2CNtf_UpdateArenaData());
		allProtocols.Add(121, new PtcG2CNtf_UpdateBattleLevel());
		allProtocols.Add(365, new PtcG2CNtf_UpdateBonusYuanbao());
		allProtocols.Add(529, new PtcG2CNtf_UpdateBoxActivity());
		allProtocols.Add(395, new PtcG2CNtf_UpdateEnChouInfo());
		allProtocols.Add(493, new PtcG2CNtf_UpdateEquipInfo());
		allProtocols.Add(760, new PtcG2CNtf_UpdateFestivalPackageCount());
		allProtocols.Add(457, new PtcG2CNtf_UpdateFirstLogin());
		allProtocols.Add(119, new PtcG2CNtf_UpdateHero());
		allProtocols.Add(165, new PtcG2CNtf_UpdateHeroLevel());
		allProtocols.Add(633, new PtcG2CNtf_UpdateHeroList());
		allProtocols.Add(120, new PtcG2CNtf_UpdateHeroTeam());
		allProtocols.Add(762, new PtcG2CNtf_UpdateKungfuExchangeValue());
		allProtocols.Add(655, new PtcG2CNtf_UpdateLastOpenShop());
		allProtocols.Add(194, new PtcG2CNtf_UpdateLotteryInfo());
		allProtocols.Add(636, new PtcG2CNtf_UpdateShopAutoRefresh());
		allProtocols.Add(448, new PtcG2CNtf_UpdateSignInfo());
		allProtocols.Add(162, new PtcG2CNtf_UpdateSkillLevel());
		allProtocols.Add(122, new PtcG2CNtf_UpdateSkillPoint());
		allProtocols.Add(784, new PtcG2CNtf_UpdateSpendYuanBaoRecord());
		allProtocols.Add(776, new PtcG2CNtf_UpdateStartServerDay());
		allProtocols.Add(409, new PtcG2CNtf_UpdateTaoHuaData());
		allProtocols.Add(466, new PtcG2CNtf_UpdateTaskList());
		allProtocols.Add(714, new PtcG2CNtf_UpdateThemeShopID());
		allProtocols.Add(611, new PtcG2CNtf_UpdateTimeReceive());
		allProtocols.Add(587, new PtcG2CNtf_UpdateTowersInfo());
		allProtocols.Add(593, new PtcG2CNtf_UpdateTowersInfoDayPass());
		allProtocols.Add(588, new PtcG2CNtf_UpdateTowersLayer());
		allProtocols.Add(312, new PtcG2CNtf_UpdateWuShuangInfo());
		allProtocols.Add(325, new PtcG2CNtf_UpdateYaBiaoData());
		allProtocols.Add(359, new PtcG2CNtf_UpdateZhengBaDayBuyTimes());
		allProtocols.Add(432, new PtcG2CNtf_VIPLevelChange());
		allProtocols.Add(179, new PtcG2CNtf_YuanBaoChange());
		// The PtcG2CReq classes are registered like the notifications around them. Whether a
		// template is an ack, a notification or a request makes no difference to this dictionary.
		allProtocols.Add(634, new PtcG2CReq_CastSkill());
		allProtocols.Add(712, new PtcG2CReq_SpeedHackDetector());
		allProtocols.Add(666, new PtcM2CAck_GetCurrentTowersRank());
		allProtocols.Add(565, new PtcM2CAck_GetFundSaleNumber());
		allProtocols.Add(678, new PtcM2CAck_GetHeroInfo());
		allProtocols.Add(617, new PtcM2CAck_GetTianTiRank());
		allProtocols.Add(362, new PtcM2CAck_GetZhengBaInfo());
		allProtocols.Add(472, new PtcM2CAck_ReadBattleInfo());
		allProtocols.Add(413, new PtcM2CAck_RemoveFriend());
		allProtocols.Add(350, new PtcM2CAck_SetArenaTeam());
		allProtocols.Add(620, new PtcM2CAck_SetTianTiHeroID());
		allProtocols.Add(167, new PtcM2CNtf_AddMail());
		allProtocols.Add(149, new PtcM2CNtf_AfterAckFriendApplication());
		allProtocols.Add(150, new PtcM2CNtf_AfterAddBlackList());
		allProtocols.Add(148, new PtcM2CNtf_AfterApplyForFriend());
		allProtocols.Add(151, new PtcM2CNtf_AppliedForFriend());
		allProtocols.Add(355, new PtcM2CNtf_AttackBoss());
		allProtocols.Add(627, new PtcM2CNtf_CanTakeConstructReward());
		allProtocols.Add(797, new PtcM2CNtf_ChangeExteralVipChargeRmb());
		allProtocols.Add(252, new PtcM2CNtf_ChangeTeamLeader());
		allProtocols.Add(551, new PtcM2CNtf_ChargeSuccess());
		allProtocols.Add(184, new PtcM2CNtf_Chat());
		allProtocols.Add(186, new PtcM2CNtf_ChatList());
		allProtocols.Add(756, new PtcM2CNtf_DeleteMail());
		allProtocols.Add(739, new PtcM2CNtf_EnterGuildBossMap());
		allProtocols.Add(446, new PtcM2CNtf_ForbidTalk());
		allProtocols.Add(900, new PtcM2CNtf_ForbidTalkByPlayer());
		allProtocols.Add(301, new PtcM2CNtf_GetMatchInfo());
		allProtocols.Add(344, new PtcM2CNtf_GetRankInfo());
		allProtocols.Add(176, new PtcM2CNtf_GetRankList());
		allProtocols.Add(178, new PtcM2CNtf_GetTheFirstRank());
		allProtocols.Add(643, new PtcM2CNtf_GuildApplierData());
		allProtocols.Add(341, new PtcM2CNtf_GuildRequeue());
		allProtocols.Add(403, new PtcM2CNtf_HasGuild());
		allProtocols.Add(685, new PtcM2CNtf_InviteCollectionMember());
		allProtocols.Add(808, new PtcM2CNtf_InviteFight());
		allProtocols.Add(550, new PtcM2CNtf_LastChargeTiliTime());
		allProtocols.Add(683, new PtcM2CNtf_LeaveCollection());
		allProtocols.Add(509, new PtcM2CNtf_LeaveScene());
		allProtocols.Add(340, new PtcM2CNtf_MatchedQueueCancel());
		allProtocols.Add(680, new PtcM2CNtf_MyCollection());
		allProtocols.Add(574, new PtcM2CNtf_MyGroup());
		allProtocols.Add(513, new PtcM2CNtf_NewbieCard());
		allProtocols.Add(298, new PtcM2CNtf_QueueConfirmInfo());
		allProtocols.Add(461, new PtcM2CNtf_QueueOrder());
		allProtocols.Add(648, new PtcM2CNtf_RefuseApplyGuild());
		allProtocols.Add(818, new PtcM2CNtf_RefuseFight());
		allProtocols.Add(266, new PtcM2CNtf_RemoveTeamApply());
		allProtocols.Add(273, new PtcM2CNtf_ReturnLocalSever());
		allProtocols.Add(292, new PtcM2CNtf_RoleJoinQueue());
		allProtocols.Add(294, new PtcM2CNtf_RoleLeaveQueue());
		allProtocols.Add(573, new PtcM2CNtf_SetCustomVariable());
		allProtocols.Add(790, new PtcM2CNtf_SetLeaveGuildToday());
		allProtocols.Add(269, new PtcM2CNtf_StartCrossSever());
		allProtocols.Add(570, new PtcM2CNtf_StartDefendInvite());
		allProtocols.Add(559, new PtcM2CNtf_StartGroupInvite());
		allProtocols.Add(720, new PtcM2CNtf_StartKaiFengMatch());
		allProtocols.Add(462, new PtcM2CNtf_StartNewServer());
		allProtocols.Add(721, new PtcM2CNtf_StopKaiFengMatch());
		allProtocols.Add(507, new PtcM2CNtf_SyncAccountInfo());
		allProtocols.Add(401, new PtcM2CNtf_SystemMsg());
		allProtocols.Add(259, new PtcM2CNtf_TeamApplyList());
		allProtocols.Add(249, new PtcM2CNtf_TeamChangeName());
		allProtocols.Add(260, new PtcM2CNtf_TeamConfig());
		allProtocols.Add(256, new PtcM2CNtf_TeamFullData());
		allProtocols.Add(264, new PtcM2CNtf_TeamInviteFailReason());
		allProtocols.Add(265, new PtcM2CNtf_TeamJoinFailReason());
		allProtocols.Add(255, new PtcM2CNtf_TeamMemberJoin());
		allProtocols.Add(257, new PtcM2CNtf_TeamMemberLeave());
		allProtocols.Add(258, new PtcM2CNtf_TeamNewApplication());
		allProtocols.Add(253, new PtcM2CNtf_TeamSendInvite());
		allProtocols.Add(191, new PtcM2CNtf_UpdateAccountName());
		allProtocols.Add(698, new PtcM2CNtf_UpdateAllBossInfo());
		allProtocols.Add(348, new PtcM2CNtf_UpdateArenaRankInfo());
		allProtocols.Add(653, new PtcM2CNtf_UpdateAttackBoss());
		allProtocols.Add(664, new PtcM2CNtf_UpdateFundNumber());
		allProtocols.Add(250, new PtcM2CNtf_UpdateTeamMember());
		allProtocols.Add(613, new PtcM2CNtf_UpdateTianTiSeason());
		allProtocols.Add(356, new PtcM2CNtf_UpdateZhengBaData());
		// 276 is keyed here like the notifications around it, so a lookup by ID finds the request
		// class in the same dictionary as everything else that is received.
		allProtocols.Add(276, new PtcM2CReq_QueueEnterSceneConfirm());
		allProtocols.Add(431, new PtcM2XNtf_ChargeLog());
		allProtocols.Add(545, new PtcM2XNtf_ForeverCardInfo());
		allProtocols.Add(542, new PtcM2XNtf_MonthCardInfo());
		allProtocols.Add(626, new PtcM2XNtf_TianTiInfoChange());
		allProtocols.Add(320, new PtcR2CAck_Login());
		allProtocols.Add(798, new PtcR2CNtf_Chat());
		allProtocols.Add(118, new PtcR2CNtf_EnterScene());
		allProtocols.Add(138, new PtcR2CNtf_LeaveScene());
		allProtocols.Add(115, new PtcR2CNtf_Logout());
		allProtocols.Add(144, new PtcX2CAck_GMMessage());
		allProtocols.Add(489, new PtcX2CAck_RenameAccount());
		allProtocols.Add(822, new PtcX2CNtf_DebugErrorMessage());
		allProtocols.Add(267, new PtcX2CNtf_ErrorMessage());

        // The dictionary and all its objects pass to the caller. If one template object per ID is
        // meant to be shared, the caller has to keep this result rather than call again.
        return allProtocols;
    }
    #endregion

    #region 所有RPC
    /// <summary>
    /// Follows the same build-on-call pattern for RPC classes: 95 new objects per call, keyed by
    /// the RPC IDs that form the tail of GetSendProtocolInfo. These keys are separate from those of
    /// GetAllProtocolTemplate, so reusing a protocol number here would not throw. Within this
    /// dictionary, a repeated key makes Add throw ArgumentException.
    /// </summary>
    public SortedDictionary<uint, CRpc> GetAllRpcTemplate()
    {
		// Entries run in the same order as the RPC part of GetSendProtocolInfo. Lining the two
		// lists up side by side shows a missing or extra ID at the first position where the names
		// differ.
		SortedDictionary<uint, CRpc> allRpcs = new SortedDictionary<uint, CRpc>();
		// 629 is the only RpcC2B entry; every other key in this dictionary belongs to an RpcC2G or
		// RpcC2M class.
		allRpcs.Add(629, new RpcC2BReq_GetAllServerTianTiTopAccount());
		allRpcs.Add(723, new RpcC2GReq_BuyLevelReward());
		allRpcs.Add(216, new RpcC2GReq_BuyTiLi());
		allRpcs.Add(500, new RpcC2GReq_CastSkillBegin());
		allRpcs.Add(406, new RpcC2GReq_DianJin());
		allRpcs.Add(422, new RpcC2GReq_DoEnchant());
		allRpcs.Add(218, new RpcC2GReq_DrawTaskPrize());
		allRpcs.Add(212, new RpcC2GReq_EquipLevelup());
		allRpcs.Add(213, new RpcC2GReq_EquipRefining());
		allRpcs.Add(134, new RpcC2GReq_FinishScene());
		allRpcs.Add(694, new RpcC2GReq_GetDefendKaiFengFinalReward());
		allRpcs.Add(693, new RpcC2GReq_GetDefendKaiFengInfo());
		allRpcs.Add(692, new RpcC2GReq_GetDefendKaiFengSpecialReward());
		allRpcs.Add(748, new RpcC2GReq_GetGuildBossHeroList());
		allRpcs.Add(704, new RpcC2GReq_GetOnlineRewards());
		allRpcs.Add(820, new RpcC2GReq_GetUnlockFeatureRewards());
		allRpcs.Add(214, new RpcC2GReq_HeroEvolution());
		allRpcs.Add(211, new RpcC2GReq_HeroLevelup());
		allRpcs.Add(204, new RpcC2GReq_ItemBag());
		allRpcs.Add(210, new RpcC2GReq_KungfuCompound());
		allRpcs.Add(209, new RpcC2GReq_KungfuLevelup());
		allRpcs.Add(208, new RpcC2GReq_LearnKungfu());
		allRpcs.Add(420, new RpcC2GReq_MeridianUp());
		allRpcs.Add(205, new RpcC2GReq_OpenShop());
		allRpcs.Add(416, new RpcC2GReq_OpenStarBaoBox());
		allRpcs.Add(645, new RpcC2GReq_Ping());
		allRpcs.Add(290, new RpcC2GReq_QueueApply());
		allRpcs.Add(207, new RpcC2GReq_RefreshShop());
		allRpcs.Add(405, new RpcC2GReq_SaoDang());
		allRpcs.Add(206, new RpcC2GReq_ShopBuyItem());
		allRpcs.Add(215, new RpcC2GReq_SkillLevelup());
		// 380 and 379 are separate RPCs with the same ApplyForGuild stem, differing in kind and
		// letter case. Each keeps its own number, so they cannot be merged under one key.
		allRpcs.Add(380, new RpcC2MAck_ApplyForguild());
		allRpcs.Add(557, new RpcC2MNtf_AnswerGroupInvite());
		allRpcs.Add(686, new RpcC2MReq_AnswerCollection());
		allRpcs.Add(816, new RpcC2MReq_AnswerFight());
		allRpcs.Add(379, new RpcC2MReq_ApplyForGuild());
		allRpcs.Add(313, new RpcC2MReq_BlockChannel());
		allRpcs.Add(314, new RpcC2MReq_BlockVoice());
		allRpcs.Add(384, new RpcC2MReq_ChangeGuildMemberTitle());
		allRpcs.Add(390, new RpcC2MReq_ChangeGuildNotice());
		allRpcs.Add(387, new RpcC2MReq_ChangeGuildSetting());
		allRpcs.Add(688, new RpcC2MReq_CreateCollection());
		allRpcs.Add(575, new RpcC2MReq_CreateGroup());
		allRpcs.Add(315, new RpcC2MReq_CreateGuild());
		allRpcs.Add(682, new RpcC2MReq_DefendKaiFengMatch());
		allRpcs.Add(725, new RpcC2MReq_Define());
		allRpcs.Add(386, new RpcC2MReq_DismissGuild());
		allRpcs.Add(224, new RpcC2MReq_FindGMInfo());
		allRpcs.Add(699, new RpcC2MReq_ForbidTalk());
		allRpcs.Add(309, new RpcC2MReq_GetAppliers());
		allRpcs.Add(310, new RpcC2MReq_GetBlackAccounts());
		allRpcs.Add(427, new RpcC2MReq_GetChargeSn());
		allRpcs.Add(691, new RpcC2MReq_GetCollectionDetail());
		allRpcs.Add(681, new RpcC2MReq_GetCollectionList());
		allRpcs.Add(231, new RpcC2MReq_GetFriends());
		allRpcs.Add(576, new RpcC2MReq_GetGroupInfo());
		allRpcs.Add(577, new RpcC2MReq_GetGroupList());
		allRpcs.Add(402, new RpcC2MReq_GetGuildApplierList());
		allRpcs.Add(738, new RpcC2MReq_GetGuildBossDetail());
		allRpcs.Add(741, new RpcC2MReq_GetGuildBossRankList());
		allRpcs.Add(742, new RpcC2MReq_GetGuildBossStatus());
		allRpcs.Add(740, new RpcC2MReq_GetGuildBossTopRank());
		allRpcs.Add(451, new RpcC2MReq_GetGuildConstructData());
		allRpcs.Add(404, new RpcC2MReq_GetGuildForApplyDataByName());
		allRpcs.Add(378, new RpcC2MReq_GetGuildListForApply());
		allRpcs.Add(392, new RpcC2MReq_GetGuildMsgList());
		allRpcs.Add(467, new RpcC2MReq_GetGuildOfAccount());
		allRpcs.Add(445, new RpcC2MReq_GetGuildRankFullData());
		allRpcs.Add(578, new RpcC2MReq_GetInviteList());
		allRpcs.Add(459, new RpcC2MReq_GetLocalServerTianTiTopAccount());
		allRpcs.Add(579, new RpcC2MReq_GetMyGroup());
		allRpcs.Add(383, new RpcC2MReq_GetMyGuild());
		allRpcs.Add(297, new RpcC2MReq_GetQueueList());
		allRpcs.Add(311, new RpcC2MReq_GetRecommandFriends());
		allRpcs.Add(595, new RpcC2MReq_GroupChallenge());
		allRpcs.Add(596, new RpcC2MReq_GroupSetting());
		allRpcs.Add(436, new RpcC2MReq_GuildConstruct());
		allRpcs.Add(684, new RpcC2MReq_InviteCollectionMember());
		allRpcs.Add(804, new RpcC2MReq_InviteFight());
		allRpcs.Add(689, new RpcC2MReq_JoinCollection());
		allRpcs.Add(597, new RpcC2MReq_JoinGroup());
		allRpcs.Add(381, new RpcC2MReq_KickoutGuildMember());
		allRpcs.Add(382, new RpcC2MReq_LeaveGuild());
		allRpcs.Add(263, new RpcC2MReq_QueryTeam());
		allRpcs.Add(289, new RpcC2MReq_QueueCancel());
		allRpcs.Add(702, new RpcC2MReq_SendMailToMember());
		allRpcs.Add(598, new RpcC2MReq_SetDefendHero());
		allRpcs.Add(221, new RpcC2MReq_SetHeadImageID());
		allRpcs.Add(222, new RpcC2MReq_SetSex());
		allRpcs.Add(599, new RpcC2MReq_SingleChallenge());
		allRpcs.Add(569, new RpcC2MReq_StartDefendInvite());
		allRpcs.Add(558, new RpcC2MReq_StartGroupInvite());
		allRpcs.Add(728, new RpcC2MReq_TakeGuildBossReward());
		allRpcs.Add(449, new RpcC2MReq_TakeGuildConstructReward());
		allRpcs.Add(385, new RpcC2MReq_TransferGuildLeader());

        // As with the protocol templates, the class keeps no reference, so a second call returns a
        // different set of RPC objects with the same keys.
        return allRpcs;
    }
    #endregion
}
