/*
 * Manages outgoing TCP links by numeric ID and turns their callbacks into queued events that the
 * owner drains on its own schedule. Connect creates a CTcpLinker that gets this object as its
 * callback. The linker's OnConnect, OnRecv and OnClose calls fill pooled CTcpEvent objects and
 * enqueue them under a lock. ProcessMessage then dequeues a bounded number of events, stops
 * connect timers, closes links, and forwards each event to the ITcpCallBack given to Init. Init
 * must run before Connect or ProcessMessage.
 */
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;



namespace OBBENOR
{

    class CTcpProcessor : ITcpCallBack, ITcpProcessor
    {
        private bool m_bInit = false;
        private ITcpCallBack m_pTcpCallBack = null;

        private Queue<CTcpEvent> m_oTcpEventQueue;
        /// <summary>
        /// Last ID handed out. Connect increments it before use, so IDs start at 1 and 0 can mean
        /// failure.
        /// </summary>
        private uint m_dwCurMaxTcpLinkID = 0;
        private Dictionary<uint, CTcpLinker> m_oDicTcpLinker;

        private CThreadLock m_pTcpEventLock;

        private CTimerMgr m_oTimerMgr;

        /// <summary>
        /// Receive events keep their grown byte buffers, so they are pooled apart from connect and
        /// close events.
        /// </summary>
        private CCacheObjMgr<CTcpEvent> m_oTcpEventCacheMgr = new CCacheObjMgr<CTcpEvent>();
        private CCacheObjMgr<CTcpEvent> m_oRecvTcpEventCacheMgr = new CCacheObjMgr<CTcpEvent>();
        public CTcpProcessor()
        {
        }
        public object CreateTcpEventCacheObj()
        {
            return new CTcpEvent();
        }
        public bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr)
        {
            // Tears down any existing links and state first, so a second Init starts empty and IDs
            // restart at 1.
            UnInit();
            m_oTcpEventCacheMgr.Init(true, CreateTcpEventCacheObj);
            m_oRecvTcpEventCacheMgr.Init(true, CreateTcpEventCacheObj);
            m_pTcpCallBack = pTcpCallBack;
            m_oTcpEventQueue = new Queue<CTcpEvent>();
            m_pTcpEventLock = new CThreadLock();
            m_oDicTcpLinker = new Dictionary<uint, CTcpLinker>();
            m_oTimerMgr = pTimerMgr;
            m_dwCurMaxTcpLinkID = 0;
            m_bInit = true;
            return true;
        }
        public CTimerMgr GetTimerMgr()
        {
            return m_oTimerMgr;
        }
        /// <summary>
        /// Uninitializes every tracked linker and clears the shared state, but keeps the event
        /// pools. Events still queued are dropped with the queue.
        /// </summary>
        public void UnInit()
        {
            if (m_oDicTcpLinker != null)
            {
                foreach (var kvalue in m_oDicTcpLinker)
                {
                    kvalue.Value.UnInit();
                }
            }
            m_pTcpCallBack = null;
            m_oTcpEventQueue = null;
            m_pTcpEventLock = null;
            m_oDicTcpLinker = null;
            m_oTimerMgr = null;
            m_dwCurMaxTcpLinkID = 0;
            m_bInit = false;
        }

