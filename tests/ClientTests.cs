// The client's start on the shipped data (runner/Resources), the patch check, and ZipUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using UnityEngine;
using LuaInterface;
using BRAVANIA;
using Xunit;
using static TestSupport;

[Collection("Engine")]
public class ClientTests : IDisposable
{
    private readonly RunningClient m_client = new RunningClient();

    public void Dispose()
    {
        m_client.Dispose();
    }

    private string Log
    {
        get { return m_client.Log; }
    }

    private bool RunUntil(Func<bool> done, int maxFrames)
    {
        return m_client.RunUntil(done, maxFrames);
    }

    private static UIProgressBar FindLoadingBar()
    {
        if (null == Client.Instance || null == Client.Instance.UIRoot)
        {
            return null;
        }
        foreach (UIProgressBar bar in Client.Instance.UIRoot.GetComponentsInChildren<UIProgressBar>(true))
        {
            if (bar.name == "ProgressBar")
            {
                return bar;
            }
        }
        return null;
    }

    [Fact]
    public void StartReachesInitializeEndAndFinishesInitCoreWithFullLoadingBar()
    {
        m_client.StartPatchServer(Client.ResVersion);
        Program.StartClient(ShippedDir());

        Assert.True(RunUntil(() => Log.Contains("Initialize end..."), 600), Log);

        UIProgressBar bar = null;
        Assert.True(RunUntil(() => null != (bar = FindLoadingBar()), 100));
        BRAVANIA.UI.NGUI.UIProxy proxy = (BRAVANIA.UI.NGUI.UIProxy)Client.UIProxy;
        Assert.True(RunUntil(() => proxy.IsCoreInitialized, 2000), Log);
        Assert.Equal(1f, bar.value);
        // InitCore's callback reaches the Lua main a few frames later.
        Assert.True(RunUntil(() => Log.Contains("Lua: core ready"), 100), Log);
    }

    [Fact]
    public void MissingTableIsReportedAndTheStartGoesOn()
    {
        string resources = Path.Combine(Path.GetTempPath(), "client-res-" + Guid.NewGuid().ToString("N"));
        CopyShipped(resources);
        foreach (string task in Directory.GetFiles(Path.Combine(resources, "Tables", "task"), "task.txt*"))
        {
            File.Delete(task);
        }
        try
        {
            m_client.StartPatchServer(Client.ResVersion);
            Program.StartClient(resources);
            BRAVANIA.UI.NGUI.UIProxy proxy = null;
            Assert.True(RunUntil(() => (proxy = Client.UIProxy as BRAVANIA.UI.NGUI.UIProxy) != null && proxy.IsCoreInitialized, 3000), Log);
            Assert.Contains("Read table error, no this table: Tables/task/task.txt.bytes", Log);
        }
        finally
        {
            Directory.Delete(resources, true);
        }
    }

    // Zone 2 is the only promoted server: the login's default while no last server is saved.
    private const string TwoServers =
        "<server name=\"one\" zoneid=\"1\" order=\"1\" ip=\"127.0.0.1\" port=\"{0}\" promotion=\"false\"/>" +
        "<server name=\"two\" zoneid=\"2\" order=\"2\" ip=\"127.0.0.1\" port=\"{0}\" promotion=\"true\"/>";

    private static ushort LoggedInZone
    {
        get { return GameCore.CSingletonCore.Instance().Core.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID; }
    }

    [Fact]
    public void LoginGoesToThePromotedServerAndRecordsItAsTheLastOne()
    {
        PlayerPrefs.SetInt("LoginServer", 0);
        m_client.LogIn(TwoServers);

        Assert.Equal((ushort)2, LoggedInZone);
        Assert.Equal(2, PlayerPrefs.GetInt("LoginServer", 0));
    }

    [Fact]
    public void ReturnToLoginLogsInAgainOnTheLastServer()
    {
        PlayerPrefs.SetInt("LoginServer", 1);
        m_client.LogIn(TwoServers);
        Assert.Equal((ushort)1, LoggedInZone);

        Assert.True(Program.RunCommand("returntologin"));
        Assert.True(RunUntil(() => Log.IndexOf("Lua: login ECRC_SUCCESS") != Log.LastIndexOf("Lua: login ECRC_SUCCESS"), 600), Log);
        Assert.Equal((ushort)1, LoggedInZone);
    }

