// The client started by the runner's Program on the shipped data, frame by frame, with its log
// caught: what ClientTests, LuaTests and PaymentTests drive.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using BRAVANIA;
using GameCore;
using Xunit;
using static TestSupport;

/// <summary>
/// A fresh app (engine loop, downloader, no core in the singleton) whose console and Unity log go
/// to Log; LogIn starts it beside the game-server stand-in.
/// </summary>
public class RunningClient : IDisposable
{
    public readonly GameServer.CGameServer Server = new GameServer.CGameServer();
    private readonly StringWriter m_log = new StringWriter();
    // The client writes from its own threads through this writer, which locks on itself.
    private readonly TextWriter m_logWriter;
    private readonly TextWriter m_oldOut = Console.Out;
    private readonly TextWriter m_oldDebug = UnityEngine.Debug.Output;
    private HttpListener m_patchServer;
    private string m_resources;

    public RunningClient()
    {
        UnityEngine.EngineLoop.Reset();
        // A client destroyed by an earlier test switched the process-wide downloader off, as the
        // app does when it quits; each test starts the app afresh.
        HttpDownload.Instance.Enable = true;
        // Other test classes leave their own core in the process-wide singleton; a started app
        // has none before its first InitCore (which would close it).
        CSingletonCore.Instance().Core = null;
        m_logWriter = TextWriter.Synchronized(m_log);
        Console.SetOut(m_logWriter);
        UnityEngine.Debug.Output = m_logWriter;
    }

    public string Log
    {
        get { lock (m_logWriter) { return m_log.ToString(); } }
    }

    /// <summary>
    /// The client started beside the game-server stand-in, logged in and standing in the home
    /// scene; the resources are a copy (in a folder named Resources, as Unity's) whose server list
    /// points at the stand-in's port, or else holds those servers (their port given as {0}).
    /// </summary>
    public void LogIn(string servers = null)
    {
        Server.Log = s => { };
        Server.Start(0);
        m_resources = Path.Combine(Path.GetTempPath(), "client-res-" + Guid.NewGuid().ToString("N"), "Resources");
        CopyShipped(m_resources);
        if (null != servers)
        {
            File.WriteAllText(Path.Combine(m_resources, "Tables", "serverlist.xml"), "<anyroot><serverlist>" + string.Format(servers, Server.Port) + "</serverlist></anyroot>");
        }
        else
        {
            WriteServerList(m_resources, Server.Port);
        }
        Server.LoadTables(m_resources);
        StartPatchServer(Client.ResVersion);
        Program.StartClient(m_resources);
        Assert.True(RunUntil(() => Log.Contains("AfterEnterScene: 1"), 3000), Log);
    }

    /// <summary>
    /// The stand-in's patch server on a free port, made the client's: GET /version answers the
    /// version, GET /patch/&lt;version&gt;.zip the files in patchDir.
    /// </summary>
    public void StartPatchServer(string version, string patchDir = null)
    {
        for (int port = 19080; port < 19180; port++)
        {
            try
            {
                m_patchServer = GameServer.Program.StartPatchServer(port, version, patchDir);
            }
            catch (HttpListenerException)
            {
                continue;
            }
            AutoPatch.PatchServer = string.Format("http://127.0.0.1:{0}/", port);
            return;
        }
        throw new InvalidOperationException("no free port for the patch server");
    }

    /// <summary>
    /// Runs frames of 1/30 s game time until done, for at most maxFrames frames or a minute of
    /// real time, whichever comes first.
    /// </summary>
    public bool RunUntil(Func<bool> done, int maxFrames)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < maxFrames && clock.Elapsed.TotalSeconds < 60; i++)
        {
            if (done())
            {
                return true;
            }
            UnityEngine.EngineLoop.RunFrame(Program.FrameTime);
            Thread.Sleep(5);
        }
        return done();
    }

    /// <summary>Runs frames for that long (wall clock), for what must not happen.</summary>
    public void RunFor(int ms)
    {
        Stopwatch watch = Stopwatch.StartNew();
        RunUntil(() => watch.ElapsedMilliseconds >= ms, int.MaxValue);
    }

    public virtual void Dispose()
    {
        Console.SetOut(m_oldOut);
        UnityEngine.Debug.Output = m_oldDebug;
        if (0 != Server.Port)
        {
            Server.Stop();
        }
        if (null != m_patchServer)
        {
            m_patchServer.Stop();
        }
        UnityEngine.EngineLoop.Reset();
        if (null != m_resources && Directory.Exists(m_resources))
        {
            Directory.Delete(Path.GetDirectoryName(m_resources), true);
        }
    }
}

/// <summary>
/// The client logged in beside the game-server stand-in (RunningClient.LogIn), the test's Lua
/// (tests/Data/lua/bridge.lua) loaded into its Lua state.
/// </summary>
public sealed class LoggedInClient : RunningClient
{
    public LoggedInClient()
    {
        try
        {
            LogIn();
            LuaScriptMgr.Instance.DoString(File.ReadAllText(Path.Combine(DataDir(), "lua", "bridge.lua")));
        }
        catch (Exception)
        {
            Dispose();
            throw;
        }
    }

    public string LuaSeen
    {
        get { return (string)LuaScriptMgr.Instance.CallLuaFunction("LuaSeenText")[0]; }
    }
}
