// Stand-in for the game's servers (session gate, login, scene, GM, ping) on 127.0.0.1. A plain
// stand-in, not a game server: it speaks the client's framing and answers the few messages the
// client's start, login, scene-entry, GM, ping, charge-serial and session paths send, with replies
// built from what it was sent; any other RPC gets its default result. Messages are the client's own
// classes (src/), so both sides share one format.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OBBENOR;

namespace GameServer
{
    public partial class CGameServer
    {
        /// <summary>The client's RC4 key: CCore sets sm_strEncryptKey to this (GameCore/CCore.cs).</summary>
        private const string DEFAULT_ENCRYPT_KEY = "ENCRYPT_KEY_PLACEHOLDER";

        private class CSession
        {
            public ulong m_qwSessionID;
            public uint m_dwLastRecvSeq;        // highest client seq handled, kept across reconnects
            public ulong m_qwAccountID;
            public string m_strAccountName = string.Empty;
            public uint m_dwChargeCount;         // order serials handed out
            public ulong m_qwSceneID;            // the scene the account is in (0: none), and its map
            public ushort m_wMapID;
        }

        private readonly object m_oLock = new object();
        private readonly Dictionary<ulong, CSession> m_oSessions = new Dictionary<ulong, CSession>();
        private readonly Dictionary<string, ulong> m_oAccountIDs = new Dictionary<string, ulong>();
        private readonly List<CConnection> m_oConnections = new List<CConnection>();
        private ulong m_qwNextSessionID = 0x1000;
        private ulong m_qwNextAccountID = 10001;
        private ulong m_qwNextSceneID = 1;
        private readonly uint m_dwStartTime = _Now();
        private TcpListener m_oListener;
        private Thread m_oAcceptThread;
        private volatile bool m_bStopping;

        public Action<string> Log = Console.WriteLine;

        /// <summary>When set, frames of these ids get no answer (to test the client's timeouts).</summary>
        public readonly HashSet<uint> Withhold = new HashSet<uint>();

        /// <summary>
        /// When set, frames of these ids sent to the client carry these bytes after their own
        /// fields: the part of a protocol that only the client's Lua reads.
        /// </summary>
        public readonly Dictionary<uint, byte[]> Extend = new Dictionary<uint, byte[]>();

        public int Port { get; private set; }

        /// <summary>The shipped tables (LoadTables), which the answers are built from; null until loaded.</summary>
        public CTableMgr Tables { get; private set; }

        /// <summary>When set, builds an RPC's result from its id and argument; null keeps the default result.</summary>
        public Func<uint, CData, CData> RpcReply;

        private static readonly System.Collections.Generic.SortedDictionary<uint, CRpc> sm_oRpcTemplates = new CProtocolCfgMgr().GetAllRpcTemplate();

