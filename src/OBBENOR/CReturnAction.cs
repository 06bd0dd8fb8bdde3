/*
 * Built-in "return" action with no parameters. Executing it sets the runtime data's
 * control-statement type to ECST_RETURN and returns true. Leaving the current routine is up to the
 * code that inspects that type.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// return action
    /// </summary>
    class CReturnAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "return";
        }

        public override CActionBase CreateCopy()
        {
            return new CReturnAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Only the flag is recorded. This action does not stop execution directly.
            roAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_RETURN);
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            return true;
        }

        #endregion
    }
}
