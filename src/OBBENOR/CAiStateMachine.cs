/*
 * Holds one parsed state machine, shared by every instance. States are stored by name, and
 * duplicates are rejected so that the first one added stays. Statements are stored by source line,
 * and only the first statement on each line is kept. Two counters hand out increasing numbers
 * starting at 1, for statement sequence numbers and block IDs. The init state stays null until
 * SetInitState is called.
 */
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// One machine read from the AI list: its states, the init state, the string table and the
    /// variable declarations shared by every instance, and its statements by source line (for
    /// breakpoints). Instances keep their own values in CAiRunTimeData.
    /// </summary>
    public class CAiStateMachine
    {
        private string m_strName;
        /// <summary>
        /// This is null until SetInitState is called, and nothing here checks that the state was
        /// also added with AddState.
        /// </summary>
        private CAiState m_pInitState = null;
        private SortedDictionary<string, CAiState> m_oMapState = new SortedDictionary<string, CAiState>();
        private CStringTable m_pStringTable = new CStringTable();
        private CVariableDeclareTree m_pTopVariableDeclareTree = new CVariableDeclareTree();
        private CVariableDeclareMgr m_oVariableDeclareMgr = new CVariableDeclareMgr();
        private SortedDictionary<uint, CStatement> m_oMapLineStatement = new SortedDictionary<uint, CStatement>();
        /// <summary>
        /// Both counters start at 1, so the first number handed out is 1.
        /// </summary>
        private uint m_dwNextStatementSeq = 1;
        private uint m_dwNextSeqStatementBlockID = 1;

        public CAiStateMachine(string rstrName)
        {
            m_strName = rstrName;
        }

        public string GetName() { return m_strName; }

        public CAiState GetState(string rstrStateName)
        {
            CAiState pState = null;
            // The requested name is trimmed before lookup, so " Idle " finds a state stored as
            // "Idle".
            if (!m_oMapState.TryGetValue(rstrStateName.Trim(), out pState))
            {
                return null;
            }

            return pState;
        }

        /// <summary>
        /// Duplicate state names are rejected.
        /// </summary>
        public bool AddState(CAiState pState)
        {
            // The name is used exactly as GetName returns it, without trimming.
            if (m_oMapState.ContainsKey(pState.GetName()))
            {
                return false;
            }

            m_oMapState[pState.GetName()] = pState;
            return true;
        }

        public CAiState GetInitState() { return m_pInitState; }

        public void SetInitState(CAiState pInitState) { m_pInitState = pInitState; }

        /// <summary>
        /// The first statement of that line, or null.
        /// </summary>
        public CStatement GetStatement(uint dwLineNum)
        {
            CStatement pStatement = null;
            if (!m_oMapLineStatement.TryGetValue(dwLineNum, out pStatement))
            {
                return null;
            }

            return pStatement;
        }

        public void AddStatement(CStatement pStatement)
        {
            // Later statements on the same line are ignored without any error, so GetStatement
            // returns the first one added for that line.
            if (!m_oMapLineStatement.ContainsKey(pStatement.GetLineNum()))
            {
                m_oMapLineStatement[pStatement.GetLineNum()] = pStatement;
            }
        }

        public CStringTable GetStringTable() { return m_pStringTable; }

        public CVariableDeclareTree GetTopVariableDeclareTree() { return m_pTopVariableDeclareTree; }

        public CVariableDeclareMgr GetVariableDeclareMgr() { return m_oVariableDeclareMgr; }

        public IEnumerable<CVariableDeclare> GetAllVariableDeclare() { return m_oVariableDeclareMgr.GetAllVariableDeclare(); }

        /// <summary>
        /// This is a post-increment, so the first call returns 1 and leaves the counter at 2.
        /// </summary>
        public uint NewStatementSeq() { return m_dwNextStatementSeq++; }

        public uint NewSeqStatementBlockID() { return m_dwNextSeqStatementBlockID++; }
    }
}
