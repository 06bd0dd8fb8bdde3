namespace OBBENOR
{
    /// <summary>
    /// Ai等待计时器: checks the wait's condition every poll interval.
    /// </summary>
    public class CWaitTimer : CTimer
    {
        private CWaitEvent m_pWaitEvent = null;

        public CWaitTimer(CWaitEvent pWaitEvent)
        {
            m_pWaitEvent = pWaitEvent;
        }

        /// <summary>
        /// The wait ends when its condition holds or, with a time-out other than 0, when the time
        /// waited reaches it; execution then resumes at the statement after the wait.
        /// </summary>
        public override void OnTimer()
        {
            CAiRunTimeData pAiRunTimeData = m_pWaitEvent.m_pAiRunTimeData;
            m_pWaitEvent.m_dwWaitedTime += GetIntervalTime();
            bool bReached = m_pWaitEvent.m_pConditionExpression == null || m_pWaitEvent.m_pConditionExpression.Check(pAiRunTimeData);
            if (!bReached && (m_pWaitEvent.m_dwTimeOut == 0 || m_pWaitEvent.m_dwWaitedTime < m_pWaitEvent.m_dwTimeOut))
            {
                return;
            }

            if (m_pWaitEvent.m_bIsWait)
            {
                pAiRunTimeData.SetIsWait(false);
            }

            CStatement pStatement = m_pWaitEvent.m_pWaitStatement;
            pAiRunTimeData.RemoveWaitSeqStatementBlock(m_pWaitEvent);
            pAiRunTimeData.BeginExecuteStatement(pStatement.GetNextExecuteStatement(false));
            pAiRunTimeData.InternalResume(false);
        }
    }

    /// <summary>
    /// Ai等待事件
    /// </summary>
    public class CWaitEvent
    {
        // Ai实际执行数据指针
        public CAiRunTimeData m_pAiRunTimeData = null;

        // 等待语句
        public CStatement m_pWaitStatement = null;

        // 等待对应的动作
        public CActionBase m_pAction = null;

        // 等待计时器
        public CWaitTimer m_pWaitTimer = null;

        // 等待是否让AI停止执行代码流程
        public bool m_bIsWait = false;

        // AI的ID
        public uint m_dwAiID = 0;

        // 轮询间隔
        public uint m_dwPollTime = 0;

        // 超时时间, 0 为不超时
        public uint m_dwTimeOut = 0;

        // 已等待时间
        public uint m_dwWaitedTime = 0;

        // 等待条件
        public CConditionExpression m_pConditionExpression = null;

        public CWaitEvent(CAiRunTimeData pAiRunTimeData, CStatement pStatement, CActionBase pAction,
            bool bIsWait, uint dwAiID, uint dwPollTime, uint dwTimeOut, CConditionExpression pConditionExpression)
        {
            m_pAiRunTimeData = pAiRunTimeData;
            m_pWaitStatement = pStatement;
            m_pAction = pAction;
            m_bIsWait = bIsWait;
            m_dwAiID = dwAiID;
            m_dwPollTime = dwPollTime;
            m_dwTimeOut = dwTimeOut;
            m_pConditionExpression = pConditionExpression;
            m_pWaitTimer = new CWaitTimer(this);
        }
    }
}
