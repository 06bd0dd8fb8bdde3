/*
 * Runs a hand-built CCore against an in-process CGameServer and checks game-mode traffic in both
 * directions. The constructor starts the server and writes a server list at its port. It then
 * steps the core's Init coroutine to its end and uses the reflection helpers Set and Get to switch
 * on protocol handling, install a dispatcher, the shipped tables and the processors the modes
 * need. Finally it logs in and forgets the protocols seen so far. Each test sets off a request by
 * GM command or processor call, checks with _Sent that its protocol id reached the server, and
 * feeds replies through Send or RpcReply. It then waits on Pump until the processor state or the
 * messages gathered by _Collect show the effect. Dispose clears the process-wide core, stops the
 * server and deletes the temporary directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using GameCore;
using GameServer;
using OBBENOR;
using Xunit;
using static TestSupport;

/// <summary>
/// Game-mode requests and their replies through CCore against the game-server stand-in: a request
/// goes out as its message, and the reply (the stand-in's default result, or one built from what it
/// was sent) reaches the mode's processor and the UI message queue.
/// </summary>
public class ModeTests : IDisposable
{
    /// <summary>
    /// Per-test reply behaviour is tuned on this object: Withhold keeps the server from answering a
    /// protocol, and RpcReply builds a custom RPC result.
    /// </summary>
    private readonly CGameServer m_oServer = new CGameServer();
    /// <summary>
    /// Gathers what the core reports back: login results in m_oLogins and account value changes in
    /// m_oValues, both read by the tests.
    /// </summary>
    private readonly TestCallBack m_oCallBack = new TestCallBack();
    /// <summary>
    /// Becomes the process-wide core through CSingletonCore in the constructor, and is unhooked
    /// again in Dispose.
    /// </summary>
    private readonly CCore m_oCore = new CCore();
    /// <summary>
    /// Ends in a slash because it is handed to Init as a directory prefix; the whole directory is
    /// removed in Dispose.
    /// </summary>
    private readonly string m_strResDir;
    /// <summary>
    /// Protocol ids the server received, appended from its OnGameFrame callback; every read and
    /// write takes a lock on the list because the callback fills it while the test reads it.
    /// </summary>
    private readonly List<uint> m_oServerPtcs = new List<uint>();
    private readonly List<core.message.Message> m_oMessages = new List<core.message.Message>();

    /// <summary>
    /// The order matters: the server must be running before the list can carry its port, the core
    /// must be the singleton before Init, and the processors and tables must be in place before the
    /// login, whose replies they handle.
    /// </summary>
    public ModeTests()
    {
        // An empty log callback keeps the server quiet.
        m_oServer.Log = s => { };
        // Modes starting a fight only send the entry here; no scene is built.
        m_oServer.Withhold.Add(PtcC2GReq_EnterScene.PROTOCOL_TYPE);
        // The port is not fixed here; it is read back from m_oServer.Port after Start, so the
        // server list gets whatever port the server is really on.
        m_oServer.Start(0);
        // Records every game-frame protocol id, including the login's; the list is cleared at the
        // end of the constructor.
        m_oServer.OnGameFrame += (qwSessionID, dwProtocolID, dwSeq) => { lock (m_oServerPtcs) { m_oServerPtcs.Add(dwProtocolID); } };

        // The shipped server list, pointed at the stand-in's port.
        m_strResDir = Path.Combine(Path.GetTempPath(), "modetests-" + Guid.NewGuid().ToString("N")) + "/";
        // WriteServerList is a shared helper; the core then reads this list from m_strResDir and
        // connects to the server's port.
        WriteServerList(m_strResDir, m_oServer.Port);

        // The time helper is set up before any core code runs.
        CSecTime.Init();
        // Installed before Init, so code that reaches the core through CSingletonCore during Init
        // or later gets this instance.
        CSingletonCore.Instance().Core = m_oCore;
        // Init is a coroutine; the empty loop steps it straight to its end on this thread rather
        // than spreading it over frames.
        IEnumerator oInit = m_oCore.Init(null, m_strResDir, m_oCallBack, (uint)Environment.TickCount, true);
        while (oInit.MoveNext())
        {
        }
        // Replies go to their processors and the UI messages are dispatched each frame, as in the
        // full client.
        Set(Get(m_oCore, "m_pNetServerProcessor"), "m_bNotProcessProtocol", false);
        Set(m_oCore, "m_bSmallClient", false);
        // _Collect registers its handlers on this dispatcher, so every UI message a test waits for
        // passes through it.
        core.message.Dispatcher oDispatcher = new core.message.Dispatcher();
        Set(m_oCore, "MessageDispatcher", oDispatcher);
        // The shipped tables, loaded on first use.
        CTableMgr oTables = new CTableMgr();
        // The tables come from the shipped data directory; a false result fails the setup before
        // any test runs.
        Assert.True(oTables.Init(ShippedDir() + "/", m_oCallBack, false, string.Empty, true));
        Set(m_oCore, "m_oTableMgr", oTables);
        // Init2 is non-public and is invoked only after m_oTableMgr has been set; a false result
        // fails the setup.
        Assert.True((bool)typeof(CCore).GetMethod("Init2", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_oCore, null));
        // The processors the full Init makes that the modes use.
        Set(m_oCore, "m_oEventProcessor", new CEventProcessor(m_oCore));
        Set(m_oCore, "processManager", new core.process.ProcessManager());
        Set(m_oCore, "m_pFriendProcessor", new core.friend.FriendProcessor(m_oCore));
        Set(m_oCore, "m_pGuildProcessor", new core.guild.GuildProcessor(m_oCore));
        // The relation processor already exists on the core and is only initialised here; the team
        // test reads its team managers.
        Assert.True(m_oCore.RelationProcessor.Init(m_oCore, null, null));
        CGmProcessor oGm = new CGmProcessor();
        Assert.True(oGm.Init());
        Set(m_oCore, "m_oGmProcessor", oGm);
        Set(m_oCore, "m_pGuardProcessor", new core.guild.GuardProcessor(m_oCore));
        Set(m_oCore, "m_pTianTiProcessor", new CTianTiProcessor(m_oCore));
        NewEnchantTable oEnchant = new NewEnchantTable(m_oCore);
        Assert.True(oEnchant.Init());
        Set(m_oCore, "newEnchantTable", oEnchant);
        core.chat.ChatProcessor oChat = new core.chat.ChatProcessor(m_oCore);
        Assert.True(oChat.Init());
        Set(m_oCore, "m_pChatProcessor", oChat);

        // The login goes to the server through the server list; Pump then waits for exactly one
        // login result, which must be ECRC_SUCCESS.
        Assert.True(m_oCore.LoginAccount(1, "modetester", "token", string.Empty, "pc", "mac", 0));
        Assert.True(Pump(m_oCore, () => m_oCallBack.m_oLogins.Count == 1), "no login reply");
        Assert.Equal(ECliRetCode.ECRC_SUCCESS, m_oCallBack.m_oLogins[0]);
        // Forgetting the login's protocols means a test's _Sent can only match something the test
        // itself caused.
        lock (m_oServerPtcs)
        {
            m_oServerPtcs.Clear();
        }
    }

    /// <summary>
    /// Clearing the core first means a later test that starts a client finds no leftover core.
    /// </summary>
    public void Dispose()
    {
        // The process-wide core goes with the test, so a later test's start finds none.
        CSingletonCore.Instance().Core = null;
        m_oServer.Stop();
        Directory.Delete(m_strResDir, true);
    }

    /// <summary>
    /// Pumps the core until the id appears and returns false if it never does. The list is not
    /// cleared between calls, so once a protocol has gone out in a test, later checks for the same
    /// id pass at once.
    /// </summary>
    private bool _Sent(uint dwProtocolID)
    {
        return Pump(m_oCore, () => { lock (m_oServerPtcs) { return m_oServerPtcs.Contains(dwProtocolID); } });
    }

    /// <summary>
    /// The account id the login gave this session; team and friend data are built around it.
    /// </summary>
    private ulong _MyID()
    {
        return m_oCore.Account.GetAccountID();
    }

    /// <summary>Collects the UI messages of one type the core posts (the dispatcher runs each frame).</summary>
    private List<core.message.Message> _Collect(core.message.MessageType eType)
    {
        // The handler stays registered for the rest of the test. Messages land in the list only
        // when the dispatcher runs during Pump, so each test collects before it sets off the
        // action that posts.
        List<core.message.Message> oMessages = new List<core.message.Message>();
        m_oCore.MessageDispatcher.AddHandler(eType, m => oMessages.Add(m));
        return oMessages;
    }

    /// <summary>
    /// Members are marked online.
    /// </summary>
    private static TeamMemberData _Member(ulong qwRoleID, string strName)
    {
        TeamMemberData oMember = new TeamMemberData();
        oMember.m_qwRoleID = qwRoleID;
        oMember.m_strRoleName = strName;
        oMember.m_bIsOnline = true;
        return oMember;
    }

    [Fact]
    public void TeamInviteIsSentAndTeamNoticesBuildTheTeam()
    {
        // The GM command is the only trigger; the assertion just below checks that the invite
        // message went out.
        m_oCore.SendGMCmd("InviteTeam 77");
        Assert.True(_Sent(PtcC2MReq_SendTeamInvite.PROTOCOL_TYPE), "team invite not sent");

        // Full team data naming this account and role 77 as members, with 77 as leader; the team
        // is then looked up by both id and member.
        PtcM2CNtf_TeamFullData oFull = new PtcM2CNtf_TeamFullData();
        oFull.m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        oFull.m_oTeamData.m_dwTeamID = 9;
        oFull.m_oTeamData.m_qwTeamLeaderID = 77;
        oFull.m_oTeamData.m_strTeamName = "nine";
        oFull.m_oTeamData.m_oAllMemberInfo.Add(_Member(_MyID(), "me"));
        oFull.m_oTeamData.m_oAllMemberInfo.Add(_Member(77, "other"));
        m_oServer.Send(oFull);

        CTeamInfoMgr oTeams = m_oCore.RelationProcessor.GetTeamInfoMgr(ETeamType.ETT_NORMAL_TEAM);
        // The team's appearance under id 9 shows the notice was applied; the count, leader and
        // name are then read from the same team found through this account.
        Assert.True(Pump(m_oCore, () => oTeams.GetTeamInfoByTeamID(9) != null), "team data not applied");
        CTeamInfo oTeam = oTeams.GetTeamInfoByRoleID(_MyID());
        Assert.Equal(2u, oTeam.GetMemberCount());
        Assert.Equal(77ul, oTeam.GetLeaderID());
        Assert.Equal("nine", oTeam.GetTeamName());

        // Another member leaving drops only that member; the player leaving drops the team.
        PtcM2CNtf_TeamMemberLeave oLeave = new PtcM2CNtf_TeamMemberLeave();
        oLeave.m_eTeamType = ETeamType.ETT_NORMAL_TEAM;
        oLeave.m_qwLeaveMemberRoleID = 77;
        // The leave notice names role 77; only that member goes and the team stays.
        m_oServer.Send(oLeave);
        Assert.True(Pump(m_oCore, () => oTeam.GetMemberCount() == 1), "member not removed");
        Assert.Null(oTeams.GetTeamInfoByRoleID(77));

        // The same notice object is reused with this account's id, which removes the whole team
        // rather than one member.
        oLeave.m_qwLeaveMemberRoleID = _MyID();
        m_oServer.Send(oLeave);
        Assert.True(Pump(m_oCore, () => oTeams.GetTeamCount() == 0), "team not dropped");
    }

    /// <summary>
    /// Online flag and fighting grade are the fields the friend list ordering and display use in
    /// the test below.
    /// </summary>
    private static ClientFriendNode _Friend(ulong qwID, bool bOnline, uint dwGrade)
    {
        ClientFriendNode oNode = new ClientFriendNode();
        oNode.m_qwAccountID = qwID;
        oNode.m_bOnline = bOnline;
        oNode.m_dwFightingGrade = dwGrade;
        return oNode;
    }

    [Fact]
    public void FriendListReplyReplacesTheListAndReachesTheUI()
    {
        // Returning null for any other RPC leaves it to the server's default reply; only
        // GetFriends gets this custom list of 30 offline and 31 online.
        m_oServer.RpcReply = (dwID, oArg) =>
        {
            if (dwID != (uint)PtcOpC2MRPC.GetFriends)
            {
                return null;
            }
            GetFriendsRes oRes = new GetFriendsRes();
            oRes.m_oFriendList.Add(_Friend(30, false, 900));
            oRes.m_oFriendList.Add(_Friend(31, true, 100));
            return oRes;
        };
        List<core.message.Message> oUpdates = _Collect(core.message.MessageType.FriendListUpdate);
        // Friend 5 is seeded before the reply, so the later check that 5 is gone shows the reply
        // replaces the list rather than adding to it.
        m_oCore.FriendProcessor.Friends.Add(5);

        m_oCore.SendGMCmd("UpdateFriends");

        Assert.True(Pump(m_oCore, () => oUpdates.Count == 1), "no friend list update");
        // The id list keeps the reply's order, 30 then 31, while the details list below puts the
        // online friend 31 first.
        Assert.Equal(new List<ulong> { 30, 31 }, m_oCore.FriendProcessor.Friends);
        Assert.Equal(2, ((core.friend.CFriendListUpdateMessage)oUpdates[0]).Friends.Count);
        // Online friends first.
        Assert.Equal(31ul, m_oCore.FriendProcessor.GetFriendDetails()[0].m_qwAccountID);
        Assert.True(m_oCore.FriendProcessor.IsFriend(30));
        Assert.False(m_oCore.FriendProcessor.IsFriend(5));
    }

    [Fact]
    public void FriendApplicationIsAnsweredOnlyForAPendingApplier()
    {
        // The application notice adds 40 to the pending appliers and posts one UI message.
        List<core.message.Message> oApplied = _Collect(core.message.MessageType.AppliedForFriendMessage);
        PtcM2CNtf_AppliedForFriend oApply = new PtcM2CNtf_AppliedForFriend();
        oApply.m_qwAccountID = 40;
        oApply.m_strAccountName = "applier";
        m_oServer.Send(oApply);
        Assert.True(Pump(m_oCore, () => oApplied.Count == 1), "application not posted");
        Assert.Equal(new List<ulong> { 40 }, m_oCore.FriendProcessor.Appliers);
        Assert.True(m_oCore.FriendProcessor.CanFriendNotice());

        // 41 never applied, so its answer is dropped and only the answer to 40 goes out, which the
        // Single check below counts. Answering 40 also asks the server for the applier list again
        // and empties the local one.
        m_oCore.SendGMCmd("AckFriend 41 1");
        m_oCore.SendGMCmd("AckFriend 40 1");

        Assert.True(_Sent((uint)PtcOpC2MRPC.GetAppliers), "applier list not asked for again");
        lock (m_oServerPtcs)
        {
            Assert.Single(m_oServerPtcs.FindAll(id => id == PtcC2MAck_FriendApplication.PROTOCOL_TYPE));
        }
        Assert.Empty(m_oCore.FriendProcessor.Appliers);
    }

    [Fact]
    public void MyGuildReplyLoadsTheGuildAndAFailureReportsNone()
    {
        // Captured by the reply lambda, so changing it later changes the next reply without
        // re-registering.
        ECliRetCode eResult = ECliRetCode.ECRC_SUCCESS;
        m_oServer.RpcReply = (dwID, oArg) =>
        {
            if (dwID != (uint)FriendRpcStubDefine.MsgRpcReq_GetMyGuild)
            {
                return null;
            }
            GetMyGuildRes oRes = new GetMyGuildRes();
            oRes.m_eResult = eResult;
            oRes.m_oData.m_strGuildName = "guild";
            return oRes;
        };
        List<core.message.Message> oUpdates = _Collect(core.message.MessageType.MyGuildDataUpdated);

        m_oCore.SendGMCmd("GetMyGuild");
        Assert.True(Pump(m_oCore, () => oUpdates.Count == 1), "no guild update");
        Assert.Equal("guild", m_oCore.GuildProcessor.GetGuildData().m_strGuildName);

        // A failed reply still posts an update, with a null guild, while the previously loaded
        // guild data stays as it was.
        eResult = ECliRetCode.ECRC_FAIL;
        m_oCore.SendGMCmd("GetMyGuild");
        Assert.True(Pump(m_oCore, () => oUpdates.Count == 2), "no guild update on failure");
        Assert.Null(((core.guild.CMyGuildUpdatedMessage)oUpdates[1]).MyGuild);
        Assert.Equal("guild", m_oCore.GuildProcessor.GetGuildData().m_strGuildName);

        // Only the request is checked here, not a reply.
        m_oCore.SendGMCmd("GetGuildListForApply");
        Assert.True(_Sent((uint)FriendRpcStubDefine.MsgRpcReq_GetGuildListForApply), "guild list to apply to not asked for");
    }

    /// <summary>
    /// Each goods entry starts with a buy count of 1; the buy test reads that count to see which
    /// slot was used.
    /// </summary>
    private static ShopTypeDBData _Goods(params ushort[] oGoodsIDs)
    {
        ShopTypeDBData oData = new ShopTypeDBData();
        foreach (ushort wGoodsID in oGoodsIDs)
        {
            ShopGoodsData oGoods = new ShopGoodsData();
            oGoods.m_wGoodsID = wGoodsID;
            oGoods.m_wBuyCount = 1;
            oData.m_oShopGoods.Add(oGoods);
        }
        return oData;
    }

    [Fact]
    public void ShopOpenReplyFillsTheShopAndARefusedOneKeepsIt()
    {
        // Both locals are captured by the reply lambda; the second open changes them to a failure
        // carrying goods 99.
        ECliRetCode eResult = ECliRetCode.ECRC_SUCCESS;
        ushort wGoodsID = 11;
        m_oServer.RpcReply = (dwID, oArg) =>
        {
            if (dwID != RpcC2GReq_OpenShop.PROTOCOL_TYPE)
            {
                return null;
            }
            ShopOpenReqRes oRes = new ShopOpenReqRes();
            oRes.m_eErrCode = eResult;
            oRes.m_oGoodsToSell = _Goods(wGoodsID, 12);
            return oRes;
        };
        List<core.message.Message> oOpened = _Collect(core.message.MessageType.UpdateShopGoods);
        CShopBag oShop = m_oCore.Account.ShopBag;

        // Shop 3 is the one both replies fill; its first goods entry shows whether the reply was
        // applied.
        oShop.SendOpenShopReq(3);
        Assert.True(Pump(m_oCore, () => oOpened.Count == 1), "no shop reply");
        Assert.Equal(11, oShop.GetShopData(3).m_oShopGoods[0].m_wGoodsID);
        Assert.Equal(ECliRetCode.ECRC_SUCCESS, ((ShopOpenResultMsg)oOpened[0]).ErrCode);

        // A refused reply is reported but leaves the goods shown.
        eResult = ECliRetCode.ECRC_FAIL;
        wGoodsID = 99;
        // The refused reply carries goods 99, yet the first entry stays 11 and the message reports
        // ECRC_FAIL.
        oShop.SendOpenShopReq(3);
        Assert.True(Pump(m_oCore, () => oOpened.Count == 2), "no reply to the refused open");
        Assert.Equal(11, oShop.GetShopData(3).m_oShopGoods[0].m_wGoodsID);
        Assert.Equal(ECliRetCode.ECRC_FAIL, ((ShopOpenResultMsg)oOpened[1]).ErrCode);
    }

    [Fact]
    public void ShopBuyReplyUsesUpTheBoughtSlotAndTheGoldChangeReachesTheClient()
    {
        CShopBag oShop = m_oCore.Account.ShopBag;
        // Seeds shop 3 locally with goods 11 and 12, each at buy count 1, without a server round
        // trip.
        oShop.UpdateShopBag(3, _Goods(11, 12));
        List<core.message.Message> oBought = _Collect(core.message.MessageType.BuyShopGoodsResult);

        // Buying goods 12 once takes the second slot from 1 to 0 and leaves the first at 1, using
        // the server's default reply.
        oShop.SendShopBuyGoodsReq(3, 12, 1);
        Assert.True(Pump(m_oCore, () => oBought.Count == 1), "no buy reply");
        Assert.Equal(1, oShop.GetShopData(3).m_oShopGoods[0].m_wBuyCount);
        Assert.Equal(0, oShop.GetShopData(3).m_oShopGoods[1].m_wBuyCount);

        // The notice carries both the new total and a delta of -20; the callback and the account
        // take the total, 480.
        PtcG2CNtf_GoldChange oGold = new PtcG2CNtf_GoldChange();
        oGold.m_qwCurGold = 480;
        oGold.m_nGoldDelta = -20;
        m_oServer.Send(oGold);
        Assert.True(Pump(m_oCore, () => m_oCallBack.m_oValues.Count == 1), "gold change not reported");
        Assert.Equal(new KeyValuePair<EAccountValuesType, ulong>(EAccountValuesType.VALUESTYPE_GOLD, 480), m_oCallBack.m_oValues[0]);
        Assert.Equal(480ul, m_oCore.Account.GetGold());
    }

    [Fact]
    public void ItemBagReplyReplacesTheWholeItemType()
    {
        // The reply lambda answers only for this item type; others fall back to the default.
        EItemType eType = (EItemType)2;
        uint dwItemID = 1001;
        m_oServer.RpcReply = (dwID, oArg) =>
        {
            // oArg is the request's argument, so the item type the core asked for can be checked
            // before answering.
            if (dwID != RpcC2GReq_ItemBag.PROTOCOL_TYPE || ((ItemReqArg)oArg).m_eItemType != eType)
            {
                return null;
            }
            ItemReqRes oRes = new ItemReqRes();
            ItemDBData oItem = new ItemDBData();
            oItem.m_dwItemID = dwItemID;
            oItem.m_dwItemNum = 3;
            oRes.m_oItemTypeDBData.m_oItems[dwItemID] = oItem;
            return oRes;
        };
        CItemBag oBag = m_oCore.Account.ItemBag;

        Assert.True(m_oCore.RequestItemBag(eType));
        Assert.True(Pump(m_oCore, () => oBag.GetItemCount(eType, 1001) == 3), "item bag not applied");

        // The second reply holds only item 1002; after it the count of 1001 is 0, so a reply
        // replaces the whole type rather than merging into it.
        dwItemID = 1002;
        Assert.True(m_oCore.RequestItemBag(eType));
        Assert.True(Pump(m_oCore, () => oBag.GetItemCount(eType, 1002) == 3), "second item bag not applied");
        Assert.Equal(0u, oBag.GetItemCount(eType, 1001));
    }

    private static MailDataInfo _Mail(uint dwMailID)
    {
        MailDataInfo oMail = new MailDataInfo();
        oMail.m_dwMailID = dwMailID;
        return oMail;
    }

    [Fact]
    public void MailAcksMarkReadAndDeleteOnlyWhatTheServerAllowed()
    {
        // One new mail with id 4, which is also the highest id, arriving unread.
        PtcM2CNtf_AddMail oAdd = new PtcM2CNtf_AddMail();
        oAdd.m_dwMaxMailID = 4;
        oAdd.m_oNewMail = _Mail(4);
        m_oServer.Send(oAdd);
        CMailBag oMail = m_oCore.Account.MailBag;
        Assert.True(Pump(m_oCore, () => oMail.GetMailList().Count == 1), "mail not added");
        Assert.Equal(1, oMail.GetUnReadMailCount());

        // The read request must go out first; the mail only counts as read once the server's
        // acknowledgement with the same id arrives.
        Assert.True(oMail.ReadMailReq(4));
        Assert.True(_Sent(PtcC2GReq_ReadMail.PROTOCOL_TYPE), "read request not sent");
        PtcG2CAck_ReadMail oRead = new PtcG2CAck_ReadMail();
        oRead.m_dwMailID = 4;
        m_oServer.Send(oRead);
        Assert.True(Pump(m_oCore, () => oMail.GetUnReadMailCount() == 0), "mail not marked read");

        // Delete acknowledgements are posted whatever their result, but the mail list changes only
        // on ECRC_SUCCESS: the failed one leaves one mail, the successful one leaves none.
        List<core.message.Message> oDeleted = _Collect(core.message.MessageType.DeleteMail);
        PtcG2CAck_DeleteMail oDelete = new PtcG2CAck_DeleteMail();
        oDelete.m_dwMailID = 4;
        oDelete.m_eErrCode = ECliRetCode.ECRC_FAIL;
        m_oServer.Send(oDelete);
        Assert.True(Pump(m_oCore, () => oDeleted.Count == 1), "no delete ack");
        Assert.Single(oMail.GetMailList());
        oDelete.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oServer.Send(oDelete);
        Assert.True(Pump(m_oCore, () => oDeleted.Count == 2), "no second delete ack");
        Assert.Empty(oMail.GetMailList());
    }

    [Fact]
    public void StarBoxOpensOnlyWhenOpenableAndTheReplyMarksItOpened()
    {
        // Chapter 2, difficulty 1 gets two boxes in order: index 0 cannot open, index 1 can.
        CampaignProcessor oCampaign = m_oCore.GetCampaign();
        StarBaoBoxInfo oLocked = new StarBaoBoxInfo();
        oLocked.m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_NOT_OPEN;
        StarBaoBoxInfo oOpenable = new StarBaoBoxInfo();
        oOpenable.m_eStarBaoBoxState = EStarBaoBoxState.ESBBS_CAN_OPEN;
        oCampaign.OnAddStarBaoBoxInfo(2, 1, oLocked);
        oCampaign.OnAddStarBaoBoxInfo(2, 1, oOpenable);
        List<core.message.Message> oOpened = _Collect(core.message.MessageType.OpenBoxBoxResult);

        // Index 0 is refused as locked and index 2 as past the two boxes. The current openable
        // index is 1.
        Assert.False(oCampaign.OpenStarBaoBox(2, 1, 0));
        Assert.False(oCampaign.OpenStarBaoBox(2, 1, 2));
        Assert.Equal(1, oCampaign.GetCurStarBaoBoxIndex(2, 1));

        // The GM command opens the current box; its reply marks it opened, reports index 1, and
        // leaves no openable box, hence -1.
        m_oCore.SendGMCmd("OpenStarBaoBox 2 1");

        Assert.True(Pump(m_oCore, () => oOpened.Count == 1), "no star box reply");
        Assert.Equal(EStarBaoBoxState.ESBBS_OPENED, oOpenable.m_eStarBaoBoxState);
        Assert.Equal(1u, ((OpenStarBaoBoxMessage)oOpened[0]).m_dwIndex);
        Assert.Equal(-1, oCampaign.GetCurStarBaoBoxIndex(2, 1));
    }

    [Fact]
    public void TowersResetAckAppliesOnlyOnSuccess()
    {
        // The tower info is changed in place, so the reset's effects are read from this same
        // object.
        HundredsTowersProcessor oTowers = m_oCore.GetHundredsTowers();
        HundredsTowersInfo oInfo = oTowers.GetCurrentInfo();
        oInfo.m_dwCurrentLayer = 7;
        oInfo.m_dwLeftCount = 0;

        m_oCore.SendGMCmd("ResetTowers");
        Assert.True(_Sent(PtcC2GReq_ResetHundredsTowers.PROTOCOL_TYPE), "reset not sent");

        // A failed acknowledgement is sent first, then the same object again as a success with a
        // reset count of 1. Waiting for the layer to return to 1 from 7 waits for the successful
        // one.
        PtcG2CAck_ResetHundredsTowers oAck = new PtcG2CAck_ResetHundredsTowers();
        oAck.m_eResult = ECliRetCode.ECRC_FAIL;
        oAck.m_dwLeftCount = 1;
        m_oServer.Send(oAck);
        oAck.m_eResult = ECliRetCode.ECRC_SUCCESS;
        oAck.m_dwResetCount = 1;
        m_oServer.Send(oAck);

        Assert.True(Pump(m_oCore, () => oInfo.m_dwCurrentLayer == 1), "reset not applied");
        Assert.Equal(1u, oInfo.m_dwLeftCount);
        Assert.Equal(1u, oInfo.m_dwResetCount);
    }

    [Fact]
    public void TowersStartWantsOwnedHeroesATowerMapInRangeAndOneAttemptOrALayerInProgress()
    {
        // Each failing start below is refused before anything is sent: map 101 is outside the
        // tower's layer range, 20001 has no tower map, the hero list is empty, and hero 2001 is
        // not owned.
        HundredsTowersProcessor oTowers = m_oCore.GetHundredsTowers();
        HundredsTowersInfo oInfo = oTowers.GetCurrentInfo();
        List<uint> oHero = new List<uint> { 1001 };

        // Out of the layer range, no map at the id, no hero or one not owned.
        Assert.False(oTowers.StartHundredsTowers(101, oHero));
        Assert.False(oTowers.StartHundredsTowers(20001, oHero));
        Assert.False(oTowers.StartHundredsTowers(20000, new List<uint>()));
        Assert.False(oTowers.StartHundredsTowers(20000, new List<uint> { 2001 }));
        // The new account's one attempt; map 20000 is layer 1's first npc (HundredsTowersBaseMap).
        Assert.True(oTowers.StartHundredsTowers(20000, oHero));
        Assert.Equal(1u, oTowers.GetPreChallengeLayer());
        Assert.Equal(1u, oTowers.GetPreChallengeMod());
        // More than one attempt; none and no layer in progress; none with a layer in progress.
        oInfo.m_dwLeftCount = 2;
        Assert.False(oTowers.StartHundredsTowers(20000, oHero));
        oInfo.m_dwLeftCount = 0;
        oInfo.m_dwCurrentLayer = 0;
        Assert.False(oTowers.StartHundredsTowers(20000, oHero));
        oInfo.m_dwCurrentLayer = 3;
        Assert.True(oTowers.StartHundredsTowers(20000, oHero));
    }

    [Fact]
    public void GuardContributionIsTheDaysUntilTakenAndItsExtraOnce()
    {
        // After the extra is taken once, the first reading includes it and the next does not. Once
        // the day's normal reward is marked as got, the contribution is 0.
        core.guild.GuardProcessor oGuard = m_oCore.GetGuard();
        oGuard.GetExtraGuildContribution();
        Assert.Equal(15u, oGuard.GetChallengedGuildContribution());
        Assert.Equal(10u, oGuard.GetChallengedGuildContribution());

        GetDefendKaiFengInfoRes oInfo = new GetDefendKaiFengInfoRes();
        oInfo.m_btWeekDay = 3;
        oInfo.m_bGotNormalReward = true;
        oGuard.UpdateDefendKaiFendInfo(oInfo);
        Assert.Equal(0u, oGuard.GetChallengedGuildContribution());
    }

    [Fact]
    public void ChargePackageAckRecordsTheGiftOnlyOnSuccess()
    {
        // The charge package depends on the charged amount in fen; the account starts without it,
        // and setting 600 makes it available.
        AccountMainData oMain = m_oCore.Account.AccountInfo.m_oAccountMainData;
        // The package is the first charge's: an account below the threshold may not have it.
        Assert.False(m_oCore.Account.CanGiveChargePackage());
        m_oCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen = 600;
        Assert.True(m_oCore.Account.CanGiveChargePackage());

        m_oCore.SendGMCmd("GiveChargePackage");
        Assert.True(_Sent(PtcC2GReq_GiveChargePackage.PROTOCOL_TYPE), "charge package request not sent");

        // The failed acknowledgement goes first, then a successful VIP one for level 2. Waiting
        // until level 2 can no longer be bought lets the gift flag be checked after the failed
        // acknowledgement without a condition of its own.
        PtcG2CAck_GiveChargePackage oAck = new PtcG2CAck_GiveChargePackage();
        oAck.m_eErrCode = ECliRetCode.ECRC_FAIL;
        m_oServer.Send(oAck);
        PtcG2CAck_BuyVipPackage oVip = new PtcG2CAck_BuyVipPackage();
        oVip.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        oVip.m_wVipLevel = 2;
        m_oServer.Send(oVip);
        Assert.True(Pump(m_oCore, () => !m_oCore.Account.CanBuyVipPackage(2)), "vip package not recorded");
        Assert.False(oMain.m_bHasGaveChangePackage);

        // Only the successful acknowledgement sets the gift flag, after which the package can no
        // longer be given. Level 3 stays buyable, since only level 2 was recorded.
        oAck.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_oServer.Send(oAck);
        Assert.True(Pump(m_oCore, () => oMain.m_bHasGaveChangePackage), "charge package not recorded");
        Assert.False(m_oCore.Account.CanGiveChargePackage());
        Assert.True(m_oCore.Account.CanBuyVipPackage(3));
    }

    [Fact]
    public void ChargeBeforeFiveOnTheCreationDayCountsForDayOne()
    {
        CSecTime oTime = new CSecTime();
        oTime.SetTime(2026, 12, 1, 3, 0, 0);
        AccountSummary oSummary = m_oCore.Account.AccountInfo.m_oAccountSummary;
        // Created at 03:00, the charge comes 3600 s later at 04:00, before the 05:00 day boundary,
        // so it counts for day 1 and day 2 has nothing.
        oSummary.m_oAccountSummaryInfo.m_dwCreateTime = oTime.GetTimeSec();
        ChargeLog oLog = new ChargeLog();
        oLog.m_dwChargeTime = oTime.GetTimeSec() + 3600;
        oLog.m_dwChargeFen = 600;
        oSummary.m_oChargeInfo.m_oVecChargeLog.Add(oLog);

        // Created at 03:00: day 1 ends at 05:00 that morning, so the 04:00 charge is day 1's.
        Assert.Equal(600u, m_oCore.Account.GetDailyChargeFen(1));
        Assert.Equal(0u, m_oCore.Account.GetDailyChargeFen(2));
    }

    [Fact]
    public void TaskNoticesKeepTheListAndAFinishedTaskIsRecorded()
    {
        // Two current tasks, ids 3 and 64, are applied as the whole list.
        PtcG2CNtf_UpdateTaskList oList = new PtcG2CNtf_UpdateTaskList();
        oList.m_oCurTask[3] = new TaskShowData();
        oList.m_oCurTask[64] = new TaskShowData();
        m_oServer.Send(oList);
        CTaskBag oTasks = m_oCore.Account.TaskBag;
        Assert.True(Pump(m_oCore, () => oTasks.GetTasks().Count == 2), "task list not applied");

        List<core.message.Message> oChanged = _Collect(core.message.MessageType.TaskStateChange);
        // The same notice object carries two changes: task 3 becomes rewardable and stays listed,
        // task 64 ends and leaves the list.
        PtcG2CNtf_TaskStateChange oState = new PtcG2CNtf_TaskStateChange();
        oState.m_wTaskID = 3;
        oState.m_eTaskState = ETaskState.TASK_STATE_CAN_REWARD;
        m_oServer.Send(oState);
        oState.m_wTaskID = 64;
        oState.m_eTaskState = ETaskState.TASK_STATE_END;
        m_oServer.Send(oState);
        Assert.True(Pump(m_oCore, () => oChanged.Count == 2), "task state changes not posted");
        Assert.Equal(ETaskState.TASK_STATE_CAN_REWARD, oTasks.GetTaskByTaskID(3).m_eTaskState);
        Assert.Null(oTasks.GetTaskByTaskID(64));
        // Only 64 is recorded as finished; the neighbouring ids 63 and 128 stay unfinished, so the
        // record marks just the one id.
        Assert.True(oTasks.IsTaskFinish(64));
        Assert.False(oTasks.IsTaskFinish(63));
        Assert.False(oTasks.IsTaskFinish(128));

        // Drawing a prize goes out as its RPC and the result reaches the UI.
        List<core.message.Message> oDrawn = _Collect(core.message.MessageType.TaskDrawPrizeResult);
        // The prize request goes out as an RPC and is answered by the server's default reply.
        oTasks.SendDrawTaskPrizeReq(3);
        Assert.True(Pump(m_oCore, () => oDrawn.Count == 1), "no prize result");
    }

    private static RankInfo _Rank(uint dwRank)
    {
        RankInfo oRank = new RankInfo();
        oRank.m_dwRank = dwRank;
        return oRank;
    }

    [Fact]
    public void ArenaMatchAndTianTiRankRepliesReachTheirManagers()
    {
        // The match request is checked as sent before the notice comes back.
        List<core.message.Message> oMatched = _Collect(core.message.MessageType.GetArenaMatchInfo);
        Assert.True(m_oCore.Account.ArenaMgr.GetMatchInfoReq());
        Assert.True(_Sent(PtcC2MReq_GetMatchInfo.PROTOCOL_TYPE), "match request not sent");
        // The players arrive as ranks 9 then 4; the manager holds them sorted by rank, 4 first.
        PtcM2CNtf_GetMatchInfo oMatch = new PtcM2CNtf_GetMatchInfo();
        oMatch.m_oMatchedPlayers.Add(_Rank(9));
        oMatch.m_oMatchedPlayers.Add(_Rank(4));
        m_oServer.Send(oMatch);
        Assert.True(Pump(m_oCore, () => oMatched.Count == 1), "match info not posted");
        List<RankInfo> oRanks = m_oCore.Account.ArenaMgr.GetMatchInfo();
        Assert.Equal(4u, oRanks[0].m_dwRank);
        Assert.Equal(9u, oRanks[1].m_dwRank);

        // A fight needs a team the account owns (the stand-in's new account owns hero 1001); it
        // goes in on the arena map.
        Assert.False(m_oCore.GetArena().StartArena(9, new List<uint> { 2001 }));
        Assert.True(m_oCore.GetArena().StartArena(9, new List<uint> { 1001 }));
        Assert.True(_Sent(PtcC2GReq_EnterScene.PROTOCOL_TYPE), "arena fight not entered");

        m_oCore.SendGMCmd("ApplySingleQueue 2");
        Assert.True(_Sent(RpcC2GReq_QueueApply.PROTOCOL_TYPE), "queue apply not sent");
        m_oCore.SendGMCmd("ReqFlushTianTiRank");
        Assert.True(_Sent(PtcC2MReq_GetTianTiRank.PROTOCOL_TYPE), "rank request not sent");
        // The rank acknowledgement sets both the local rank, 7, and the all-server rank, 120.
        PtcM2CAck_GetTianTiRank oRank = new PtcM2CAck_GetTianTiRank();
        oRank.m_dwAllServerRank = 120;
        oRank.m_dwLocalServerRank = 7;
        m_oServer.Send(oRank);
        Assert.True(Pump(m_oCore, () => m_oCore.TianTiProcessor.LocalServerRank == 7), "rank not applied");
        Assert.Equal(120u, m_oCore.TianTiProcessor.AllServerRank);
    }

    private static TianTiSeasonInfo _Season(uint dwNian, uint dwSeason, uint dwScore)
    {
        TianTiSeasonInfo oSeason = new TianTiSeasonInfo();
        oSeason.m_dwTianTiNian = dwNian;
        oSeason.m_dwTianTiSeason = dwSeason;
        oSeason.m_dwTianTiScore = dwScore;
        return oSeason;
    }

    [Fact]
    public void TianTiSeasonInfoIsTheOneOfTheNotifiedSeason()
    {
        // The info notice lists seasons 2 and 3; the season notice then picks which of them is
        // current.
        PtcM2XNtf_TianTiInfoChange oInfo = new PtcM2XNtf_TianTiInfoChange();
        oInfo.m_oTianTiInfo.m_oVecTianTiSeasonInfo.Add(_Season(2026, 2, 100));
        oInfo.m_oTianTiInfo.m_oVecTianTiSeasonInfo.Add(_Season(2026, 3, 300));
        m_oServer.Send(oInfo);
        PtcM2CNtf_UpdateTianTiSeason oSeason = new PtcM2CNtf_UpdateTianTiSeason();
        oSeason.m_dwTianTiNian = 2026;
        oSeason.m_dwTianTiSeason = 3;
        m_oServer.Send(oSeason);

        CTianTiProcessor oTianTi = m_oCore.TianTiProcessor;
        Assert.True(Pump(m_oCore, () => oTianTi.GetTianTiSeasonInfo() != null), "season info not found");
        Assert.Equal(300u, oTianTi.GetTianTiSeasonInfo().m_dwTianTiScore);

        // For season 4 no entry exists, so the lookup gives null once the season number has moved
        // on.
        oSeason.m_dwTianTiSeason = 4;
        m_oServer.Send(oSeason);
        Assert.True(Pump(m_oCore, () => oTianTi.TianTiSeason == 4), "season not updated");
        Assert.Null(oTianTi.GetTianTiSeasonInfo());
    }

    [Fact]
    public void OnlyAGuardQueuesEnterScenePromptRebuildsTheGuardGroup()
    {
        // The guard group starts with leader 77 and one member, so the checks can tell whether a
        // prompt rebuilt it.
        core.guild.GuardProcessor oGuard = m_oCore.GetGuard();
        oGuard.UpdateMyGGroupInfo(77, "guard", new List<CollectionClientMember> { new CollectionClientMember() });
        List<uint> oQueueIDs = new List<uint>();
        // A handler on the prompt protocol records each queue id as it arrives, whether it came
        // from the server's reply or was sent directly.
        m_oCore.AddProtocolHandlerDelegate(PtcM2CReq_QueueEnterSceneConfirm.PROTOCOL_TYPE, (id, p, e) => oQueueIDs.Add(((PtcM2CReq_QueueEnterSceneConfirm)p).m_dwQueueID));

        // The ladder's queue (single, in the upper 16 bits) is prompted at once and leaves the
        // guard group alone.
        m_oCore.SendGMCmd("ApplySingleQueue 1");
        Assert.True(Pump(m_oCore, () => oQueueIDs.Count == 1), "no enter-scene prompt");
        // The queue type sits above bit 16 and the queue number below, so the single queue 1 is
        // (EQT_SINGLE << 16) | 1.
        Assert.Equal(((uint)EQueueType.EQT_SINGLE << 16) | 1, oQueueIDs[0]);
        Assert.Equal(77ul, oGuard.groupInfo.groupLeaderID);

        // A guard queue's prompt makes the matched roles the group, with no leader.
        PtcM2CReq_QueueEnterSceneConfirm oPrompt = new PtcM2CReq_QueueEnterSceneConfirm();
        // Same layout with the guild-team type. Its one matched role, account 55 with hero 1001,
        // becomes the whole group, whose leader is reset to 0.
        oPrompt.m_dwQueueID = ((uint)EQueueType.EQT_GUILD_TEAM << 16) | 1;
        RoleQueueData oRole = new RoleQueueData();
        oRole.m_qwAccountID = 55;
        oRole.m_oVecHeroQueueData.Add(new HeroQueueData { m_dwHeroID = 1001 });
        oPrompt.m_oVecRoleQueueData.Add(oRole);
        m_oServer.Send(oPrompt);
        Assert.True(Pump(m_oCore, () => oQueueIDs.Count == 2), "no guard prompt");
        Assert.Equal(0ul, oGuard.groupInfo.groupLeaderID);
        Assert.Equal(55ul, oGuard.groupInfo.groupMembers[0].m_qwAccountID);
        Assert.Equal(1001u, oGuard.groupInfo.groupMembers[0].m_dwDefendHeroID);
    }

    [Fact]
    public void EnChouChangeIsReportedAndOnlyTodaysThemeCanBePlayed()
    {
        EnChouProcessor oEnChou = m_oCore.GetEnChou();
        List<core.message.Message> oChanged = _Collect(core.message.MessageType.ChangeEnChou);

        m_oCore.SendGMCmd("ChangeEnChou");
        Assert.True(_Sent(PtcC2GReq_ChangeEnChouType.PROTOCOL_TYPE), "change not sent");
        // The successful change acknowledgement is followed by the info notice that makes the same
        // theme today's and sets one change used.
        PtcG2CAck_ChangeEnChouType oAck = new PtcG2CAck_ChangeEnChouType();
        oAck.m_bSuccess = true;
        oAck.m_eEnChouType = EEnChouType.EECT_DN;
        m_oServer.Send(oAck);
        PtcG2CNtf_UpdateEnChouInfo oInfo = new PtcG2CNtf_UpdateEnChouInfo();
        oInfo.m_oEnChouInfo.m_eTypeToday = EEnChouType.EECT_DN;
        oInfo.m_oEnChouInfo.m_nPlayedCount = 1;
        oInfo.m_oEnChouInfo.m_dwChangeTypeTimes = 1;
        // All seven last levels start at 0.
        for (byte i = 0; i < 7; i++)
        {
            oInfo.m_oEnChouInfo.m_oLastLevel[i] = 0;
        }
        // Sweeping is allowed only for today's theme, the only one marked here.
        oInfo.m_oEnChouInfo.m_oCanSaoDang[(byte)EEnChouType.EECT_DN] = 1;
        m_oServer.Send(oInfo);

        Assert.True(Pump(m_oCore, () => oChanged.Count == 1 && oEnChou.GetChangeTypeTimes() == 1), "change not applied");
        Assert.Equal((int)EEnChouType.EECT_DN, ((ChangeEnChouMessage)oChanged[0]).EnChouType);
        Assert.Equal((int)EEnChouType.EECT_DN, oEnChou.GetTypeToday());
        // A theme that is not today's has no plays; today's gets the daily maximum. The played
        // count of 1 is reported for the other theme too.
        Assert.Equal(0, oEnChou.GetMaxCanPlayTimes((int)EEnChouType.EECT_CM));
        Assert.Equal(oEnChou.GetMaxCanPlayTimes2(), oEnChou.GetMaxCanPlayTimes((int)EEnChouType.EECT_DN));
        Assert.Equal(1, oEnChou.GetTimesPlayed((int)EEnChouType.EECT_CM));

        // A cleared level of today's theme sweeps while plays are left.
        Assert.Equal(1, oEnChou.SaoDang((int)EEnChouType.EECT_DN, 0, oEnChou.GetMaxCanPlayTimes2()));
        Assert.Equal(100, oEnChou.SaoDang((int)EEnChouType.EECT_DN, 0, 1));
        Assert.True(_Sent(PtcC2GReq_SaoDangEnChou.PROTOCOL_TYPE), "EnChou sweep not sent");
    }

    [Fact]
    public void WuShuangInfoNoticeUpdatesEachChallengeAndASweepIsSent()
    {
        WuShuangProcessor oWuShuang = m_oCore.GetWuShuang();
        // One notice carries the played count of each of the three challenges.
        PtcG2CNtf_UpdateWuShuangInfo oInfo = new PtcG2CNtf_UpdateWuShuangInfo();
        oInfo.m_oWuShuangInfo.m_nDNWFCount = 1;
        oInfo.m_oWuShuangInfo.m_nYCHGCount = 2;
        oInfo.m_oWuShuangInfo.m_nZZDMCount = 3;
        m_oServer.Send(oInfo);
        Assert.True(Pump(m_oCore, () => oWuShuang.GetTimesPlayed((int)EWuShuangType.EWST_ZZDM) == 3), "WuShuang info not applied");
        Assert.Equal(1, oWuShuang.GetTimesPlayed((int)EWuShuangType.EWST_DNWF));
        Assert.Equal(2, oWuShuang.GetTimesPlayed((int)EWuShuangType.EWST_YCHG));

        m_oCore.SendGMCmd("wssaodang 1 0 1");
        Assert.True(_Sent(PtcC2GReq_SaoDangWuShuang.PROTOCOL_TYPE), "sweep not sent");

        // Each challenge takes heroes of its own type (hero 1001 fights physically).
        List<uint> oHeroes = new List<uint> { 1001 };
        // Hero 1001 is refused for the first challenge and accepted for the second, whose entry
        // message then goes out.
        Assert.False(oWuShuang.StartWuShuang((int)EWuShuangType.EWST_DNWF, 0, oHeroes));
        Assert.True(oWuShuang.StartWuShuang((int)EWuShuangType.EWST_YCHG, 0, oHeroes));
        Assert.True(_Sent(PtcC2GReq_EnterScene.PROTOCOL_TYPE), "WuShuang not entered");
    }

    [Fact]
    public void TaoHuaEntryIsReportedAndOnlyAnAcceptedOneReplacesTheData()
    {
        List<core.message.Message> oEntered = _Collect(core.message.MessageType.EnterTaoHua);
        // Withheld so the server does not answer the entry itself; the two acknowledgements below
        // are sent by hand.
        m_oServer.Withhold.Add(PtcC2GReq_EnterTaoHua.PROTOCOL_TYPE);
        m_oCore.SendGMCmd("thenter");
        Assert.True(_Sent(PtcC2GReq_EnterTaoHua.PROTOCOL_TYPE), "TaoHua entry not sent");

        PtcG2CAck_EnterTaoHua oAck = new PtcG2CAck_EnterTaoHua();
        // A refused entry posts its message with canEnter false and leaves the played count at 0
        // despite the 5 it carries.
        oAck.m_bSuccess = false;
        oAck.m_oTaoHuaData.m_dwPlayedCount = 5;
        m_oServer.Send(oAck);
        Assert.True(Pump(m_oCore, () => oEntered.Count == 1), "refused entry not reported");
        Assert.False(((core.taohua.EnterTaoHuaMessage)oEntered[0]).canEnter);
        Assert.Equal(0u, m_oCore.GetTaoHua().GetPlayedCount());

        // The same acknowledgement, now accepted, replaces the data: both the processor and the
        // account's main data show 5.
        oAck.m_bSuccess = true;
        m_oServer.Send(oAck);
        Assert.True(Pump(m_oCore, () => oEntered.Count == 2), "entry not reported");
        Assert.Equal(5u, m_oCore.GetTaoHua().GetPlayedCount());
        Assert.Equal(5u, m_oCore.Account.AccountInfo.m_oAccountMainData.m_oTaoHuaData.m_dwPlayedCount);

        // Opening the high level costs gold.
        Assert.False(m_oCore.GetTaoHua().OpenHigh());
        m_oCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold = 100;
        m_oCore.SendGMCmd("thOpenHigh");
        Assert.True(_Sent(PtcC2GReq_OpenHighTaoHua.PROTOCOL_TYPE), "open high not sent");
    }

    [Fact]
    public void YaBiaoDataNoticeReplacesTheCartsAndACartStillOnTheRoadIsNotChecked()
    {
        YaBiaoProcessor oYaBiao = m_oCore.GetYaBiao();
        // Before any data arrives, checking cart 1 is refused; the rob-times timer already exists
        // on the core's timer manager.
        Assert.False(oYaBiao.CheckBiaoChe(1));
        Assert.Contains("YaBiaoProcessor, m_pUpdateRobTimesTimer", m_oCore.TimerMgr.ToString());

        PtcG2CNtf_UpdateYaBiaoData oData = new PtcG2CNtf_UpdateYaBiaoData();
        oData.m_oYaBiaoData.m_btRobTimes = 2;
        BiaoChe oCart = new BiaoChe();
        oCart.m_btBiaoCheLevel = 1;
        // The cart starts at the current server time, so it is still on the road.
        oCart.m_dwStartTime = m_oCore.GetRoughCurrentServerTime();
        oData.m_oYaBiaoData.m_oBiaoChe[1] = oCart;
        m_oServer.Send(oData);
        Assert.True(Pump(m_oCore, () => oYaBiao.GetBiaoChe(1) != null), "YaBiao data not applied");
        Assert.Equal(2, m_oCore.Account.AccountInfo.m_oAccountSummary.m_oYaBiaoData.m_btRobTimes);
        Assert.Null(oYaBiao.GetBiaoChe(2));

        m_oCore.SendGMCmd("CYaBiao 1");
        // The check request goes out only when no time is left, so for this fresh cart the
        // expected result is that nothing is sent.
        Assert.Equal(oYaBiao.GetYaBiaoRemainTime(1) == 0, _Sent(PtcC2GReq_CheckBiaoChe.PROTOCOL_TYPE));

        // A new rob target costs gold.
        Assert.False(oYaBiao.RequestNewJieBiao());
        // Gold is set to exactly the new target's cost, and with it the request goes out.
        m_oCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwGold = (ulong)oYaBiao.GetNewJieBiaoCost();
        m_oCore.SendGMCmd("RJieBiao");
        Assert.True(_Sent(PtcC2GReq_NewJieBiaoTarget.PROTOCOL_TYPE), "new rob target not asked for");
    }

    [Fact]
    public void SceneFinishAndSweepRepliesArePostedUnderTheirOwnTypes()
    {
        List<core.message.Message> oFinished = _Collect(core.message.MessageType.FinishScene);
        List<core.message.Message> oSwept = _Collect(core.message.MessageType.SaoDangResult);

        // As the campaign processor finishes a scene; a sweep goes out only within today's limit.
        FinishSceneArg oFinish = new FinishSceneArg();
        // The finish RPC is called directly, as the campaign processor does.
        oFinish.m_oFinishSceneInfo.m_eMapType = EMapType.EMT_CAMPAIGN;
        Assert.True(m_oCore.CallRpc(RpcC2GReq_FinishScene.PROTOCOL_TYPE, oFinish));
        // Asking for one sweep more than today's maximum is refused. The GM sweep after it stays
        // within the limit, and its reply is posted as a SaoDangResultMessage.
        Assert.False(m_oCore.GetCampaign().SaoDang(2, m_oCore.GetCampaign().GetMaxSaoDangCount(2) + 1));
        m_oCore.SendGMCmd("SaoDang 2");

        Assert.True(Pump(m_oCore, () => oFinished.Count == 1 && oSwept.Count == 1), "replies not posted");
        Assert.Equal(EMapType.EMT_CAMPAIGN, ((FinishSceneMessage)oFinished[0]).m_oFinishSceneArg.m_oFinishSceneInfo.m_eMapType);
        Assert.IsType<SaoDangResultMessage>(oSwept[0]);
    }
}
