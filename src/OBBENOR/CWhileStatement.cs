namespace OBBENOR
{
    /// <summary>
    /// While循环语句: runs its block while the condition holds. The last statement of the block
    /// comes back here (GetNextExecuteStatement returns the while itself), so the condition is
    /// tested again before each round.
    /// </summary>
    public class CWhileStatement : CStatement
    {
        private CConditionExpression m_pConditionExpression = null;
        private CSeqStatementBlock m_pSeqStatementBlock = null;

        public CWhileStatement(uint dwStatementSeq) : base(dwStatementSeq)
        {
            m_nStatementType = EStatementType.EST_WHILE;
        }

        public void SetLoop(CConditionExpression pConditionExpression, CSeqStatementBlock pSeqStatementBlock)
        {
            m_pConditionExpression = pConditionExpression;
            m_pSeqStatementBlock = pSeqStatementBlock;
        }

        /// <summary>
        /// An empty block or a false condition goes on after the loop.
        /// </summary>
        public override bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
        {
            rpNextStatement = null;
            if (pAiRunTimeData.GetError())
            {
                return false;
            }

            if (m_pConditionExpression.Check(pAiRunTimeData))
            {
                rpNextStatement = m_pSeqStatementBlock.GetExecuteStatement();
            }

            if (pAiRunTimeData.GetError())
            {
                return false;
            }

            if (rpNextStatement == null)
            {
                rpNextStatement = GetNextExecuteStatement(true);
            }

            return true;
        }
    }
}
