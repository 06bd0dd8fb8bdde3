/*
 * Represents one peer connection on a TCP link. It owns a protocol processor that sends outgoing
 * protocols and RPCs, and its On* methods pass received protocols and RPC events to the owning
 * server processor's network callback. When the server processor's keep-alive time is not
 * UInt32.MaxValue, three timers watch the link. One sends keep-alives, one closes the link if
 * nothing arrived during the last period, and one checks that the TCP layer still knows the link
 * ID. Destructor kills those timers and uninitialises the protocol processor.
 */
using System;

namespace OBBENOR
{
    public class CPeerLink
    {
        private CNetServerProcessor m_pNetServerProcessor;
        private uint m_dwTcpLinkID;
        private CProtocolProcessor m_pProtocolProcessor;
        private uint m_dwRemoteIP;
        private ushort m_wRemotePort;
        private UInt64 m_qwSessionID;
        private bool m_bStreamLink;
        /// <summary>
        /// Set by any incoming keep-alive or keep-alive ack and cleared on each keep-alive timer
        /// tick; a tick that finds it still false closes the link.
        /// </summary>
        private bool m_bRecvKeepLive;
        private CCheckLinkTimer m_pCheckLinkTimer;
        private CKeepLiveTimer m_pKeepLiveTimer;
        private CSendKeepLiveTimer m_pSendKeepLiveTimer;
        public UInt64 SessionID
        {
            get { return m_qwSessionID; }
            set { m_qwSessionID = value; }
        }
        public ushort RemotePort
        {
            get { return m_wRemotePort; }
        }

        public uint RemoteIP
        {
            get { return m_dwRemoteIP; }
        }
        public CPeerLink(bool bStreamLink, uint dwTcpLinkID, uint dwRemoteIP, ushort wRemotePort, CNetServerProcessor pNetServerProcessor, bool bEncrypt, bool bCompress, COctets oEncryptKey)
        {
            m_dwRemoteIP = dwRemoteIP;
            m_wRemotePort = wRemotePort;
            m_bStreamLink = bStreamLink;
            m_pNetServerProcessor = pNetServerProcessor;
            m_dwTcpLinkID = dwTcpLinkID;
            // The encryption, compression and key settings go only to the protocol processor,
            // which also gets this link as its owner; the link keeps none of them itself.
            m_pProtocolProcessor = new CProtocolProcessor(bStreamLink, this, pNetServerProcessor, bEncrypt, bCompress, oEncryptKey);
            m_pCheckLinkTimer = null;
            m_pKeepLiveTimer = null;
            m_pSendKeepLiveTimer = null;
            // A keep-alive time of UInt32.MaxValue disables all three timers and leaves the timer
            // fields null.
            if (pNetServerProcessor.GetKeepLiveTime() != System.UInt32.MaxValue)
            {
                m_pKeepLiveTimer = new CKeepLiveTimer(this);
                m_pCheckLinkTimer = new CCheckLinkTimer(this);
                m_pSendKeepLiveTimer = new CSendKeepLiveTimer(this);

                // Each timer takes its own period from the server processor, so the check and send
                // periods are independent of the keep-alive period.
                pNetServerProcessor.GetTimerMgr().SetTimer(m_pKeepLiveTimer, "KeepLiveTimer", pNetServerProcessor.GetKeepLiveTime(), System.UInt32.MaxValue);
                pNetServerProcessor.GetTimerMgr().SetTimer(m_pCheckLinkTimer, "CheckLinkTimer", pNetServerProcessor.GetCheckLinkTime(), System.UInt32.MaxValue);
                pNetServerProcessor.GetTimerMgr().SetTimer(m_pSendKeepLiveTimer, "SendKeepLiveTimer", pNetServerProcessor.GetSendKeepLiveTime(), System.UInt32.MaxValue);
            }
            // Starting true gives the peer a full period: the first tick only clears the flag, and
            // the link can be closed no earlier than the second tick without traffic.
            m_bRecvKeepLive = true;
        }

        /// <summary>
        /// Kills the three timers in the server processor's shared timer manager, then
        /// uninitialises the protocol processor; call it before the link object is dropped.
        /// </summary>
        public void Destructor()
        {
            m_pNetServerProcessor.GetTimerMgr().KillTimer(m_pKeepLiveTimer);
            m_pKeepLiveTimer = null;
            m_pNetServerProcessor.GetTimerMgr().KillTimer(m_pCheckLinkTimer);
            m_pCheckLinkTimer = null;
            m_pNetServerProcessor.GetTimerMgr().KillTimer(m_pSendKeepLiveTimer);
            m_pSendKeepLiveTimer = null;
            m_pProtocolProcessor.UnInit();
        }

        public uint GetTcpLinkID()
        {
            return m_dwTcpLinkID;
        }

        public CProtocolProcessor GetProtocolProcessor()
        {
            return m_pProtocolProcessor;
        }
        /// <summary>
        /// Returns the protocol processor's result; dwPtcSeq is passed through unchanged, and this
        /// class's own keep-alive sends use 0.
        /// </summary>
        public bool Send(CProtocol roProtocol, uint dwPtcSeq)
        {
            if (m_pProtocolProcessor.Send(roProtocol, dwPtcSeq))
            {
                return true;
            }
            return false;
        }

