// The server list and its picker (CServerCfgMgr, ServerManager), the debug console
// (CommandManager, reached as the runner passes typed lines) and the client's dialogs (wait
// dialog, alert, exit dialog), on a client scene built by the runner and a core holding only
// networking and the server list.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine;
using GameCore;
using OBBENOR;
using BRAVANIA;
using Xunit;
using static TestSupport;

/// <summary>
/// Each test gets a fresh temp resource folder holding only the shipped UI and an empty Tables
/// folder, a freshly started client and captured console output; Dispose undoes each global change,
/// so the tests share the Engine collection and never run in parallel.
/// </summary>
[Collection("Engine")]
public class ConsoleTests : IDisposable
{
    /// <summary>
    /// Zone 1 is visible and promoted, zone 2 visible but not promoted, and zone 50001 a promoted
    /// cross-server entry with no visible flag; {0} takes the port.
    /// </summary>
    private const string Servers =
        "<server name=\"one\" zoneid=\"1\" order=\"1\" ip=\"127.0.0.1\" port=\"{0}\" visible=\"1\" promotion=\"true\"/>" +
        "<server name=\"two\" zoneid=\"2\" order=\"2\" ip=\"127.0.0.1\" port=\"{0}\" visible=\"1\" promotion=\"false\"/>" +
        "<server name=\"cross\" zoneid=\"50001\" order=\"4\" ip=\"127.0.0.1\" port=\"{0}\" promotion=\"true\"/>";

    /// <summary>
    /// TextWriter.Synchronized serialises writes, so output from other threads lands whole in the
    /// captured log.
    /// </summary>
    private readonly StringWriter m_log = new StringWriter();
    /// <summary>
    /// Read before the constructor replaces Console.Out, so it holds the writer to restore.
    /// </summary>
    private readonly TextWriter m_oldOut = Console.Out;
    private readonly string m_res;
    /// <summary>
    /// Set only by StartConnectedCore; Dispose stops it only when present.
    /// </summary>
    private GameServer.CGameServer m_server;

