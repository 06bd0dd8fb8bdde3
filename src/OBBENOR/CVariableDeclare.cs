/*
 * Describes one declared variable: its name, its type, whether it is constant, and its position in
 * the order of declaration.
 */
namespace OBBENOR
{
    /// <summary>
    /// 变量定义
    /// </summary>
    public class CVariableDeclare
    {
        public CVariableDeclare(string rstrVariableName, 
                        bool bIsConst,
                        EVariableType eVariableType, 
                        uint dwDeclarePosition)
        {
            m_strVariableName = rstrVariableName;
            m_bIsConst = bIsConst;
            m_dwDeclarePosition = dwDeclarePosition;
            m_eVariableType = eVariableType;
            // String variables are always marked const, whatever was passed. A string declared
            // with bIsConst false still reports GetIsConst true.
            if (eVariableType == EVariableType.EVT_STRING)
            {
                m_bIsConst = true;
            }
        }

        #region public

public string GetVariableName()
{
	return m_strVariableName;
}

public bool GetIsConst()
{
	return m_bIsConst;
}

public EVariableType GetVariableType()
{
	return m_eVariableType;
}

public uint GetDeclarePosition()
{
	return m_dwDeclarePosition;
}


        #endregion

        #region private

        private string m_strVariableName;       ///<变量名称
        private EVariableType m_eVariableType;       ///<变量类型
        private bool m_bIsConst;                  ///< 是否为常量参数
        /// <summary>
        /// Set from the manager's declaration count at creation, so it also serves as an index into
        /// that list.
        /// </summary>
        private uint m_dwDeclarePosition;       ///<变量定义序号
        #endregion
    }
}