    [Fact]
    public void UnitDeathFromTheCoreReachesItsRole()
    {
        m_client.LogIn();
        LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
        // The battle views up (PVEState started), so the unit's Role comes from the unit's event.
        Assert.True(RunUntil(() => null != PVEState.Instance && null != PVEState.Instance.BattleUI && Log.Contains("AfterEnterScene: 2"), 600), Log);

        CoreProxy.SendGMCmd("CreateNpc 2001 1 1");
        Role role = null;
        Assert.True(RunUntil(() => (role = PVEState.Instance.Roles.Find(r => r.roleID == 2001)) != null, 100), Log);
        // Listed before its Start, the Role already has the attributes the arrows read.
        Assert.False(role.CoreUnit.UnityHasInit);
        Assert.NotNull(role.RoleAttribute);
        Assert.True(RunUntil(() => role.CoreUnit.UnityHasInit, 100));
        Assert.False(role.Model.animation.IsPlaying("dead"));

        // Half its HP gone: the attribute message reaches the Role's head bar.
        UIProgressBar hp = FindChild(Client.Instance.UIHUD.transform, "HP").GetComponent<UIProgressBar>();
        CoreProxy.SendGMCmd("SetHP " + role.CoreUnit.UnitID + " 50");
        Assert.True(RunUntil(() => Math.Abs(hp.value - 0.5f) < 0.001f, 30), "HP bar " + hp.value);

        // The core's unit reaches 0 HP; its death message comes to the Role, which plays its
        // death clip.
        CoreProxy.SendGMCmd("SetHP " + role.CoreUnit.UnitID + " 0");
        Assert.True(RunUntil(() => role.Model.animation.IsPlaying("dead"), 100), Log);
    }