    public ConsoleTests()
    {
        // Clears the engine state before the client is started.
        EngineLoop.Reset();
        Console.SetOut(TextWriter.Synchronized(m_log));
        m_res = Path.Combine(Path.GetTempPath(), "console-res-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(m_res, "Tables"));
        foreach (string file in Directory.GetFiles(Path.Combine(ShippedDir(), "UI"), "*", SearchOption.AllDirectories))
        {
            // The relative path is kept, so prefab paths under m_res mirror the shipped layout.
            string to = Path.Combine(m_res, Path.GetRelativePath(ShippedDir(), file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        // No last server is saved, so the picker falls back to a promoted one.
        PlayerPrefs.SetInt("LoginServer", 0);
        // Clears login callbacks a previous test may have left on the shared callback object.
        CoreCallBack.Instance.RegisterLoginCallback(null, null, null, null, null, null);
        // The scene and the client's own components, as Client.InitClient adds them.
        Client client = Program.StartClient(m_res);
        client.gameObject.AddComponent<ResMgr>();
        client.gameObject.AddComponent<CommandManager>();
    }

    public void Dispose()
    {
        // The singleton core is dropped first, so nothing later in this method or in the next test
        // reaches this test's core.
        CSingletonCore.Instance().Core = null;
        if (null != m_server)
        {
            m_server.Stop();
        }
        if (null != LuaScriptMgr.Instance)
        {
            LuaScriptMgr.Instance.Destroy();
        }
        EngineLoop.Reset();
        // Puts back the level the log test changes with log off and log on 8.
        Logger.ModifyLogLevel(14);
        Time.timeScale = 1f;
        PlayerPrefs.SetInt("LoginServer", 0);
        Console.SetOut(m_oldOut);
        Resources.RootPath = null;
        // Deleted last, after the console and Resources root are restored.
        Directory.Delete(m_res, true);
    }

    /// <summary>
    /// A core with networking and the server list only (the small client), read through the
    /// client's file reader, as the client's singleton core.
    /// </summary>
    private CCore StartCore(string servers)
    {
        // Written before Init, which reads it through the client's file reader.
        File.WriteAllText(Path.Combine(m_res, "Tables", "serverlist.xml"), "<anyroot><serverlist>" + servers + "</serverlist></anyroot>");
        CSecTime.Init();
        CCore core = new CCore();
        IEnumerator init = core.Init(null, string.Empty, CoreCallBack.Instance, (uint)Environment.TickCount, true);
        // Init is an enumerator; draining it runs every step of the start at once.
        while (init.MoveNext())
        {
        }
        // Made the singleton so ServerManager and console commands find this core.
        CSingletonCore.Instance().Core = core;
        return core;
    }

    /// <summary>The stand-in game server, and a core whose session is open on it.</summary>
    private CCore StartConnectedCore()
    {
        m_server = new GameServer.CGameServer();
        m_server.Log = s => { };
        m_server.Withhold.Add(PtcC2RReq_Login.PROTOCOL_TYPE);
        m_server.Start(0);
        // The port the server started on is written into every server entry.
        CCore core = StartCore(string.Format(Servers, m_server.Port));
        new LuaScriptMgr();
        LuaScriptMgr.Instance.DoString("function OnSessionConnect() connected = true end");
        CoreCallBack.Instance.RegisterLoginCallback(LuaScriptMgr.Instance.GetLuaFunction("OnSessionConnect"), null, null, null, null, null);
        Assert.True(core.LoginAccount(1, "tester", "token", string.Empty, "pc", "mac", 0));
        // Pump runs until the Lua connect callback has set connected.
        Assert.True(Pump(core, () => true.Equals(LuaScriptMgr.Instance.lua["connected"])), m_log.ToString());
        return core;
    }

    [Fact]
    public void PickerGivesARandomPromotedServerThenTheLastUsedOne()
    {
        // Port 9000 is never contacted; only the list is read.
        StartCore(string.Format(Servers, 9000));
        ServerManager.Instance.Init();

        // Cross-server zones are not offered; zone 1 is the only promoted one left.
        Assert.Equal(new ushort[] { 1, 2 }, ServerManager.Instance.GetAllServer().ConvertAll(s => s.m_wZoneID));
        Assert.Equal((ushort)1, ServerManager.Instance.GetDefaultServer().m_wZoneID);

        // Picking zone 2 as the last server and running Init again makes it the default over the
        // random promoted one.
        ServerManager.Instance.LastLoginServer = ServerManager.Instance.GetAllServer()[1];
        ServerManager.Instance.Init();
        Assert.Equal("two", ServerManager.Instance.GetDefaultServer().m_strName);
    }

    [Fact]
    public void PickerOpensOnThePromotedServersAndHandsOnTheClickedOne()
    {
        StartCore(string.Format(Servers, 9000));
        // A saved last server of zone 2 fills the last-server slot.
        PlayerPrefs.SetInt("LoginServer", 2);
        ServerManager.Instance.Init();
        string prefab = Path.Combine(m_res, "UI", "Login", "UI_Server.prefab");
        Directory.CreateDirectory(Path.GetDirectoryName(prefab));
        // The picker prefab comes from the test data and is placed where ShowServer's path, given
        // without extension, finds it.
        File.Copy(Path.Combine(DataDir(), "console", "UI_Server.prefab"), prefab);
        new LuaScriptMgr();
        LuaScriptMgr.Instance.DoString("function OnSelectServer(cfg) picked = cfg.m_strName end");

        ServerManager.Instance.ShowServer("UI/Login/UI_Server", null, LuaScriptMgr.Instance.GetLuaFunction("OnSelectServer"));
        GameObject picker = FindUI("UI_Server", Client.Instance.UIAttach);
        // The last server's button is named by its zone.
        Assert.Equal(MultiLang.GetTextF("{0:D3}服 {1}", 2, "two"), Client.UIProxy.GetLabelText(picker.transform.Find("Servicer_Final/2/Text").gameObject));
        // No characters of the player's own: the promoted list is open, one row for zone 1.
        Transform row = picker.transform.Find("Servicer/Grid/1");
        Assert.Equal(MultiLang.GetTextF("{0:D3}服 {1}", 1, "one"), Client.UIProxy.GetLabelText(row.Find("Text").gameObject));

        // Clicking the row hands its config to the Lua callback, which records the name.
        row.GetComponent<UIEventListener>().Click();
        Assert.Equal("one", LuaScriptMgr.Instance.lua["picked"]);
    }

    [Fact]
    public void ValidationGivesTheListedAddressOfAMovedServer()
    {
        StartCore(string.Format(Servers, 9000));
        CServerCfg saved = new CServerCfg { m_wZoneID = 2, m_strIP = "127.0.0.1", m_wPort = 8000 };

        // Zone 2 is matched in the list and its listed port 9000 replaces the saved 8000.
        Assert.Equal((ushort)9000, ServerManager.Instance.ValidateServer(saved).m_wPort);
        // An unlisted zone comes back as an empty config with zone 0.
        Assert.Equal((ushort)0, ServerManager.Instance.ValidateServer(new CServerCfg { m_wZoneID = 7 }).m_wZoneID);
    }

    [Fact]
    public void ListWithADuplicateZoneIsRefused()
    {
        CCore core = StartCore(string.Format(Servers, 9000));
        // A second entry reuses zone 2 under the name again.
        File.WriteAllText(Path.Combine(m_res, "Tables", "dup.xml"), "<anyroot><serverlist>" + string.Format(Servers, 9000) +
            "<server name=\"again\" zoneid=\"2\" order=\"5\" ip=\"127.0.0.1\" port=\"9001\"/></serverlist></anyroot>");

        Assert.False(new CServerCfgMgr().Init(core, "Tables/dup.xml"));
        Assert.Contains("ServerName:again, ZoneID is same!", m_log.ToString());
    }

    [Fact]
    public void PromotionOtherThanTrueOrFalseStopsTheLoad()
    {
        CCore core = StartCore(string.Format(Servers, 9000));
        File.WriteAllText(Path.Combine(m_res, "Tables", "bad.xml"),
            "<anyroot><serverlist><server name=\"bad\" zoneid=\"9\" order=\"1\" ip=\"127.0.0.1\" port=\"9000\" promotion=\"yes\"/></serverlist></anyroot>");

        // An unparsable promotion value throws out of Init rather than making it return false.
        Assert.Throws<FormatException>(() => new CServerCfgMgr().Init(core, "Tables/bad.xml"));
    }

    [Fact]
    public void LogOffSilencesTheClientLogAndLogOnBringsItBack()
    {
        // Log off drops plain lines; log on 8 brings back errors but not plain lines.
        Assert.True(Program.RunCommand("log off"));
        Logger.Log("while off");
        Assert.True(Program.RunCommand("log on 8"));
        Logger.Log("plain line");
        Logger.LogError("error line");

        Assert.DoesNotContain("while off", m_log.ToString());
        Assert.DoesNotContain("plain line", m_log.ToString());
        Assert.Contains("[ERROR] error line", m_log.ToString());
    }

    [Fact]
    public void UnknownCommandIsReported()
    {
        // The console does not know the command, and without a core RunCommand fails as well.
        Assert.False(CommandManager.Instance.ParseCommand("nosuch 1 2"));
        // Without a core the runner has nowhere else to send it either.
        Assert.False(Program.RunCommand("nosuch 1 2"));
    }

    [Fact]
    public void StoryPlaysItsLinesWithTheBattleHeldAndStopEndsIt()
    {
        // Two tab-separated rows under the id intro; the last column of the first row is the first
        // text shown.
        File.WriteAllText(Path.Combine(m_res, "Tables", "story.txt"), "intro\tHero\tHello\nintro\tHero\tBye\n");
        Client.Instance.gameObject.AddComponent<StoryPlayer>();

        Assert.True(Program.RunCommand("story intro"));
        GameObject story = FindUI("UI_Story");
        Assert.Equal("Hello", Client.UIProxy.GetLabelText(story.transform.Find("Text").gameObject));
        // The core is held while the story plays and released by story stop.
        Assert.True(Client.Instance.DisableCore);

        Assert.True(Program.RunCommand("story stop"));
        Assert.False(StoryPlayer.Instance.IsPlaying);
        Assert.False(Client.Instance.DisableCore);
    }

    [Fact]
    public void TutorialDisableIsKeptInThePreferences()
    {
        Client.Instance.gameObject.AddComponent<TutorialManager>();

        // Disable is saved as 0 under TutorialEnable; the closing enable must succeed too and
        // leaves the tutorial on.
        Assert.True(Program.RunCommand("tutorial disable"));

        Assert.False(TutorialManager.Instance.IsEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialEnable", 1));
        Assert.True(Program.RunCommand("tutorial enable"));
    }

    [Fact]
    public void UiOpensTheNamedMenuThroughTheLuaUi()
    {
        new LuaScriptMgr();
        // SetCurrentMenu is stubbed to record the name the ui command hands it.
        LuaScriptMgr.Instance.DoString("function SetCurrentMenu(name, push) menu = name end");

        Assert.True(Program.RunCommand("ui Bag"));
        Assert.Equal("Bag", LuaScriptMgr.Instance.lua["menu"]);
    }

    [Fact]
    public void LuaDoStringKeepsTheSpacesOfTheSource()
    {
        new LuaScriptMgr();
        // The quoted 'x y' must keep its inner space after the line is split into words.
        Assert.True(Program.RunCommand("lua dostring local a = 'x y' consoleValue = a"));
        Assert.Equal("x y", LuaScriptMgr.Instance.lua["consoleValue"]);
    }

    [Fact]
    public void ReturnToLoginClosesTheSessionAndTheLoginScreenHearsIt()
    {
        CCore core = StartConnectedCore();
        LuaScriptMgr.Instance.DoString("function OnSessionClose() backToLogin = true end");
        CoreCallBack.Instance.RegisterLoginCallback(null, LuaScriptMgr.Instance.GetLuaFunction("OnSessionClose"), null, null, null, null);
        // Slow time and a held core, both of which returntologin must undo.
        Time.timeScale = 0.2f;
        Client.Instance.DisableCore = true;

        Assert.True(Program.RunCommand("returntologin"));

        Assert.Equal(1f, Time.timeScale);
        Assert.False(Client.Instance.DisableCore);
        // Closing the session reaches the Lua close callback.
        Assert.True(Pump(core, () => true.Equals(LuaScriptMgr.Instance.lua["backToLogin"])), m_log.ToString());
    }

    [Fact]
    public void WaitDialogShowsOnAReplyTimeoutAndHidesOnTheNextMessage()
    {
        CCore core = StartConnectedCore();
        // A static message, restored in the finally so later tests see it empty.
        Client.WaitDlgMsg1 = "waiting";
        try
        {
            // With GM replies withheld, the reply times out and the wait dialog shows.
            m_server.Withhold.Add(PtcC2MReq_GMMessage.PROTOCOL_TYPE);
            core.SendGMCmd("!first");
            GameObject dialog = null;
            Assert.True(Pump(core, () => null != (dialog = FindUI("UI_Waiting")) && dialog.activeSelf), m_log.ToString());
            Assert.Equal("waiting", Client.UIProxy.GetLabelText(dialog.transform.Find("Text").gameObject));

            // Once replies flow again, the next message to arrive hides the dialog.
            m_server.Withhold.Remove(PtcC2MReq_GMMessage.PROTOCOL_TYPE);
            core.SendGMCmd("!second");
            Assert.True(Pump(core, () => !dialog.activeSelf));
        }
        finally
        {
            Client.WaitDlgMsg1 = string.Empty;
        }
    }

    [Fact]
    public void DelayedWaitDialogShowsItsTwoMessagesInTurnAndHides()
    {
        // Each step is 0.1 s: a delay, then first, then second, then hidden.
        Client.Instance.DelayShowWaitDlg(0.1f, "first", 0.1f, "second", 0.1f);
        GameObject dialog = FindUI("UI_Waiting");
        Assert.False(dialog.activeSelf);
        GameObject text = dialog.transform.Find("Text").gameObject;

        Assert.True(RunFrames(() => dialog.activeSelf, 30));
        Assert.Equal("first", Client.UIProxy.GetLabelText(text));
        Assert.True(RunFrames(() => "second" == Client.UIProxy.GetLabelText(text), 30));
        Assert.True(RunFrames(() => !dialog.activeSelf, 30));
    }

    private static bool RunFrames(Func<bool> until, int frames)
    {
        // Stops early once the condition holds, and returns a final check so the state after the
        // last frame counts.
        for (int i = 0; i < frames && !until(); i++)
        {
            EngineLoop.RunFrame(Program.FrameTime);
        }
        return until();
    }

    /// <summary>The newest UI of that prefab under the UI root, or under another parent.</summary>
    private static GameObject FindUI(string prefab, GameObject parent = null)
    {
        GameObject found = null;
        foreach (Transform child in (parent ?? Client.Instance.UIRoot).transform)
        {
            // The last match is kept, so the newest child of that prefab wins; the gameObject test
            // uses Unity's null check.
            if (child.name.StartsWith(prefab) && child.gameObject)
            {
                found = child.gameObject;
            }
        }
        return found;
    }

    [Fact]
    public void AlertShowsItsTextAndTheClickedButtonComesBack()
    {
        Client.Instance.gameObject.AddComponent<PaymentPlugin>();
        AndroidBridge.GameActivity.Reset();

        Client.Instance.ShowAlertView("Notice", "Server is full");

        AndroidBridge.GameActivity.Call alert = Assert.Single(AndroidBridge.GameActivity.Alerts);
        Assert.Equal(new object[] { "Notice", "Server is full", "CallBack_AlertClick" }, alert.Args);
        // -1 until a button is clicked.
        Assert.Equal(-1, Client.Instance.GetAlertOption());
        // The callback named in the alert's third argument receives the clicked button, here 1.
        AndroidBridge.GameActivity.UnitySendMessage(Client.Instance.gameObject.name, (string)alert.Args[2], "1");
        Assert.Equal(1, Client.Instance.GetAlertOption());
    }

    [Fact]
    public void ExitDialogStaysOnTheSecondButtonAndQuitsOnTheFirst()
    {
        Client.Instance.ExitApp();
        GameObject first = FindUI("UI_ExitGame");
        // bn02 stays in the game and lets the dialog go.
        first.transform.Find("Item/Item_info/Info/bn02").GetComponent<UIEventListener>().Click();
        Assert.False(Application.QuitRequested);

        // Staying let the dialog go: the next exit builds it again.
        Client.Instance.ExitApp();
        GameObject second = FindUI("UI_ExitGame");
        Assert.NotSame(first, second);
        // bn01 asks the application to quit.
        second.transform.Find("Item/Item_info/Info/bn01").GetComponent<UIEventListener>().Click();
        Assert.True(Application.QuitRequested);
    }
}
