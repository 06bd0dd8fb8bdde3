/*
 * Defines one named state of an AI state machine. It owns its polls and events by name, its own
 * variable declaration tree, and optional init and uninit sequence blocks. CAiRunTimeData looks
 * polls and events up here and calls the Execute methods when entering and leaving the state;
 * these hand the block's first statement to BeginExecuteStatement.
 */
namespace OBBENOR
{
    public class CAiState
    {
        /// <summary>
        /// The name is trimmed here, while GetPoll and GetEvent use keys exactly as given, so
        /// callers must trim before looking up, as CAiRunTimeData does.
        /// </summary>
        public CAiState(CAiStateMachine pAiStateMachine, string rstrName)
        {
            m_strName = rstrName;
            m_pAiStateMachine = pAiStateMachine;
            m_strName = m_strName.Trim();
            m_pVariableDeclareTree = new CVariableDeclareTree();
            m_pInitStatementBlock = null;
            m_pUnInitStatementBlock = null;
        }

        public CPoll GetPoll(string rstrPollName)
        {
            CPoll pPoll = null;
            if (m_oMapPoll.TryGetValue(rstrPollName, out pPoll))
            {
                return pPoll;
            }

            return null;
        }

        /// <summary>
        /// Poll names must be unique within the state; a duplicate returns false and the first poll
        /// stays.
        /// </summary>
        public bool AddPoll(CPoll pPoll)
        {
            if (GetPoll(pPoll.GetPollName()) != null)
            {
                return false;
            }

            m_oMapPoll[pPoll.GetPollName()] = pPoll;
            return true;
        }

        public CAiEvent GetEvent(string rstrEventName)
        {
            CAiEvent pAiEvent = null;
            if (m_oMapEvent.TryGetValue(rstrEventName, out pAiEvent))
            {
                return pAiEvent;
            }

            return null;
        }

        /// <summary>
        /// Event names must be unique within the state in the same way; a duplicate returns false
        /// and the first event stays.
        /// </summary>
        public bool AddEvent(CAiEvent pEvent)
        {
            if (GetEvent(pEvent.GetEventName()) != null)
            {
                return false;
            }

            m_oMapEvent[pEvent.GetEventName()] = pEvent;
            return true;
        }

        /// <summary>
        /// A state without an init block is entered successfully. Otherwise the result is whatever
        /// the statement chain reports, which is false on error.
        /// </summary>
        public bool ExecuteInitStatementBlock(CAiRunTimeData pAiRunTimeData)
        {
            if (m_pInitStatementBlock != null)
            {
                return pAiRunTimeData.BeginExecuteStatement(m_pInitStatementBlock.GetExecuteStatement());
            }

            return true;
        }

        public bool ExecuteUnInitStatementBlock(CAiRunTimeData pAiRunTimeData)
        {
            if (m_pUnInitStatementBlock != null)
            {
                return pAiRunTimeData.BeginExecuteStatement(m_pUnInitStatementBlock.GetExecuteStatement());
            }

            return true;
        }

        public void SetInitStatementBlock(CSeqStatementBlock pInitStatementBlock) { m_pInitStatementBlock = pInitStatementBlock; }

        public void SetUnInitStatementBlock(CSeqStatementBlock pUnInitStatementBlock) { m_pUnInitStatementBlock = pUnInitStatementBlock; }

        public string GetName() { return m_strName; }

        public CAiStateMachine GetAiStateMachine() { return m_pAiStateMachine; }

        public CVariableDeclareTree GetVariableDeclareTree() { return m_pVariableDeclareTree; }

        private CAiStateMachine m_pAiStateMachine;
        private string m_strName;
        private System.Collections.Generic.SortedDictionary<string, CPoll>
            m_oMapPoll = new System.Collections.Generic.SortedDictionary<string, CPoll>();
        private System.Collections.Generic.SortedDictionary<string, CAiEvent>
            m_oMapEvent = new System.Collections.Generic.SortedDictionary<string, CAiEvent>();
        private CVariableDeclareTree m_pVariableDeclareTree;
        private CSeqStatementBlock m_pInitStatementBlock;
        private CSeqStatementBlock m_pUnInitStatementBlock;
    }
}
