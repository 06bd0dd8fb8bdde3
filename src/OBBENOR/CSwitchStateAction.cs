/*
 * Built-in "SwitchState" action. It takes one string parameter, the target state name. Executing
 * it asks the runtime data to switch to that state and then sets the control-statement type to
 * ECST_SWITCHSTATE.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// switch state action
    /// </summary>
    class CSwitchStateAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "SwitchState";
        }

        public override CActionBase CreateCopy()
        {
            return new CSwitchStateAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // The trimmed name is written back to the field, so surrounding whitespace from the
            // script never reaches SwitchState.
            m_strToState = m_strToState.Trim();
            bool ret = roAiRunTimeData.SwitchState(m_strToState);
            // The control-statement type is set even when SwitchState fails. Only the returned
            // value reports the failure.
            roAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_SWITCHSTATE);
            return ret;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if(!DEFINE_STRING_PARAM(out m_strToState, roStringTable))
            {
                return false;
            }
            return true;
        }

        #endregion


        #region private

        protected string m_strToState;

        #endregion
    }
}
