/*
 * Four built-in suspension actions: random sleeps and condition waits, each in a sync and an async
 * form. Every one creates an event that records the runtime data, the current statement, the
 * action, a sync flag and the runtime ID. Each pushes that event onto the runtime data's sleep or
 * wait stack and arms a timer on the event's own handle through TimerMgr. The sync forms
 * additionally call SetIsWait(true) and pass true as the event's flag, while the async forms skip
 * SetIsWait and pass false. Sleep bounds come from number parameters. Wait actions take poll time
 * and timeout as parameters and their condition through SetWaitCondition.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// sync rand sleep action
    /// </summary>
    internal class CSyncRandSleepAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "SyncRandSleep";
        }

        public override CActionBase CreateCopy()
        {
            return new CSyncRandSleepAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // The wait flag is raised before the event is built and the timer is armed.
            roAiRunTimeData.SetIsWait(true);
            System.Random random = new System.Random();

            /// 是整数，因为里面用了定时器。
            if (m_dwMaxSleepTime < m_dwMinSleepTime)
            {
                // Reversed bounds are swapped in the fields, so the swap persists for later
                // executions.
                uint temp = m_dwMaxSleepTime;
                m_dwMaxSleepTime = m_dwMinSleepTime;
                m_dwMinSleepTime = temp;
            }
            // Random.Next excludes the upper bound. Bounds of 100 and 500 give a sleep of 100 to
            // 499, and equal bounds give exactly that value.
            uint dwSleepTime = (uint)random.Next((int)m_dwMinSleepTime, (int)m_dwMaxSleepTime);
            // The event captures the statement currently executing, together with this action, the
            // sync flag true and the drawn sleep time.
            CSleepEvent pSleepEvent = new CSleepEvent(roAiRunTimeData, roAiRunTimeData.GetCurExecuteStatement(), this, true,
                roAiRunTimeData.GetID(), dwSleepTime);
            bool bRet = roAiRunTimeData.PushSleepSeqStatementBlock(pSleepEvent);
            // The timer uses the event's own m_pSleepTimer handle. The string is only a label and
            // names the sync action for both sync and async.
            roAiRunTimeData.TimerMgr.SetTimer(pSleepEvent.m_pSleepTimer, "CSyncRandSleepAction::Do, SleepEvent timer", dwSleepTime, uint.MaxValue, 0);
            // true is returned whether or not pushing the event onto the runtime data succeeded.
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The minimum sleep time is read before the maximum, matching the order of the script
            // parameters.
            if(!DEFINE_NUMBER_PARAM(out m_dwMinSleepTime))
            {
                return false;
            }
            if(!DEFINE_NUMBER_PARAM(out m_dwMaxSleepTime))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region private

        protected uint m_dwMinSleepTime;        //数字参数。consts指定，新建常量时不可编辑。
        protected uint m_dwMaxSleepTime;        //数字参数。consts指定，新建常量时不可编辑。
        #endregion
    }

    /// <summary>
    /// async rand sleep action
    /// </summary>
    internal class CAsyncRandSleepAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "AsyncRandSleep";
        }

        public override CActionBase CreateCopy()
        {
            return new CAsyncRandSleepAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            /// 是整数，因为里面用了定时器。
            if (m_dwMaxSleepTime < m_dwMinSleepTime)
            {
                uint temp = m_dwMaxSleepTime;
                m_dwMaxSleepTime = m_dwMinSleepTime;
                m_dwMinSleepTime = temp;
            }
            System.Random random = new System.Random();
            // Uses the same draw as the sync form, with the upper bound excluded.
            uint dwSleepTime = (uint)random.Next((int)m_dwMinSleepTime, (int)m_dwMaxSleepTime);
            CSleepEvent pSleepEvent = new CSleepEvent(roAiRunTimeData, roAiRunTimeData.GetCurExecuteStatement(), this, false,
                roAiRunTimeData.GetID(), dwSleepTime);
            bool bRet = roAiRunTimeData.PushSleepSeqStatementBlock(pSleepEvent);
            roAiRunTimeData.TimerMgr.SetTimer(pSleepEvent.m_pSleepTimer, "CSyncRandSleepAction::Do, SleepEvent timer", dwSleepTime, uint.MaxValue, 0);
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if(!DEFINE_NUMBER_PARAM(out m_dwMinSleepTime))
            {
                return false;
            }
            if(!DEFINE_NUMBER_PARAM(out m_dwMaxSleepTime))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region private

        private uint m_dwMinSleepTime;        //数字参数。consts指定，新建常量时不可编辑。
        private uint m_dwMaxSleepTime;        //数字参数。consts指定，新建常量时不可编辑。
        #endregion
    }

    /// <summary>
    /// Sync condition wait. It builds a CWaitEvent from the poll time, timeout and condition
    /// expression, and arms its timer with the poll time.
    /// </summary>
    internal class CSyncWaitAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "SyncWait";
        }

        /// <summary>
        /// The condition is set only through this setter, not by _DefineParam, and CreateCopy does
        /// not carry it to the copy.
        /// </summary>
        public void SetWaitCondition(CConditionExpression pConditionExpression)
        {
            m_pWaitConditionExpression = pConditionExpression;
        }

        /// <summary>
        /// Overrides the poll time that _DefineParam reads from the parameters.
        /// </summary>
        public void SetPollTime(uint dwPollTime)
        {
            m_dwPollTime = dwPollTime;
        }

        public void SetTimeOut(uint dwTimeOut)
        {
            m_dwTimeOut = dwTimeOut;
        }

        public override CActionBase CreateCopy()
        {
            return new CSyncWaitAction();
        }

        /// <summary>
        /// The runtime data is marked as waiting before the event is created, which is the
        /// difference from the async form.
        /// </summary>
        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            roAiRunTimeData.SetIsWait(true);
            CWaitEvent pWaitEvent = new CWaitEvent(
                                                    roAiRunTimeData,
                                                    roAiRunTimeData.GetCurExecuteStatement(),
                                                    this,
                                                    true,
                                                    roAiRunTimeData.GetID(),
                                                    m_dwPollTime,
                                                    m_dwTimeOut,
                                                    m_pWaitConditionExpression
                                                    );
            bool bRet = roAiRunTimeData.PushWaitSeqStatementBlock(pWaitEvent);
            // The timer's first interval is the poll time, not the timeout.
            roAiRunTimeData.TimerMgr.SetTimer(pWaitEvent.m_pWaitTimer, "CSyncWaitAction::Do, WaitEvent timer", m_dwPollTime, uint.MaxValue, 0);

            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The poll time comes first and the timeout second in the parameter order.
            if(!DEFINE_NUMBER_PARAM(out m_dwPollTime))
            {
                return false;
            }
            if(!DEFINE_NUMBER_PARAM(out m_dwTimeOut))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region private

        protected uint m_dwPollTime;            //数字参数。consts指定，新建常量时不可编辑。
        protected uint m_dwTimeOut;             //数字参数。consts指定，新建常量时不可编辑。
        protected CConditionExpression m_pWaitConditionExpression;
        #endregion
    }

    /// <summary>
    /// Async form of the condition wait. It does not raise the runtime data's wait flag and passes
    /// false as the event's sync flag. Its poll time and timeout come only from _DefineParam.
    /// </summary>
    internal class CAsyncWaitAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "AsyncWait";
        }

        public void SetWaitCondition(CConditionExpression pConditionExpression)
        {
            m_pWaitConditionExpression = pConditionExpression;
        }

        public override CActionBase CreateCopy()
        {
            return new CAsyncWaitAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            CWaitEvent pWaitEvent = new CWaitEvent(
                                                    roAiRunTimeData,
                                                    roAiRunTimeData.GetCurExecuteStatement(),
                                                    this,
                                                    false,
                                                    roAiRunTimeData.GetID(),
                                                    m_dwPollTime,
                                                    m_dwTimeOut,
                                                    m_pWaitConditionExpression
                                                    );
            bool bRet = roAiRunTimeData.PushWaitSeqStatementBlock(pWaitEvent);
            // The timer label names the sync action, but only the event's timer handle and the
            // poll time determine what is scheduled.
            roAiRunTimeData.TimerMgr.SetTimer(pWaitEvent.m_pWaitTimer, "CSyncWaitAction::Do, WaitEvent timer", m_dwPollTime, uint.MaxValue, 0);
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if (!DEFINE_NUMBER_PARAM(out m_dwPollTime))
            {
                return false;
            }
            if (!DEFINE_NUMBER_PARAM(out m_dwTimeOut))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region private

        protected bool m_bResult;             
        protected uint m_dwPollTime;            //数字参数。consts指定，新建常量时不可编辑。
        protected uint m_dwTimeOut;             //数字参数。consts指定，新建常量时不可编辑。
        protected CConditionExpression m_pWaitConditionExpression;
        #endregion
    }
}