        public void Start(int nPort)
        {
            m_oListener = new TcpListener(IPAddress.Loopback, nPort);
            m_oListener.Start();
            Port = ((IPEndPoint)m_oListener.LocalEndpoint).Port;
            m_oAcceptThread = new Thread(_AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
            m_oAcceptThread.Start();
            Log("GameServer: listening on 127.0.0.1:" + Port);
        }

        /// <summary>Loads the text tables of a resources folder (its Tables/ beside serverlist.xml), on first use.</summary>
        public void LoadTables(string strResourceDir)
        {
            CTableMgr oTables = new CTableMgr();
            if (!oTables.Init(strResourceDir.TrimEnd('/') + "/", new CDiskFileReader(), false, string.Empty, true))
            {
                throw new InvalidOperationException("GameServer: the tables under " + strResourceDir + " do not load");
            }
            Tables = oTables;
        }

        /// <summary>The first map of that type in the shipped Map.txt, 0 if none ships.</summary>
        private ushort _FirstMapOfType(EMapType eMapType)
        {
            foreach (KeyValuePair<ushort, MapCfg> oMap in Tables.MapCfgTable.GetAllMapCfg())
            {
                if (oMap.Value.MapType == eMapType)
                {
                    return oMap.Key;
                }
            }
            return 0;
        }

        private class CDiskFileReader : IFileReader
        {
            public string ReadFile(string strPath)
            {
                return System.IO.File.Exists(strPath) ? System.IO.File.ReadAllText(strPath) : string.Empty;
            }

            public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
            {
                if (!System.IO.File.Exists(strFilePath))
                {
                    return false;
                }
                byte[] pData = System.IO.File.ReadAllBytes(strFilePath);
                roOctetsStream.PushBack(pData, (uint)pData.Length);
                return true;
            }
        }

        public void Stop()
        {
            m_bStopping = true;
            m_oListener.Stop();
            DropAllLinks();
        }

        /// <summary>Closes every client socket without ending the sessions (the client reconnects).</summary>
        public void DropAllLinks()
        {
            List<CConnection> oConnections;
            lock (m_oLock)
            {
                oConnections = new List<CConnection>(m_oConnections);
            }
            foreach (CConnection oConnection in oConnections)
            {
                oConnection.Close();
            }
        }

        /// <summary>Forgets every session, as a restarted server would: a reconnect is then refused.</summary>
        public void ForgetSessions()
        {
            lock (m_oLock)
            {
                m_oSessions.Clear();
            }
        }

        /// <summary>The last client seq handled in the session, or 0 if it is unknown.</summary>
        public uint GetLastRecvSeq(ulong qwSessionID)
        {
            lock (m_oLock)
            {
                CSession oSession;
                return m_oSessions.TryGetValue(qwSessionID, out oSession) ? oSession.m_dwLastRecvSeq : 0;
            }
        }

        public event Action<ulong, uint, uint> OnGameFrame;     // session, protocol id, seq

        /// <summary>Sends a server-side message (a notice or an ack) to every bound client link.</summary>
        public void Send(CProtocol oProtocol)
        {
            List<CConnection> oConnections;
            lock (m_oLock)
            {
                oConnections = new List<CConnection>(m_oConnections);
            }
            foreach (CConnection oConnection in oConnections)
            {
                oConnection.SendIfBound(oProtocol);
            }
        }

        private void _AcceptLoop()
        {
            while (!m_bStopping)
            {
                Socket oSocket;
                try
                {
                    oSocket = m_oListener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                CConnection oConnection = new CConnection(this, oSocket);
                lock (m_oLock)
                {
                    m_oConnections.Add(oConnection);
                }
                new Thread(oConnection.Run) { IsBackground = true, Name = "GameServer link" }.Start();
            }
        }

        private static uint _Now()
        {
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private COctets _Key()
        {
            COctets oKey = new COctets();
            oKey.PushBack(System.Text.Encoding.UTF8.GetBytes(DEFAULT_ENCRYPT_KEY));
            return oKey;
        }

        private partial class CConnection
        {
            private readonly CGameServer m_pServer;
            private readonly Socket m_oSocket;
            private readonly CFrameReader m_oReader;
            private readonly CFrameWriter m_oWriter;
            private readonly object m_oSendLock = new object();
            private readonly List<CFrame> m_oHeldFrames = new List<CFrame>();
            private CSession m_pSession;

            public CConnection(CGameServer pServer, Socket oSocket)
            {
                m_pServer = pServer;
                m_oSocket = oSocket;
                m_oReader = new CFrameReader(pServer._Key());
                m_oWriter = new CFrameWriter(pServer._Key());
            }

            public void Close()
            {
                try
                {
                    m_oSocket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                m_oSocket.Close();
            }

            public void Run()
            {
                byte[] pBuf = new byte[8192];
                try
                {
                    while (true)
                    {
                        int nRead = m_oSocket.Receive(pBuf);
                        if (nRead <= 0)
                        {
                            break;
                        }
                        m_oReader.Feed(pBuf, nRead);
                        CFrame oFrame;
                        while ((oFrame = m_oReader.Next()) != null)
                        {
                            _OnFrame(oFrame);
                        }
                    }
                }
                catch (Exception e)
                {
                    if (!(e is SocketException) && !(e is ObjectDisposedException))
                    {
                        m_pServer.Log("GameServer: link error " + e);
                    }
                }
                Close();
                lock (m_pServer.m_oLock)
                {
                    m_pServer.m_oConnections.Remove(this);
                }
            }

            public void SendIfBound(CProtocol oProtocol)
            {
                if (m_pSession != null)
                {
                    _Send(oProtocol.GetProtocolID(), oProtocol);
                }
            }

            private void _Send(uint dwProtocolID, CData oData)
            {
                COctetsStream oBody = new COctetsStream();
                oBody.Marshal(oData);
                byte[] pExtend;
                lock (m_pServer.m_oLock)
                {
                    m_pServer.Extend.TryGetValue(dwProtocolID, out pExtend);
                }
                if (pExtend != null)
                {
                    oBody.PushBack(pExtend);
                }
                _Send(dwProtocolID, oBody);
            }

            /// <summary>Frames are encoded and sent under one lock: the RC4 keystream runs in send order.</summary>
            private void _Send(uint dwProtocolID, COctetsStream oBody)
            {
                lock (m_oSendLock)
                {
                    m_oSocket.Send(m_oWriter.Encode(dwProtocolID, oBody.Data(), (int)oBody.Size()));
                }
            }

            private void _OnFrame(CFrame oFrame)
            {
                uint dwID = oFrame.m_dwProtocolID;
                if (dwID == new CPtcSendSessionID().GetProtocolID())
                {
                    _OnSessionRequest(oFrame);
                    return;
                }
                if (dwID == new CPtcKeepLive().GetProtocolID())
                {
                    _Send(new CPtcKeepLiveAck().GetProtocolID(), new CPtcKeepLiveAck());
                    return;
                }
                if (dwID == new CPtcCloseSession().GetProtocolID())
                {
                    if (m_pSession != null)
                    {
                        lock (m_pServer.m_oLock)
                        {
                            m_pServer.m_oSessions.Remove(m_pSession.m_qwSessionID);
                        }
                    }
                    Close();
                    return;
                }
                if (dwID == new CPtcReqRecvSeq().GetProtocolID())
                {
                    _Send(new CPtcAckRecvSeq().GetProtocolID(), new CPtcAckRecvSeq(m_pSession != null ? m_pSession.m_dwLastRecvSeq : 0));
                    return;
                }

                // The client sends game frames before its session request is answered (its link
                // buffers them ahead of the connect); they wait until the session is bound.
                if (m_pSession == null)
                {
                    m_oHeldFrames.Add(oFrame);
                    return;
                }
                _OnGameFrame(oFrame);
            }

            /// <summary>
            /// Payload {u64 session (0 = new), u32 last seq the client received}, as
            /// CPtcSendSessionID marshals it.
            /// </summary>
            private void _OnSessionRequest(CFrame oFrame)
            {
                ulong qwSessionID = 0;
                uint dwClientRecvSeq = 0;
                oFrame.m_oBody.UnMarshal(ref qwSessionID);
                oFrame.m_oBody.UnMarshal(ref dwClientRecvSeq);

                CSession pSession = null;
                lock (m_pServer.m_oLock)
                {
                    if (qwSessionID == 0)
                    {
                        pSession = new CSession();
                        pSession.m_qwSessionID = m_pServer.m_qwNextSessionID++;
                        m_pServer.m_oSessions[pSession.m_qwSessionID] = pSession;
                    }
                    else
                    {
                        m_pServer.m_oSessions.TryGetValue(qwSessionID, out pSession);
                    }
                }

                if (pSession == null)
                {
                    m_pServer.Log("GameServer: unknown session " + qwSessionID + ", refused");
                    _Send(new CPtcSessionClosedNotify().GetProtocolID(), new CPtcSessionClosedNotify());
                    return;
                }

                m_pSession = pSession;
                if (qwSessionID == 0)
                {
                    m_pServer.Log("GameServer: new session " + pSession.m_qwSessionID);
                    _Send(new CPtcNewSessionSuccess().GetProtocolID(), new CPtcNewSessionSuccess(pSession.m_qwSessionID));
                }
                else
                {
                    m_pServer.Log("GameServer: session " + pSession.m_qwSessionID + " reconnected, last seq " + pSession.m_dwLastRecvSeq);
                    _Send(new CPtcReconnectSessionSuccess().GetProtocolID(), new CPtcReconnectSessionSuccess(pSession.m_qwSessionID, pSession.m_dwLastRecvSeq));
                }

                List<CFrame> oHeld = new List<CFrame>(m_oHeldFrames);
                m_oHeldFrames.Clear();
                foreach (CFrame oHeldFrame in oHeld)
                {
                    _OnGameFrame(oHeldFrame);
                }
            }

            private void _OnGameFrame(CFrame oFrame)
            {
                // Seq 0 is unsequenced; a seq at or below the last one handled is a resend.
                if (oFrame.m_dwPtcSeq != 0)
                {
                    if (oFrame.m_dwPtcSeq <= m_pSession.m_dwLastRecvSeq)
                    {
                        return;
                    }
                    m_pSession.m_dwLastRecvSeq = oFrame.m_dwPtcSeq;
                }

                Action<ulong, uint, uint> oOnGameFrame = m_pServer.OnGameFrame;
                if (oOnGameFrame != null)
                {
                    oOnGameFrame(m_pSession.m_qwSessionID, oFrame.m_dwProtocolID, oFrame.m_dwPtcSeq);
                }
                lock (m_pServer.m_oLock)
                {
                    if (m_pServer.Withhold.Contains(oFrame.m_dwProtocolID))
                    {
                        return;
                    }
                }

                switch (oFrame.m_dwProtocolID)
                {
                    case PtcC2RReq_Login.PROTOCOL_TYPE:
                        _OnLogin(oFrame);
                        break;
                    case PtcC2GReq_EnterScene.PROTOCOL_TYPE:
                        _OnEnterScene(oFrame);
                        break;
                    case PtcC2MReq_LeaveScene.PROTOCOL_TYPE:
                        _OnLeaveScene(oFrame);
                        break;
                    case PtcC2GReq_EnterTaoHua.PROTOCOL_TYPE:
                        _OnEnterTaoHua();
                        break;
                    case PtcC2MReq_GMMessage.PROTOCOL_TYPE:
                        _OnGMMessage(oFrame);
                        break;
                    case RpcC2GReq_QueueApply.PROTOCOL_TYPE:
                        CData oQueueApplyArg;
                        if (_OnRpc(oFrame, out oQueueApplyArg) && oQueueApplyArg != null)
                        {
                            _SendQueuePrompt((QueueApplyArg)oQueueApplyArg);
                        }
                        break;
                    case PtcC2MAck_QueueEnterSceneConfirm.PROTOCOL_TYPE:
                        _OnQueueEnterSceneConfirm(oFrame);
                        break;
                    case PtcC2RReq_Logout.PROTOCOL_TYPE:
                        _Send(PtcR2CNtf_Logout.PROTOCOL_TYPE, new PtcR2CNtf_Logout());
                        break;
                    default:
                        CData oRpcArg;
                        if (!_OnRpc(oFrame, out oRpcArg))
                        {
                            m_pServer.Log("GameServer: protocol " + oFrame.m_dwProtocolID + " not answered");
                        }
                        break;
                }
            }

            private void _OnLogin(CFrame oFrame)
            {
                PtcC2RReq_Login oLogin = new PtcC2RReq_Login();
                oFrame.m_oBody.UnMarshal(oLogin);
                LoginArg oArg = oLogin.m_oLoginArg;

                ushort wZoneID;
                if (!ushort.TryParse(oArg.m_strServerName, out wZoneID))
                {
                    wZoneID = 1;
                }
                ulong qwAccountID = _AccountID(oArg);
                string strName = oArg.m_bByAccountID ? "account" + qwAccountID : oArg.m_strUserIdentity;
                m_pServer.Log("GameServer: login " + oArg.m_strUserIdentity + " zone " + oArg.m_strServerName + (oArg.m_bIsLoginForGetAllAccount ? " (account list)" : ""));

                if (oArg.m_bIsLoginForGetAllAccount)
                {
                    AccountBriefInfo oBrief = new AccountBriefInfo();
                    oBrief.m_qwAccountID = qwAccountID;
                    oBrief.m_wSrcZoneID = wZoneID;
                    oBrief.m_wBirthZoneID = wZoneID;
                    oBrief.m_strUserIdentity = oArg.m_strUserIdentity;
                    oBrief.m_strActivateCode = oArg.m_strActivateCode;
                    oBrief.m_strAccountName = strName;
                    oBrief.m_wLevel = 1;

                    PtcB2CNtf_GetAllAccountBriefInfo oList = new PtcB2CNtf_GetAllAccountBriefInfo();
                    oList.m_oVecAccountBriefInfo.Add(oBrief);
                    _Send(PtcB2CNtf_GetAllAccountBriefInfo.PROTOCOL_TYPE, oList);
                    return;
                }

                uint dwNow = _Now();
                PtcR2CAck_Login oAck = new PtcR2CAck_Login();
                AccountInfo oAccountInfo = oAck.m_oLoginRes.m_oAccountInfo;
                oAccountInfo.m_qwAccountID = qwAccountID;
                AccountSummaryInfo oSummaryInfo = oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo;
                oSummaryInfo.m_strName = strName;
                oSummaryInfo.m_strUniqueID = oArg.m_strUserIdentity;
                oSummaryInfo.m_wSrcZoneID = wZoneID;
                oSummaryInfo.m_wBirthZoneID = wZoneID;
                oSummaryInfo.m_wLevel = 1;
                oSummaryInfo.m_dwCreateTime = m_pServer.m_dwStartTime;
                oSummaryInfo.m_dwLoginTime = dwNow;
                // A new account's hero teams: one empty team per map type.
                for (int i = 0; i <= (int)EMapType.EMT_COUNT; ++i)
                {
                    oAccountInfo.m_oAccountSummary.m_oVecHeroTeamInfo.Add(new HeroTeamInfo());
                }
                // A new account's starting hero: 1001, the hero row of the shipped Role.txt.
                HeroInfo oHero = new HeroInfo();
                oHero.m_dwTemplateID = 1001;
                oHero.m_wLevel = 1;
                oHero.m_wStarLevel = 1;
                oHero.m_wKungfuLevel = 1;
                oAccountInfo.m_oAccountSummary.m_oHeroList[oHero.m_dwTemplateID] = oHero;
                _NewTowersInfo(oAccountInfo.m_oAccountMainData.m_oHundredsTowersInfo);
                oAck.m_oLoginRes.m_eCliRetCode = ECliRetCode.ECRC_SUCCESS;
                oAck.m_oLoginRes.m_dwLoginServerTime = dwNow;
                oAck.m_oLoginRes.m_dwStartServerTime = m_pServer.m_dwStartTime;

                m_pSession.m_qwAccountID = qwAccountID;
                m_pSession.m_strAccountName = strName;
                _Send(PtcR2CAck_Login.PROTOCOL_TYPE, oAck);
            }

            /// <summary>One account per user identity, kept while the stand-in runs; a login by
            /// account ID carries the ID as its identity.</summary>
            private ulong _AccountID(LoginArg oArg)
            {
                ulong qwAccountID;
                if (oArg.m_bByAccountID && ulong.TryParse(oArg.m_strUserIdentity, out qwAccountID))
                {
                    return qwAccountID;
                }
                lock (m_pServer.m_oLock)
                {
                    if (!m_pServer.m_oAccountIDs.TryGetValue(oArg.m_strUserIdentity, out qwAccountID))
                    {
                        qwAccountID = m_pServer.m_qwNextAccountID++;
                        m_pServer.m_oAccountIDs[oArg.m_strUserIdentity] = qwAccountID;
                    }
                }
                return qwAccountID;
            }

            private void _OnEnterScene(CFrame oFrame)
            {
                PtcC2GReq_EnterScene oReq = new PtcC2GReq_EnterScene();
                oFrame.m_oBody.UnMarshal(oReq);

                NtfEnterSceneInfo oInfo = new NtfEnterSceneInfo();
                oInfo.m_oVecHeroID.AddRange(oReq.m_oEnterSceneInfo.m_oVecHeroID);
                _AddEnemy(oReq.m_wMapID, oReq.m_oEnterSceneInfo, oInfo);
                _SendEnterScene(oReq.m_wMapID, oInfo);
            }

            /// <summary>Enters the account into a scene of the map (a new one unless given), leaving the one it is in first: the enter notices and the stage's loot.</summary>
            private void _SendEnterScene(ushort wMapID, NtfEnterSceneInfo oInfo, ulong qwSceneID = 0)
            {
                _SendLeaveScene();
                if (m_pSession.m_qwAccountID != 0)
                {
                    oInfo.m_oMapAccountName[m_pSession.m_qwAccountID] = m_pSession.m_strAccountName;
                }
                lock (m_pServer.m_oLock)
                {
                    qwSceneID = qwSceneID != 0 ? qwSceneID : m_pServer.m_qwNextSceneID++;
                }
                m_pServer.Log("GameServer: enter scene " + qwSceneID + " map " + wMapID);
                m_pSession.m_qwSceneID = qwSceneID;
                m_pSession.m_wMapID = wMapID;

                PtcR2CNtf_EnterScene oEnter = new PtcR2CNtf_EnterScene();
                oEnter.m_qwSceneID = qwSceneID;
                oEnter.m_wMapID = wMapID;
                oEnter.m_dwCurServerTime = _Now();
                oEnter.m_oNtfEnterSceneInfo = oInfo;
                _Send(PtcR2CNtf_EnterScene.PROTOCOL_TYPE, oEnter);

                PtcG2CNtf_AfterEnterScene oAfter = new PtcG2CNtf_AfterEnterScene();
                oAfter.m_qwSceneID = qwSceneID;
                oAfter.m_wMapID = wMapID;
                oAfter.m_oNtfEnterSceneInfo = oInfo;
                _Send(PtcG2CNtf_AfterEnterScene.PROTOCOL_TYPE, oAfter);

                // The stage's loot: item 1 of the shipped item.txt, which a boss leaves as a chest.
                PtcG2CNtf_BattleDrops oDrops = new PtcG2CNtf_BattleDrops();
                oDrops.m_wMapID = wMapID;
                oDrops.m_oDrops.m_oItems.Add(new ItemChangeInfo { m_dwItemID = 1, m_wItemDelta = 1 });
                _Send(PtcG2CNtf_BattleDrops.PROTOCOL_TYPE, oDrops);
            }

            private void _OnGMMessage(CFrame oFrame)
            {
                PtcC2MReq_GMMessage oReq = new PtcC2MReq_GMMessage();
                oFrame.m_oBody.UnMarshal(oReq);
                m_pServer.Log("GameServer: GM " + (oReq.m_strMessage.Length > 200 ? oReq.m_strMessage.Substring(0, 200) + "..." : oReq.m_strMessage));

                PtcX2CAck_GMMessage oAck = new PtcX2CAck_GMMessage();
                oAck.m_eGMMessageType = oReq.m_eGMMessageType;
                oAck.m_strMessage = oReq.m_strMessage;
                oAck.m_bResult = true;
                oAck.m_strReturnInfo = oReq.m_strMessage;
                _Send(PtcX2CAck_GMMessage.PROTOCOL_TYPE, oAck);
            }

            /// <summary>
            /// Any other RPC the client calls (ping too) gets the result RpcReply builds from the
            /// call's argument, else the stand-in's own (_RpcResult), else its result type's default
            /// (error code 0, empty lists); oArg is the call's argument (null for a frame that is no
            /// call). RPC call payload:
            /// u32 (handle | 0x80000000), then the argument; the reply carries the bare handle, then
            /// the result (OBBENOR CRpcTag/CRpcData).
            /// </summary>
            private bool _OnRpc(CFrame oFrame, out CData oArg)
            {
                oArg = null;
                CRpc pRpc;
                if (!sm_oRpcTemplates.TryGetValue(oFrame.m_dwProtocolID, out pRpc))
                {
                    return false;
                }
                uint dwTag = 0;
                oFrame.m_oBody.UnMarshal(ref dwTag);
                if ((dwTag & 0x80000000) == 0)
                {
                    return true;
                }
                oArg = pRpc.GetArg().CreateData();
                oFrame.m_oBody.UnMarshal(oArg);
                m_pServer.Log("GameServer: rpc " + oFrame.m_dwProtocolID + " answered");

                Func<uint, CData, CData> oRpcReply = m_pServer.RpcReply;
                CData oResult = (oRpcReply != null ? oRpcReply(oFrame.m_dwProtocolID, oArg) : null) ?? _RpcResult(oFrame.m_dwProtocolID, oArg);
                COctetsStream oRes = new COctetsStream();
                oRes.Marshal(dwTag & 0x7FFFFFFF);
                oRes.Marshal(oResult ?? pRpc.GetRes().CreateData());
                _Send(oFrame.m_dwProtocolID, oRes);
                return true;
            }

            /// <summary>The stand-in's own result of an RPC, built from its argument; null for the default result.</summary>
            private CData _RpcResult(uint dwRpcID, CData oArg)
            {
                switch (dwRpcID)
                {
                    case RpcC2MReq_GetChargeSn.PROTOCOL_TYPE:
                        return _ChargeSnResult((GetChargeSnArg)oArg);
                    case RpcC2MReq_SingleChallenge.PROTOCOL_TYPE:
                        return _SingleChallengeResult();
                    default:
                        return null;
                }
            }

            /// <summary>
            /// The order serial for a charge: "account_type_subID_n", n counting the session's
            /// orders. The client goes on to pay only when the part before the first '_' is its
            /// account ID.
            /// </summary>
            private GetChargeSnRes _ChargeSnResult(GetChargeSnArg oArg)
            {
                GetChargeSnRes oSnRes = new GetChargeSnRes();
                oSnRes.m_strChargeSn = string.Format("{0}_{1}_{2}_{3}", m_pSession.m_qwAccountID, (int)oArg.m_eRMBChargeType, oArg.m_dwSubID, ++m_pSession.m_dwChargeCount);
                m_pServer.Log("GameServer: charge serial " + oSnRes.m_strChargeSn);
                return oSnRes;
            }
        }
    }
}