        public bool CallRpc(uint dwRpcType, CData roArg, uint dwPtcSeq)
        {
            if (m_pProtocolProcessor.CallRpc(dwRpcType, roArg, dwPtcSeq))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the server processor to close this link's TCP ID and returns its result; the link
        /// object itself is not torn down here.
        /// </summary>
        public bool Close()
        {
            return m_pNetServerProcessor.Close(m_dwTcpLinkID);
        }

        /// <summary>
        /// Keep-alive and keep-alive ack are handled entirely here and return early, so they never
        /// reach the network callback. The session and sequence system protocols first notify the
        /// server processor or the callback, then fall through to the same generic Process call
        /// that user protocols get.
        /// </summary>
        public void OnRecvProtocol(CProtocol roProtocol)
        {
            switch (roProtocol.GetProtocolID())
            {
                case (uint)SysProtocolID.EPID_KEEP_LIVE:
                    // Receiving a keep-alive counts as proof of life just like an ack, so the flag
                    // is set here too after replying.
                    CPtcKeepLiveAck roPtcKeepLiveAck = new CPtcKeepLiveAck();
                    Send(roPtcKeepLiveAck, 0);
                    m_bRecvKeepLive = true;
                    return;
                case (uint)SysProtocolID.EPID_KEEP_LIVE_ACK:
                    m_bRecvKeepLive = true;
                    return;
                case (uint)SysProtocolID.EPID_NEW_SESSION_SUCCESS:
                    CPtcNewSessionSuccess roPtcNewSessionSuccess = roProtocol as CPtcNewSessionSuccess;
                    m_pNetServerProcessor.OnSessionConnect(m_dwTcpLinkID, roPtcNewSessionSuccess.m_qwSessionID);
                    break;
                case (uint)SysProtocolID.EPID_RECONNECT_SESSION_SUCCESS:
                    CPtcReconnectSessionSuccess roPtcReconnectSessionSuccess = roProtocol as CPtcReconnectSessionSuccess;
                    m_pNetServerProcessor.OnSessionReconnect(m_dwTcpLinkID, roPtcReconnectSessionSuccess.m_qwSessionID, roPtcReconnectSessionSuccess.m_dwPtcSeq);
                    break;
                case (uint)SysProtocolID.EPID_SESSION_CLOSED_NOTIFY:
                    CPtcSessionClosedNotify roPtcSessionClosedNotify = roProtocol as CPtcSessionClosedNotify;
                    m_pNetServerProcessor.SessionCloseByTcpLinkID(m_dwTcpLinkID);
                    break;
                case (uint)SysProtocolID.EPID_REQ_RECV_SEQ:
                    CPtcReqRecvSeq roProRetReqRecvSeq = roProtocol as CPtcReqRecvSeq;
                    m_pNetServerProcessor.NetworkCallBack.OnProcessPtcReqRecvSeq(m_dwTcpLinkID);
                    break;
                case (uint)SysProtocolID.EPID_ACK_RECV_SEQ:
                    CPtcAckRecvSeq roPtcAckRecvSeq = roProtocol as CPtcAckRecvSeq;
                    m_pNetServerProcessor.NetworkCallBack.OnProcessPtcAckRecvSeq(m_dwTcpLinkID, roPtcAckRecvSeq.m_dwPtcSeq);
                    break;
                default:
                    break;
            }
            // Attached before Process so that the protocol's handler can reach the server
            // processor through GetNetServerProcessor.
            roProtocol.SetNetServerProcessor(m_pNetServerProcessor);
            // NotProcessProtocol suppresses only this user-level Process call; the system
            // notifications in the switch above still run.
            if (!m_pNetServerProcessor.NotProcessProtocol)
            {
                roProtocol.Process(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID);
            }
        }

        /// <summary>
        /// Unlike reply and timeout, the incoming call handler runs regardless of
        /// NotProcessProtocol.
        /// </summary>
        public void OnCallRpc(CRpc roRpc, CData roArg, CData roRes)
        {
             roRpc.OnCall(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID, roArg, roRes);
        }

        public void OnReplyRpc(CRpc roRpc, CData roArg, CData roRes)
        {
            if (!m_pNetServerProcessor.NotProcessProtocol)
            {
                roRpc.OnReply(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID, roArg, roRes);
            }
        }

        public void OnRpcTimeOut(CRpc roRpc, CData roArg)
        {
            if (!m_pNetServerProcessor.NotProcessProtocol)
            {
                roRpc.OnTimeOut(m_pNetServerProcessor.NetworkCallBack, m_dwTcpLinkID, roArg);
            }
        }

        /// <summary>
        /// Reports the link closed through OnClose when the TCP processor no longer lists this link
        /// ID.
        /// </summary>
        public void OnCheckLinkTimer()
        {
            if (!m_pNetServerProcessor.TcpProcessor.HasLink(m_dwTcpLinkID))
            {
                m_pNetServerProcessor.OnClose(m_dwTcpLinkID);
            }
        }
        /// <summary>
        /// Example: tick 1 finds the flag true and clears it; if no keep-alive or ack arrives
        /// before tick 2, that tick calls Close. The flag is cleared after Close as well.
        /// </summary>
        public void OnKeepLiveTimer()
        {
            if (!m_bRecvKeepLive)
            {
                Close();
            }
            m_bRecvKeepLive = false;
        }

        /// <summary>
        /// Sent on its own timer with sequence 0; the peer's ack sets m_bRecvKeepLive through
        /// OnRecvProtocol.
        /// </summary>
        public void OnSendKeepLiveProtocol()
        {
            CPtcKeepLive roPtcKeepLive = new CPtcKeepLive();
            Send(roPtcKeepLive, 0);
        }
    }
}
