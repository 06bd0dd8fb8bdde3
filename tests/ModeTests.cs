using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using GameCore;
using GameServer;
using OBBENOR;
using Xunit;

/// <summary>
/// Game-mode requests and their replies through CCore against the game-server stand-in: a request
/// goes out as its message, and the reply (the stand-in's default result, or one built from what it
/// was sent) reaches the mode's processor and the UI message queue.
/// </summary>
public class ModeTests : IDisposable
{
    private class CallBack : ICoreCallBack
    {
        public readonly List<ECliRetCode> m_oLogins = new List<ECliRetCode>();

        public void OnPrintDebugMessage(string strMessage) { }
        public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo) { }
        public void OnConnect(uint dwTcpLinkID, ulong qwSessionID) { }
        public void OnClose(uint dwTcpLinkID, ulong qwSessionID) { }
        public void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID) { }
        public void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID) { }
        public void OnLogout(LogoutInfo oLogoutInfo) { }
        public void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime) { m_oLogins.Add(nRetCode); }
        public void OnGetChargeSn(string strChargeSn) { }
        public void OnEnterScene(ulong qwSceneID, ushort wMapID) { }
        public void OnAfterEnterScene(ulong qwSceneID, ushort wMapID) { }
        public void OnLeaveScene(ulong qwSceneID, ushort wMapID, ulong qwAccountID) { }
        public void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason) { }
        public void OnValuesChange(EAccountValuesType eValuesType, ulong qwCurValue, int nValueDelta) { }
        public void OnReqAccountBriefInfoListTimerout() { }
        public void HandleEvent(CEvent poEvent) { }
        public void OnWaitReplyTimeout() { }
        public void OnLongWaitReplyTimeout() { }
        public void OnRecvPtc() { }
        public string ReadFile(string strPath) { return File.Exists(strPath) ? File.ReadAllText(strPath) : null; }
        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
        {
            if (!File.Exists(strFilePath))
            {
                return false;
            }
            byte[] pBytes = File.ReadAllBytes(strFilePath);
            roOctetsStream.PushBack(pBytes, (uint)pBytes.Length);
            return true;
        }
        public bool SetLuaGlobalVariable(string strVariableName, object val) { return false; }
        public object[] CallLuaFunction(string strFuncName, params object[] oArgs) { return null; }
        public object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs) { return null; }
        public bool DoLuaFile(string strLuaFile) { return false; }
        public bool DoLuaString(string strLua) { return false; }
    }

    private readonly CGameServer m_oServer = new CGameServer();
    private readonly CallBack m_oCallBack = new CallBack();
    private readonly CCore m_oCore = new CCore();
    private readonly string m_strResDir;
    private readonly List<uint> m_oServerPtcs = new List<uint>();
    private readonly List<core.message.Message> m_oMessages = new List<core.message.Message>();

    public ModeTests()
    {
        m_oServer.Log = s => { };
        m_oServer.Start(0);
        m_oServer.OnGameFrame += (qwSessionID, dwProtocolID, dwSeq) => { lock (m_oServerPtcs) { m_oServerPtcs.Add(dwProtocolID); } };

        string strRoot = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(strRoot, "runner")))
        {
            strRoot = Path.GetDirectoryName(strRoot.TrimEnd('/', '\\'));
        }
        string strServerList = File.ReadAllText(Path.Combine(strRoot, "runner/Resources/Tables/serverlist.xml"));
        m_strResDir = Path.Combine(Path.GetTempPath(), "modetests-" + Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(m_strResDir + "Tables");
        File.WriteAllText(m_strResDir + "Tables/serverlist.xml", Regex.Replace(strServerList, "port=\"\\d+\"", "port=\"" + m_oServer.Port + "\""));

        CSecTime.Init();
        CSingletonCore.Instance().Core = m_oCore;
        IEnumerator oInit = m_oCore.Init(null, m_strResDir, m_oCallBack, (uint)Environment.TickCount, true);
        while (oInit.MoveNext())
        {
        }
        // Replies go to their processors, as in the full client.
        Set(Get(m_oCore, "m_pNetServerProcessor"), "m_bNotProcessProtocol", false);
        core.message.Dispatcher oDispatcher = new core.message.Dispatcher();
        Set(m_oCore, "MessageDispatcher", oDispatcher);
        // The shipped tables, loaded on first use.
        CTableMgr oTables = new CTableMgr();
        Assert.True(oTables.Init(Path.Combine(strRoot, "runner/Resources") + "/", m_oCallBack, false, string.Empty, true));
        Set(m_oCore, "m_oTableMgr", oTables);
        Assert.True((bool)typeof(CCore).GetMethod("Init2", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_oCore, null));
        // The processors the full Init makes that the modes use.
        Set(m_oCore, "m_oEventProcessor", new CEventProcessor(m_oCore));
        Set(m_oCore, "processManager", new core.process.ProcessManager());
        Set(m_oCore, "m_pFriendProcessor", new core.friend.FriendProcessor(m_oCore));
        Set(m_oCore, "m_pGuildProcessor", new core.guild.GuildProcessor(m_oCore));
        Set(m_oCore, "m_pGuardProcessor", new core.guild.GuardProcessor(m_oCore));
        Set(m_oCore, "m_pTianTiProcessor", new CTianTiProcessor(m_oCore));
        core.chat.ChatProcessor oChat = new core.chat.ChatProcessor(m_oCore);
        Assert.True(oChat.Init());
        Set(m_oCore, "m_pChatProcessor", oChat);

        Assert.True(m_oCore.LoginAccount(1, "modetester", "token", string.Empty, "pc", "mac", 0));
        Assert.True(_Pump(() => m_oCallBack.m_oLogins.Count == 1), "no login reply");
        Assert.Equal(ECliRetCode.ECRC_SUCCESS, m_oCallBack.m_oLogins[0]);
    }

    public void Dispose()
    {
        m_oServer.Stop();
        Directory.Delete(m_strResDir, true);
    }

    private static object Get(object target, string member)
    {
        return target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    private static void Set(object target, string member, object value)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (field != null)
        {
            field.SetValue(target, value);
            return;
        }
        type.GetProperty(member).GetSetMethod(true).Invoke(target, new object[] { value });
    }

    private bool _Pump(Func<bool> oUntil, int nMsec = 5000)
    {
        int nEnd = Environment.TickCount + nMsec;
        while (Environment.TickCount < nEnd)
        {
            m_oCore.ProcessMsg((uint)Environment.TickCount, false);
            if (oUntil())
            {
                return true;
            }
            Thread.Sleep(5);
        }
        return oUntil();
    }

    private bool _Sent(uint dwProtocolID)
    {
        return _Pump(() => { lock (m_oServerPtcs) { return m_oServerPtcs.Contains(dwProtocolID); } });
    }

    [Fact]
    public void LoginBuildsTheModeProcessors()
    {
        Assert.NotNull(m_oCore.GetCampaign());
    }
}
