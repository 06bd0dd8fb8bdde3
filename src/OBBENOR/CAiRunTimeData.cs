/*
 * Holds the runtime of one AI instance that runs a scripted state machine. It keeps the current
 * state, a variable manager built from the machine's declarations, timers for sleeps, waits and
 * polls, and debugger data such as breakpoints and watched variables. Events and state init/uninit
 * blocks all enter through BeginExecuteStatement, which walks a chain of statements, each Execute
 * handing back the next one. When a wait flag, a breakpoint or an external pause stops a chain,
 * the statement is queued once per top sequence block, and _Resume later replays the queue in
 * order. FireEvent, Pause and Resume refuse while the running flag is clear, so Start must come
 * first.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    public class CAiRunTimeData
    {
        /// <summary>
        /// Wires the controller, timer manager and unit, then builds the variable manager from the
        /// machine. Reset runs last so every per-run field starts cleared and the running flag
        /// stays false until Start.
        /// </summary>
        public CAiRunTimeData(
            CAiController pAiController, CAiStateMachine pAiStateMachine, IAiUnit pAiUnit, CTimerMgr pTimerMgr)
        {
            m_pAiController = pAiController;
            m_pTimerMgr = pTimerMgr;
            m_pAiUnit = pAiUnit;
            m_pCurState = null;
            m_bIsWait = false;
            m_bIsDebug = false;
            m_bIsRunning = false;
            m_pVariableMgr = null;
            // If the machine is null, _SetAiStateMachine returns early and both the machine and
            // the variable manager stay null.
            _SetAiStateMachine(pAiStateMachine);
            Reset();
        }

        public CAiState GetCurState() { return m_pCurState; }

        public void SetID(uint dwID) { m_dwID = dwID; }

        public uint GetID() { return m_dwID; }

        public CAiStateMachine GetAiStateMachine() { return m_pAiStateMachine; }

        public IAiUnit GetAiUnit() { return m_pAiUnit; }

        /// <summary>
        /// While the flag is true, BeginExecuteStatement queues statements into the wait list
        /// instead of executing them. Clearing the flag does not replay them; that takes
        /// InternalResume or Resume.
        /// </summary>
        public void SetIsWait(bool bIsWait)
        {
            if (m_bIsWait && !bIsWait)
            {
                m_bIsWait = bIsWait;
            }

            m_bIsWait = bIsWait;
        }

        public bool GetIsWait() { return m_bIsWait; }

        /// <summary>
        /// Resolves the trimmed name in the narrowest scope available: first the statement stopped
        /// at a breakpoint, else the one currently executing, else the machine's top-level
        /// declarations. Returns false when no declaration matches; otherwise it stores the value
        /// in the variable the manager holds for that declaration.
        /// </summary>
        public bool ModifyVariable(string rstrVaribaleName, double dValue)
        {
            CStatement pStatement = m_pBreakPointStatement;
            if (pStatement == null)
            {
                pStatement = m_pCurExecuteStatement;
            }

            CVariableDeclare pVariableDeclare = null;
            string strVariableName = rstrVaribaleName.Trim();
            if (pStatement != null)
            {
                pVariableDeclare =
                    pStatement.GetCurStatementBlock()
                        .GetVariableDeclareTree()
                        .GetVariableDeclare(strVariableName);
            }
            else // global
            {
                pVariableDeclare = m_pAiStateMachine.GetTopVariableDeclareTree().GetVariableDeclare(strVariableName);
            }

            if (pVariableDeclare == null)
            {
                return false;
            }

            CVariable pVariable = m_pVariableMgr.GetVariable(pVariableDeclare);
            pVariable.SetVariableValue(dValue);
            return true;
        }

        /// <summary>
        /// Uses the same scope lookup as ModifyVariable but reads the value instead; rdValue stays
        /// 0 when the name is not declared in that scope.
        /// </summary>
        public bool WatchVariable(string rstrVaribaleName, out double rdValue)
        {
            rdValue = 0;
            CStatement pStatement = m_pBreakPointStatement;
            if (pStatement == null)
            {
                pStatement = m_pCurExecuteStatement;
            }

            CVariableDeclare pVariableDeclare = null;
            string strVariableName = rstrVaribaleName.Trim();
            if (pStatement != null)
            {
                pVariableDeclare =
                    pStatement.GetCurStatementBlock()
                        .GetVariableDeclareTree()
                        .GetVariableDeclare(strVariableName);
            }
            else
            {
                pVariableDeclare = m_pAiStateMachine.GetTopVariableDeclareTree().GetVariableDeclare(strVariableName);
            }

            if (pVariableDeclare == null)
            {
                return false;
            }

            CVariable pVariable = m_pVariableMgr.GetVariable(pVariableDeclare);
            rdValue = pVariable.GetVariableValue();
            return true;
        }

        /// <summary>
        /// Drops the queued resume points and the set of blocks holding them, so a later resume
        /// replays nothing; SwitchState calls this when leaving a state.
        /// </summary>
        public void ClearWaitStatement()
        {
            m_oVecWaitStatement.Clear();
            m_oSetWaitSeqStatementBlock.Clear();
        }

        /// <summary>
        /// The values are copied out first because RemoveWaitSeqStatementBlock deletes from the
        /// dictionary, and removing entries during a foreach over a SortedDictionary throws
        /// InvalidOperationException. Each removal also kills that event's timer.
        /// </summary>
        public void ClearWaitEvent()
        {
            List<CWaitEventInfo> oVecWaitEventInfo = new List<CWaitEventInfo>();
            foreach (var oKeyValuePair in m_oMapWaitEvent)
            {
                oVecWaitEventInfo.Add(oKeyValuePair.Value);
            }

            foreach (var oWaitEventInfo in oVecWaitEventInfo)
            {
                RemoveWaitSeqStatementBlock(oWaitEventInfo.m_pWaitEvent);
            }

            m_oMapWaitEvent.Clear();
        }

        /// <summary>
        /// Registers a wait under the ID of its statement's top sequence block, so one block holds
        /// at most one wait; a second wait for the same block returns false and is not stored.
        /// </summary>
        public bool PushWaitSeqStatementBlock(CWaitEvent pWaitEvent)
        {
            CSeqStatementBlock pSeqStatementBlock = pWaitEvent.m_pWaitStatement.GetTopSeqStatementBlock();
            if (m_oMapWaitEvent.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
            {
                return false;
            }

            m_oMapWaitEvent[pSeqStatementBlock.GetSeqStatementBlockID()] =
                new CWaitEventInfo(pSeqStatementBlock, pWaitEvent);
            return true;
        }

        /// <summary>
        /// Kills the wait's timer and clears its reference before removing the entry. Returns false
        /// and changes nothing when the block has no wait registered.
        /// </summary>
        public bool RemoveWaitSeqStatementBlock(CWaitEvent pWaitEvent)
        {
            CSeqStatementBlock pSeqStatementBlock = pWaitEvent.m_pWaitStatement.GetTopSeqStatementBlock();
            if (!m_oMapWaitEvent.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
            {
                return false;
            }

            m_pTimerMgr.KillTimer(pWaitEvent.m_pWaitTimer);
            pWaitEvent.m_pWaitTimer = null;
            m_oMapWaitEvent.Remove(pSeqStatementBlock.GetSeqStatementBlockID());
            return true;
        }

        /// <summary>
        /// Uses the same snapshot-then-remove pattern as ClearWaitEvent, here for sleep timers.
        /// </summary>
        public void ClearSleepEvent()
        {
            List<CSleepEventInfo> oVecSleepEventInfo = new List<CSleepEventInfo>();
            foreach (var oKeyValuePair in m_oMapSleepEvent)
            {
                oVecSleepEventInfo.Add(oKeyValuePair.Value);
            }

            foreach (var oSleepEventInfo in oVecSleepEventInfo)
            {
                RemoveSleepSeqStatementBlock(oSleepEventInfo.m_pSleepEvent);
            }

            m_oMapSleepEvent.Clear();
        }

        /// <summary>
        /// Uses the same keying as PushWaitSeqStatementBlock. A block with either a sleep or a wait
        /// counts as held, because IsWaitSeqStatementBlock checks both maps.
        /// </summary>
        public bool PushSleepSeqStatementBlock(CSleepEvent pSleepEvent)
        {
            CSeqStatementBlock pSeqStatementBlock = pSleepEvent.m_pSleepStatement.GetTopSeqStatementBlock();
            if (m_oMapSleepEvent.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
            {
                return false;
            }

            m_oMapSleepEvent[pSeqStatementBlock.GetSeqStatementBlockID()] =
                new CSleepEventInfo(pSeqStatementBlock, pSleepEvent);
            return true;
        }

        /// <summary>
        /// Kills the sleep timer and drops the entry; returns false if none was registered for that
        /// block.
        /// </summary>
        public bool RemoveSleepSeqStatementBlock(CSleepEvent pSleepEvent)
        {
            CSeqStatementBlock pSeqStatementBlock = pSleepEvent.m_pSleepStatement.GetTopSeqStatementBlock();
            if (!m_oMapSleepEvent.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
            {
                return false;
            }

            m_pTimerMgr.KillTimer(pSleepEvent.m_pSleepTimer);
            pSleepEvent.m_pSleepTimer = null;
            m_oMapSleepEvent.Remove(pSeqStatementBlock.GetSeqStatementBlockID());
            return true;
        }

        /// <summary>
        /// Breakpoints are matched by statement sequence number, not by line number.
        /// </summary>
        public bool IsBreakPointStatement(CStatement pStatement)
        {
            if (m_oSetBreakPoint.ContainsKey(pStatement.GetStatementSeq()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// While this is true, BeginExecuteStatement ends any chain reaching the block without
        /// queuing it, so nothing in that block runs until its entry is removed.
        /// </summary>
        public bool IsWaitSeqStatementBlock(CSeqStatementBlock pSeqStatementBlock)
        {
            if (m_oMapWaitEvent.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
            {
                return true;
            }

            if (m_oMapSleepEvent.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logs each watched name followed by its current value, or by " is Invalid" when
        /// WatchVariable finds no declaration in the current scope.
        /// </summary>
        public void PrintWatchVariable()
        {
            foreach (var rstrVaribaleName in m_oSetWatchVariable)
            {
                CLogProcessor.Instance().LOG_INF("{0}", rstrVaribaleName);
                double dValue = 0;
                if (!WatchVariable(rstrVaribaleName, out dValue))
                {
                    CLogProcessor.Instance().LOG_INF(" is Invalid\n");
                    continue;
                }

                CLogProcessor.Instance().LOG_INF(" = {0}\n", dValue);
            }
        }

        /// <summary>
        /// Accepts a trimmed name only if it is not already watched and the variable manager
        /// resolves it by name.
        /// </summary>
        public bool AddWatchVariable(string rstrVaribaleName)
        {
            string strVaribaleName = rstrVaribaleName.Trim();
            if (m_oSetWatchVariable.Contains(strVaribaleName))
            {
                return false;
            }

            CVariable pVariable = m_pVariableMgr.GetVariable(strVaribaleName);
            if (pVariable == null)
            {
                return false;
            }

            m_oSetWatchVariable.Add(strVaribaleName);
            return true;
        }

        public bool RemoveWatchVariable(string rstrVaribaleName)
        {
            string strVaribaleName = rstrVaribaleName.Trim();
            if (!m_oSetWatchVariable.Contains(strVaribaleName))
            {
                return false;
            }

            m_oSetWatchVariable.Remove(strVaribaleName);
            return true;
        }

        /// <summary>
        /// Maps a line number to its statement through the machine. Returns false when no statement
        /// is on that line or when that statement already has a breakpoint.
        /// </summary>
        public bool AddBreakPointStatement(uint dwLineNum)
        {

            CStatement pStatement = m_pAiStateMachine.GetStatement(dwLineNum);
            if (pStatement == null)
            {
                return false;
            }

            return AddBreakPointStatement(pStatement);
        }

        public bool RemoveBreakPointStatement(uint dwLineNum)
        {
            CStatement pStatement = m_pAiStateMachine.GetStatement(dwLineNum);
            if (pStatement == null)
            {
                return false;
            }

            return RemoveBreakPointStatement(pStatement);
        }

        /// <summary>
        /// Null and duplicate statements both return false, so the caller can tell whether the
        /// breakpoint set changed.
        /// </summary>
        public bool AddBreakPointStatement(CStatement pStatement)
        {
            if (pStatement == null)
            {
                return false;
            }

            if (m_oSetBreakPoint.ContainsKey(pStatement.GetStatementSeq()))
            {
                return false;
            }

            m_oSetBreakPoint[pStatement.GetStatementSeq()] = pStatement;
            return true;
        }

        public bool RemoveBreakPointStatement(CStatement pStatement)
        {
            if (pStatement == null)
            {
                return false;
            }

            if (!m_oSetBreakPoint.ContainsKey(pStatement.GetStatementSeq()))
            {
                return false;
            }

            m_oSetBreakPoint.Remove(pStatement.GetStatementSeq());
            return true;
        }

        public void ClearBreakPointStatement()
        {
            m_oSetBreakPoint.Clear();
        }

        /// <summary>
        /// Only sets the flag. The chain in progress stops at the next statement
        /// BeginExecuteStatement reaches, which becomes the breakpoint statement, and FireEvent
        /// refuses new events until Resume.
        /// </summary>
        public bool Pause()
        {
            if (!GetRunning())
            {
                return false;
            }

            CLogProcessor.Instance()
                .LOG_INF("Pause --- AiID:{0}, AiMachine:{1}, AiState:{2}\n", GetID(), m_pAiStateMachine.GetName(),
                    m_pCurState.GetName());
            m_bExternalPause = true;
            return true;
        }

        /// <summary>
        /// Clears the external pause and replays the queued statements with jump-break set, so the
        /// statement that stopped is executed instead of stopping again. It logs only on success.
        /// </summary>
        public bool Resume()
        {
            if (_Resume(false, true))
            {
                CLogProcessor.Instance()
                    .LOG_INF("Resume --- AiID:{0}, AiMachine:{1}, AiState:{2}\n", GetID(), m_pAiStateMachine.GetName(),
                        m_pCurState.GetName());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replays the queue without touching the external pause flag. With bIsJumpBreak false, a
        /// statement that is itself a breakpoint, or any statement while an external pause is
        /// active, stops again at once.
        /// </summary>
        public bool InternalResume(bool bIsJumpBreak) { return _Resume(true, bIsJumpBreak); }

        public void SetRunning(bool bRunning) { m_bIsRunning = bRunning; }

        public bool GetRunning() { return m_bIsRunning; }

        /// <summary>
        /// Looks the state up by the given name; returns false if the machine has no such state.
        /// </summary>
        public bool SwitchState(string rstrToState)
        {
            CAiState pToState = m_pAiStateMachine.GetState(rstrToState);
            if (pToState == null)
            {
                return false;
            }

            return SwitchState(pToState);
        }

        /// <summary>
        /// Order matters here. The old state's uninit block runs while its events and timers are
        /// still live. Then sleeps, waits, polls, queued statements and the breakpoint are cleared,
        /// so nothing from the old state can resume into the new one. Only after that does the new
        /// state become current and run its init block. Switching to the current state returns true
        /// and does nothing, and an uninit failure leaves the old state in place.
        /// </summary>
        public bool SwitchState(CAiState pToState)
        {
            if (pToState == null)
            {
                return false;
            }

            if (m_pCurState != null && m_pCurState.GetAiStateMachine() != pToState.GetAiStateMachine())
            {
                CLogProcessor.Instance().LOG_CRI("machine is not same!");
                return false;
            }

            if (m_pCurState == pToState)
            {
                return true;
            }

            if (m_pCurState != null && !m_pCurState.ExecuteUnInitStatementBlock(this))
            {
                return false;
            }

            ClearSleepEvent();
            ClearWaitEvent();
            ClearPoll();
            ClearWaitStatement();
            m_pBreakPointStatement = null;
            // set current state
            m_pCurState = pToState;
            // If the init block fails, the new state stays current with its timers already
            // cleared.
            if (!m_pCurState.ExecuteInitStatementBlock(this))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs statements from pStatement until one hands back null as next. In each round, a
        /// machine mismatch or a pending error ends with false, and a block held by a wait or sleep
        /// ends with true. While waiting or stopped at a breakpoint, the statement is queued;
        /// otherwise a pause or breakpoint makes it the new stop, or else it executes.
        /// </summary>
        public bool BeginExecuteStatement(CStatement pStatement)
        {
            // This is reset for every chain; statements can change it through SetCtrlStatementType
            // while the chain runs.
            m_nCtrlStatementType = ECtrlStatementType.ECST_GENERNAL;
            CStatement pNextStatement = null;
            CSeqStatementBlock pSeqStatementBlock;
            while (pStatement != null)
            {
                if (pStatement.GetCurStatementBlock().GetAiStateMachine() != m_pAiStateMachine)
                {
                    if (!GetError())
                    {
                        SetError("not the same ai machine!\n");
                    }

                    return false;
                }

                if (m_bError)
                {
                    CLogProcessor.Instance().LOG_CRI("AI Error:{0}", m_strError);
                    return false;
                }

                pSeqStatementBlock = pStatement.GetTopSeqStatementBlock();
                if (IsWaitSeqStatementBlock(pSeqStatementBlock))
                {
                    return true;
                }

                // The per-block set keeps one resume point per top block. A chain that reaches a
                // block which already has a queued statement is dropped and returns true.
                if (GetIsWait() || m_pBreakPointStatement != null)
                {
                    if (m_oSetWaitSeqStatementBlock.ContainsKey(pSeqStatementBlock.GetSeqStatementBlockID()))
                    {
                        return true;
                    }

                    m_oVecWaitStatement.Add(pStatement);
                    m_oSetWaitSeqStatementBlock[pSeqStatementBlock.GetSeqStatementBlockID()] = pSeqStatementBlock;
                    return true;
                }

                // Jump-break exempts only the first statement executed after a resume, because it
                // is cleared right after a successful Execute. Example: a pause stops block A
                // here, and block B is then queued at the check above. Resume replays A's
                // statement past this test, while B's statement is tested normally.
                if (!m_bIsJumpBreak)
                {
                    if (m_bExternalPause || IsBreakPointStatement(pStatement))
                    {
                        m_pBreakPointStatement = pStatement;
                        m_oVecWaitStatement.Add(pStatement);
                        m_oSetWaitSeqStatementBlock[pSeqStatementBlock.GetSeqStatementBlockID()] = pSeqStatementBlock;
                        CLogProcessor.Instance().LOG_INF("BreakPoint----AiID:{0}, AiMachine:{1}, AiState:{2}, ({3}): {4}\n", GetID(), m_pAiStateMachine.GetName(), m_pCurState.GetName(), pStatement.GetLineNum(), pStatement.GetStatementString());
                        PrintWatchVariable();
                        return true;
                    }
                }

                // This is recorded only for the duration of Execute, so ModifyVariable and
                // WatchVariable called from inside a statement resolve names in that statement's
                // block.
                m_pCurExecuteStatement = pStatement;
                if (GetIsDebug())
                {
                    CLogProcessor.Instance().LOG_INF("StatementTrace --- AiID:{0}, AiMachine:{1}, AiState:{2}, ({3}): {4}\n", GetID(), m_pAiStateMachine.GetName(), m_pCurState.GetName(), m_pCurExecuteStatement.GetLineNum(), m_pCurExecuteStatement.GetStatementString());
                }

                // Execute writes the following statement into pNextStatement. On failure a
                // line-numbered error is recorded unless one is already set, and later calls then
                // stop at the error check before executing anything, until Reset.
                if (!pStatement.Execute(this, ref pNextStatement))
                {
                    m_pCurExecuteStatement = null;
                    CLogProcessor.Instance().LOG_CRI("{0},  error!", pStatement.GetStatementString());
                    if (!GetError())
                    {
                        SetError("LineNum:" + pStatement.GetLineNum() + " error!\n");
                    }

                    return false;
                }

                m_pCurExecuteStatement = null;
                m_bIsJumpBreak = false;
                if (m_bError)
                {
                    CLogProcessor.Instance().LOG_CRI("AI Error:{0}", m_strError);
                    return false;
                }

                m_pCurExecuteStatement = null;
                pStatement = pNextStatement;
            }

            return true;
        }

        /// <summary>
        /// Calling this again with the same trimmed name returns true without touching the running
        /// timer. The poll must exist in the current state. Its timer is bound to the new info
        /// object and registered with the given interval before the entry is stored.
        /// </summary>
        public bool StartPoll(string rstrPollName, uint dwIntervalTime)
        {
            string strPollName = rstrPollName.Trim();
            if (m_oMapStartedPollInfo.ContainsKey(strPollName))
            {
                return true;
            }

            CPoll pPoll = m_pCurState.GetPoll(strPollName);
            if (pPoll == null)
            {
                return false;
            }

            CStartedPollInfo oStartedPollInfo = new CStartedPollInfo(pPoll, this);
            oStartedPollInfo.m_oPollTimer.Bind(oStartedPollInfo);
            m_pTimerMgr.SetTimer(oStartedPollInfo.m_oPollTimer, "CAiRunTimeData::StartPoll, poll timer", dwIntervalTime, UInt32.MaxValue, 0u);
            m_oMapStartedPollInfo[strPollName] = oStartedPollInfo;
            return true;
        }

        /// <summary>
        /// Kills the timer and forgets the poll; returns false if the trimmed name was never
        /// started.
        /// </summary>
        public bool StopPoll(string rstrPollName)
        {
            string strPollName = rstrPollName.Trim();
            CStartedPollInfo oStartedPollInfo;
            if (!m_oMapStartedPollInfo.TryGetValue(strPollName, out oStartedPollInfo))
            {
                return false;
            }

            m_pTimerMgr.KillTimer(oStartedPollInfo.m_oPollTimer);
            oStartedPollInfo.m_oPollTimer = null;
            m_oMapStartedPollInfo.Remove(strPollName);
            return true;
        }

        /// <summary>
        /// The keys are snapshotted because StopPoll removes from the dictionary being enumerated.
        /// </summary>
        public void ClearPoll()
        {
            List<string> oVecPollInfoName = new List<string>();
            foreach (var oKeyValuePair in m_oMapStartedPollInfo)
            {
                oVecPollInfoName.Add(oKeyValuePair.Key);
            }

            foreach (var rstrPollName in oVecPollInfoName)
            {
                StopPoll(rstrPollName);
            }

            m_oMapStartedPollInfo.Clear();
        }

        /// <summary>
        /// Refuses when already running. Reset clears the running flag, so SetRunning(true) must
        /// come after it. If switching to the initial state fails, the running flag stays set.
        /// </summary>
        public bool Start()
        {
            if (GetRunning())
            {
                return false;
            }

            Reset();
            SetRunning(true);
            CAiState pInitState = m_pAiStateMachine.GetInitState();
            if (GetIsDebug())
            {
                CLogProcessor.Instance()
                    .LOG_INF("Stop --- AiID:{0}, AiMachine:{1}, AiState:{2}\n", GetID(), m_pAiStateMachine.GetName(),
                        pInitState.GetName());
            }

            if (!SwitchState(pInitState))
            {
                CLogProcessor.Instance().LOG_CRI("start error!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the current state's uninit block first; if that fails, nothing is reset and the AI
        /// keeps running. The state is saved for the debug log because Reset nulls m_pCurState and
        /// clears the running flag.
        /// </summary>
        public bool Stop()
        {
            if (!GetRunning())
            {
                CLogProcessor.Instance().LOG_CRI("ai is not running!");
                return false;
            }

            if (m_pCurState != null && !m_pCurState.ExecuteUnInitStatementBlock(this))
            {
                return false;
            }

            CAiState pStoppedState = m_pCurState;
            Reset();
            if (GetIsDebug())
            {
                CLogProcessor.Instance()
                    .LOG_INF("Stop --- AiID:{0}, AiMachine:{1}, AiState:{2}\n", GetID(), m_pAiStateMachine.GetName(),
                        pStoppedState != null ? pStoppedState.GetName() : string.Empty);
            }

            return true;
        }

        /// <summary>
        /// Kills every sleep, wait and poll timer and clears errors, pause, the queue, the
        /// breakpoint stop and the current state. Breakpoints, watched names, ID, debug flag and
        /// variable values are kept.
        /// </summary>
        public void Reset()
        {
            ClearSleepEvent();
            ClearWaitEvent();
            ClearPoll();
            m_bError = false;
            m_strError = string.Empty;
            m_bIsRunning = false;
            m_bExternalPause = false;
            m_pCurState = null;
            m_oVecWaitStatement.Clear();
            m_oSetWaitSeqStatementBlock.Clear();
            m_pBreakPointStatement = null;
            m_pCurExecuteStatement = null;
            m_bIsWait = false;
            m_nCtrlStatementType = ECtrlStatementType.ECST_GENERNAL;
            m_bIsJumpBreak = false;
        }

        /// <summary>
        /// This overwrites any earlier message; callers in this class check GetError first, so the
        /// first error is the one kept.
        /// </summary>
        public void SetError(string rstrError)
        {
            m_bError = true;
            m_strError = rstrError;
        }

        public bool GetError() { return m_bError; }

        public CVariableMgr GetVariableMgr() { return m_pVariableMgr; }

        public void SetCtrlStatementType(ECtrlStatementType nCtrlStatementType) { m_nCtrlStatementType = nCtrlStatementType; }

        public ECtrlStatementType GetCtrlStatementType() { return m_nCtrlStatementType; }

        public CStatement GetCurExecuteStatement() { return m_pCurExecuteStatement; }

        /// <summary>
        /// Ignored unless there is a current state, the AI is running and no external pause is set.
        /// The trimmed name is looked up in the current state only; once it is found, the handler
        /// block runs and true is returned whatever BeginExecuteStatement reports.
        /// </summary>
        public bool FireEvent(string rstrEvent)
        {
            if (m_pCurState == null)
            {
                return false;
            }

            if (!GetRunning())
            {
                return false;
            }

            if (m_bExternalPause)
            {
                return false;
            }

            string strEvent = rstrEvent.Trim();
            CAiEvent pAiEvent = m_pCurState.GetEvent(strEvent);
            if (pAiEvent == null)
            {
                return false;
            }

            // begin execute
            BeginExecuteStatement(pAiEvent.GetSeqStatementBlock().GetExecuteStatement());
            return true;
        }

        public void SetIsDebug(bool bIsDebug) { m_bIsDebug = bIsDebug; }

        public bool GetIsDebug() { return m_bIsDebug; }
        /// <summary>
        /// Snapshots and empties the queue and its block set before replaying, because replayed
        /// chains can queue statements into those same fields again. The breakpoint stop is cleared
        /// so the chains execute. Replay follows arrival order and stops at the first chain that
        /// returns false, dropping the rest of the snapshot.
        /// </summary>
        private bool _Resume(bool bInternalResume, bool bIsJumpBreak)
        {
            if (!GetRunning())
            {
                return false;
            }

            if (!bInternalResume)
            {
                m_bExternalPause = false;
            }

            int i = 0;
            
            var oOld = new List<CStatement>(0);
            oOld.AddRange(m_oVecWaitStatement);
            m_oVecWaitStatement.Clear();
            m_oSetWaitSeqStatementBlock.Clear();
            m_bIsJumpBreak = bIsJumpBreak;
            m_pBreakPointStatement = null;
            for (i = 0; i < oOld.Count; i++)
            {
                if (!BeginExecuteStatement(oOld[i]))
                {
                    return false;
                }
            }

            oOld.Clear();
            return true;
        }

        /// <summary>
        /// Replaces the variable manager with one built on the machine's string table and adds one
        /// variable per declaration the machine reports. A failed add stops the loop, so later
        /// declarations get no variable. A null machine changes nothing.
        /// </summary>
        private void _SetAiStateMachine(CAiStateMachine pAiStateMachine)
        {
            if (pAiStateMachine == null)
            {
                return;
            }

            if (m_pVariableMgr != null)
            {
                m_pVariableMgr = null;
            }

            m_pAiStateMachine = pAiStateMachine;
            // add global variable
            m_pVariableMgr = new CVariableMgr(m_pAiStateMachine.GetStringTable());
            var oVecVariableDeclare = m_pAiStateMachine.GetAllVariableDeclare();
            foreach (var pVariableDeclare in oVecVariableDeclare)
            {
                if (!m_pVariableMgr.AddVariable(pVariableDeclare))
                {
                    return;
                }
            }

            return;
        }

        public CAiController AiController { get { return m_pAiController; } }

        public CTimerMgr TimerMgr { get { return m_pTimerMgr; } }

        private bool m_bIsDebug;
        private bool m_bError;
        private string m_strError;
        private bool m_bIsRunning;
        // only pause by outside
        private bool m_bExternalPause;
        /// <summary>
        /// Active sleeps, keyed by the ID of their statement's top sequence block.
        /// </summary>
        private SortedDictionary<uint, CSleepEventInfo>
            m_oMapSleepEvent = new SortedDictionary<uint, CSleepEventInfo>();
        /// <summary>
        /// Active waits, keyed the same way as sleeps.
        /// </summary>
        private SortedDictionary<uint, CWaitEventInfo>
            m_oMapWaitEvent = new SortedDictionary<uint, CWaitEventInfo>();
        private IAiUnit m_pAiUnit;
        private CAiState m_pCurState;
        private uint m_dwID;
        /// <summary>
        /// Breakpoints, keyed by statement sequence number.
        /// </summary>
        private SortedDictionary<uint, CStatement>
            m_oSetBreakPoint = new SortedDictionary<uint, CStatement>();
        /// <summary>
        /// Trimmed variable names that are printed at each breakpoint stop.
        /// </summary>
        private SortedSet<string>
            m_oSetWatchVariable = new SortedSet<string>();
        /// <summary>
        /// The statement where the chain stopped. While it is non-null, every arriving statement is
        /// queued, and it is the first scope for variable lookup.
        /// </summary>
        private CStatement m_pBreakPointStatement;
        private CVariableMgr m_pVariableMgr;
        private CAiStateMachine m_pAiStateMachine;
        /// <summary>
        /// Non-null only while a statement's Execute is running.
        /// </summary>
        private CStatement m_pCurExecuteStatement;
        private bool m_bIsWait;
        /// <summary>
        /// Statements to replay on resume, in the order they were stopped.
        /// </summary>
        private List<CStatement>
            m_oVecWaitStatement = new List<CStatement>();
        /// <summary>
        /// IDs of the top blocks that already have a statement in the wait list.
        /// </summary>
        private SortedDictionary<uint, CSeqStatementBlock>
            m_oSetWaitSeqStatementBlock = new SortedDictionary<uint, CSeqStatementBlock>();


        /// <summary>
        /// When set, the breakpoint and pause test is skipped for the next statement; it is cleared
        /// after that statement executes.
        /// </summary>
        private bool m_bIsJumpBreak;
        private ECtrlStatementType m_nCtrlStatementType;
        private CTimerMgr m_pTimerMgr;
        /// <summary>
        /// Started polls, keyed by trimmed poll name.
        /// </summary>
        private SortedDictionary<string, CStartedPollInfo>
            m_oMapStartedPollInfo = new SortedDictionary<string, CStartedPollInfo>();
        private CAiController m_pAiController;
    }
}