        /// <summary>
        /// Returns the new link ID, or 0 when the processor is not initialized or the linker's Init
        /// fails. The ID is registered before the linker's Init runs. For example, the first two
        /// calls after Init return 1 and 2.
        /// </summary>
        public uint Connect(uint dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut)
        {
            if (m_bInit == false)
            {
                return 0;
            }
            var pTcpLinker = new CTcpLinker();
            m_dwCurMaxTcpLinkID++;
            m_oDicTcpLinker.Add(m_dwCurMaxTcpLinkID, pTcpLinker);
            if (false == pTcpLinker.Init(this, m_dwCurMaxTcpLinkID, dwRemoteIP, wRemotePort, dwMsecTimerOut))
            {
                return 0;
            }
            return m_dwCurMaxTcpLinkID;
        }
        public bool HasLink(uint dwTcpLinkID)
        {
            var pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                return false;
            }
            return true;
        }
        public bool Send(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            var pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                return false;
            }
            return pTcpLinker.Send(pData, nLen);
        }
        /// <summary>
        /// Closes at once when forced or when nothing is left to send. Otherwise it leaves the link
        /// open and arms a close timer so pending data can drain. Returns false only for an unknown
        /// ID, and that case still reports OnClose to the owner.
        /// </summary>
        public bool Close(uint dwTcpLinkID, bool bForce = false)
        {
            var pTcpLinker = _GetTcpLinker(dwTcpLinkID);
            if (pTcpLinker == null)
            {
                m_pTcpCallBack.OnClose(dwTcpLinkID);
                return false;
            }
            if (bForce || pTcpLinker.SendBufRemain() == 0)
            {
                pTcpLinker.UnInit();
                m_oDicTcpLinker.Remove(dwTcpLinkID);
                pTcpLinker = null;
            }
            else
            {
                // The timer is created only once per linker, so repeated Close calls while data is
                // pending don't stack timers.
                if (pTcpLinker.m_pCloseTcpLinkTimer == null)
                {
                    pTcpLinker.m_pCloseTcpLinkTimer = new CCloseTcpLinkTimer();
                    var t = pTcpLinker.m_pCloseTcpLinkTimer;
                    t.m_pTcpProcessor = this;
                    t.m_dwTcpLinkID = dwTcpLinkID;

                    m_oTimerMgr.SetTimer(pTcpLinker.m_pCloseTcpLinkTimer, "CloseTcpLinkTimer", 1000, uint.MaxValue, 0);
                }
            }
            return true;
        }
        /// <summary>
        /// Handles at most dwCount events per call and returns how many it took, which lets the
        /// caller bound work per tick. For example, with 5 events queued and dwCount 3, it returns
        /// 3 and leaves 2 queued.
        /// </summary>
        public uint ProcessMessage(uint dwCount)
        {
            uint dwCurCount = 0;
            while (dwCurCount < dwCount && m_oTcpEventQueue.Count > 0)
            {
                m_pTcpEventLock.Lock();
                var pTcpEvent = m_oTcpEventQueue.Dequeue();
                m_pTcpEventLock.UnLock();
                dwCurCount++;
                switch (pTcpEvent.m_eTcpEventType)
                {
                    case ETcpEventType.ETET_CONNECT:
                        var pNetConnector = _GetTcpLinker(pTcpEvent.m_dwTcpLinkID);
                        if (pNetConnector != null)
                        {
                            m_oTimerMgr.KillTimer(pNetConnector.ConnectTimer);
                            pNetConnector.ConnectTimer = null;
                        }
                        if (m_pTcpCallBack != null)
                        {
                            m_pTcpCallBack.OnConnect(pTcpEvent.m_dwTcpLinkID);
                        }
                        break;
                    case ETcpEventType.ETET_CLOSE_LINK:
                        // Runs the non-forced close before notifying the owner, so when nothing
                        // remained to send, HasLink is already false inside the owner's OnClose.
                        this.Close(pTcpEvent.m_dwTcpLinkID);
                        if (m_pTcpCallBack != null)
                        {
                            m_pTcpCallBack.OnClose(pTcpEvent.m_dwTcpLinkID);
                        }
                        break;
                    case ETcpEventType.ETET_RECV:
                        if (m_pTcpCallBack != null)
                        {
                            m_pTcpCallBack.OnRecv(pTcpEvent.m_dwTcpLinkID, pTcpEvent.m_RecvBuf, (int)pTcpEvent.m_dwRecvUsed);
                        }
                        break;
                    default:
                        break;
                }
                // Each event goes back to the pool it came from, so receive buffers are reused by
                // later receive events.
                if (pTcpEvent.m_eTcpEventType != ETcpEventType.ETET_RECV)
                    m_oTcpEventCacheMgr.Release(pTcpEvent);
                else
                    m_oRecvTcpEventCacheMgr.Release(pTcpEvent);
            }
            return dwCurCount;
        }
        public IPEndPoint GetRemoteInfo(uint dwTcpLinkID)
        {
            var pNetConnector = _GetTcpLinker(dwTcpLinkID);
            if (pNetConnector == null)
            {
                return null;
            }
            return pNetConnector.RemotePoint;
        }
        public void OnClose(uint dwTcpLinkID)
        {
            // Only queues the event; the owner is told later, from ProcessMessage.
            var pTcpEvent = m_oTcpEventCacheMgr.GetObj();
            pTcpEvent.m_eTcpEventType = ETcpEventType.ETET_CLOSE_LINK;
            pTcpEvent.m_dwTcpLinkID = dwTcpLinkID;
            _PushTcpEvent(pTcpEvent);
        }
        public void OnConnect(uint dwTcpLinkID)
        {
            var pTcpEvent = m_oTcpEventCacheMgr.GetObj();
            pTcpEvent.m_eTcpEventType = ETcpEventType.ETET_CONNECT;
            pTcpEvent.m_dwTcpLinkID = dwTcpLinkID;
            _PushTcpEvent(pTcpEvent);
        }
        public void OnRecv(uint dwTcpLinkID, byte[] pData, int nLen)
        {
            var pTcpEvent = m_oRecvTcpEventCacheMgr.GetObj();
            pTcpEvent.m_eTcpEventType = ETcpEventType.ETET_RECV;
            pTcpEvent.m_dwTcpLinkID = dwTcpLinkID;
            // A pooled buffer is reused when it is large enough and replaced when it is not. For
            // example, a 4096-byte buffer given 100 bytes is reused with m_dwRecvUsed 100, while
            // 8000 bytes allocates a new 8000-byte buffer.
            if (nLen > (long)pTcpEvent.m_dwRecvSize)
            {
                pTcpEvent.m_RecvBuf = new byte[nLen];
                pTcpEvent.m_dwRecvSize = (uint)nLen;
            }
            pTcpEvent.m_dwRecvUsed = (uint)nLen;
            // The bytes are copied because the event is handled later, after OnRecv has returned.
            System.Array.Copy(pData, 0, pTcpEvent.m_RecvBuf, 0, nLen);
            _PushTcpEvent(pTcpEvent);

        }

        // After UnInit the lock is null and a late event is dropped. The socket thread reads the
        // lock and queue once, as UnInit may clear them while it runs.
        private void _PushTcpEvent(CTcpEvent pTcpEvent)
        {
            CThreadLock pTcpEventLock = m_pTcpEventLock;
            Queue<CTcpEvent> oTcpEventQueue = m_oTcpEventQueue;
            if (pTcpEventLock != null && oTcpEventQueue != null)
            {
                pTcpEventLock.Lock();
                oTcpEventQueue.Enqueue(pTcpEvent);
                pTcpEventLock.UnLock();
            }
        }

        /// <summary>
        /// Returns null for unknown or already removed IDs, which callers treat as no link.
        /// </summary>
        private CTcpLinker _GetTcpLinker(uint dwTcpLinkID)
        {
            CTcpLinker pTcpLinker = null;
            if (!m_oDicTcpLinker.TryGetValue(dwTcpLinkID, out pTcpLinker))
            {
                return null;
            }
            return pTcpLinker;
        }

    }


}
