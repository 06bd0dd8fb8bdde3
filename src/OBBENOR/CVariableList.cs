/*
 * Holds the ordered argument declarations of one call and turns them into values by looking each
 * one up in a CVariableMgr. Marshal copies the values from a start index into a caller's list,
 * GetVariableValue reads one value, and IsAllConstVariable checks whether a run holds only
 * constants. The list stores declarations rather than values, so values are read from the manager
 * at call time.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// 调用函数时，保存函数具体参数
    /// </summary>
    public class CVariableList
    {
        public CVariableList()
        { }

        /// <summary>
        /// push variable
        /// </summary>
        /// <param name="pVariableDeclare">CVariableDeclare</param>
        public void PushVariable(CVariableDeclare pVariableDeclare)
        {
            // Arguments keep their push order, which is the index order used by every reader.
            m_oVecVariable.Add(pVariableDeclare);
        }

        /// <summary>
        /// transform variable to double list
        /// </summary>
        /// <param name="dwFrom">init index</param>
        /// <param name="roVecValue">output double list</param>
        /// <param name="pVariableMgr">variable mgr</param>
        /// <param name="bIsDebug">true debug</param>
        /// <returns>true ok</returns>
        public bool Marshal(uint dwFrom, 
                            List<double> roVecValue, 
                            CVariableMgr pVariableMgr, 
                            bool bIsDebug)
        {
            // The output is cleared first, so the caller never sees values left from an earlier
            // call.
            roVecValue.Clear();
            // A start at or past the end is not an error: it yields an empty list and true. With 4
            // arguments and dwFrom 1, three values are produced.
            if (dwFrom >= m_oVecVariable.Count)
            {
                return true;
            }
            if (bIsDebug)
            {
                CLogProcessor.Instance().LOG_INF("ParamTrace ----");
            }
            for (; dwFrom < m_oVecVariable.Count; dwFrom++)
            {
                CVariable pVariable = pVariableMgr.GetVariable(m_oVecVariable[(int)dwFrom]);
                if (pVariable == null)
                {
                    // When a declaration has no variable in the manager, the call fails. Values
                    // added before that point stay in the output list.
                    return false;
                }
                // Debug tracing prints only non-const arguments, which skips literal constants.
                if (bIsDebug && !pVariable.GetVariableDeclare().GetIsConst())
                {
                    CLogProcessor.Instance().LOG_INF(" {0} = {1};",
                        pVariable.GetVariableDeclare().GetVariableName(),
                        pVariable.GetVariableValue());
                }
                roVecValue.Add(pVariable.GetVariableValue());
            }
            if (bIsDebug)
            {
                CLogProcessor.Instance().LOG_INF("\n");
            }
            return true;
        }

        #region private

        public bool GetVariableValue(uint dwIndex, 
                                    CVariableMgr pVariableMgr,
                                    out double rdValue,
                                    bool bIsDebug)
        {
            // The output is zeroed first, so on any failure the caller reads 0.
            rdValue = 0;
            if (dwIndex >= m_oVecVariable.Count)
            {
                return false;
            }
            CVariable pVariable = pVariableMgr.GetVariable(m_oVecVariable[(int)dwIndex]);
            if (pVariable == null)
            {
                return false;
            }
            if (bIsDebug && !pVariable.GetVariableDeclare().GetIsConst())
            {
                CLogProcessor.Instance().LOG_INF(
                    "ParamTrace ---- {0} = {1};\n",
                    pVariable.GetVariableDeclare().GetVariableName(),
                    pVariable.GetVariableValue());
            }
            rdValue = pVariable.GetVariableValue();
            return true;
         }

        /// <summary>
        /// is all const variable
        /// </summary>
        /// <param name="dwFrom">init index</param>
        /// <returns></returns>
        public bool IsAllConstVariable(uint dwFrom)
        {
            // An empty range counts as all const, which matches Marshal's handling of the same
            // start index.
            if (dwFrom >= m_oVecVariable.Count)
            {
                return true;
            }
            for (; dwFrom < m_oVecVariable.Count; dwFrom++)
            {
                if (!m_oVecVariable[(int)dwFrom].GetIsConst())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// get variable by index
        /// </summary>
        /// <param name="dwIndex"></param>
        /// <returns></returns>
        public CVariableDeclare GetVariableByIndex(uint dwIndex)
        {
            // An out-of-range index returns null rather than throwing.
            if (dwIndex >= m_oVecVariable.Count)
            {
                return null;
            }
            return m_oVecVariable[(int)dwIndex];
        }

        private List<CVariableDeclare> m_oVecVariable = new List<CVariableDeclare>();        ///<保存函数调用参数
        #endregion
    }
}
