/*
 * Plain holders that pair a statement block with the sleep or wait event that belongs to it. Both
 * fields are public and default to null when the constructor is given no arguments.
 */
namespace OBBENOR
{
    class CSleepEventInfo
    {
        public CSeqStatementBlock   m_pSeqStatementBlock;
        public CSleepEvent          m_pSleepEvent;

        public CSleepEventInfo(CSeqStatementBlock pSeqStatementBlock = null, CSleepEvent pSleepEvent = null)
        {
            m_pSeqStatementBlock = pSeqStatementBlock;
            m_pSleepEvent = pSleepEvent;
        }
    }

    class CWaitEventInfo
    {
        public CSeqStatementBlock   m_pSeqStatementBlock;
        public CWaitEvent           m_pWaitEvent;

        public CWaitEventInfo(CSeqStatementBlock pSeqStatementBlock = null, CWaitEvent pWaitEvent = null)
        {
            m_pSeqStatementBlock = pSeqStatementBlock;
            m_pWaitEvent = pWaitEvent;
        }
    }
}
