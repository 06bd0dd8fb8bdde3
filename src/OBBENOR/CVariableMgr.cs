using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// The variables of one AI instance, one per declaration of its machine, indexed by the
    /// declaration's position. Constants get their value here: a number constant is named by its
    /// literal, a string constant by its quoted text, whose value is the string-table index.
    /// </summary>
    public class CVariableMgr
    {
        private CStringTable m_pStringTable;
        private List<CVariable> m_oVecVariable = new List<CVariable>();

        public CVariableMgr(CStringTable pStringTable)
        {
            m_pStringTable = pStringTable;
        }

        public CStringTable GetStringTable()
        {
            return m_pStringTable;
        }

        /// <summary>
        /// Declarations must come in position order; a constant whose literal does not read fails.
        /// </summary>
        public bool AddVariable(CVariableDeclare pVariableDeclare)
        {
            if (pVariableDeclare.GetDeclarePosition() != m_oVecVariable.Count)
            {
                CLogProcessor.Instance().LOG_CRI("CVariableMgr::AddVariable, {0} out of order\n", pVariableDeclare.GetVariableName());
                return false;
            }

            CVariable pVariable = new CVariable(pVariableDeclare);
            if (pVariableDeclare.GetIsConst())
            {
                string strName = pVariableDeclare.GetVariableName();
                if (pVariableDeclare.GetVariableType() == EVariableType.EVT_STRING)
                {
                    pVariable.SetVariableValue(m_pStringTable.GetIndex(strName.Substring(1, strName.Length - 2)));
                }
                else
                {
                    double dValue = 0;
                    if (!double.TryParse(strName, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dValue))
                    {
                        CLogProcessor.Instance().LOG_CRI("CVariableMgr::AddVariable, {0} is not a number\n", strName);
                        return false;
                    }
                    pVariable.SetVariableValue(dValue);
                }
            }

            m_oVecVariable.Add(pVariable);
            return true;
        }

        public CVariable GetVariable(CVariableDeclare pVariableDeclare)
        {
            if (pVariableDeclare == null || pVariableDeclare.GetDeclarePosition() >= m_oVecVariable.Count)
            {
                return null;
            }

            return m_oVecVariable[(int)pVariableDeclare.GetDeclarePosition()];
        }

        /// <summary>
        /// The first variable declared under this name, in any scope.
        /// </summary>
        public CVariable GetVariable(string rstrVariableName)
        {
            foreach (CVariable pVariable in m_oVecVariable)
            {
                if (pVariable.GetVariableDeclare().GetVariableName() == rstrVariableName)
                {
                    return pVariable;
                }
            }

            return null;
        }
    }
}
