/*
 * A script statement that runs one action, optionally stores the action's result in a variable,
 * and then chooses the next statement from the runtime's control-flow state. Before the action
 * runs, the statement's variable list is marshalled into the action's parameter list. When every
 * argument is constant, this is done once and the result is cached through m_bInit. After the
 * action runs, the control type it may have set (break, continue, return, sleep, wait, state
 * switch) decides whether execution goes on, jumps within a while loop, or stops.
 */
namespace OBBENOR
{
    public class CActionStatement : CStatement
    {
        /// <summary>
        /// When true, variable 0 of the list is the result target and the action's arguments start
        /// at index 1.
        /// </summary>
        private bool m_bNeedReturnResult;
        private CActionBase m_pAction;
        /// <summary>
        /// Set once the parameter list holds only constants, so later runs can skip marshalling and
        /// reuse the filled list.
        /// </summary>
        private bool m_bInit;
        
        public CActionStatement(uint dwStatementSeq) : base(dwStatementSeq)
        {
            m_bNeedReturnResult         = false;
            m_pAction                   = null;
            m_nStatementType            = EStatementType.EST_ACTION;
            m_bInit                     = false;
        }

        public override bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
        {
            if (pAiRunTimeData.GetError())
                return false;

            if (m_bInit == false)
            {
                if (m_bNeedReturnResult)
                {
                    // Marshalling starts at index 1 so the result variable is not passed to the
                    // action as an argument.
                    if (m_oVariableList.Marshal(1, m_pAction.GetParamList(), pAiRunTimeData.GetVariableMgr(), pAiRunTimeData.GetIsDebug()) == false)
                    {
                        CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error1!");
                        return false;
                    }

                    // If any argument is a variable, m_bInit stays false and the list is
                    // marshalled again on every run, which picks up the variable's current value.
                    m_bInit = m_oVariableList.IsAllConstVariable(1);
                }
                else
                {
                    if (m_oVariableList.Marshal(0, m_pAction.GetParamList(), pAiRunTimeData.GetVariableMgr(), pAiRunTimeData.GetIsDebug()) == false)
                    {
                        CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error2!");
                        return false;
                    }
                    m_bInit = m_oVariableList.IsAllConstVariable(0);
                }
            }

            if(m_pAction.Execute(pAiRunTimeData) == false)
            {
                CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error3!");
                return false;
            }

            // The action's return value is written only after a successful Execute; missing result
            // variables are logged and fail the statement.
            if (m_bNeedReturnResult)
            {
                CVariableDeclare pVariableDeclare = m_oVariableList.GetVariableByIndex(0);
                if (pVariableDeclare == null)
                {
                    CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error4!");
                    return false;
                }

                CVariable pVariable = pAiRunTimeData.GetVariableMgr().GetVariable(pVariableDeclare);
                if (pVariable == null)
                {
                    CLogProcessor.Instance().LOG_CRI("CActionStatement::Execute error5!");
                    return false;
                }

                pVariable.SetVariableValue(m_pAction.GetReturnResult());
                if (pAiRunTimeData.GetIsDebug())
                    CLogProcessor.Instance().LOG_INF("ResultTrace ---- {0} = {1};\n", pVariable.GetVariableDeclare().GetVariableName(), pVariable.GetVariableValue());
            }

            CStatement pStatement = null;
            // The action itself may have changed this control type, for example a break or return
            // action; this switch is what carries that effect out.
            ECtrlStatementType nCtrlStatementType = pAiRunTimeData.GetCtrlStatementType();
            switch (nCtrlStatementType)
            {
                case ECtrlStatementType.ECST_GENERNAL:
                    {
                        rpNextStatement = GetNextExecuteStatement(false);
                    }
                    break;

                case ECtrlStatementType.ECST_RETURN:
                    {
                        rpNextStatement = null;
                    }
                    break;

                // Walks up through enclosing blocks to the nearest while statement and continues
                // after the loop. The type is reset to general so that later statements run
                // normally.
                case ECtrlStatementType.ECST_BREAK:
                    {
                        pStatement = m_pCurStatementBlock.GetFatherStatement();
                        for (; pStatement != null; pStatement = pStatement.GetCurStatementBlock().GetFatherStatement())
                        {
                            if (pStatement.GetStatementType() == EStatementType.EST_WHILE)
                                break;
                        }
                        rpNextStatement = pStatement.GetNextExecuteStatement(true);
                        pAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_GENERNAL);
                    }
                    break;

                // The next statement is the enclosing while itself, so its condition is checked
                // again. The type is reset just as it is for break.
                case ECtrlStatementType.ECST_CONTINUE:
                    {
                        pStatement = m_pCurStatementBlock.GetFatherStatement();
                        for (; pStatement != null; pStatement = pStatement.GetCurStatementBlock().GetFatherStatement())
                        {
                            if (pStatement.GetStatementType() == EStatementType.EST_WHILE)
                                break;
                        }
                        rpNextStatement = pStatement;
                        pAiRunTimeData.SetCtrlStatementType(ECtrlStatementType.ECST_GENERNAL);
                    }
                    break;

                // This case and the sleep and wait cases end the current run with no next
                // statement, and the control type is left as it is for the runtime to act on.
                case ECtrlStatementType.ECST_SWITCHSTATE:
                    {
                        rpNextStatement = null;
                    }
                    break;

                case ECtrlStatementType.ECST_SYNCSLEEP:
                    {
                        rpNextStatement = null;
                    }
                    break;

                case ECtrlStatementType.ECST_ASYNCSLEEP:
                    {
                        rpNextStatement = null;
                    }
                    break;

                case ECtrlStatementType.ECST_SYNCWAIT:
                    {
                        rpNextStatement = null;
                    }
                    break;

                case ECtrlStatementType.ECST_ASYNCWAIT:
                    {
                        rpNextStatement = null;
                    }
                    break;
                // A control type not handled above makes the statement fail.
                default:
                    return false;
            }

            return true;
        }

        public CVariableDeclare GetResultVariableDeclare()
        {
            if (!m_bNeedReturnResult)
                return null;
            return m_oVariableList.GetVariableByIndex(0);
        }

        public bool GetNeedReturnResult()
        {
            return m_bNeedReturnResult;
        }

        public void SetNeedReturnResult(bool bNeedReturnResult)
        {
            m_bNeedReturnResult = bNeedReturnResult;
        }

        public void SetAction(CActionBase pAction)
        {
            m_pAction = pAction;
        }

        public CActionBase GetAction()
        {
            return m_pAction;
        }

        /// <summary>
        /// Passing false makes the next Execute marshal the parameters again.
        /// </summary>
        public void SetInit(bool bInit)
        {
            m_bInit = bInit;
        }
    }
}
