/*
 * Shared helpers for tests that run a core or the client. Pump polls CCore.ProcessMsg every 5 ms
 * until a condition holds or a deadline passes. Set and Get reach members by reflection.
 * ShippedDir and DataDir find their folders from this source file's compile-time path, so the
 * source tree must be present at run time. CopyShipped and WriteServerList build a temporary
 * resource folder whose server list points at a local port. TestCallBack records what a core
 * reports, reads files from disk and answers every Lua call with failure or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Text.RegularExpressions;
using GameCore;
using OBBENOR;

/// <summary>What several test classes need: the core's message loop, reach into members the
/// program sets itself, and the data folder that ships with the runner.</summary>
internal static class TestSupport
{
    /// <summary>Runs the core's message loop until the condition holds or the time runs out.</summary>
    public static bool Pump(CCore core, Func<bool> until, int msec = 5000)
    {
        // The deadline is in TickCount milliseconds. For example, a call at tick 1000 with the
        // default 5000 runs until tick 6000.
        int end = Environment.TickCount + msec;
        while (Environment.TickCount < end)
        {
            // The current tick goes to ProcessMsg, and the condition is checked only after each
            // pass of message processing.
            core.ProcessMsg((uint)Environment.TickCount, false);
            if (until())
            {
                return true;
            }
            Thread.Sleep(5);
        }
        // One last check after the deadline, so a condition that came true during the final sleep
        // still counts.
        return until();
    }

    /// <summary>Sets a field, or else a property with a private setter.</summary>
    public static void Set(object target, string member, object value)
    {
        Type type = target.GetType();
        // Looks up public and non-public instance fields of the runtime type; private fields
        // declared in a base class are not found this way.
        FieldInfo field = type.GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (field != null)
        {
            field.SetValue(target, value);
            return;
        }
        // With no such field, the property's setter is used, including a private one. If there is
        // no such property either, GetProperty returns null and this line throws.
        type.GetProperty(member).GetSetMethod(true).Invoke(target, new object[] { value });
    }

    public static object Get(object target, string member)
    {
        // Get reads fields only, with no property fallback; a missing field makes this line throw.
        return target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>The runner's Resources folder, the data the game ships with.</summary>
    public static string ShippedDir([CallerFilePath] string source = "")
    {
        // CallerFilePath fills source with this file's compile-time path. For example,
        // /src/tests/TestSupport.cs gives /src/runner/Resources.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "runner", "Resources"));
    }

    /// <summary>The tests' own data, tests/Data.</summary>
    public static string DataDir([CallerFilePath] string source = "")
    {
        // Unlike ShippedDir, the path is not made absolute.
        return Path.Combine(Path.GetDirectoryName(source), "Data");
    }

    /// <summary>Copies the shipped data to that folder.</summary>
    public static void CopyShipped(string to)
    {
        string shipped = ShippedDir();
        // Copies recursively and keeps each file's path relative to the shipped folder; existing
        // files in the target are overwritten.
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(to, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }

    /// <summary>Writes resDir/Tables/serverlist.xml: the shipped server list, pointed at that port.</summary>
    public static void WriteServerList(string resDir, int port)
    {
        string serverList = File.ReadAllText(Path.Combine(ShippedDir(), "Tables", "serverlist.xml"));
        Directory.CreateDirectory(Path.Combine(resDir, "Tables"));
        // Every port="digits" attribute is rewritten and the rest is left as it is. For example,
        // port="1234" becomes port="40123" for port 40123.
        File.WriteAllText(Path.Combine(resDir, "Tables", "serverlist.xml"), Regex.Replace(serverList, "port=\"\\d+\"", "port=\"" + port + "\""));
    }
}

/// <summary>
/// The core's callbacks for tests that run a CCore without the client: it records what the core
/// reports and reads files straight from disk.
/// </summary>
internal class TestCallBack : ICoreCallBack
{
    /// <summary>
    /// Each list keeps the callbacks in arrival order; m_nCloses only counts closes.
    /// </summary>
    public readonly List<string> m_oPrinted = new List<string>();
    public readonly List<List<AccountBriefInfo>> m_oBriefLists = new List<List<AccountBriefInfo>>();
    public readonly List<ECliRetCode> m_oLogins = new List<ECliRetCode>();
    public readonly List<KeyValuePair<EAccountValuesType, ulong>> m_oValues = new List<KeyValuePair<EAccountValuesType, ulong>>();
    public readonly List<ulong> m_oConnects = new List<ulong>();
    public int m_nCloses;
    public readonly List<ulong> m_oSessionConnects = new List<ulong>();
    public readonly List<ulong> m_oSessionCloses = new List<ulong>();

    public void OnPrintDebugMessage(string strMessage) { m_oPrinted.Add(strMessage); }
    public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo) { m_oBriefLists.Add(oVecAccountBriefInfo); }
    public void OnConnect(uint dwTcpLinkID, ulong qwSessionID) { m_oConnects.Add(qwSessionID); }
    public void OnClose(uint dwTcpLinkID, ulong qwSessionID) { ++m_nCloses; }
    public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID) { m_oSessionConnects.Add(qwSessionID); }
    public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID) { m_oSessionCloses.Add(qwSessionID); }
    public void OnLogout(LogoutInfo oLogoutInfo) { }
    public void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime) { m_oLogins.Add(nRetCode); }
    public void OnGetChargeSn(string strChargeSn) { }
    public virtual void OnEnterScene(ulong qwSceneID, ushort wMapID) { }
    public virtual void OnAfterEnterScene(ulong qwSceneID, ushort wMapID) { }
    public void OnLeaveScene(ulong qwSceneID, ushort wMapID, ulong qwAccountID) { }
    public void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason) { }
    public void OnValuesChange(EAccountValuesType eValuesType, ulong qwCurValue, int nValueDelta) { m_oValues.Add(new KeyValuePair<EAccountValuesType, ulong>(eValuesType, qwCurValue)); }
    public void OnReqAccountBriefInfoListTimerout() { }
    public virtual void HandleEvent(CEvent poEvent) { }
    public void OnWaitReplyTimeout() { }
    public void OnLongWaitReplyTimeout() { }
    public void OnRecvPtc() { }
    public virtual string ReadFile(string strPath) { return File.Exists(strPath) ? File.ReadAllText(strPath) : null; }

    public virtual bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
    {
        if (!File.Exists(strFilePath))
        {
            return false;
        }
        byte[] pBytes = File.ReadAllBytes(strFilePath);
        // All bytes of the file are appended, and an empty file still returns true.
        roOctetsStream.PushBack(pBytes, (uint)pBytes.Length);
        return true;
    }

    /// <summary>
    /// Every Lua call reports failure or returns null, so a core run with this callback has no Lua
    /// behind it.
    /// </summary>
    public bool SetLuaGlobalVariable(string strVariableName, object val) { return false; }
    public object[] CallLuaFunction(string strFuncName, params object[] oArgs) { return null; }
    public object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs) { return null; }
    public bool DoLuaFile(string strLuaFile) { return false; }
    public bool DoLuaString(string strLua) { return false; }
}
