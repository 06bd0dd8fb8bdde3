/*
 * Built-in "break" action with no parameters. Executing it sets the runtime data's
 * control-statement type to ECST_BREAK and always reports success. The code that reads that type
 * is what leaves the loop.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// break action
    /// </summary>
    class CBreakAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "break";
        }

        public override CActionBase CreateCopy()
        {
            // The copy is a fresh instance, because the action keeps no parameter state to carry
            // over.
            return new CBreakAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            roAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_BREAK);
            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            return true;
        }

        #endregion
    }
}
