using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// Armed when a session's link drops: on each tick it asks the processor to reconnect the
    /// session, handing back the RPCs that were pending on the dropped link.
    /// </summary>
    class CSessionReconnectTimer : CTimer
    {
        public ulong m_qwSessionID;
        public CNetServerProcessor m_oNetServerProcessor;
        public Dictionary<uint, CRpcTimer> m_oRpcTimerMgr;
        public uint m_dwCurMaxRpcTimerID;
        public CConnectReqInfo m_oConnectReqInfo;

        public override void OnTimer()
        {
            m_oNetServerProcessor.OnSessionReconnectTimer(m_qwSessionID, m_oConnectReqInfo, m_oRpcTimerMgr, m_dwCurMaxRpcTimerID);
        }
    }
}
