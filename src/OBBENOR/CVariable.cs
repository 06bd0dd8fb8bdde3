/*
 * Pairs one variable declaration with its runtime value. The value is held as a double and starts
 * at 0 until SetVariableValue is called.
 */
namespace OBBENOR
{
    public class CVariable
    {
        public CVariable(CVariableDeclare pVariableDeclare)
        {
            m_pVariableDeclare = pVariableDeclare;
            m_dVariableValue = 0;
        }

        public CVariableDeclare GetVariableDeclare()
        {
            return m_pVariableDeclare;
        }

        public void SetVariableValue(double dValue)
        {
            m_dVariableValue = dValue;
        }

        /// <summary>
        /// Every variable type is read as a double here, which is what Marshal and Print consume.
        /// </summary>
        public double GetVariableValue()
        {
            return m_dVariableValue;
        }

        #region private

        private CVariableDeclare m_pVariableDeclare;                   ///<变量定义
        private double m_dVariableValue;                       ///<变量实际值
        #endregion
    }
}
