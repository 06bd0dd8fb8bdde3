/*
 * Declares the interface through which core code calls back into C#. It covers connection and
 * session opening and closing, login and logout, charge serial numbers, scene entry and exit, GM
 * command replies, value changes, account list replies and timeouts, generic events, and reply
 * wait timeouts. It also extends IFileReader and ILuaCallBack, so any implementer must provide
 * their members as well.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using GameCore;
using core;
using core.chat;

using OBBENOR;

namespace GameCore
{
    /*
     * core回调到c#的接口.
     */ 
    public interface ICoreCallBack : IFileReader, ILuaCallBack
    {
        /// <summary>
        /// The link-level and session-level open and close callbacks all pass the same pair of TCP
        /// link ID and session ID.
        /// </summary>
        void OnConnect(uint dwTcpLinkID, ulong qwSessionID);
        void OnClose(uint dwTcpLinkID, ulong qwSessionID);
        void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID);
        void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID);

        void OnLogout(LogoutInfo oLogoutInfo);
        void OnLoginAccount(ECliRetCode nRetCode, AccountInfo oAccountInfo, uint dwStartServerTime);
        void OnGetChargeSn(string strChargeSn);
        void OnEnterScene(UInt64 qwSceneID, UInt16 wMapID);
        void OnAfterEnterScene(UInt64 qwSceneID, UInt16 wMapID);
        void OnLeaveScene(UInt64 qwSceneID, UInt16 wMapID, UInt64 qwAccountID);
        void OnGMCmdAck(EGMMessageType eGMMessageType, string strMessage, bool bResult, string strReason);
        void OnPrintDebugMessage(string strMessage);
        /// <summary>
        /// Reports both the value after the change and the signed delta.
        /// </summary>
        void OnValuesChange(EAccountValuesType eValuesType, UInt64 qwCurValue, int nValueDelta);
        void OnReplyAccountBriefInfoList(List<AccountBriefInfo> oVecAccountBriefInfo);
        void OnReqAccountBriefInfoListTimerout();
        void HandleEvent(CEvent poEvent);

        void OnWaitReplyTimeout();
        void OnLongWaitReplyTimeout();        

        void OnRecvPtc();
    }
}
