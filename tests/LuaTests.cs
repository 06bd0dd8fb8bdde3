// The Lua bridge on the running client: protocols only Lua handles, Lua timers, RPC time-outs
// reaching Lua, all through the core handed to Lua as g_oCore.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using BRAVANIA;
using GameCore;
using OBBENOR;
using Xunit;

/// <summary>
/// The client started from the shipped data beside the game-server stand-in (a copy of the
/// resources whose server list names the stand-in's port), logged in and standing in the home
/// scene; the test's Lua (tests/Data/lua/bridge.lua) loaded into its Lua state.
/// </summary>
public sealed class LoggedInClient : IDisposable
{
    public readonly GameServer.CGameServer Server = new GameServer.CGameServer();
    private readonly StringWriter m_log = new StringWriter();
    private readonly TextWriter m_oldOut = Console.Out;
    private readonly TextWriter m_oldDebug = UnityEngine.Debug.Output;
    private HttpListener m_patchServer;
    private readonly string m_resources = Path.Combine(Path.GetTempPath(), "lua-res-" + Guid.NewGuid().ToString("N"));

    public LoggedInClient([CallerFilePath] string source = "")
    {
        UnityEngine.EngineLoop.Reset();
        HttpDownload.Instance.Enable = true;
        TextWriter log = TextWriter.Synchronized(m_log);
        Console.SetOut(log);
        UnityEngine.Debug.Output = log;
        try
        {
            Start(source);
        }
        catch (Exception)
        {
            Dispose();
            throw;
        }
    }

    private void Start(string source)
    {
        // A fresh app: no core left in the singleton by an earlier test (InitCore would close it).
        CSingletonCore.Instance().Core = null;
        Server.Log = s => { };
        Server.Start(0);
        string shipped = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "runner", "Resources"));
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(m_resources, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        string serverList = Path.Combine(m_resources, "Tables", "serverlist.xml");
        File.WriteAllText(serverList, Regex.Replace(File.ReadAllText(serverList), "port=\"\\d+\"", "port=\"" + Server.Port + "\""));

        AutoPatch.PatchServer = StartPatchServer(Client.ResVersion);
        Program.StartClient(m_resources);
        Assert.True(RunUntil(() => Log.Contains("AfterEnterScene: 1"), 3000), Log);
        LuaScriptMgr.Instance.DoString(File.ReadAllText(Path.Combine(Path.GetDirectoryName(source), "Data", "lua", "bridge.lua")));
    }

    public string Log
    {
        get { return m_log.ToString(); }
    }

    public string LuaSeen
    {
        get { return (string)LuaScriptMgr.Instance.CallLuaFunction("LuaSeenText")[0]; }
    }

    public bool RunUntil(Func<bool> done, int maxFrames)
    {
        for (int i = 0; i < maxFrames; i++)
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

    /// <summary>The patch server: GET /version answers the client's own version.</summary>
    private string StartPatchServer(string version)
    {
        for (int port = 19280; port < 19380; port++)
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
                    bool isVersion = ctx.Request.Url.AbsolutePath == "/version";
                    byte[] body = Encoding.UTF8.GetBytes(isVersion ? version : string.Empty);
                    ctx.Response.StatusCode = isVersion ? 200 : 404;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return string.Format("http://127.0.0.1:{0}/", port);
        }
        throw new InvalidOperationException("no free port for the patch server");
    }

    public void Dispose()
    {
        Console.SetOut(m_oldOut);
        UnityEngine.Debug.Output = m_oldDebug;
        Server.Stop();
        if (null != m_patchServer)
        {
            m_patchServer.Stop();
        }
        UnityEngine.EngineLoop.Reset();
        if (Directory.Exists(m_resources))
        {
            Directory.Delete(m_resources, true);
        }
    }
}

