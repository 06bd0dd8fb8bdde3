/*
 * Connects a running poll to a timer. Each CStartedPollInfo holds the poll, the AI runtime it
 * belongs to, and its own CPollTimer. When the timer fires, the poll's condition is checked
 * against that runtime, and if it holds, the poll's statement block starts executing.
 */
namespace OBBENOR
{
    class CPollTimer : CTimer
    {
        private CStartedPollInfo m_pStartedPollInfo;
        
        public CPollTimer()
        {
            m_pStartedPollInfo = null;
        }
        
        /// <summary>
        /// Must be called before the timer fires, because OnTimer reads the bound info without a
        /// null check.
        /// </summary>
        public void Bind(CStartedPollInfo pStartedPollInfo)
        {
            m_pStartedPollInfo = pStartedPollInfo;
        }
        
        public override void OnTimer()
        {
            CConditionExpression pCondition = m_pStartedPollInfo.m_pPoll.GetCondition();
            // A false condition does nothing on this tick, and the body waits for a later firing.
            if(pCondition.Check(m_pStartedPollInfo.m_pAiRunTimeData))
            {
                CStatement pStatement = m_pStartedPollInfo.m_pPoll.GetSeqStatementBlock().GetExecuteStatement();
                m_pStartedPollInfo.m_pAiRunTimeData.BeginExecuteStatement(pStatement);
            }
        }
    }
    
    
    class CStartedPollInfo
    {
        public CPoll         m_pPoll;
        public CAiRunTimeData m_pAiRunTimeData;
        /// <summary>
        /// Each started poll creates its own timer instance, so two polls never share timer state.
        /// </summary>
        public CPollTimer     m_oPollTimer = new CPollTimer();
        
        public CStartedPollInfo(CPoll pPoll, CAiRunTimeData pAiRunTimeData)
        {
            m_pPoll = pPoll;
            m_pAiRunTimeData = pAiRunTimeData;
        }
    }
}
