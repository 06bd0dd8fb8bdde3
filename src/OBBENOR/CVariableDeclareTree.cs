/*
 * Scoped symbol table. Each node maps names to declarations for one scope and links to a father
 * node. Lookups fall back through the fathers, so inner scopes see outer names. New declarations
 * are also registered with a CVariableDeclareMgr, which gives them positions unique across all the
 * trees that share it.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// 变量定义表
    /// </summary>
    public class CVariableDeclareTree
    {
        public CVariableDeclareTree()
        {
            m_pFather = null;
        }

        /// <summary>
        /// set father
        /// </summary>
        /// <param name="pFather"></param>
        public void SetFather(CVariableDeclareTree pFather)
        {
            // Linking a father makes every name declared in the father and its ancestors visible
            // from this node.
            m_pFather = pFather;
        }

        /// <summary>
        /// get father
        /// </summary>
        /// <returns></returns>
        public CVariableDeclareTree GetFather()
        {
            return m_pFather;
        }

        /// <summary>
        /// insert new variable declare to tree
        /// </summary>
        /// <param name="rstrVariableName">variable name</param>
        /// <param name="bIsConst">is const variable</param>
        /// <param name="eVariableType">variable type</param>
        /// <param name="roVariableDeclareMgr">variable declare mgr, gives the declare position</param>
        /// <returns></returns>
        public CVariableDeclare AddVariableDeclare(
                                                    string rstrVariableName,
                                                    bool bIsConst,
                                                    EVariableType eVariableType,
                                                    CVariableDeclareMgr roVariableDeclareMgr
                                                    )
        {
            // Duplicates are checked only in this node, so redeclaring a name already in a father
            // is allowed and shadows it. A duplicate in the same node returns null and registers
            // nothing.
            if (m_oMapVariableDeclare.ContainsKey(rstrVariableName))
            {
                return null;
            }

            // The position is the manager's count before the add. If the manager already holds 3
            // declarations, this one gets position 3 and becomes its fourth entry.
            CVariableDeclare pDeclare = new CVariableDeclare(rstrVariableName, 
                                                bIsConst,
                                                eVariableType, 
                                                (uint)roVariableDeclareMgr.GetAllVariableDeclare().Count);

            // Recording the declaration in both this scope and the manager keeps the two in step.
            // Adding it to only one would make the position unreliable.
            m_oMapVariableDeclare[pDeclare.GetVariableName()] = pDeclare;
            roVariableDeclareMgr.GetAllVariableDeclare().Add(pDeclare);
            return pDeclare;
        }

        public CVariableDeclare GetVariableDeclare(string rstrVariableName)
        {
            CVariableDeclare pDeclare = null;
            // Walks from this node up the father chain and returns the first match, so the
            // innermost declaration of a name wins. Reaching a null father means no scope declares
            // it.
            for (CVariableDeclareTree cur = this; cur != null; cur = cur.GetFather())
            {
                pDeclare = cur.GetVariableDeclareInOnlyTheTree(rstrVariableName);
                if (pDeclare != null)
                {
                    return pDeclare;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches this node only, without consulting any father.
        /// </summary>
        public CVariableDeclare GetVariableDeclareInOnlyTheTree(string rstrVariableName)
        {
            CVariableDeclare pVariableDeclare = null;
            if (!m_oMapVariableDeclare.TryGetValue(rstrVariableName, out pVariableDeclare))
            {
                return null;
            }
            return pVariableDeclare;
        }

        #region private

        private CVariableDeclareTree m_pFather;          ///<保存自己的父节点
        private SortedDictionary<string, CVariableDeclare> m_oMapVariableDeclare = new SortedDictionary<string, CVariableDeclare>();       ///<保存变量定义表
        private List<CVariableDeclare> m_oVecVariableDeclare = new List<CVariableDeclare>();
        #endregion
    }
}
