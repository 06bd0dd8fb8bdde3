/*
 * Implements if / else-if / else as an ordered list of branches, each pairing a condition
 * expression with a statement block. Branches are tested in the order PushBranch added them. The
 * first branch whose condition checks true passes control to the first statement of its block, and
 * no later branch is tested. The debug trace prints a branch whose condition string is empty as
 * else. When no branch matches, control moves to the statement after the if.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    // Branch分支结构
    public class CBranch
    {
        // if，else if的条件都为一个条件表达式
        // else分支无条件
        public CConditionExpression m_pConditionExpression = null;

        // 每个分支又都是一个语句序列块
        public CSeqStatementBlock m_pSeqStatementBlock = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pConditionExpression">条件表达式</param>
        /// <param name="pSeqStatementBlock">语句序列块</param>
        public CBranch(CConditionExpression pConditionExpression,
            CSeqStatementBlock pSeqStatementBlock)
        {
            m_pConditionExpression = pConditionExpression;
            m_pSeqStatementBlock = pSeqStatementBlock;
        }
    }

    /// <summary>
    /// If选择语句
    /// </summary>
    public class CIfStatement : CStatement
    {
        /// <summary>
        /// 分支
        /// </summary>
        private List<CBranch> m_oVecBranch = new List<CBranch>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dwStatementSeq">statement序列号</param>
        public CIfStatement(uint dwStatementSeq) : base(dwStatementSeq)
        {
            m_nStatementType = EStatementType.EST_IF;
        }

        /// <summary>
        /// 压入分支
        /// </summary>
        /// <param name="pConditionExpression">条件表达式</param>
        /// <param name="pSeqStatementBlock">语句序列块</param>
        public void PushBranch(CConditionExpression pConditionExpression,
            CSeqStatementBlock pSeqStatementBlock)
        {
            // Branch order is test order, so the if branch must be pushed first and the else
            // branch last.
            CBranch pBranch = new CBranch(pConditionExpression, pSeqStatementBlock);
            m_oVecBranch.Add(pBranch);
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        /// <param name="pAiRunTimeData">Ai运行时数据</param>
        /// <param name="rpNextStatement">下一个语句</param>
        /// <returns>执行结果</returns> 
        public override bool Execute(CAiRunTimeData pAiRunTimeData,
            ref CStatement rpNextStatement)
        {
            // Cleared first so that every false return leaves no next statement.
            rpNextStatement = null;
            if (pAiRunTimeData.GetError())
            {
                return false;
            }

            // 依次判断分支条件
            // 如果满足，则将语句压入执行栈
            for (int i = 0; i < m_oVecBranch.Count; i++)
            {
                // Checked again before each branch, so an error flagged while an earlier condition
                // ran stops the scan before more conditions are evaluated.
                if (pAiRunTimeData.GetError())
                {
                    return false;
                }

                CBranch pBranch = m_oVecBranch[i];

                // Only branches after the first are traced here, as else if (...) or else. The
                // loop prints nothing for the first branch.
                if (i > 0 && pAiRunTimeData.GetIsDebug())
                {
                    CLogProcessor.Instance().LOG_INF("StatementTrace --- AiID:{0}, AiMachine:{1}, AiState:{2}, ({3}): ",
                       pAiRunTimeData.GetID(), pAiRunTimeData.GetAiStateMachine().GetName(),
                       pAiRunTimeData.GetCurState().GetName(), pBranch.m_pConditionExpression.GetLineNum());

                    if (pBranch.m_pConditionExpression.GetConditionExpressionString() !=
                               string.Empty)
                    {
                        CLogProcessor.Instance().LOG_INF("{0}\n",
                              "else if(" + pBranch.m_pConditionExpression.GetConditionExpressionString() + ")");
                    }
                    else
                    {
                        CLogProcessor.Instance().LOG_INF("else\n");
                    }
                }

                // For example, with branches if(x>1), else if(x>0) and else, when x is 0.5 the
                // first check fails and the second succeeds, so the else branch is never checked.
                if (pBranch.m_pConditionExpression.Check(pAiRunTimeData))
                {
                    // Control enters the matching block at its first statement instead of at the
                    // statement after the if.
                    rpNextStatement = pBranch.m_pSeqStatementBlock.GetExecuteStatement();

                    // A matching branch with an empty block still ends the if. No later
                    // else-if or else is tested.
                    if (rpNextStatement == null)
                    {
                        break;
                    }

                    // Even with a match, an error raised during Check turns the result into false.
                    if (pAiRunTimeData.GetError())
                    {
                        return false;
                    }
                    return true;
                }
            }

            if (pAiRunTimeData.GetError())
            {
                return false;
            }

            // This is reached when no branch matched or the matching branch was empty. Execution
            // then continues after the whole if.
            rpNextStatement = GetNextExecuteStatement(false);

            return true;
        }
    }
}