    [Fact]
    public void CampaignWinShowsTheFinishScreenWithTheReward()
    {
        m_client.LogIn();
        GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
        LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
        Assert.True(RunUntil(() => null != PVEState.Instance && Log.Contains("AfterEnterScene: 2"), 600), Log);

        // The server's drop notice for the mission.
        PtcG2CNtf_BattleDrops drops = new PtcG2CNtf_BattleDrops();
        drops.m_wMapID = 2;
        drops.m_oDrops.m_nGold = 1234;
        drops.Process(core, 0);

        CoreProxy.SendGMCmd("WinCampaign");
        UILabel gold = null;
        Assert.True(RunUntil(() => null != PveFinishUI.Instance
            && null != (gold = PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold/number_have").GetComponent<UILabel>())
            && gold.text == "1234", 600), Log);
        Assert.True(PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold").gameObject.activeSelf);
        Assert.True(PveFinishUI.Instance.transform.Find("Map_Name/Win").gameObject.activeSelf);
    }

    /// <summary>
    /// Logs in, starts a battle by the console line, types StartAuto once in the map, and runs
    /// until the finish screen shows (a win, unless finish says otherwise) and the result (that
    /// protocol) has gone to the server.
    /// </summary>
    private void _AutoPlayToTheFinish(string start, ushort mapID, uint resultProtocol, string finish = "Finish screen: won")
    {
        m_client.LogIn();
        bool resultSent = false;
        m_client.Server.OnGameFrame += (session, protocol, seq) => resultSent |= protocol == resultProtocol;
        Assert.True(Program.RunCommand(start));
        Assert.True(RunUntil(() => Log.Contains("AfterEnterScene: " + mapID), 600), Log);
        Assert.True(Program.RunCommand("StartAuto"));
        Assert.True(RunUntil(() => Log.Contains(finish) && resultSent, 6000), Log);
    }

    [Fact]
    public void AutoPlayFightsMap101ToAWin()
    {
        // The hero walks up to each wave in turn and kills it with its skill; the boss of the
        // last wave shows its bar and leaves a chest.
        _AutoPlayToTheFinish("StartMission 101 1001", 101, 134);
        // Whatever unit ids the two sides got (the first wave may come before the hero is in).
        Assert.Contains("(2001), damage 40", Log);
        Assert.Contains("(1001), damage 10", Log);
        Assert.Contains("R=3, Angle=120", Log);
        Assert.Contains("Boss bar: Bandit chief", Log);
        Assert.Contains("Chest: item 1", Log);
        Assert.DoesNotContain("Exception", Log);
    }

    // WuShuang adds the chosen hero at the map's born point; EnChou builds it fully developed and
    // brings it out by timer at the map's hero position.
    [Theory]
    [InlineData("StartWuShuang 0 1001", 103)]
    [InlineData("StartEnChou 0 1001", 104)]
    public void AutoPlayFightsARoomModeMapToItsFinish(string start, ushort mapID)
    {
        // The chosen hero fights the map's two waves of bandits; the finish screen reports the
        // run's stars to the server.
        _AutoPlayToTheFinish(start, mapID, 134);
        Assert.Matches(@"\(1001\) attack target \d+\(2001\), damage 40", Log);
        Assert.Matches(@"\(2001\) attack target \d+\(1001\), damage 10", Log);
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(Log, "create unitdiedmsg").Count);
        Assert.Contains("Battle over: won", Log);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void FinishScreenExitGoesHomeAndAnEntryFromABattleLeavesItFirst()
    {
        _AutoPlayToTheFinish("StartMission 101 1001", 101, 134);
        GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;

        // The README's tap on the exit: the stand-in's leave notice, then the home map.
        int mark = Log.Length;
        Assert.True(Program.RunCommand("lua dostring Tap('UI Root/UI_PveFinish(Clone)/Loot_Item/Loot/bn')"));
        Assert.True(RunUntil(() => Log.IndexOf("Lua: entered scene 1", mark) > 0, 300), Log);
        Assert.Contains("LeaveScene: 101", Log.Substring(mark));
        Assert.Equal(1, core.Scene.MapID);
        Assert.True(null == PVEState.Instance);
        Assert.True(RunUntil(() => null == GameObject.Find("UI Root/UI_PveFinish(Clone)"), 10));

        // A map entered from a battle: the battle is left first, its scene and views go.
        Assert.True(Program.RunCommand("StartMission 101 1001"));
        Assert.True(RunUntil(() => null != PVEState.Instance && PVEState.Instance.Roles.Count > 0, 600), Log);
        PVEState first = PVEState.Instance;
        ulong firstScene = core.Scene.SceneID;
        Assert.True(Program.RunCommand("StartMission 101 1001"));
        Assert.True(RunUntil(() => null != core.Scene && core.Scene.SceneID != firstScene && null != PVEState.Instance && PVEState.Instance.Roles.Count > 0, 600), Log);
        Assert.True(first == null);
        mark = Log.Length;
        Assert.True(Program.RunCommand("TimerInfo"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log.Substring(mark), "roomscene"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void ABattleEnteredInTheFrameTheLastIsLeftGetsItsOwnViews()
    {
        m_client.LogIn();
        GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
        LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
        Assert.True(RunUntil(() => null != PVEState.Instance && Log.Contains("AfterEnterScene: 2"), 600), Log);
        PVEState first = PVEState.Instance;

        // The server's leave and enter notices, handled in one frame.
        new PtcR2CNtf_LeaveScene { m_qwSceneID = core.Scene.SceneID, m_wMapID = 2 }.Process(core, 0);
        new PtcR2CNtf_EnterScene { m_qwSceneID = 100, m_wMapID = 2 }.Process(core, 0);
        Assert.True(first == null);
        Assert.True(null != PVEState.Instance);
    }

    [Fact]
    public void ArenaFightsTheServersEnemyToItsFinish()
    {
        // Unit 2 is the enemy's hero; the arena buff (attack +50) is the player's. The heroes are
        // alike and a swing hits 300 ms after it starts, when the other may have stepped out of
        // it; which side misses more varies from run to run, so the finish may be a win or a loss.
        _AutoPlayToTheFinish("StartArena 9 1001", 102, PtcC2GReq_FinishArena.PROTOCOL_TYPE, "Finish screen: ");
        Assert.Contains("Add buff 1, level 1", Log);
        Assert.Contains("Unit 1(1001) attack target 2(1001), damage 90", Log);
        Assert.Contains("Unit 2(1001) attack target 1(1001), damage 40", Log);
        Assert.DoesNotContain("Buff 0 not found", Log);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void LadderResultFromTheServerReachesTheFinishHandlerInsideAScene()
    {
        m_client.LogIn();
        GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
        LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
        Assert.True(RunUntil(() => null != PVEState.Instance && Log.Contains("AfterEnterScene: 2"), 600), Log);

        PtcG2CNtf_TianTiSeasonResult result = new PtcG2CNtf_TianTiSeasonResult();
        result.m_bIsWin = true;
        m_client.Server.Send(result);
        Assert.True(RunUntil(() => core.TianTiProcessor.TianTiBattleResult.m_bIsWin, 600), Log);
    }

    [Fact]
    public void LadderQueuePromptsAtOnceAndItsAcceptEntersTheLadderMap()
    {
        m_client.LogIn();
        Assert.True(Program.RunCommand("ApplySingleQueue 1"));
        System.Text.RegularExpressions.Match prompt = null;
        Assert.True(RunUntil(() => (prompt = System.Text.RegularExpressions.Regex.Match(Log, @"Lua: queue 65537 matched: enter scene (\d+), cross-server 0")).Success, 600), Log);

        // The ladder map is an online scene: an arena controller, and no hero the client makes
        // itself (the server's fight brings the units).
        Assert.True(Program.RunCommand("AcceptEnterScene " + prompt.Groups[1].Value + " 0"));
        Assert.True(RunUntil(() => Log.Contains("AfterEnterScene: 130"), 600), Log);
        GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
        Assert.Equal(ulong.Parse(prompt.Groups[1].Value), core.Scene.SceneID);
        Assert.IsType<GameCore.CArenaSceneController>(core.Scene.SceneController);
        Assert.Empty(core.Account.BattleHeros);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void ClosingTheRetryPopupPatchesAgain()
    {
        AutoPatch.PatchServer = "http://127.0.0.1:1/";
        Program.StartClient(ShippedDir());
        Transform close = null;
        Assert.True(RunUntil(() => null != (close = FindChild(Client.Instance.UIAttach.transform, "Panel/N_bnOK2")), 600), Log);
        Assert.DoesNotContain("Initialize end...", Log);
        Assert.False(AutoPatch.Instance.AllowPatch);

        m_client.StartPatchServer(Client.ResVersion);
        UIEventListener.Get(close.gameObject).Click();
        Assert.True(RunUntil(() => Log.Contains("Initialize end..."), 600), Log);
        Assert.True(AutoPatch.Instance.AllowPatch);
    }

    [Fact]
    public void NewerPatchIsUnpackedAndBecomesTheResourceVersion()
    {
        UnityEngine.PlayerPrefs.SetString("ResVersion", string.Empty);
        string dir = Path.Combine(Path.GetTempPath(), "client-patch-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "src"));
        File.WriteAllText(Path.Combine(dir, "src", "patched.txt"), "patched");
        string zip = Path.Combine(dir, "000042.zip");
        ZipFile.CreateFromDirectory(Path.Combine(dir, "src"), zip);
        string oldVersion = Client.ResVersion;
        try
        {
            m_client.StartPatchServer("000042", dir);
            Program.StartClient(ShippedDir());
            Assert.True(RunUntil(() => Log.Contains("Initialize end..."), 600), Log);
            Assert.Equal("000042", Client.ResVersion);
            Assert.Equal("patched", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Res", "patched.txt")));
        }
        finally
        {
            Client.ResVersion = oldVersion;
            UnityEngine.PlayerPrefs.SetString("ResVersion", string.Empty);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ZipUtilityUnpacksAnArchive()
    {
        Client.UIProxy = new GameObject("proxy").AddComponent<BRAVANIA.UI.NGUI.UIProxy>();
        string dir = Path.Combine(Path.GetTempPath(), "client-zip-" + Guid.NewGuid().ToString("N"));
        string src = Path.Combine(dir, "src");
        string dst = Path.Combine(dir, "dst");
        Directory.CreateDirectory(Path.Combine(src, "Tables"));
        File.WriteAllText(Path.Combine(src, "Tables", "a.txt"), "hello");
        File.WriteAllText(Path.Combine(src, "b.txt"), "world");
        string zip = Path.Combine(dir, "patch.zip");
        ZipFile.CreateFromDirectory(src, zip);
        try
        {
            ZipUtility.Instance.DecompressAsync(new string[] { zip }, new FileInfo(zip).Length, dst, true);
            for (int i = 0; i < 500 && !ZipUtility.Instance.IsCompleted; i++)
            {
                Thread.Sleep(10);
            }
            Assert.True(ZipUtility.Instance.IsCompleted);
            Assert.Equal(string.Empty, ZipUtility.Instance.ErrorMsg);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dst, "Tables", "a.txt")));
            Assert.Equal("world", File.ReadAllText(Path.Combine(dst, "b.txt")));
            Assert.False(File.Exists(zip));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ZipUtilityReportsABrokenArchive()
    {
        Client.UIProxy = new GameObject("proxy").AddComponent<BRAVANIA.UI.NGUI.UIProxy>();
        string dir = Path.Combine(Path.GetTempPath(), "client-zip-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string zip = Path.Combine(dir, "broken.zip");
        File.WriteAllText(zip, "not a zip");
        try
        {
            ZipUtility.Instance.DecompressAsync(new string[] { zip }, 9, Path.Combine(dir, "dst"), true);
            for (int i = 0; i < 500 && !ZipUtility.Instance.IsCompleted; i++)
            {
                Thread.Sleep(10);
            }
            Assert.Contains("Could not initialize zip archive", ZipUtility.Instance.ErrorMsg);
            Assert.True(File.Exists(zip));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    private static Transform FindChild(Transform parent, string path)
    {
        Transform found = parent.Find(path);
        if (null != found)
        {
            return found;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            found = FindChild(parent.GetChild(i), path);
            if (null != found)
            {
                return found;
            }
        }
        return null;
    }
}
