/*
 * Built-in "FireEvent" action. It takes one string parameter, the event name, and hands it to the
 * runtime data's FireEvent when executed.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// fire event action
    /// </summary>
    class CFireEventAction : CActionBase
    {
        #region Action 实现

        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "FireEvent";
        }

        public override CActionBase CreateCopy()
        {
            return new CFireEventAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            // Success is reported whatever FireEvent does with the name, because no result from it
            // is checked.
            roAiRunTimeData.FireEvent(m_strEventName);

            return true;
        }

        protected override bool _DefineParam(CStringTable roStringTable)
        {
            // The event name is read through the string table. If reading fails, parameter
            // definition fails and the action is left without a usable name.
            if (!DEFINE_STRING_PARAM(out m_strEventName, roStringTable))
            {
                return false;
            }
            return true;
        }

        #endregion


        #region private

        protected string m_strEventName;
        #endregion
    }
}
