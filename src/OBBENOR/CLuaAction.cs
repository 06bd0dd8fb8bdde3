using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// lua action: Lua("FuncName", args...) calls a global Lua function through the controller's
    /// Lua callback with the number arguments; a number it returns first becomes the result.
    /// </summary>
    class CLuaAction : CActionBase
    {
        public override bool IsSystemAction()
        {
            return true;
        }

        public override string GetActionName()
        {
            return "Lua";
        }

        public override CActionBase CreateCopy()
        {
            return new CLuaAction();
        }

        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            ILuaCallBack pLuaCallBack = roAiRunTimeData.AiController.LuaCallBack;
            if (pLuaCallBack == null)
            {
                CLogProcessor.Instance().LOG_CRI("CLuaAction, no lua callback for {0}\n", m_strFuncName);
                return false;
            }

            m_dReturn = 0;
            object[] oResults = pLuaCallBack.CallLuaFunction(m_strFuncName, m_oVecArg.ToArray());
            if (oResults != null && oResults.Length > 0 && (oResults[0] is double || oResults[0] is long || oResults[0] is bool))
            {
                m_dReturn = Convert.ToDouble(oResults[0]);
            }

            return true;
        }

        /// <summary>
        /// The function name comes first; every later parameter is handed on as a number.
        /// </summary>
        protected override bool _DefineParam(CStringTable roStringTable)
        {
            if (!DEFINE_STRING_PARAM(out m_strFuncName, roStringTable))
            {
                return false;
            }

            m_oVecArg.Clear();
            double dArg;
            while (DEFINE_NUMBER_PARAM(out dArg))
            {
                m_oVecArg.Add(dArg);
            }

            return true;
        }

        protected string m_strFuncName;
        private List<object> m_oVecArg = new List<object>();
    }
}
