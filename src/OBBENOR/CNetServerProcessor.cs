/*
 * Manages TCP links for a network endpoint and adds reconnectable sessions on top of them. A TCP
 * processor made in Init reports connects, receives and closes back to this object. Each link ID
 * maps to a CPeerLink whose protocol processor does all protocol sends and receives. Sessions live
 * in a pair of dictionaries, link to session and session to link. When a session link drops
 * without being closed on purpose, its pending RPC timers and connect parameters go into a
 * reconnect timer, which rebuilds the link and hands the timers back. Init must run before
 * anything else, and the file also pools RPC argument objects per RPC ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// Serves two roles: it is the API that callers use, and it is the callback the TCP processor
    /// reports link events to.
    /// </summary>
    public class CNetServerProcessor : INetServerProcessor, ITcpCallBack
    {
        /// <summary>
        /// Keep-live and send-keep-live start at UInt32.MaxValue and check-link at 3000. Init does
        /// not reset these three, so values set before Init remain.
        /// </summary>
        public CNetServerProcessor()
        {
            m_pTcpProcessor = null;
            m_pProtocolInfoMgr = null;
            m_pDelayRpcMgr = null;
            m_dwKeepLiveTime = UInt32.MaxValue;
            m_dwCheckLinkTime = 3000;
            m_dwSendKeepLiveTime = UInt32.MaxValue;
        }
        public object CreateRpcTimerCacheObj() { return new CRpcTimer(); }
        /// <summary>
        /// UnInit runs first, so calling Init again drops the previous processor, peer links and
        /// pools. The callback, timer pool and protocol flag are stored before the null checks, so
        /// they stay set even when Init returns false. A false return can also leave the protocol
        /// info manager or TCP processor created but not fully set up. The wait-reply time goes
        /// back to 1000 on every call that passes the null checks.
        /// </summary>
        public bool Init(INetworkCallBack pNetworkCallBack, IProtocolCfgMgr pProtocolCfgMgr, CTimerMgr pTimerMgr, IOctetsStream pOctetsStream, bool bNotProcessProtocol)
        {
            //清理
            UnInit();
            m_pNetworkCallBack = pNetworkCallBack;
            // The pool builds new CRpcTimer objects through CreateRpcTimerCacheObj.
            m_oRpcTimerCacheObjMgr.Init(false, new CreateCacheObj(CreateRpcTimerCacheObj));
            m_bNotProcessProtocol = bNotProcessProtocol;


            if (pProtocolCfgMgr == null)
                return false;
            if (pOctetsStream == null)
                return false;
            m_dwPtcWaitReplyTime = 1000;
            m_pTimerMgr = pTimerMgr;
            m_pOctetsStream = pOctetsStream;
            m_pProtocolCfgMgr = pProtocolCfgMgr;

            m_pProtocolInfoMgr = new CProtocolInfoMgr();
            if (!m_pProtocolInfoMgr.Init(pProtocolCfgMgr, this))
                return false;

            // The TCP processor gets this object as its callback in its Init call below, which is
            // how OnConnect, OnRecv and OnClose get called.
            m_pTcpProcessor = Network.CreateTcpProcessor();


            if (!m_pTcpProcessor.Init(this, pTimerMgr))
                return false;

            // The peer-link map exists only after the TCP processor starts up. Before the first
            // successful Init, GetPeerLink finds nothing and all link-routed sends return false.
            m_oTcpLinkID2PeerLinkMgr = new Dictionary<UInt32, CPeerLink>();

            m_pDelayRpcMgr = new CDelayRpcMgr(this);
            return true;
        }
        /// <summary>
        /// Each step checks for null, so this can run before any Init, as Init itself does. It
        /// releases the processor, protocol info, delay-RPC manager, peer links, RPC timer pool and
        /// both RPC argument pools, then drops the callback.
        /// </summary>
        public void UnInit()
        {
            //清理
            if (m_pTcpProcessor != null)
            {
                m_pTcpProcessor.UnInit();
                Network.DestroyTcpProcessor(ref m_pTcpProcessor);
            }
            if (m_pProtocolInfoMgr != null)
            {
                m_pProtocolInfoMgr.UnInit();
                m_pProtocolInfoMgr = null;
            }
            if (m_pDelayRpcMgr != null)
            {
                m_pDelayRpcMgr.Destructor();
            }
            if (m_oTcpLinkID2PeerLinkMgr != null)
            {
                m_oTcpLinkID2PeerLinkMgr.Clear();
            }
            if (m_oRpcTimerCacheObjMgr != null)
            {
                m_oRpcTimerCacheObjMgr.UnInit();
            }
            m_oVecAllRpcArg.Clear();
            m_oVecFreeRpcArg.Clear();
            m_pNetworkCallBack = null;
        }
        /// <summary>
        /// Returns whatever the TCP processor's ProcessMessage returns for dwCount, or 0 if there
        /// is no processor.
        /// </summary>
        public UInt32 ProcessMessage(UInt32 dwCount)
        {
            if (m_pTcpProcessor != null)
            {
                return m_pTcpProcessor.ProcessMessage(dwCount);
            }
            return 0;
        }
        /// <summary>
        /// Returns false if Init has not created the delay-RPC manager; otherwise the manager's
        /// result decides.
        /// </summary>
        public bool ReplyDelayRpc(UInt32 dwDelayRpcID, CData roRes)
        {
            if (m_pDelayRpcMgr == null)
            {
                return false;
            }
            return m_pDelayRpcMgr.ReplyDelayRpc(dwDelayRpcID, roRes);
        }
        public UInt32 GetPtcWaitReplyTime()
        {
            return m_dwPtcWaitReplyTime;
        }
        public void SetPtcWaitReplyTime(UInt32 dwPtcWaitReplyTime)
        {
            m_dwPtcWaitReplyTime = dwPtcWaitReplyTime;
        }
        /// <summary>
        /// These three values are only stored here and read back through the getters below. The
        /// constructor defaults apply until they are set.
        /// </summary>
        public void SetKeepLiveTime(UInt32 dwKeepLiveTime)
        {
            m_dwKeepLiveTime = dwKeepLiveTime;
        }
        public void SetCheckLinkTime(UInt32 dwCheckLinkTime)
        {
            m_dwCheckLinkTime = dwCheckLinkTime;
        }
        public void SetSendKeepLiveTime(UInt32 dwSendKeepLiveTime)
        {
            m_dwSendKeepLiveTime = dwSendKeepLiveTime;
        }

        public UInt32 GetKeepLiveTime()
        {
            return m_dwKeepLiveTime;
        }
        public UInt32 GetCheckLinkTime()
        {
            return m_dwCheckLinkTime;
        }
        public UInt32 GetSendKeepLiveTime()
        {
            return m_dwSendKeepLiveTime;
        }

        /// <summary>
        /// Returns the new link ID, or 0 in three cases: there is no processor, the connect call
        /// fails, or the ID is already in the peer-link map. The CPeerLink is created here, right
        /// after the connect call returns. OnConnect, OnRecv and OnClose look it up by this ID.
        /// </summary>
        public UInt32 Connect(bool bStreamLink, UInt32 dwIP, UInt16 wPort, UInt32 dwMsecTimerOut, bool bCompress = false, bool bEncrypt = false, COctets oEncryptKey = null)
        {
            if (m_pTcpProcessor == null)
            {
                return 0;
            }
            UInt32 dwTcpLinkID = m_pTcpProcessor.Connect(dwIP, wPort, dwMsecTimerOut);
            if (dwTcpLinkID == 0)
            {
                return 0;
            }
            if (m_oTcpLinkID2PeerLinkMgr.ContainsKey(dwTcpLinkID))
            {
                return 0;
            }
            //记录重联信息
            CConnectReqInfo oConnectReqInfo = new CConnectReqInfo();
            oConnectReqInfo.m_dwIP = dwIP;
            oConnectReqInfo.m_wPort = wPort;
            oConnectReqInfo.m_dwMsecTimerOut = dwMsecTimerOut;
            oConnectReqInfo.m_bCompress = bCompress;
            oConnectReqInfo.m_bEncrypt = bEncrypt;
            oConnectReqInfo.m_oEncryptKey = null;
            // The reconnect record keeps its own COctets built from the key. The peer link gets
            // the caller's object instead.
            if (oEncryptKey != null)
            {
                oConnectReqInfo.m_oEncryptKey = new COctets(oEncryptKey);
            }
            m_oMapTcpLinkID2ConnectReqInfo[dwTcpLinkID] = oConnectReqInfo;

            CPeerLink pPeerLink = new CPeerLink(bStreamLink, dwTcpLinkID, dwIP, wPort, this, bEncrypt, bCompress, oEncryptKey);

            // Add would throw on a duplicate key, but the ContainsKey check above returns first in
            // that case.
            m_oTcpLinkID2PeerLinkMgr.Add(dwTcpLinkID, pPeerLink);

            return dwTcpLinkID;
        }
        /// <summary>
        /// With a nonzero session ID, a live link already mapped to that session is returned
        /// instead of connecting again. The ID must also be present in the session-to-link map,
        /// which after the first check means it is mapped to 0, the reconnecting state OnClose
        /// sets. Example: session 42 mapped to 0 goes on to connect; an unknown session 42 returns
        /// 0. A zero session ID skips both checks and asks for a new session.
        /// </summary>
        public UInt32 SessionConnect(UInt64 qwSessionID, UInt32 dwIP, UInt16 wPort, UInt32 dwMsecTimerOut, bool bCompress = false, bool bEncrypt = false, COctets oEncryptKey = null)
        {
            if ( qwSessionID != 0)
            {
                //检查是否重复登录
                UInt32 dwOldTcpLinkID = GetTcpLinkIDBySessionID(qwSessionID);
                if (dwOldTcpLinkID != 0)
                {
                    return dwOldTcpLinkID;
                }

                if (!m_oMapSessionID2TcpLinkID.ContainsKey(qwSessionID))
                {
                    return 0;
                }
            }

            UInt32 dwTcpLinkID = Connect( false, dwIP, wPort, dwMsecTimerOut, bCompress, bEncrypt, oEncryptKey);
            if (dwTcpLinkID == 0)
            {
                return 0;
            }
            // With this entry, OnConnect sends the session-ID protocol instead of the plain
            // OnConnect callback, and OnClose treats the link as a session link.
            m_oMapTcpLinkID2SessionID[dwTcpLinkID] = qwSessionID;

            return dwTcpLinkID;
        }
        /// <summary>
        /// Both outputs are 0 when false is returned.
        /// </summary>
        public bool GetAddressInfoByTcpLinkID(UInt32 dwTcpLinkID, out UInt32 dwIP, out UInt16 wPort)
        {
            dwIP = 0;
            wPort = 0;

            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }

            dwIP = pPeerLink.RemoteIP;
            wPort = pPeerLink.RemotePort;
            return true;
        }

        /// <summary>
        /// Returns false when the link was never registered by SessionConnect; otherwise closes the
        /// session it belongs to.
        /// </summary>
        public bool SessionCloseByTcpLinkID(UInt32 dwTcpLinkID)
        {
            UInt64 qwSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                return false;
            }
            return SessionCloseBySessionID(qwSessionID);
        }

        /// <summary>
        /// Returns false only for an unknown session ID. Every other path returns true, whether or
        /// not the close protocol or the close call succeeds.
        /// </summary>
        public bool SessionCloseBySessionID(UInt64 qwSessionID)
        {
            UInt32 dwTcpLinkID = 0;
            if (!m_oMapSessionID2TcpLinkID.TryGetValue(qwSessionID, out dwTcpLinkID))
            {
                return false;
            }

            // A mapped link ID of 0 means a reconnect is pending. Its timer is killed, and the
            // link-to-session map is searched for the link a reconnect attempt already opened. If
            // none is found, the ID stays 0 for the Send and Close below.
            if (dwTcpLinkID == 0)
            {
                //z正在重连，用来购建TcpLinkID
                _RemoveSessionReconnectTimer(qwSessionID);
                foreach(KeyValuePair<UInt32,UInt64> pair in m_oMapTcpLinkID2SessionID)
                {
                    if (pair.Value == qwSessionID)
                    {
                        dwTcpLinkID = pair.Key;
                    }
                }
            }

            //发送关闭连接协议
            CPtcCloseSession oPtcCloseSession = new CPtcCloseSession();
            // Sent while the peer link still exists; the result is ignored.
            Send(dwTcpLinkID, oPtcCloseSession, 0);
            if (Close(dwTcpLinkID))
            {
                // OnClose checks this map and removes the session instead of starting a reconnect.
                m_oMapClosedSession[dwTcpLinkID] = qwSessionID;
            }
            else
            {
                // If the close call fails, no OnClose is counted on, so the session is removed
                // here.
                _RemoveSession(dwTcpLinkID, qwSessionID);
            }
            return true;
        }

        /// <summary>
        /// The OnSessionClose callback fires only while the peer link is still in the map. OnClose
        /// calls this before removing the link, so the callback happens on that path too.
        /// </summary>
        void _RemoveSession(UInt32 dwTcpLinkID, UInt64 qwSessionID)
        {
            m_oMapTcpLinkID2SessionID.Remove(dwTcpLinkID);
            m_oMapClosedSession.Remove(dwTcpLinkID);
            m_oMapSessionID2TcpLinkID.Remove(qwSessionID);
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink != null && NetworkCallBack != null)
            {
                NetworkCallBack.OnSessionClose(dwTcpLinkID, qwSessionID);
            }
        }

        /// <summary>
        /// The link must be one SessionConnect registered; any other link is closed. If it asked
        /// for a different nonzero session, that old session is closed and the new ID is ignored.
        /// Example: SessionConnect(0, ...) makes link 7 map to 0. OnSessionConnect(7, 42) then sets
        /// 7→42 and 42→7 and tags the peer link with 42.
        /// </summary>
        public void OnSessionConnect(UInt32 dwTcpLinkID, UInt64 qwSessionID)
        {
            UInt64 qwOldSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwOldSessionID))
            {
                Close(dwTcpLinkID);
                return;
            }
            if ( qwOldSessionID!=0 && qwOldSessionID != qwSessionID)
            {
                SessionCloseBySessionID(qwOldSessionID);
                return;
            }
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }

            m_oMapTcpLinkID2SessionID[dwTcpLinkID] = qwSessionID;
            m_oMapSessionID2TcpLinkID[qwSessionID] = dwTcpLinkID;
            pPeerLink.SessionID = qwSessionID;
            
            if (NetworkCallBack != null)
            {
                NetworkCallBack.OnSessionConnect(dwTcpLinkID, qwSessionID);
            }

        }
        /// <summary>
        /// Retries SessionConnect with the saved parameters. On failure, the timer is re-armed with
        /// OnClose's arguments, but only if it is still registered, so a SessionCloseBySessionID in
        /// between stops the retries. As soon as a link ID comes back, the saved RPC timers and
        /// their ID counter move to that link's protocol processor. The reconnect callback then
        /// fires and the timer entry is dropped.
        /// </summary>
        public void OnSessionReconnectTimer(UInt64 qwSessionID, CConnectReqInfo oConnectReqInfo, Dictionary<UInt32, CRpcTimer> oRpcTimerMgr, UInt32 dwCurMaxRpcTimerID)
        {
            UInt32 dwTcpLinkID = SessionConnect(qwSessionID, oConnectReqInfo.m_dwIP, oConnectReqInfo.m_wPort,
                                                                oConnectReqInfo.m_dwMsecTimerOut, oConnectReqInfo.m_bCompress, oConnectReqInfo.m_bEncrypt, oConnectReqInfo.m_oEncryptKey);
            if (dwTcpLinkID == 0)
            {
                //失败继续连接
                CSessionReconnectTimer pReConnectTimer = null;
                m_oMapSessionReconnectTimer.TryGetValue(qwSessionID, out pReConnectTimer);
                if (pReConnectTimer != null)
                {
                    m_pTimerMgr.SetTimer(pReConnectTimer, "CSessionReconnectTimer", 1000, 1, 0);
                }
                return;
            }

            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink != null && oRpcTimerMgr != null)
            {
                pPeerLink.GetProtocolProcessor().RpcTimerMgr = oRpcTimerMgr;
                pPeerLink.GetProtocolProcessor().CurMaxRpcTimerID = dwCurMaxRpcTimerID;
            }

            NetworkCallBack.OnSessionReConnect(dwTcpLinkID, oConnectReqInfo.m_dwIP, oConnectReqInfo.m_wPort);

            _RemoveSessionReconnectTimer(qwSessionID);
        }

        /// <summary>
        /// Does nothing harmful when no timer is registered: TryGetValue leaves null, and Remove on
        /// a missing key is a no-op.
        /// </summary>
        void _RemoveSessionReconnectTimer(UInt64 qwSessionID)
        {
            CSessionReconnectTimer pReConnectTimer = null;
            m_oMapSessionReconnectTimer.TryGetValue(qwSessionID, out pReConnectTimer);
			if ( pReConnectTimer!=null )
			{
				m_pTimerMgr.KillTimer(pReConnectTimer);
			}
            m_oMapSessionReconnectTimer.Remove(qwSessionID);
        }
        public UInt64 GetSessionIDByTcpLinkID(UInt32 dwTcpLinkID)
        {
            UInt64 qwSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                return 0;
            }
            return qwSessionID;
        }
        /// <summary>
        /// A return of 0 covers both an unknown session and one that is waiting to reconnect.
        /// </summary>
        public UInt32 GetTcpLinkIDBySessionID(UInt64 qwSessionID)
        {
            UInt32 dwTcpLinkID = 0;
            if (!m_oMapSessionID2TcpLinkID.TryGetValue(qwSessionID, out dwTcpLinkID))
            {
                return 0;
            }
            return dwTcpLinkID;
        }
        /// <summary>
        /// Only asks the TCP processor to close the link. The peer link and session maps are
        /// cleaned up in OnClose, not here.
        /// </summary>
        public bool Close(UInt32 dwTcpLinkID)
        {
            if (m_pTcpProcessor == null)
            {
                return false;
            }
            return m_pTcpProcessor.Close(dwTcpLinkID, false);
        }

        /// <summary>
        /// These three Send overloads route through the link's protocol processor and return false
        /// for an unknown link ID.
        /// </summary>
        public bool Send(UInt32 dwTcpLinkID, UInt32 dwPtcID, IOctetsStream roOctetsStream, UInt32 dwPtcSeq)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().Send(dwPtcID, roOctetsStream, dwPtcSeq);
        }
        public bool Send(UInt32 dwTcpLinkID, CProtocol roProtocol, UInt32 dwPtcSeq)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().Send(roProtocol, dwPtcSeq);
        }
        /// <summary>
        /// The string is encoded as UTF-8 and passed to the byte-array overload.
        /// </summary>
        public bool Send(UInt32 dwTcpLinkID, string strStream)
        {
            byte[] pStream = Encoding.UTF8.GetBytes(strStream);
            return Send(dwTcpLinkID, pStream);
        }
        public bool Send(UInt32 dwTcpLinkID, byte[] strStream)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().Send(strStream);
        }

        public bool CallLuaRpc(UInt32 dwTcpLinkID, UInt32 dwRpcID, UInt32 dwRpcTimeOut, string strRpcName, IOctetsStream roOctetsStream, UInt32 dwPtcSeq)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().CallLuaRpc(dwRpcID, dwRpcTimeOut, strRpcName, roOctetsStream, dwPtcSeq);
        }
        /// <summary>
        /// The RPC is routed through the link's protocol processor. GetProtocolInfoMgr is called
        /// before the link check, so Init must have run.
        /// </summary>
        public bool CallRpc(UInt32 dwTcpLinkID, uint dwRpcType, CData roArg, UInt32 dwPtcSeq)
        {
            CRpc pTemplate = GetProtocolInfoMgr().GetRpcTemplate(dwRpcType);
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }
            return pPeerLink.GetProtocolProcessor().CallRpc(dwRpcType, roArg, dwPtcSeq);
        }

        /// <summary>
        /// Returns 0 when there is no delay-RPC manager; otherwise returns the ID the manager
        /// assigns.
        /// </summary>
        public UInt32 DelayRpc(UInt32 dwRpcID, UInt32 dwTcpLinkID, UInt32 dwRpcHandle, UInt32 dwTimeOut)
        {
            if (m_pDelayRpcMgr == null)
            {
                return 0;
            }
            return m_pDelayRpcMgr.DelayRpc(dwRpcID, dwTcpLinkID, dwRpcHandle, dwTimeOut);
        }
        /// <summary>
        /// Unlike the other Send overloads, this goes straight to the TCP processor and skips the
        /// peer link and protocol processor.
        /// </summary>
        public bool Send(UInt32 dwTcpLinkID, byte[] pData, int nLen)
        {
            if (m_pTcpProcessor == null)
            {
                return false;
            }
            return m_pTcpProcessor.Send(dwTcpLinkID, pData, nLen);
        }

        public CTimerMgr GetTimerMgr() { return m_pTimerMgr; }
        public CProtocolInfoMgr GetProtocolInfoMgr() { return m_pProtocolInfoMgr; }
        public CDelayRpcMgr GetDelayRpcMgr() { return m_pDelayRpcMgr; }

        /// <summary>
        /// Returns null before Init and for any ID not in the map.
        /// </summary>
        public CPeerLink GetPeerLink(UInt32 dwTcpLinkID)
        {
            if (m_oTcpLinkID2PeerLinkMgr == null)
            {
                return null;
            }

            CPeerLink pPeerLink = null;
            if (!m_oTcpLinkID2PeerLinkMgr.TryGetValue(dwTcpLinkID, out pPeerLink))
            {
                return null;
            }

            return pPeerLink;
        }

        //----------------tcp回调---------------
        public void OnClose(UInt32 dwTcpLinkID)
        {
            // There are four cases. A link with no session entry gets the plain OnClose callback
            // with session 0. A session still at 0, never confirmed, is removed. A session marked
            // closed on purpose is removed. Any other session is set up to reconnect. In every
            // case, the code after the branches removes the link from every map and destroys its
            // peer link.
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            UInt64 qwSessionID = 0;
            if (!m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
               if (NetworkCallBack != null)
              {
                  bool bCancel = false;
                  NetworkCallBack.OnClose(dwTcpLinkID, 0, out bCancel);
              }
            }
            else if ( qwSessionID==0 )
            {
                //清理
               _RemoveSession( dwTcpLinkID, qwSessionID);
            }
            else if (m_oMapClosedSession.ContainsKey(dwTcpLinkID))
            {
                _RemoveSession(dwTcpLinkID, qwSessionID);
            }
            else
            {
                // 0 marks the session as reconnecting, and SessionConnect, GetTcpLinkIDBySessionID
                // and SessionCloseBySessionID all rely on this value.
                m_oMapSessionID2TcpLinkID[qwSessionID] = 0;//清理旧连接ID
                CConnectReqInfo oConnectReqInfo = null;
                m_oMapTcpLinkID2ConnectReqInfo.TryGetValue(dwTcpLinkID, out oConnectReqInfo);
                if (oConnectReqInfo != null)
                {
                    //记录当前rpc，重连后使用
                    CSessionReconnectTimer pTimer = new CSessionReconnectTimer();
                    pTimer.m_qwSessionID = qwSessionID;
                    pTimer.m_oNetServerProcessor = this;
                    // The pending RPC timers and their counter move to the reconnect timer, and
                    // the closing link gets an empty dictionary and counter 0.
                    // OnSessionReconnectTimer later hands the saved ones to the new link.
                    pTimer.m_oRpcTimerMgr = pPeerLink.GetProtocolProcessor().RpcTimerMgr;
                    pPeerLink.GetProtocolProcessor().RpcTimerMgr = new Dictionary<UInt32,CRpcTimer>();
                    pTimer.m_dwCurMaxRpcTimerID = pPeerLink.GetProtocolProcessor().CurMaxRpcTimerID;
                    pPeerLink.GetProtocolProcessor().CurMaxRpcTimerID = 0;

                    pTimer.m_oConnectReqInfo = oConnectReqInfo;
                    m_oMapSessionReconnectTimer[qwSessionID] = pTimer;
                    m_pTimerMgr.SetTimer(pTimer, "CSessionReconnectTimer", 1000, 1, 0);

                    if (NetworkCallBack != null)
                    {
                        bool bCancel = false;
                        NetworkCallBack.OnClose(dwTcpLinkID, qwSessionID, out bCancel);
                        // The reconnect continues only if the callback sets bCancel to true;
                        // otherwise the timer just armed is killed. When there is no callback, the
                        // reconnect always proceeds.
                        if (!bCancel)
                        {
                            m_oMapSessionReconnectTimer.Remove(qwSessionID);
                            m_pTimerMgr.KillTimer(pTimer);
                        }
                    }
                }
                else
                {
                    // Without a saved connect record there is nothing to reconnect with, so the
                    // session is removed.
                    _RemoveSession(dwTcpLinkID, qwSessionID);
                }
            }

            // This runs for every branch above.
            m_oMapTcpLinkID2SessionID.Remove(dwTcpLinkID);
            m_oMapClosedSession.Remove(dwTcpLinkID);
            m_oTcpLinkID2PeerLinkMgr.Remove(dwTcpLinkID);

            m_oMapTcpLinkID2ConnectReqInfo.Remove(dwTcpLinkID);
            // Destructor is called only after the link has left the map, so no lookup by this ID
            // can reach it afterwards.
            pPeerLink.Destructor();
            
        }
        /// <summary>
        /// A link from SessionConnect gets its session ID set, and CPtcSendSessionID is sent with
        /// that ID and the receive sequence from the callback; the ID is 0 when a new session is
        /// wanted. Any other link gets OnConnect with session 0 and sequence 0. Both branches act
        /// only when a callback is set.
        /// </summary>
        public void OnConnect(UInt32 dwTcpLinkID)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            UInt64 qwSessionID = 0;
            if (m_oMapTcpLinkID2SessionID.TryGetValue(dwTcpLinkID, out qwSessionID))
            {
                if (NetworkCallBack != null)
                {
                    pPeerLink.SessionID = qwSessionID;
                    //如果本地有sessionid则发一条协议发送sessionid
                    CPtcSendSessionID oPtcSendSessionID= new CPtcSendSessionID(qwSessionID, m_pNetworkCallBack.GetPtcRecvSeq(dwTcpLinkID));
                    Send(dwTcpLinkID, oPtcSendSessionID, 0);
                }
            }
            else
            {
                if (NetworkCallBack != null)
                {
                    NetworkCallBack.OnConnect(dwTcpLinkID, 0, 0);
                }
            }
            
           
        }
        /// <summary>
        /// If the session reported for the link differs from the one recorded (0 for an unknown
        /// link), the recorded session is closed. Otherwise the session maps back to this link,
        /// replacing the 0 OnClose left, and OnConnect gets the peer's sequence. Example: link 9
        /// recorded with 42 and reported 42 sets 42→9.
        /// </summary>
        public void OnSessionReconnect(UInt32 dwTcpLinkID, UInt64 qwSessionID, UInt32 dwPtcSeq)
        {
            UInt64 qwSessionIDOld = GetSessionIDByTcpLinkID(dwTcpLinkID);
            if (qwSessionIDOld != qwSessionID)
            {
                SessionCloseBySessionID(qwSessionIDOld);
                return;
            }
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }

            m_oMapSessionID2TcpLinkID[qwSessionID] = dwTcpLinkID;
            if (NetworkCallBack != null)
            {
                NetworkCallBack.OnConnect(dwTcpLinkID, qwSessionID, dwPtcSeq);
            }
        }

        /// <summary>
        /// Returns null before Init; otherwise returns the stream produced by the stored stream's
        /// Create.
        /// </summary>
        public IOctetsStream CreateOctetsStream()
        {
            if (m_pOctetsStream == null)
            {
                return null;
            }
            return m_pOctetsStream.Create();
        }

        /// <summary>
        /// Data for a link with no peer link is dropped.
        /// </summary>
        public void OnRecv(UInt32 dwTcpLinkID, byte[] pData, int nLen)
        {
            CPeerLink pPeerLink = GetPeerLink(dwTcpLinkID);
            if (pPeerLink == null)
            {
                return;
            }
            pPeerLink.GetProtocolProcessor().OnRecv(pData, nLen);
        }

        /// <summary>
        /// Prints Error when the two maps disagree. Example: session 42 mapped to 0 while
        /// reconnecting looks up link 0, gets 0, which is not 42, and prints Error.
        /// </summary>
        public void Print()
        {
            Console.Write("SessionID->TcpLinkID\n");
            foreach (KeyValuePair<UInt64, UInt32> pair in m_oMapSessionID2TcpLinkID)
            {
                Console.WriteLine("SessionID:{0} TcpLinkID:{1}", pair.Key, pair.Value);
                UInt64 qwSessionID = 0;
                m_oMapTcpLinkID2SessionID.TryGetValue(pair.Value, out qwSessionID);
                if (qwSessionID != pair.Key)
                {
                    Console.Write("Error!!!!!!\n");
                }
            }
            Console.Write("TcpLinkID->SessionID\n");
            foreach (KeyValuePair<UInt32, UInt64> pair in m_oMapTcpLinkID2SessionID)
            {
                Console.WriteLine("TcpLinkID:{0} SessionID:{1}", pair.Key, pair.Value);
                UInt32 dwTcpLinkID = 0;
                m_oMapSessionID2TcpLinkID.TryGetValue(pair.Value, out dwTcpLinkID);
                if (dwTcpLinkID != pair.Key)
                {
                    Console.Write("Error!!!!!!\n");
                }
            }
        }

        //协议相关
        public void AddBeforeSendProtocolHandlerDelegate(UInt32 dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate) { ProtocolCfgMgr.AddBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate); }
        /// <summary>
        /// Each handler method forwards to the protocol config manager stored by Init, so calling
        /// one before Init throws NullReferenceException.
        /// </summary>
        public void RemoveBeforeSendProtocolHandlerDelegate(UInt32 dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate) { ProtocolCfgMgr.RemoveBeforeSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate); }
        public List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(UInt32 dwProtocolID) { return ProtocolCfgMgr.GetBeforeSendProtocolHandlerDelegate(dwProtocolID); }

        public void AddAfterSendProtocolHandlerDelegate(UInt32 dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate) { ProtocolCfgMgr.AddAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate); }
        public void RemoveAfterSendProtocolHandlerDelegate(UInt32 dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate) { ProtocolCfgMgr.RemoveAfterSendProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate); }
        public List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(UInt32 dwProtocolID) { return ProtocolCfgMgr.GetAfterSendProtocolHandlerDelegate(dwProtocolID); }

        public void AddProtocolHandlerDelegate(UInt32 dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate) { ProtocolCfgMgr.AddProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate); }
        public void RemoveProtocolHandlerDelegate(UInt32 dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate) { ProtocolCfgMgr.RemoveProtocolHandlerDelegate(dwProtocolID, oProtocolHandlerDelegate); }
        public List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(UInt32 dwProtocolID) { return ProtocolCfgMgr.GetProtocolHandlerDelegate(dwProtocolID); }

        public void AddRpcHandlerDelegate(UInt32 dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate) { ProtocolCfgMgr.AddRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate); }
        public void RemoveRpcHandlerDelegate(UInt32 dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate) { ProtocolCfgMgr.RemoveRpcHandlerDelegate(dwRpcID, oRpcHandlerDelegate); }
        public List<RpcHandlerDelegate> GetRpcHandlerDelegate(UInt32 dwRpcID) { return ProtocolCfgMgr.GetRpcHandlerDelegate(dwRpcID); }
        //协议相关

        //判断是否执行协议处理回调的属性
        public IProtocolCfgMgr ProtocolCfgMgr { get { return m_pProtocolCfgMgr; } }
        public bool NotProcessProtocol { get { return m_bNotProcessProtocol; } }
       
       
        /// <summary>
        /// Argument objects are pooled per RPC ID, with both lists indexed by the ID. Example: the
        /// first call for ID 5 grows both lists to 6 entries, creates one object from the template,
        /// adds it to both lists, then pops it from the free list. Returns null for an ID with no
        /// template.
        /// </summary>
        public CData GetRpcArg(UInt32 dwRpcID)
        {
            CRpc pRpc = m_pProtocolInfoMgr.GetRpcTemplate(dwRpcID);
            if (pRpc == null)
            {
                return null;
            }

            if (dwRpcID >= m_oVecAllRpcArg.Count)
            {
                int i = 0;
                for (i = m_oVecAllRpcArg.Count; i < dwRpcID + 1; i++)
                {
                    m_oVecAllRpcArg.Add(new LinkedList<CData>());
                }
                for (i = m_oVecFreeRpcArg.Count; i < dwRpcID + 1; i++)
                {
                    m_oVecFreeRpcArg.Add(new LinkedList<CData>());
                }
            }
            if (m_oVecFreeRpcArg[(int)dwRpcID].Count == 0)
            {
                CData pData = pRpc.GetArg().CreateData();
                m_oVecFreeRpcArg[(int)dwRpcID].AddLast(pData);
                m_oVecAllRpcArg[(int)dwRpcID].AddLast(pData);
            }
            CData pRes = m_oVecFreeRpcArg[(int)dwRpcID].Last();
            m_oVecFreeRpcArg[(int)dwRpcID].RemoveLast();
            return pRes;
        }
        /// <summary>
        /// Returns false for an ID with no template or one beyond the pool size. Otherwise the
        /// object is appended to the free list with no further checks.
        /// </summary>
        public bool ReleaseRpcArg(UInt32 dwRpcID, CData pArg)
        {
            CRpc pRpc = m_pProtocolInfoMgr.GetRpcTemplate(dwRpcID);
            if (pRpc == null)
            {
                return false;
            }
            if (dwRpcID >= m_oVecAllRpcArg.Count)
            {
                return false;
            }
            m_oVecFreeRpcArg[(int)dwRpcID].AddLast(pArg);
            return true;
        }
        public INetworkCallBack NetworkCallBack
        {
            get
            {
                return m_pNetworkCallBack;
            }
        }
        /// <summary>
        /// The setter replaces the processor every call here uses. It neither runs Init on the new
        /// one nor UnInit on the old one.
        /// </summary>
        public ITcpProcessor TcpProcessor
        {
            get
            {
                return m_pTcpProcessor;
            }
            set
            {
                m_pTcpProcessor = value;
            }
        }
        public CCacheObjMgr<CRpcTimer> RpcTimerCacheObjMgr
        {
            get
            {
                return m_oRpcTimerCacheObjMgr;
            }
        }
        //属性
        Dictionary<UInt64, CSessionReconnectTimer> m_oMapSessionReconnectTimer = new Dictionary<UInt64, CSessionReconnectTimer>();
        /// <summary>
        /// Links closed on purpose by SessionCloseBySessionID, mapped to their session, so OnClose
        /// removes the session instead of reconnecting.
        /// </summary>
        Dictionary<UInt32, UInt64> m_oMapClosedSession = new Dictionary<UInt32, UInt64>();

        /// <summary>
        /// Holds every link made through SessionConnect, with the value 0 until a session ID is
        /// confirmed.
        /// </summary>
        Dictionary<UInt32, UInt64> m_oMapTcpLinkID2SessionID= new Dictionary<UInt32,UInt64>();
       /// <summary>
       /// Holds the inverse of the map above; a value of 0 means the session is waiting to
       /// reconnect.
       /// </summary>
       Dictionary<UInt64, UInt32> m_oMapSessionID2TcpLinkID= new Dictionary<UInt64,UInt32>();
       /// <summary>
       /// Holds the parameters of every link made through Connect, kept until OnClose.
       /// </summary>
       Dictionary<UInt32, CConnectReqInfo> m_oMapTcpLinkID2ConnectReqInfo = new Dictionary<UInt32,CConnectReqInfo>();
       CCacheObjMgr<CRpcTimer> m_oRpcTimerCacheObjMgr = new CCacheObjMgr<CRpcTimer>();

        /// <summary>
        /// Both lists are indexed by RPC ID. The All list keeps every object ever created; the Free
        /// list keeps those ready to hand out.
        /// </summary>
        List<LinkedList<CData>> m_oVecFreeRpcArg = new List<LinkedList<CData>>();
        List<LinkedList<CData>> m_oVecAllRpcArg = new List<LinkedList<CData>>();

        INetworkCallBack m_pNetworkCallBack;
        bool m_bNotProcessProtocol;
        //连接
        ITcpProcessor m_pTcpProcessor;
        //协议相关
        CProtocolInfoMgr m_pProtocolInfoMgr;
        IProtocolCfgMgr m_pProtocolCfgMgr;
        //远端rpc
        CDelayRpcMgr m_pDelayRpcMgr;
        //保存连接
        UInt32 m_dwKeepLiveTime;
        /// <summary>
        /// These timing values are stored and returned as they are, with no unit conversion here.
        /// </summary>
        UInt32 m_dwCheckLinkTime;
        UInt32 m_dwPtcWaitReplyTime;
        UInt32 m_dwSendKeepLiveTime;
        //计时器
        CTimerMgr m_pTimerMgr;
        //连接对象
        Dictionary<UInt32, CPeerLink> m_oTcpLinkID2PeerLinkMgr;
        //octets
        IOctetsStream m_pOctetsStream;
    };


    /// <summary>
    /// This and the two timer classes below each hold one peer link. Their OnTimer only calls the
    /// matching method on that link.
    /// </summary>
    class CKeepLiveTimer : CTimer
    {
        public CKeepLiveTimer(CPeerLink pPeerLink) { m_pPeerLink = pPeerLink; }
        public override void OnTimer()
        {
            m_pPeerLink.OnKeepLiveTimer();
        }
        CPeerLink m_pPeerLink;
    }


    /// <summary>
    /// Calls the peer link's link check each time the timer fires.
    /// </summary>
    class CCheckLinkTimer : CTimer
    {
        public CCheckLinkTimer(CPeerLink pPeerLink) { m_pPeerLink = pPeerLink; }
        public override void OnTimer()
        {
            m_pPeerLink.OnCheckLinkTimer();
        }
        CPeerLink m_pPeerLink;
    }
    /// <summary>
    /// Calls the peer link's keep-live send each time the timer fires.
    /// </summary>
    class CSendKeepLiveTimer : CTimer
    {
        public CSendKeepLiveTimer(CPeerLink pPeerLink) { m_pPeerLink = pPeerLink; }
        public override void OnTimer()
        {
            m_pPeerLink.OnSendKeepLiveProtocol();
        }
        CPeerLink m_pPeerLink;
    }
}
