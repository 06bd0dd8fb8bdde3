using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using GameCore;
using GameServer;
using OBBENOR;
using core.unit;
using Xunit;
using static TestSupport;

// The test classes share the core singleton (CSingletonCore) and the server clock (CSecTime), so
// they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The GM console through CCore.SendGMCmd, as the console calls it: local commands on a core that
/// holds a scene, server commands against the game-server stand-in on loopback.
/// </summary>
public class GmTests : IDisposable
{
    private readonly CGameServer m_oServer = new CGameServer();
    private readonly TestCallBack m_oCallBack = new TestCallBack();
    private readonly CCore m_oCore = new CCore();
    private readonly string m_strResDir;

    public GmTests()
    {
        m_oServer.Log = s => { };
        m_oServer.Start(0);

        // The shipped server list, pointed at the stand-in's port.
        m_strResDir = Path.Combine(Path.GetTempPath(), "gmtests-" + Guid.NewGuid().ToString("N")) + "/";
        // The directory name carries a fresh GUID, so each test gets its own server list.
        // m_strResDir ends in a slash and is the resource directory Init receives.
        WriteServerList(m_strResDir, m_oServer.Port);

        // Networking and the server list only; the GM processor the way the full Init makes it.
        CSecTime.Init();
        // The singleton points at this core before Init runs, and only until Dispose.
        CSingletonCore.Instance().Core = m_oCore;
        // Init is an iterator; the empty loop below runs every one of its steps on this thread
        // before any test code runs.
        IEnumerator oInit = m_oCore.Init(null, m_strResDir, m_oCallBack, (uint)Environment.TickCount, true);
        while (oInit.MoveNext())
        {
        }
        CGmProcessor oGm = new CGmProcessor();
        // The processor's own Init must succeed before it is stored in the core's private
        // m_oGmProcessor.
        Assert.True(oGm.Init());
        Set(m_oCore, "m_oGmProcessor", oGm);
    }

    public void Dispose()
    {
        // The process-wide core goes with the test, so a later test's start finds none.
        CSingletonCore.Instance().Core = null;
        m_oServer.Stop();
        Directory.Delete(m_strResDir, true);
    }

