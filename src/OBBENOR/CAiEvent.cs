namespace OBBENOR
{
    /// <summary>
    /// Named event handler holding the statement block run when the event fires.
    /// </summary>
    public class CAiEvent
    {
        private string m_strPollName;
        private CSeqStatementBlock m_pSeqStatementBlock;
        
        public CAiEvent(string rstrPollName)
        {
            m_strPollName = rstrPollName;
        }
        
        public string GetEventName()
        {
            return m_strPollName;
        }
        
        public void SetSeqStatementBlock(CSeqStatementBlock pSeqStatementBlock)
        {
            m_pSeqStatementBlock = pSeqStatementBlock;
        }
        
        public CSeqStatementBlock GetSeqStatementBlock()
        {
            return m_pSeqStatementBlock;
        }
    }
}
