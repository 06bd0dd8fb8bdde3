/*
 * Built-in "StartPoll" action. It takes a poll name (string parameter) and an interval (number
 * parameter) and passes both to the runtime data's StartPoll when executed.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// start poll action
    /// </summary>
    class CStartPollAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "StartPoll";
        }

        public override CActionBase CreateCopy()
        {
            return new CStartPollAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Unlike most actions here, this returns StartPoll's own result, so a failure to start
            // the poll becomes a failure of the action.
            return roAiRunTimeData.StartPoll(m_strPollName, m_dwIntervalTime);
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The name must be defined before the interval, matching the order of the script
            // parameters.
            if(!DEFINE_STRING_PARAM(out m_strPollName, roStringTable))
            {
                return false;
            }
            if(!DEFINE_NUMBER_PARAM(out m_dwIntervalTime))
            {
                return false;
            }
            return true;
        }

        #endregion


        #region private

        protected string m_strPollName;
        protected uint m_dwIntervalTime;
        #endregion
    }
}