    /// <summary>
    /// A scene holding one unit with 1000 max HP.
    /// </summary>
    private IAttributes _SceneWithUnit(uint dwUnitID)
    {
        // Each call installs a new dispatcher and a new scene 1, so a unit from an earlier call in
        // the same test is not kept.
        Set(m_oCore, "MessageDispatcher", new core.message.Dispatcher());
        CScene oScene = new CScene(1);
        Set(m_oCore, "m_poScene", oScene);

        RoleTableCfg oCfg = new RoleTableCfg();
        oCfg.m_dwID = dwUnitID;
        oCfg.m_eUnitType = EUnitType.EUT_NPC;
        // The unit ID is also used as the ID of the role config the unit is built from.
        CUnit oUnit = new CUnit(m_oCore, EUnitType.EUT_NPC, ENpcType.ENT_NORMAL_NPC, dwUnitID, new RoleItem(oCfg), null, 0, 0);
        Attributes oAttr = new Attributes();
        oAttr.Init(oUnit);
        oUnit.SetComponent(EUnitComponentType.Attribute, oAttr);
        // Max HP is the base the SetHP rate applies to. In the tests, "SetHP 7 25" leaves HP at
        // 250, which is 25 hundredths of this 1000.
        oAttr[EAttribute.ATTR_MAX_HP] = 1000;
        oAttr[EAttribute.ATTR_HP] = 1000;

        // The unit goes straight into the scene's private SortedDictionary, keyed by the same ID
        // the command's first parameter names.
        object oMap = typeof(CScene).GetField("m_oMapID2Unit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oScene);
        ((SortedDictionary<uint, CUnit>)oMap)[dwUnitID] = oUnit;
        return oAttr;
    }

    private List<string> _CollectGMAcks()
    {
        List<string> oAcks = new List<string>();
        // The returned list is live: each GM ack that the core dispatches later appends its
        // message text.
        m_oCore.AddProtocolHandlerDelegate(PtcX2CAck_GMMessage.PROTOCOL_TYPE, (id, o, e) => oAcks.Add(((PtcX2CAck_GMMessage)o).m_strMessage));
        return oAcks;
    }

    [Fact]
    public void EveryCommandIsRegistered()
    {
        // Find("*") returns every registered command, so this count must change whenever a command
        // is added or removed. The lookup below uses "sethp" while the tests send "SetHP".
        Assert.Equal(147, m_oCore.GmProcessor.GmMgr.Find("*").Count);
        Assert.NotNull(m_oCore.GmProcessor.GmMgr.GetGMFunc("sethp"));
    }

    [Fact]
    public void LocalCommandWithParametersChangesTheCore()
    {
        IAttributes oAttr = _SceneWithUnit(7);

        m_oCore.SendGMCmd("SetHP 7 25");

        Assert.Equal(250, oAttr[EAttribute.ATTR_HP]);
        // On success a local command prints nothing.
        Assert.Empty(m_oCallBack.m_oPrinted);
    }

    [Fact]
    public void BadParameterIsRefusedWithTheCommandsFormat()
    {
        IAttributes oAttr = _SceneWithUnit(7);

        m_oCore.SendGMCmd("SetHP seven 25");

        Assert.Equal(1000, oAttr[EAttribute.ATTR_HP]);
        // A parameter that fails to parse leaves HP unchanged and prints the command's format:
        // each field name with its CLR type name.
        Assert.Equal(new List<string> { "SetHP(m_dwUnitID:\"UInt32\", m_dwRate:\"UInt32\")" }, m_oCallBack.m_oPrinted);

        // A parameter left out keeps its default: no unit 0, nothing printed, nothing changed.
        m_oCore.SendGMCmd("SetHP");
        Assert.Equal(1000, oAttr[EAttribute.ATTR_HP]);
        // Still one line: the bare command added nothing to the output.
        Assert.Single(m_oCallBack.m_oPrinted);
    }

    [Fact]
    public void ServerCommandSendsItsRequestAndTheReplyReachesTheCore()
    {
        // Replies go to their processors, as in the full client.
        object oNet = typeof(CCore).GetField("m_pNetServerProcessor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_oCore);
        Set(oNet, "m_bNotProcessProtocol", false);

        m_oCore.SendGMCmd("ReqAccountBriefInfoList gmtester token");

        Assert.True(Pump(m_oCore, () => m_oCallBack.m_oBriefLists.Count == 1), "no account list reply");
        Assert.Single(m_oCallBack.m_oBriefLists[0]);
        // The core keeps the list it handed on.
        Assert.Same(m_oCallBack.m_oBriefLists[0], typeof(CCore).GetField("m_oVecAccountBriefInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_oCore));
    }

    [Fact]
    public void ChatCommandSendsTheLineAndReceivedLinesAreKeptByChannel()
    {
        // The chat processor is built on the core and must Init successfully before it is injected
        // next to a new event processor.
        Set(m_oCore, "m_oEventProcessor", new CEventProcessor(m_oCore));
        core.chat.ChatProcessor oChat = new core.chat.ChatProcessor(m_oCore);
        Assert.True(oChat.Init());
        Set(m_oCore, "m_pChatProcessor", oChat);
        List<uint> oServerPtcs = new List<uint>();
        m_oServer.OnGameFrame += (qwSessionID, dwProtocolID, dwSeq) => { lock (oServerPtcs) { oServerPtcs.Add(dwProtocolID); } };
        Assert.True(m_oCore.LoginAccount(1, "gmtester", "token", string.Empty, "pc", "mac", 0));

        // The quotes keep "hello all" together as one parameter.
        m_oCore.SendGMCmd("Chat 1 \"hello all\" 0");

        Assert.True(Pump(m_oCore, () => { lock (oServerPtcs) { return oServerPtcs.Contains(PtcC2MReq_Chat.PROTOCOL_TYPE); } }), "chat line not sent");

        // The incoming guild line, voice bytes included, is stored under the guild channel only:
        // the world and total channels stay empty.
        m_oCore.ProcessChat(EChatChannel.CC_GUILD, 5, "other", 3, 0, "hi", 0, new List<byte> { 1, 2 }, 2, 100, false, 0, string.Empty, 0);
        List<core.chat.ChatMessage> oGuild = oChat.GetMessages((int)EChatChannel.CC_GUILD);
        Assert.Single(oGuild);
        Assert.Equal("hi", oGuild[0].Text);
        Assert.Equal(new List<byte> { 1, 2 }, oGuild[0].Voice);
        Assert.Empty(oChat.GetMessages((int)EChatChannel.CC_WORLD));
        Assert.Empty(oChat.GetMessages((int)EChatChannel.CC_TOTAL));
        m_oCore.SendGMCmd("GetChatList 1");
        // Each printed line is the sender's ID and name, a colon, the text and a newline.
        Assert.Equal(new List<string> { "5 other: hi\n" }, m_oCallBack.m_oPrinted);

        // A history list replaces what the channel held.
        ChatMessageData oData = new ChatMessageData();
        oData.m_strText = "old";
        // This overload takes a whole history list, and the guild channel ends up holding only
        // that list.
        m_oCore.ProcessChat(EChatChannel.CC_GUILD, new List<ChatMessageData> { oData });
        Assert.Single(oChat.GetMessages((int)EChatChannel.CC_GUILD));
        Assert.Equal("old", oChat.GetMessages((int)EChatChannel.CC_GUILD)[0].Text);
    }

    [Fact]
    public void DianJinSendsItsRequestAndKeepsTheLatestResults()
    {
        Set(m_oCore, "MessageDispatcher", new core.message.Dispatcher());
        CTableMgr oTables = new CTableMgr();
        // The otherwise empty cost table is flagged by reflection before the table manager is
        // handed to the core.
        Set(oTables.SystemBuyCostTable, "m_bRealLoad", true);
        Set(m_oCore, "m_oTableMgr", oTables);
        DianJinProcessor oDianJin = new DianJinProcessor(m_oCore);
        Set(m_oCore, "m_pDianJinProcessor", oDianJin);
        List<uint> oServerPtcs = new List<uint>();
        m_oServer.OnGameFrame += (qwSessionID, dwProtocolID, dwSeq) => { lock (oServerPtcs) { oServerPtcs.Add(dwProtocolID); } };
        Assert.True(m_oCore.LoginAccount(1, "gmtester", "token", string.Empty, "pc", "mac", 0));

        m_oCore.SendGMCmd("DianJin");

        Assert.True(Pump(m_oCore, () => { lock (oServerPtcs) { return oServerPtcs.Contains(RpcC2GReq_DianJin.PROTOCOL_TYPE); } }), "DianJin request not sent");

        // Twelve replies, the sixth a failure: eleven results, of which the latest ten are kept.
        RpcC2GReq_DianJin oRpc = new RpcC2GReq_DianJin();
        List<DianJinRes> oReplies = new List<DianJinRes>();
        // Replies 0 to 11 with index 5 failing leave eleven successes. Keeping the latest ten
        // drops reply 0, so the record runs from reply 1 to reply 11 with reply 5 absent.
        for (int i = 0; i < 12; i++)
        {
            DianJinRes oRes = new DianJinRes();
            oRes.m_eResult = i == 5 ? ECliRetCode.ECRC_FAIL : ECliRetCode.ECRC_SUCCESS;
            oReplies.Add(oRes);
            // OnReply is called directly; none of these replies pass through the network.
            oRpc.OnReply(m_oCore, 0, new DianJinArg(), oRes);
        }
        Assert.Equal(10, oDianJin.DianJinrRecord.Count);
        Assert.Same(oReplies[1], oDianJin.DianJinrRecord[0]);
        Assert.DoesNotContain(oReplies[5], oDianJin.DianJinrRecord);
        Assert.Same(oReplies[11], oDianJin.DianJinrRecord[9]);
    }

    [Fact]
    public void GuildSettingCommandChangesOneSettingAndKeepsTheOthers()
    {
        Set(m_oCore, "MessageDispatcher", new core.message.Dispatcher());
        CTableMgr oTables = new CTableMgr();
        Set(oTables.GuildConstructRewardTable, "m_bRealLoad", true);
        Set(m_oCore, "m_oTableMgr", oTables);
        core.guild.GuildProcessor oGuild = new core.guild.GuildProcessor(m_oCore);
        Set(m_oCore, "m_pGuildProcessor", oGuild);
        Assert.True(m_oCore.LoginAccount(1, "gmtester", "token", string.Empty, "pc", "mac", 0));
        List<ChangeGuildSettingArg> oSent = new List<ChangeGuildSettingArg>();
        // The before-send hook captures each request's argument object as the core sends it, with
        // no server reply needed.
        m_oCore.AddBeforeSendProtocolHandlerDelegate((uint)FriendRpcStubDefine.MsgRpcReq_ChangeGuildSetting, (id, o) => oSent.Add((ChangeGuildSettingArg)o));

        // No guild: nothing is sent.
        m_oCore.SendGMCmd("ChangeGuildIcon 9");
        Assert.Empty(oSent);

        GuildClientData oData = new GuildClientData();
        oData.m_dwIconID = 3;
        oData.m_eAccessType = EGuildAccessType.EGAT_NEED_APPROVE;
        oData.m_dwMinMemberLevel = 20;
        oData.m_strAd = "join us";
        // The loaded settings are the ones each change command starts from.
        oGuild.LoadMyGuild(oData);

        m_oCore.SendGMCmd("ChangeGuildIcon 9");
        m_oCore.SendGMCmd("ChangeGuildMinMemberLevel 30");

        // Each command sends one request with all the settings, one of them changed. The second
        // request still has icon 3, not 9: sending a change does not update the loaded guild data.
        Assert.Equal(2, oSent.Count);
        Assert.Equal(9u, oSent[0].m_dwIconID);
        Assert.Equal(20u, oSent[0].m_dwMinMemberLevel);
        Assert.Equal("join us", oSent[0].m_strAd);
        Assert.Equal(3u, oSent[1].m_dwIconID);
        Assert.Equal(30u, oSent[1].m_dwMinMemberLevel);
        Assert.Equal(EGuildAccessType.EGAT_NEED_APPROVE, oSent[1].m_eAccessType);
    }

    [Fact]
    public void UnknownNameGoesToTheServer()
    {
        Assert.True(m_oCore.LoginAccount(1, "gmtester", "token", string.Empty, "pc", "mac", 0));
        List<string> oAcks = _CollectGMAcks();

        m_oCore.SendGMCmd("additem 1001 5");

        Assert.True(Pump(m_oCore, () => oAcks.Count == 1), "no GM ack");
        Assert.Equal("additem 1001 5", oAcks[0]);
        // Nothing is printed locally for a command the server handles.
        Assert.Empty(m_oCallBack.m_oPrinted);
    }
}
