/*
 * Built-in "GetTickCount" action with no parameters. Executing it asks the controller's callback
 * for the current tick count and stores the value in the inherited m_dReturn field.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// get tick count action
    /// </summary>
    class CGetTickCountAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "GetTickCount";
        }

        public override CActionBase CreateCopy()
        {
            return new CGetTickCountAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // The call goes through AiController and its AiCallBack, so both must be set on the
            // runtime data before this action runs.
            m_dReturn = roAiRunTimeData.AiController.AiCallBack.GetTickCount();

            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            return true;
        }

        #endregion
    }
}
