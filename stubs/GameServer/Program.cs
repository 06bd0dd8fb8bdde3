// Entry of the game-server stand-in (see GameServer.cs). Also serves, over HTTP on loopback, the
// resource version the client's AutoPatch checks: GET /version answers the version text alone,
// GET /patch/<version>.zip a patch file from --patch-dir (BRAVANIA/AutoPatch.cs).
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Threading;
using OBBENOR;

namespace GameServer
{
    public static class Program
    {
        private const string USAGE =
            "GameServer [--serverlist <Tables/serverlist.xml>] [--port <n>] [--http-port <n>] [--res-version <text>] [--patch-dir <dir>]\n" +
            "  Listens on 127.0.0.1 at the port of the serverlist's 127.0.0.1 server (or --port), and on\n" +
            "  http://127.0.0.1:<http-port>/ (default 9080) for the patch check. Ctrl-C stops it.";

        public static int Main(string[] args)
        {
            string strServerList = "runner/Resources/Tables/serverlist.xml";
            int nPort = -1;
            int nHttpPort = 9080;
            string strResVersion = "000000";
            string strPatchDir = null;
            for (int i = 0; i < args.Length; ++i)
            {
                string strValue = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--serverlist": strServerList = strValue; ++i; break;
                    case "--port": nPort = int.Parse(strValue); ++i; break;
                    case "--http-port": nHttpPort = int.Parse(strValue); ++i; break;
                    case "--res-version": strResVersion = strValue; ++i; break;
                    case "--patch-dir": strPatchDir = strValue; ++i; break;
                    default: Console.WriteLine(USAGE); return 1;
                }
            }

            if (nPort < 0)
            {
                nPort = ReadPort(strServerList);
                if (nPort < 0)
                {
                    Console.WriteLine("GameServer: no 127.0.0.1 server in " + strServerList + "\n" + USAGE);
                    return 1;
                }
            }

            CGameServer oServer = new CGameServer();
            oServer.LoadTables(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(strServerList))));
            oServer.Start(nPort);
            HttpListener oHttp = StartPatchServer(nHttpPort, strResVersion, strPatchDir);

            ManualResetEvent oStop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; oStop.Set(); };
            oStop.WaitOne();
            oHttp.Stop();
            oServer.Stop();
            return 0;
        }

        /// <summary>The port of the first server at 127.0.0.1 in the serverlist, read as the client reads it; -1 if none.</summary>
        public static int ReadPort(string strServerList)
        {
            SecurityParser oParser = new SecurityParser();
            oParser.LoadXml(File.ReadAllText(strServerList));
            SecurityElement oList = SecurityParser.FirstChildElement(oParser.ToXml(), "serverlist");
            foreach (SecurityElement oServer in SecurityParser.GetAllChildElement(oList, "server"))
            {
                if (oServer.Attribute("ip") == "127.0.0.1")
                {
                    return ushort.Parse(oServer.Attribute("port"));
                }
            }
            return -1;
        }

        public static HttpListener StartPatchServer(int nHttpPort, string strResVersion, string strPatchDir)
        {
            HttpListener oHttp = new HttpListener();
            oHttp.Prefixes.Add("http://127.0.0.1:" + nHttpPort + "/");
            oHttp.Start();
            Console.WriteLine("GameServer: patch check on http://127.0.0.1:" + nHttpPort + "/version (" + strResVersion + ")");
            new Thread(() =>
            {
                while (oHttp.IsListening)
                {
                    HttpListenerContext oContext;
                    try
                    {
                        oContext = oHttp.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    string strPath = oContext.Request.Url.AbsolutePath;
                    byte[] pBody = null;
                    if (strPath == "/version")
                    {
                        pBody = System.Text.Encoding.UTF8.GetBytes(strResVersion);
                    }
                    else if (strPatchDir != null && strPath.StartsWith("/patch/") && strPath.IndexOf("..") < 0)
                    {
                        string strFile = Path.Combine(strPatchDir, strPath.Substring("/patch/".Length));
                        if (File.Exists(strFile))
                        {
                            pBody = File.ReadAllBytes(strFile);
                        }
                    }
                    Console.WriteLine("GameServer: HTTP GET " + strPath + (pBody == null ? " 404" : " 200"));
                    oContext.Response.StatusCode = pBody == null ? 404 : 200;
                    if (pBody != null)
                    {
                        oContext.Response.OutputStream.Write(pBody, 0, pBody.Length);
                    }
                    oContext.Response.Close();
                }
            }) { IsBackground = true, Name = "GameServer http" }.Start();
            return oHttp;
        }
    }
}
