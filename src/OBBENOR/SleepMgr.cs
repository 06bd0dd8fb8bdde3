/*
 * Pairs a sleep event with its timer, since constructing a CSleepEvent creates a CSleepTimer that
 * points back at it. When the timer fires, OnTimer does four things. It clears the run's wait flag
 * if this sleep had put the AI into waiting, and removes the event from the run-time data. It then
 * restarts execution at the statement after the sleep statement and resumes the AI.
 */
namespace OBBENOR
{
    /// <summary>
    /// Ai睡眠计时器
    /// </summary>
    public class CSleepTimer : CTimer
    {
        /// <summary>
        /// Back reference to the event that owns this timer. It supplies the run data and the sleep
        /// statement.
        /// </summary>
        private CSleepEvent m_pSleepEvent = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pSleepEvent">睡眠事件</param>
        public CSleepTimer(CSleepEvent pSleepEvent)
        {
            m_pSleepEvent = pSleepEvent;
        }

        /// <summary>
        /// 计时器到响应
        /// </summary>
        public override void OnTimer()
        {
            // Only a sleep that set the run waiting clears the flag, so other sleeps leave the
            // wait state alone.
            if (m_pSleepEvent.m_bIsWait)
            {
                m_pSleepEvent.m_pAiRunTimeData.SetIsWait(false);
            }

            // Read from the event before it is removed from the run data.
            CStatement pStatement = m_pSleepEvent.m_pSleepStatement;

            CAiRunTimeData pAiRunTimeData = m_pSleepEvent.m_pAiRunTimeData;

            // The event is detached before execution restarts, so the run no longer holds it once
            // the next statement runs.
            m_pSleepEvent.m_pAiRunTimeData.RemoveSleepSeqStatementBlock(m_pSleepEvent);

            // Execution continues after the sleep statement, not at it, so the sleep does not run
            // again.
            pAiRunTimeData.BeginExecuteStatement(pStatement.GetNextExecuteStatement(false));

            pAiRunTimeData.InternalResume(false);
        }
    }

    /// <summary>
    /// Ai睡眠事件
    /// </summary>
    public class CSleepEvent
    {
        // Ai实际执行数据指针
        public CAiRunTimeData m_pAiRunTimeData = null;

        // 睡眠语句
        public CStatement m_pSleepStatement = null;

        // 睡眠对应的动作
        public CActionBase m_pAction = null;

        // 睡眠计时器
        public CSleepTimer m_pSleepTimer = null;

        // 睡眠是否处理等待状态，从而导致AI停止执行代码流程
        public bool m_bIsWait = false;

        // AI的ID
        public uint m_dwAiID = 0;

        // 睡眠时间
        public uint m_dwSleepTime = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pAiRunTimeData">Ai实际执行数据指针</param>
        /// <param name="pStatement">睡眠语句</param>
        /// <param name="pAction">睡眠对应的动作</param>
        /// <param name="bIsWait">睡眠是否处理等待</param>
        /// <param name="dwAiID">AI的ID</param>
        /// <param name="dwSleepTime">睡眠时间</param>
        public CSleepEvent(CAiRunTimeData pAiRunTimeData, CStatement pStatement, CActionBase pAction,
            bool bIsWait, uint dwAiID, uint dwSleepTime)
        {
            m_pAction = pAction;
            m_pSleepStatement = pStatement;
            m_pAiRunTimeData = pAiRunTimeData;
            m_bIsWait = bIsWait;
            m_dwAiID = dwAiID;
            m_dwSleepTime = dwSleepTime;

            // Each event owns exactly one timer, created here with a reference back to this event.
            m_pSleepTimer = new CSleepTimer(this);
        }
    }
}
