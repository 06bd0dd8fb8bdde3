// The client's start on the shipped data (runner/Resources), the patch check, and ZipUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using LuaInterface;
using BRAVANIA;
using Xunit;

[Collection("Engine")]
public class ClientTests : IDisposable
{
    private readonly StringWriter m_log = new StringWriter();
    private readonly TextWriter m_oldOut = Console.Out;
    private readonly TextWriter m_oldDebug = UnityEngine.Debug.Output;
    private HttpListener m_patchServer;

    public ClientTests()
    {
        EngineLoop.Reset();
        // A client destroyed by an earlier test switched the process-wide downloader off, as the
        // app does when it quits; each test starts the app afresh.
        HttpDownload.Instance.Enable = true;
        // Other test classes leave their own core in the process-wide singleton; a started app
        // has none before its first InitCore.
        GameCore.CSingletonCore.Instance().Core = null;
        TextWriter log = TextWriter.Synchronized(m_log);
        Console.SetOut(log);
        UnityEngine.Debug.Output = log;
    }

    public void Dispose()
    {
        Console.SetOut(m_oldOut);
        UnityEngine.Debug.Output = m_oldDebug;
        if (null != m_patchServer)
        {
            m_patchServer.Stop();
        }
        EngineLoop.Reset();
    }

    private static string ResourcesPath()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Resources");
        return Directory.Exists(path) ? path : Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../runner/Resources"));
    }

    /// <summary>
    /// The patch server: GET /version answers the version text.
    /// </summary>
    private string StartPatchServer(string version, byte[] patchZip = null)
    {
        for (int port = 19080; port < 19180; port++)
        {
            HttpListener http = new HttpListener();
            http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            try
            {
                http.Start();
            }
            catch (HttpListenerException)
            {
                continue;
            }
            m_patchServer = http;
            new Thread(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = http.GetContext(); } catch (Exception) { return; }
                    string path = ctx.Request.Url.AbsolutePath;
                    byte[] body = path == "/version" ? Encoding.UTF8.GetBytes(version)
                        : (path == "/patch/" + version + ".zip" && null != patchZip) ? patchZip : new byte[0];
                    ctx.Response.StatusCode = body.Length > 0 ? 200 : 404;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return string.Format("http://127.0.0.1:{0}/", port);
        }
        throw new InvalidOperationException("no free port for the patch server");
    }

    /// <summary>
    /// Runs frames of 1/30 s game time until done, for at least maxFrames frames' worth of real
    /// time and at most a minute (the machine may be busy).
    /// </summary>
    private bool RunUntil(Func<bool> done, int maxFrames)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; ; i++)
        {
            if (done())
            {
                return true;
            }
            if (i >= maxFrames && clock.Elapsed.TotalSeconds > 60)
            {
                return false;
            }
            EngineLoop.RunFrame(Program.FrameTime);
            Thread.Sleep(5);
        }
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
        AutoPatch.PatchServer = StartPatchServer(Client.ResVersion);
        Program.StartClient(ResourcesPath());

        Assert.True(RunUntil(() => m_log.ToString().Contains("Initialize end..."), 600), m_log.ToString());

        UIProgressBar bar = null;
        Assert.True(RunUntil(() => null != (bar = FindLoadingBar()), 100));
        BRAVANIA.UI.NGUI.UIProxy proxy = (BRAVANIA.UI.NGUI.UIProxy)Client.UIProxy;
        Assert.True(RunUntil(() => proxy.IsCoreInitialized, 2000), m_log.ToString());
        Assert.Equal(1f, bar.value);
        // InitCore's callback reaches the Lua main a few frames later.
        Assert.True(RunUntil(() => m_log.ToString().Contains("Lua: core ready"), 100), m_log.ToString());
    }

    [Fact]
    public void MissingTableIsReportedAndTheStartGoesOn()
    {
        string resources = Path.Combine(Path.GetTempPath(), "client-res-" + Guid.NewGuid().ToString("N"));
        CopyDirectory(ResourcesPath(), resources);
        foreach (string task in Directory.GetFiles(Path.Combine(resources, "Tables", "task"), "task.txt*"))
        {
            File.Delete(task);
        }
        try
        {
            AutoPatch.PatchServer = StartPatchServer(Client.ResVersion);
            Program.StartClient(resources);
            BRAVANIA.UI.NGUI.UIProxy proxy = null;
            Assert.True(RunUntil(() => (proxy = Client.UIProxy as BRAVANIA.UI.NGUI.UIProxy) != null && proxy.IsCoreInitialized, 3000), m_log.ToString());
            Assert.Contains("Read table error, no this table: Tables/task/task.txt.bytes", m_log.ToString());
        }
        finally
        {
            Directory.Delete(resources, true);
        }
    }

    [Fact]
    public void UnreachablePatchServerShowsTheRetryPopup()
    {
        AutoPatch.PatchServer = "http://127.0.0.1:1/";
        Program.StartClient(ResourcesPath());
        Assert.True(RunUntil(() => null != FindChild(Client.Instance.UIAttach.transform, "Panel/N_bnOK2"), 600), m_log.ToString());
        Assert.DoesNotContain("Initialize end...", m_log.ToString());
        Assert.False(AutoPatch.Instance.AllowPatch);
    }

    /// <summary>
    /// The client started beside the game-server stand-in, logged in and standing in the home
    /// scene; the resources are a copy whose server list points at the stand-in's port.
    /// </summary>
    private string StartLoggedIn(GameServer.CGameServer server)
    {
        server.Log = s => { };
        server.Start(0);
        string resources = Path.Combine(Path.GetTempPath(), "client-res-" + Guid.NewGuid().ToString("N"));
        CopyDirectory(ResourcesPath(), resources);
        string serverList = Path.Combine(resources, "Tables", "serverlist.xml");
        File.WriteAllText(serverList, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(serverList), "port=\"\\d+\"", "port=\"" + server.Port + "\""));
        AutoPatch.PatchServer = StartPatchServer(Client.ResVersion);
        Program.StartClient(resources);
        Assert.True(RunUntil(() => m_log.ToString().Contains("AfterEnterScene: 1"), 3000), m_log.ToString());
        return resources;
    }

    [Fact]
    public void UnitDeathFromTheCoreReachesItsRole()
    {
        GameServer.CGameServer server = new GameServer.CGameServer();
        string resources = StartLoggedIn(server);
        try
        {
            LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
            Assert.True(RunUntil(() => null != PVEState.Instance && m_log.ToString().Contains("AfterEnterScene: 2"), 600), m_log.ToString());

            CoreProxy.SendGMCmd("CreateNpc 2001 1 1");
            Role role = null;
            Assert.True(RunUntil(() => (role = PVEState.Instance.Roles.Find(r => r.roleID == 2001)) != null, 100), m_log.ToString());
            Assert.True(RunUntil(() => role.CoreUnit.UnityHasInit, 100));
            Assert.False(role.Model.animation.IsPlaying("dead"));

            // Half its HP gone: the attribute message reaches the Role's head bar.
            UIProgressBar hp = FindChild(Client.Instance.UIHUD.transform, "HP").GetComponent<UIProgressBar>();
            CoreProxy.SendGMCmd("SetHP " + role.CoreUnit.UnitID + " 50");
            Assert.True(RunUntil(() => Math.Abs(hp.value - 0.5f) < 0.001f, 30), "HP bar " + hp.value);

            // The core's unit reaches 0 HP; its death message comes to the Role, which plays its
            // death clip.
            CoreProxy.SendGMCmd("SetHP " + role.CoreUnit.UnitID + " 0");
            Assert.True(RunUntil(() => role.Model.animation.IsPlaying("dead"), 100), m_log.ToString());
        }
        finally
        {
            server.Stop();
            Directory.Delete(resources, true);
        }
    }

    [Fact]
    public void CampaignWinShowsTheFinishScreenWithTheReward()
    {
        GameServer.CGameServer server = new GameServer.CGameServer();
        string resources = StartLoggedIn(server);
        try
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
            Assert.True(RunUntil(() => null != PVEState.Instance && m_log.ToString().Contains("AfterEnterScene: 2"), 600), m_log.ToString());

            // The server's drop notice for the mission.
            PtcG2CNtf_BattleDrops drops = new PtcG2CNtf_BattleDrops();
            drops.m_wMapID = 2;
            drops.m_oDrops.m_nGold = 1234;
            drops.Process(core, 0);

            CoreProxy.SendGMCmd("WinCampaign");
            UILabel gold = null;
            Assert.True(RunUntil(() => null != PveFinishUI.Instance
                && null != (gold = PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold/number_have").GetComponent<UILabel>())
                && gold.text == "1234", 600), m_log.ToString());
            Assert.True(PveFinishUI.Instance.transform.Find("Loot_Item/Loot/Grid/Gold").gameObject.activeSelf);
            Assert.True(PveFinishUI.Instance.transform.Find("Map_Name/Win").gameObject.activeSelf);
        }
        finally
        {
            server.Stop();
            Directory.Delete(resources, true);
        }
    }

    [Fact]
    public void LadderResultFromTheServerReachesTheFinishHandlerInsideAScene()
    {
        GameServer.CGameServer server = new GameServer.CGameServer();
        string resources = StartLoggedIn(server);
        try
        {
            GameCore.CCore core = GameCore.CSingletonCore.Instance().Core;
            LuaScriptMgr.Instance.CallLuaFunction("EnterMap", 2);
            Assert.True(RunUntil(() => null != PVEState.Instance && m_log.ToString().Contains("AfterEnterScene: 2"), 600), m_log.ToString());

            PtcG2CNtf_TianTiSeasonResult result = new PtcG2CNtf_TianTiSeasonResult();
            result.m_bIsWin = true;
            server.Send(result);
            Assert.True(RunUntil(() => core.TianTiProcessor.TianTiBattleResult.m_bIsWin, 600), m_log.ToString());
        }
        finally
        {
            server.Stop();
            Directory.Delete(resources, true);
        }
    }

    [Fact]
    public void ClosingTheRetryPopupPatchesAgain()
    {
        AutoPatch.PatchServer = "http://127.0.0.1:1/";
        Program.StartClient(ResourcesPath());
        Transform close = null;
        Assert.True(RunUntil(() => null != (close = FindChild(Client.Instance.UIAttach.transform, "Panel/N_bnOK2")), 600), m_log.ToString());

        AutoPatch.PatchServer = StartPatchServer(Client.ResVersion);
        UIEventListener.Get(close.gameObject).Click();
        Assert.True(RunUntil(() => m_log.ToString().Contains("Initialize end..."), 600), m_log.ToString());
        Assert.True(AutoPatch.Instance.AllowPatch);
    }

    [Fact]
    public void NewerPatchIsUnpackedAndBecomesTheResourceVersion()
    {
        UnityEngine.PlayerPrefs.SetString("ResVersion", string.Empty);
        string dir = Path.Combine(Path.GetTempPath(), "client-patch-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "src"));
        File.WriteAllText(Path.Combine(dir, "src", "patched.txt"), "patched");
        string zip = Path.Combine(dir, "p.zip");
        ZipFile.CreateFromDirectory(Path.Combine(dir, "src"), zip);
        string oldVersion = Client.ResVersion;
        try
        {
            AutoPatch.PatchServer = StartPatchServer("000042", File.ReadAllBytes(zip));
            Program.StartClient(ResourcesPath());
            Assert.True(RunUntil(() => m_log.ToString().Contains("Initialize end..."), 600), m_log.ToString());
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

    private static void CopyDirectory(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(dir.Replace(from, to));
        }
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            File.Copy(file, file.Replace(from, to), true);
        }
    }
}
