/*
 * Pairs an event name with the statement block that handles it. The name is fixed at construction,
 * and the block is attached later through SetSeqStatementBlock.
 */
namespace OBBENOR
{
    public class CAiEvent
    {
        private string m_strEventName;
        /// <summary>
        /// Null until SetSeqStatementBlock is called.
        /// </summary>
        private CSeqStatementBlock m_pSeqStatementBlock;
        
        public CAiEvent(string rstrEventName)
        {
            m_strEventName = rstrEventName;
        }
        
        public string GetEventName()
        {
            return m_strEventName;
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
