using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// Replies to RPCs a handler chose to answer later (CRpc.DelayRpc): each delayed call is kept
    /// under an ID until ReplyDelayRpc sends its result on the link it came from, or its timeout
    /// passes and it is dropped.
    /// </summary>
    public class CDelayRpcMgr
    {
        private class CDelayRpc : CTimer
        {
            public CDelayRpcMgr m_pDelayRpcMgr;
            public uint m_dwDelayRpcID;
            public uint m_dwRpcID;
            public uint m_dwTcpLinkID;
            public uint m_dwRpcHandle;

            public override void OnTimer()
            {
                m_pDelayRpcMgr._OnTimeOut(m_dwDelayRpcID);
            }
        }

        private CNetServerProcessor m_pNetServerProcessor;
        private Dictionary<uint, CDelayRpc> m_oMapDelayRpc = new Dictionary<uint, CDelayRpc>();
        private uint m_dwCurMaxDelayRpcID = 0;

        public CDelayRpcMgr(CNetServerProcessor pNetServerProcessor)
        {
            m_pNetServerProcessor = pNetServerProcessor;
        }

        /// <summary>
        /// Keeps the call and returns its delay ID (never 0).
        /// </summary>
        public uint DelayRpc(uint dwRpcID, uint dwTcpLinkID, uint dwRpcHandle, uint dwTimeOut)
        {
            ++m_dwCurMaxDelayRpcID;
            if (m_dwCurMaxDelayRpcID == 0)
            {
                ++m_dwCurMaxDelayRpcID;
            }

            CDelayRpc pDelayRpc = new CDelayRpc();
            pDelayRpc.m_pDelayRpcMgr = this;
            pDelayRpc.m_dwDelayRpcID = m_dwCurMaxDelayRpcID;
            pDelayRpc.m_dwRpcID = dwRpcID;
            pDelayRpc.m_dwTcpLinkID = dwTcpLinkID;
            pDelayRpc.m_dwRpcHandle = dwRpcHandle;
            m_oMapDelayRpc[pDelayRpc.m_dwDelayRpcID] = pDelayRpc;

            m_pNetServerProcessor.GetTimerMgr().SetTimer(pDelayRpc, "CDelayRpc", dwTimeOut, 1, 0);

            return pDelayRpc.m_dwDelayRpcID;
        }

        /// <summary>
        /// Sends roRes as the reply of the delayed call; false when the call is unknown (answered
        /// or timed out) or its link is gone.
        /// </summary>
        public bool ReplyDelayRpc(uint dwDelayRpcID, CData roRes)
        {
            CDelayRpc pDelayRpc = null;
            if (!m_oMapDelayRpc.TryGetValue(dwDelayRpcID, out pDelayRpc))
            {
                return false;
            }
            m_oMapDelayRpc.Remove(dwDelayRpcID);
            m_pNetServerProcessor.GetTimerMgr().KillTimer(pDelayRpc);

            CPeerLink pPeerLink = m_pNetServerProcessor.GetPeerLink(pDelayRpc.m_dwTcpLinkID);
            if (pPeerLink == null)
            {
                return false;
            }

            CRpcData oResRpcData = new CRpcData();
            oResRpcData.Init(false, pDelayRpc.m_dwRpcHandle, roRes, null);
            return pPeerLink.GetProtocolProcessor().Send(pPeerLink.SessionID, pDelayRpc.m_dwRpcID, oResRpcData, 0);
        }

        public void Destructor()
        {
            foreach (CDelayRpc pDelayRpc in m_oMapDelayRpc.Values)
            {
                m_pNetServerProcessor.GetTimerMgr().KillTimer(pDelayRpc);
            }
            m_oMapDelayRpc.Clear();
        }

        private void _OnTimeOut(uint dwDelayRpcID)
        {
            m_oMapDelayRpc.Remove(dwDelayRpcID);
        }
    }
}
