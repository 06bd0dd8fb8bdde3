/*
 * Built-in "continue" action with no parameters. Executing it sets the runtime data's
 * control-statement type to ECST_CONTINUE and always returns true. Acting on that type is left to
 * whatever reads it from the runtime data.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// continue action
    /// </summary>
    class CContinueAction : CActionBase
    {
         #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "continue";
        }

        public override CActionBase CreateCopy()
        {
            return new CContinueAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Only the flag is set here. Skipping the rest of the loop body happens elsewhere.
            roAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_CONTINUE);
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            return true;
        }

        #endregion
    }
}
