/*
 * Built-in "StopPoll" action. It takes one string parameter, the poll name, and passes it to the
 * runtime data's StopPoll when executed.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// stop poll action
    /// </summary>
    class CStopPollAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "StopPoll";
        }

        public override CActionBase CreateCopy()
        {
            return new CStopPollAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // StopPoll's result is returned directly, so the action fails whenever stopping the
            // named poll fails.
            return roAiRunTimeData.StopPoll(m_strPollName);
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The poll name is the action's only parameter, read through the string table.
            if (!DEFINE_STRING_PARAM(out m_strPollName, roStringTable))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region private

        protected string m_strPollName;     //应该是字符串参数,定义为字符串函数。

        #endregion
    }
}
