/*
 * Holds one ordered block of statements, such as a branch body, together with its own variable
 * declaration scope chained to the enclosing one. PushStatement records this block on each new
 * statement, links it as the next statement of the previous one, and registers it with the state
 * machine, so statements must be pushed in source order. Execution enters the block at its first
 * statement. An empty block yields null, which the if statement treats as having nothing to run.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    // 顺序语句块
    // 如果，循环，轮询的每一个分支都有一个语句块
    public class CSeqStatementBlock
    {
        // 语句集
        private List<CStatement> m_oStatementList = new List<CStatement>();

        // 语句块序号
        private uint m_dwSeqStatementBlockID;

        // 变量声明树
        private CVariableDeclareTree m_pVariableDeclareTree;

        // 父语句
        private CStatement m_pFatherStatement = null;

        // 状态机
        private CAiStateMachine m_pAiStateMachine = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pAiStateMachine">状态机</param>
        /// <param name="pVariableTreeFather">变量声明树</param>
        /// <param name="pFatherStatement">父语句</param>
        /// <param name="dwSeqStatementBlockID">语句块序号</param>
        public CSeqStatementBlock(CAiStateMachine pAiStateMachine,
            CVariableDeclareTree pVariableTreeFather,
            CStatement pFatherStatement, uint dwSeqStatementBlockID)
        {
            m_dwSeqStatementBlockID = dwSeqStatementBlockID;
            m_pAiStateMachine = pAiStateMachine;

            // Each block gets a fresh declaration tree whose father is the enclosing tree, so
            // blocks nest as scopes.
            m_pVariableDeclareTree = new CVariableDeclareTree();
            m_pVariableDeclareTree.SetFather(pVariableTreeFather);

            m_pFatherStatement = pFatherStatement;
        }

        /// <summary>
        /// 压入语句
        /// </summary>
        /// <param name="pStatement">语句</param>
        public void PushStatement(CStatement pStatement)
        {
            // The statement can then find the block that contains it.
            pStatement.SetCurStatementBlock(this);

            // Statement之间的关系分为，是不是顺序Statement，
            //  或者仅仅只是next->nextstatement
            if (m_oStatementList.Count > 0)
            {
                // Only the current last statement is relinked. The first statement pushed has no
                // predecessor to link.
                m_oStatementList[m_oStatementList.Count - 1].SetNextStatement(pStatement);
            }

            m_oStatementList.Add(pStatement);

            // Every statement of every block is also registered with the owning state machine.
            m_pAiStateMachine.AddStatement(pStatement);
        }

        /// <summary>
        /// 得到变量声明树
        /// </summary>
        /// <returns>变量声明树</returns> 
        public CVariableDeclareTree GetVariableDeclareTree()
        {
            return m_pVariableDeclareTree;
        }

        /// <summary>
        /// 得到执行语句
        /// </summary>
        /// <returns>执行语句</returns> 
        public CStatement GetExecuteStatement()
        {
            // Always the first statement pushed. Later statements are reached through the next
            // links.
            if (m_oStatementList.Count > 0)
            {
                return m_oStatementList[0];
            }
            return null;
        }

        /// <summary>
        /// 得到状态机
        /// </summary>
        /// <returns>状态机</returns> 
        public CAiStateMachine GetAiStateMachine()
        {
            return m_pAiStateMachine;
        }

        /// <summary>
        /// 得到父语句
        /// </summary>
        /// <returns>父语句</returns> 
        public CStatement GetFatherStatement()
        {
            return m_pFatherStatement;
        }

        /// <summary>
        /// 得到语句块序号
        /// </summary>
        /// <returns>语句块序号</returns> 
        public uint GetSeqStatementBlockID()
        {
            return m_dwSeqStatementBlockID;
        }
    }
}
