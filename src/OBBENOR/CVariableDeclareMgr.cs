/*
 * Keeps every variable declaration, in creation order, in one shared list. CVariableDeclareTree
 * appends to it and uses its count as each new declaration's position.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// 变量定义管理器,保存变量有序列表
    /// </summary>
    public class CVariableDeclareMgr
    {
        public CVariableDeclareMgr()
        {
        }

        #region public
        /// <summary>
        /// get all CVariableDeclare
        /// </summary>
        /// <returns></returns>
        public List<CVariableDeclare> GetAllVariableDeclare()
        {
            // Returns the live list rather than a copy, so callers that add to it change the
            // manager's contents.
            return m_oVecVariableDeclare;
        }
        #endregion

        #region private

        private List<CVariableDeclare> m_oVecVariableDeclare = new List<CVariableDeclare>();     ///<变量定义管理器,保存所有定义的变量
        #endregion
    }
}
