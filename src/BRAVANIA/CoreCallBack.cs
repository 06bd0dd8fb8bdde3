/*
 * Receives callbacks from the core layer for connection, session, login, scene, account-value and
 * event notifications, and also serves Lua and table-file requests, through one shared instance.
 * Login, logout, connection and account-list notifications go to Lua functions stored by
 * RegisterLoginCallback and RegisterAccountCallback; each call is skipped while its slot is null,
 * so events that arrive before registration are dropped. Scene, event and value notifications go
 * to public C# delegates that other code assigns. File reads first try a serverlist.xml copy in
 * persistent storage, then load table assets through ResMgr. Timeout and packet-received calls
 * show and hide the client's wait dialog and flip its IsTimeout flag together.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

namespace BRAVANIA
{
    public class CoreCallBack : ICoreCallBack, IFileReader, ILuaCallBack
    {
        private CoreCallBack() { }
        /// <summary>
        /// The constructor is private, so this field is the only instance, and every interface
        /// caller and every registration share its handler slots.
        /// </summary>
        public static readonly CoreCallBack Instance = new CoreCallBack();

        /// <summary>
        /// Each Lua handler stays null until registered; a null slot makes the matching
        /// notification a no-op.
        /// </summary>
        private LuaInterface.LuaFunction m_onSessionConnect = null;
        private LuaInterface.LuaFunction m_onSessionClose = null;
        private LuaInterface.LuaFunction m_onConnect = null;
        private LuaInterface.LuaFunction m_onClose = null;
        private LuaInterface.LuaFunction m_onLogin = null;
        private LuaInterface.LuaFunction m_onLogout = null;
        private LuaInterface.LuaFunction m_onReplyAccountInfo = null;
        private LuaInterface.LuaFunction m_onReplyAccountInfoTimeout = null;

        public delegate void EnterScene(ushort mapID);
        /// <summary>
        /// Scene-entry delegates are invoked without a null check below, so they must be assigned
        /// before the first scene entry.
        /// </summary>
        public EnterScene OnEnterSceneDelegate;
        public delegate void AfterEnterScene(ushort mapID);
        public AfterEnterScene OnAfterEnterSceneDelegate;
        public delegate void LeaveScene();
        /// <summary>
        /// Called at most once per assignment: OnLeaveScene clears it after invoking it.
        /// </summary>
        public LeaveScene OnLeaveSceneDelegate;
        public delegate void HandleEventDelegate(CEvent poEvent);
        public HandleEventDelegate OnHandleEvent;
        public delegate void ValuesChanged(EAccountValuesType eValuesType, ulong qwCurValue);
        public ValuesChanged OnValuesChanged;

        /// <summary>
        /// Overwrites all six slots on every call, so passing null for one handler unregisters it,
        /// and a second call replaces the earlier handlers.
        /// </summary>
        public void RegisterLoginCallback(LuaInterface.LuaFunction onSessionConnect, LuaInterface.LuaFunction onSessionClose,
                                          LuaInterface.LuaFunction onConnect, LuaInterface.LuaFunction onClose,
                                          LuaInterface.LuaFunction onLogin, LuaInterface.LuaFunction onLogout)
        {
            m_onSessionConnect = onSessionConnect;
            m_onSessionClose = onSessionClose;
            m_onConnect = onConnect;
            m_onClose = onClose;
            m_onLogin = onLogin;
            m_onLogout = onLogout;
        }

        /// <summary>
        /// Same replace-all rule as RegisterLoginCallback, for the two account-list handlers.
        /// </summary>
        public void RegisterAccountCallback(LuaInterface.LuaFunction onReplyAccountInfo, LuaInterface.LuaFunction onReplyAccountInfoTimeout)
        {
            m_onReplyAccountInfo = onReplyAccountInfo;
            m_onReplyAccountInfoTimeout = onReplyAccountInfoTimeout;
        }

        public void OnConnect(UInt32 dwTcpLinkID, UInt64 qwSessionID)
        {
            if (m_onConnect != null)
            {
                m_onConnect.Call(dwTcpLinkID, qwSessionID);
            }
        }

        public void OnClose(UInt32 dwTcpLinkID, UInt64 qwSessionID)
        {
            if (m_onClose != null)
            {
                m_onClose.Call(dwTcpLinkID, qwSessionID);
            }
        }
        public void OnSessionConnect(UInt32 dwTcpLinkID, UInt64 qwSessionID)
        {
            if (m_onSessionConnect != null)
            {
                m_onSessionConnect.Call(dwTcpLinkID, qwSessionID);
            }
        }

        public void OnSessionClose(UInt32 dwTcpLinkID, UInt64 qwSessionID)
        {
            if (m_onSessionClose != null)
            {
                m_onSessionClose.Call(dwTcpLinkID, qwSessionID);
            }
        }

        /// <summary>
        /// Lua gets every login result, failures included, but the payment plugin is told only on
        /// success.
        /// </summary>
        public void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, UInt32 dwStartServerTime)
        {
            if (m_onLogin != null)
            {
                m_onLogin.Call(nRetCode, oAccountInfo, dwStartServerTime);
            }
            if (nRetCode == ECliRetCode.ECRC_SUCCESS)
                PaymentPlugin.OnLoginAccount();
        }

        /// <summary>
        /// Returns true on every path; the result does not report whether the assignment took
        /// effect.
        /// </summary>
        public bool SetLuaGlobalVariable(string strVariableName, object val)
        {
            LuaScriptMgr.Instance.lua[strVariableName] = val;
            return true;
        }

        public bool DoLuaFile(string strLuaFile)
        {
            LuaScriptMgr.Instance.DoFile(strLuaFile);
            return true;
        }

        public bool DoLuaString(string strLua)
        {
            LuaScriptMgr.Instance.DoString(strLua);
            return true;
        }

        public object[] CallLuaFunction(string strFuncName, params object[] oArgs)
        {
            return LuaScriptMgr.Instance.CallLuaFunction(strFuncName, oArgs);
        }

        /// <summary>
        /// oFunc must be a LuaFunction; any other object makes the cast throw InvalidCastException.
        /// </summary>
        public object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs)
        {
            LuaInterface.LuaFunction oFuncPoint = (LuaInterface.LuaFunction)oFunc;
            return oFuncPoint.Call(oArgs);
        }

        public void OnLogout(LogoutInfo oLogoutInfo)
        {
            if (m_onLogout != null)
            {
                m_onLogout.Call(oLogoutInfo);
            }
        }

        public void OnEnterScene(UInt64 qwSceneID, UInt16 wMapID)
        {
            Client.Instance.HideWaitDlg();
            Logger.Log("EnterScene: " + wMapID);
            // Throws NullReferenceException if no handler is assigned, because the delegate is
            // invoked directly.
            OnEnterSceneDelegate(wMapID);
        }

        public void OnAfterEnterScene(UInt64 qwSceneID, UInt16 wMapID)
        {
            Logger.Log("AfterEnterScene: " + wMapID);
            OnAfterEnterSceneDelegate(wMapID);
        }

        /// <summary>
        /// Both branches run the same one-shot handler; map 1 differs only in being logged as home.
        /// </summary>
        public void OnLeaveScene(UInt64 qwSceneID, UInt16 wMapID, UInt64 qwAccountID)
        {
            Client.Instance.HideWaitDlg();
            if (wMapID == 1)
            {
                Logger.Log("LeaveScene: home");
                if (OnLeaveSceneDelegate != null)
                {
                    OnLeaveSceneDelegate();
                    // Cleared after the call, so a subscriber must assign the delegate again to
                    // hear about the next leave.
                    OnLeaveSceneDelegate = null;
                }
            }
            else
            {
                Logger.Log("LeaveScene: " + wMapID);
                if (OnLeaveSceneDelegate != null)
                {
                    OnLeaveSceneDelegate();
                    OnLeaveSceneDelegate = null;
                }
            }
        }

        public void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason)
        {
            Logger.Log("GM {0} {1}: {2} {3}", eGMMessageType, strMessage, bResult ? "ok" : "failed", strReason);
        }

        //读取文本文件
        public string ReadFile(string strFilePath)
        {
            // An empty path returns empty text without touching ResMgr.
            if (strFilePath.Length == 0)
            {
                return string.Empty;
            }

            // Any path containing serverlist.xml prefers the persistent-data copy; if that copy is
            // missing or empty, control falls through to the bundled table below.
            if (strFilePath.IndexOf("serverlist.xml") >= 0)
            {
                string strServerPath = string.Format("{0}/{1}", Application.persistentDataPath, "serverlist.xml");
                if (File.Exists(strServerPath))
                {
                    string strText = File.ReadAllText(strServerPath);
                    if (strText.Length > 0)
                    {
                        return strText;
                    }
                }
            }

            // Strips the extension before loading, so "config/item.txt" loads "config/item". The
            // path must contain a '.', because LastIndexOf returns -1 otherwise and Substring then
            // throws.
            TextAsset objectPtr = ResMgr.Instance.Load(ResType.ResType_Table, strFilePath.Substring(0, strFilePath.LastIndexOf('.'))) as TextAsset;
            if (objectPtr == null)
            {
                Logger.Log("Read table error, no this table: " + strFilePath);
                return string.Empty;
            }

            return objectPtr.text;
        }

        //读取表格数据
        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
        {
            if (strFilePath.Length == 0)
            {
                return false;
            }

            // Uses the same extension stripping as ReadFile, but returns raw bytes instead of
            // text.
            TextAsset objectPtr = ResMgr.Instance.Load(ResType.ResType_Table, strFilePath.Substring(0, strFilePath.LastIndexOf('.'))) as TextAsset;
            if (objectPtr == null)
            {
                Logger.Log("Read table error, no this table: " + strFilePath);
                return false;
            }
            // Appends the whole asset to the caller's stream with its byte count; existing stream
            // content is kept ahead of it.
            roOctetsStream.PushBack(objectPtr.bytes, (uint)objectPtr.bytes.Length);
            return true;
        }

        public void HandleEvent(CEvent poEvent)
        {
            if (OnHandleEvent != null)
            {
                OnHandleEvent(poEvent);
            }
        }

        public void OnUpdateHeros(List<HeroInfo> oHeroInfoList)
        {
        }

        /// <summary>
        /// nValueDelta is dropped; subscribers get only the value type and the new current value.
        /// </summary>
        public void OnValuesChange(EAccountValuesType eValuesType, ulong qwCurValue, int nValueDelta)
        {
            if(OnValuesChanged != null)
            {
                OnValuesChanged(eValuesType, qwCurValue);
            }
        }

        public void OnPrintDebugMessage(string strMessage)
        {
            // The newline prefix starts the debug text on its own line in the log.
            OBBENOR.CLogProcessor.Instance().LOG_INF("\n{0}", strMessage);
        }

        public void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo)
        {
            if (m_onReplyAccountInfo != null)
            {
                m_onReplyAccountInfo.Call(oVecAccountBriefInfo);
            }
        }

        public void OnReqAccountBriefInfoListTimerout()
        {
            if (m_onReplyAccountInfoTimeout != null)
            {
                m_onReplyAccountInfoTimeout.Call();
            }
        }

        public void OnGetChargeSn(string strChargeSn)
        {
            // The serial is split on '_', and its first field must equal the current account ID
            // written as decimal text. For example, "42_..." is charged only while account 42 is
            // logged in; any other serial is ignored.
            string[] strList = strChargeSn.Split('_');
            if(strList[0].Equals(string.Empty + CoreProxy.GetGameCore().GetAccount().GetAccountID()))
            {
                PaymentPlugin.Charge(strChargeSn);
            }
        }

        //------超时相关------/

        public void OnWaitReplyTimeout()
        {
            // Marks the client as timed out and shows the wait dialog; OnRecvPtc undoes both when
            // any packet arrives.
            Client.Instance.ShowWaitDlg(Client.WaitDlgMsg1);
            Client.Instance.IsTimeout = true;
        }

        public void OnLongWaitReplyTimeout()
        {
        }

        public void OnRecvPtc()
        {
            Client.Instance.HideWaitDlg();
            Client.Instance.IsTimeout = false;
        }
    }
}