[Collection("Engine")]
public class LuaTests
{
    [Fact]
    public void ProtocolOnlyLuaHandlesReachesTheLuaHandler()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            // The GM reply comes with one more field, Lua's; Lua says it alone handles it.
            COctetsStream extend = new COctetsStream();
            extend.PushBackCompactUint32(4242);
            client.Server.Extend[PtcX2CAck_GMMessage.PROTOCOL_TYPE] = extend.Data().AsSpan(0, (int)extend.Size()).ToArray();
            LuaScriptMgr.Instance.CallLuaFunction("HandleOnlyInLua", PtcX2CAck_GMMessage.PROTOCOL_TYPE);

            CoreProxy.SendGMCmd("!hello");

            string handled = string.Format("handler {0} 4242", PtcX2CAck_GMMessage.PROTOCOL_TYPE);
            Assert.True(client.RunUntil(() => client.LuaSeen.Contains(handled), 300), client.LuaSeen + "\n" + client.Log);
            Assert.Contains(string.Format("process {0} 4242", PtcX2CAck_GMMessage.PROTOCOL_TYPE), client.LuaSeen);
            // The C# side of the reply did not run.
            Assert.DoesNotContain("GM EGMMT_SERVER_DEBUG", client.Log);
        }
    }

    [Fact]
    public void ExtendedProtocolLuaDoesNotClaimRunsBothSides()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            COctetsStream extend = new COctetsStream();
            extend.PushBackCompactUint32(7);
            client.Server.Extend[PtcX2CAck_GMMessage.PROTOCOL_TYPE] = extend.Data().AsSpan(0, (int)extend.Size()).ToArray();

            CoreProxy.SendGMCmd("!hello");

            Assert.True(client.RunUntil(() => client.Log.Contains("GM EGMMT_SERVER_DEBUG hello: ok"), 300), client.LuaSeen + "\n" + client.Log);
            Assert.Contains(string.Format("process {0} 7", PtcX2CAck_GMMessage.PROTOCOL_TYPE), client.LuaSeen);
        }
    }

    [Fact]
    public void LuaTimerFiresAndAKilledOneDoesNot()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            Assert.Same(CSingletonCore.Instance().Core, LuaScriptMgr.Instance.lua["g_oCore"]);
            LuaScriptMgr.Instance.DoString("g_oCore.LuaMgr:SetLuaTimer(7, 'LuaTest7', 100, 1, 0)");
            LuaScriptMgr.Instance.DoString("g_oCore.LuaMgr:SetLuaTimer(8, 'LuaTest8', 300, 1, 0)");
            object[] killed = LuaScriptMgr.Instance.DoString("return g_oCore.LuaMgr:KillLuaTimer(8)");

            Assert.True(client.RunUntil(() => client.LuaSeen.Contains("timer 7"), 300), client.LuaSeen);
            Assert.Equal(true, killed[0]);
            client.RunFor(600);
            Assert.DoesNotContain("timer 8", client.LuaSeen);
        }
    }

    [Fact]
    public void RpcTimeOutReachesLua()
    {
        uint timeout = RpcC2GReq_Ping.sm_dwTimeout;
        try
        {
            using (LoggedInClient client = new LoggedInClient())
            {
                RpcC2GReq_Ping.sm_dwTimeout = 200;
                client.Server.Withhold.Add(RpcC2GReq_Ping.PROTOCOL_TYPE);
                LuaScriptMgr.Instance.DoString(string.Format("LuaRpcs[{0}] = true", RpcC2GReq_Ping.PROTOCOL_TYPE));

                Assert.True(CoreProxy.GetGameCore().CallPingRpc(0));

                string seen = string.Format("rpc timeout {0}", RpcC2GReq_Ping.PROTOCOL_TYPE);
                Assert.True(client.RunUntil(() => client.LuaSeen.Contains(seen), 300), client.LuaSeen + "\n" + client.Log);
            }
        }
        finally
        {
            RpcC2GReq_Ping.sm_dwTimeout = timeout;
        }
    }
}
