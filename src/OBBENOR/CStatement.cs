/*
 * Abstract base for script statements. Each statement keeps a sequence number, a source line, a
 * display string, a type, its argument declarations and a link to the next statement in its block.
 * Statements sit in a CSeqStatementBlock, and that block may report a father statement that
 * contains it. GetNextExecuteStatement follows these links to pick where execution continues, and
 * GetTopSeqStatementBlock climbs them to the outermost block. The block must be set with
 * SetCurStatementBlock before either method needs it.
 */
namespace OBBENOR
{
    /// <summary>
    /// 语句接口。
    /// </summary>
    public abstract class CStatement
    {
        /// <summary>
        /// Stays 0 until SetLineNum is called.
        /// </summary>
        private uint m_dwLineNum;
        /// <summary>
        /// A larger sequence number means the statement was added to the statement collection
        /// later.
        /// </summary>
        private uint m_dwStatementSeq;              ///<语句添加到语句集合时候生成序号,用于判断先后顺序
        private CStatement m_pNextStatement;        ///<执行序的下一个语句
        private string m_strStatement;              ///<语句的字符串形式,用于日志输出,用". . ."来指明是block
        protected CSeqStatementBlock m_pCurStatementBlock; ///<Statement所归属的SeqStatementBlock
        protected EStatementType m_nStatementType;  ///<语句类型
        /// <summary>
        /// Each statement owns its own argument list. PushVariable and GetVariableByIndex forward
        /// to it.
        /// </summary>
        protected CVariableList m_oVariableList = new CVariableList();    ///<函数调用参数集合

        /// <summary>
        /// The type starts as EST_TOTAL, which matches neither the condition check nor the while
        /// check in GetNextExecuteStatement. A statement left with that type just flows to its next
        /// statement.
        /// </summary>
        public CStatement(uint dwStatementSeq)
        {
            m_dwStatementSeq = dwStatementSeq;
            m_pNextStatement = null;
            m_pCurStatementBlock = null;
            m_nStatementType = EStatementType.EST_TOTAL;
            m_dwLineNum = 0;
        }

        public void SetLineNum(uint dwLineNum)
        {
            m_dwLineNum = dwLineNum;
        }

        public uint GetLineNum()
        {
            return m_dwLineNum;
        }

        #region public

        /// <summary>
        /// 执行Statement,直到碰到打断执行序或异步语句，返回下一条需要执行的语句指针
        /// </summary>
        /// <param name="pAiRunTimeData">语句需要的AiRunTime</param>
        /// <param name="rpNextStatement">下一条需要执行的语句指针</param>
        /// <returns>返回是否执行成功</returns>
        public abstract bool Execute(
                                        CAiRunTimeData pAiRunTimeData, 
                                        ref CStatement rpNextStatement
                                        );

        /// <summary>
        /// get statement's type
        /// </summary>
        /// <returns></returns>
        public EStatementType GetStatementType()
        {
            return m_nStatementType;
        }

        /// <summary>
        /// set statement as string
        /// </summary>
        /// <param name="rstrStatementString"></param>
        public void SetStatementString(string rstrStatementString)
        {
            m_strStatement = rstrStatementString;
        }

        /// <summary>
        /// get statement as string
        /// </summary>
        /// <returns></returns>
        public string GetStatementString()
        {
            return m_strStatement;
        }

        /// <summary>
        /// set next statement in default execute statement
        /// </summary>
        /// <param name="pNextStatement"></param>
        public void SetNextStatement(CStatement pNextStatement)
        {
            m_pNextStatement = pNextStatement;
        }

        /// <summary>
        /// 被断点打断准备恢复的时候, 中断类statement返回自己，其他类型statement直接调用GetNextStatement
        /// </summary>
        /// <returns></returns>
        public CStatement GetNextExecuteStatement(bool bBreak)
        {
            // A condition statement never supplies a successor here. The caller gets null and must
            // choose the branch itself.
            if (GetStatementType() == EStatementType.EST_CONDITION)
            {
                return null;
            }

            // A while statement resumed without a break returns itself, so its condition is
            // evaluated again. When bBreak is true it falls through to its following statement
            // instead.
            if (!bBreak && GetStatementType() == EStatementType.EST_WHILE)
            {
                return this;
            }

            // The next statement in the same block is preferred when one exists.
            if (GetNextStatement() != null)
            {
                return GetNextStatement();
            }

            // At the end of a block, the search moves to the statement that owns the block, always
            // with bBreak false. For the last statement in a while body, the father is the while,
            // so it returns the while and the loop repeats. A block with no father ends the walk
            // with null.
            CStatement pFatherStatement = m_pCurStatementBlock.GetFatherStatement();
            if (pFatherStatement != null)
            {
                return pFatherStatement.GetNextExecuteStatement(false);
            }

            return null;
        }

        /// <summary>
        /// set current statement block
        /// </summary>
        /// <param name="pCurStatementBlock">current block</param>
        public void SetCurStatementBlock(CSeqStatementBlock pCurStatementBlock)
        {
            m_pCurStatementBlock = pCurStatementBlock;
        }

        /// <summary>
        /// get current statement block
        /// </summary>
        /// <returns></returns>
        public CSeqStatementBlock GetCurStatementBlock()
        {
            return m_pCurStatementBlock;
        }

        public CStatement GetNextStatement()
        {
            return m_pNextStatement;
        }

        /// <summary>
        /// insert variable
        /// </summary>
        /// <param name="pVariableDeclare">variable declare</param>
        public void PushVariable(CVariableDeclare pVariableDeclare)
        {
            m_oVariableList.PushVariable(pVariableDeclare);
        }

        /// <summary>
        /// get variable by index
        /// </summary>
        /// <param name="dwIndex"></param>
        /// <returns></returns>
        public CVariableDeclare GetVariableByIndex(uint dwIndex)
        {
            return m_oVariableList.GetVariableByIndex(dwIndex);
        }

        /// <summary>
        /// Climbs from this statement's block through each father statement's block until a block
        /// without a father is reached, and returns that outermost block. For a statement two loops
        /// deep, it makes two steps.
        /// </summary>
        public CSeqStatementBlock GetTopSeqStatementBlock()
        {
            CStatement pFatherStatement = m_pCurStatementBlock.GetFatherStatement();
            CSeqStatementBlock pCurBlock = m_pCurStatementBlock;
            while (pFatherStatement != null)
            {
                pCurBlock = pFatherStatement.GetCurStatementBlock();
                pFatherStatement = pCurBlock.GetFatherStatement();
            }
            return pCurBlock;
        }

        /// <summary>
        /// get statement seq
        /// </summary>
        /// <returns></returns>
        public uint GetStatementSeq()
        {
            return m_dwStatementSeq;
        }

        #endregion
    }
}
