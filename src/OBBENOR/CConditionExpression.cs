namespace OBBENOR
{
    /// <summary>
    /// One term of a condition expression.
    /// </summary>
    internal abstract class CConditionNode
    {
        public abstract bool GetValue(CAiRunTimeData pAiRunTimeData, out double rdValue);
    }

    /// <summary>
    /// A variable or a constant.
    /// </summary>
    internal class CConditionValueNode : CConditionNode
    {
        private CVariableDeclare m_pVariableDeclare;

        public CConditionValueNode(CVariableDeclare pVariableDeclare)
        {
            m_pVariableDeclare = pVariableDeclare;
        }

        public override bool GetValue(CAiRunTimeData pAiRunTimeData, out double rdValue)
        {
            rdValue = 0;
            CVariable pVariable = pAiRunTimeData.GetVariableMgr().GetVariable(m_pVariableDeclare);
            if (pVariable == null)
            {
                return false;
            }

            rdValue = pVariable.GetVariableValue();
            return true;
        }
    }

    /// <summary>
    /// A registered condition with its arguments; yields 1 when it holds, else 0.
    /// </summary>
    internal class CConditionCallNode : CConditionNode
    {
        private CConditionBase m_pCondition;
        private CVariableList m_oVariableList;

        public CConditionCallNode(CConditionBase pCondition, CVariableList oVariableList)
        {
            m_pCondition = pCondition;
            m_oVariableList = oVariableList;
        }

        public override bool GetValue(CAiRunTimeData pAiRunTimeData, out double rdValue)
        {
            rdValue = 0;
            if (!m_oVariableList.Marshal(0, m_pCondition.GetParamList(), pAiRunTimeData.GetVariableMgr(), pAiRunTimeData.GetIsDebug()))
            {
                return false;
            }

            rdValue = m_pCondition.Check(pAiRunTimeData) ? 1 : 0;
            return true;
        }
    }

    /// <summary>
    /// An operator of COperatorProcessor over one or two terms; "=and" and "=or" stop at the left
    /// term when it decides the result.
    /// </summary>
    internal class CConditionOperatorNode : CConditionNode
    {
        private COperatorProcessor m_pOperatorProcessor;
        private EOperatorID m_nOperatorID;
        private CConditionNode m_pLeft;
        private CConditionNode m_pRight;

        public CConditionOperatorNode(COperatorProcessor pOperatorProcessor, EOperatorID nOperatorID, CConditionNode pLeft, CConditionNode pRight)
        {
            m_pOperatorProcessor = pOperatorProcessor;
            m_nOperatorID = nOperatorID;
            m_pLeft = pLeft;
            m_pRight = pRight;
        }

        public override bool GetValue(CAiRunTimeData pAiRunTimeData, out double rdValue)
        {
            rdValue = 0;
            double dLeft = 0;
            double dRight = 0;
            if (!m_pLeft.GetValue(pAiRunTimeData, out dLeft))
            {
                return false;
            }

            if (m_nOperatorID == EOperatorID.EO_AND && (long)dLeft == 0)
            {
                return true;
            }

            if (m_nOperatorID == EOperatorID.EO_OR && (long)dLeft != 0)
            {
                rdValue = 1;
                return true;
            }

            if (m_pRight != null && !m_pRight.GetValue(pAiRunTimeData, out dRight))
            {
                return false;
            }

            return m_pOperatorProcessor.ExecuteOperator(m_nOperatorID, dLeft, dRight, out rdValue);
        }
    }

    /// <summary>
    /// 条件表达式: the test of an if, else-if, while, poll or wait. Its value is kept in the
    /// hidden variable AI.COND_EXP_RES; an expression with no term (the else branch) always holds.
    /// </summary>
    public class CConditionExpression : CStatement
    {
        private CConditionNode m_pRoot;
        private CVariableDeclare m_pResultVariableDeclare;
        private string m_strConditionExpression;

        internal CConditionExpression(uint dwStatementSeq, CConditionNode pRoot, CVariableDeclare pResultVariableDeclare, string rstrConditionExpression)
            : base(dwStatementSeq)
        {
            m_nStatementType = EStatementType.EST_CONDITION;
            m_pRoot = pRoot;
            m_pResultVariableDeclare = pResultVariableDeclare;
            m_strConditionExpression = rstrConditionExpression;
            SetStatementString(rstrConditionExpression);
        }

        public string GetConditionExpressionString()
        {
            return m_strConditionExpression;
        }

        /// <summary>
        /// A term that cannot be worked out sets the runtime's error and makes the check false.
        /// </summary>
        public bool Check(CAiRunTimeData pAiRunTimeData)
        {
            if (m_pRoot == null)
            {
                return true;
            }

            double dValue = 0;
            if (!m_pRoot.GetValue(pAiRunTimeData, out dValue))
            {
                pAiRunTimeData.SetError("LineNum:" + GetLineNum() + " condition error!\n");
                return false;
            }

            CVariable pResult = pAiRunTimeData.GetVariableMgr().GetVariable(m_pResultVariableDeclare);
            if (pResult != null)
            {
                pResult.SetVariableValue(dValue);
            }

            if (pAiRunTimeData.GetIsDebug())
            {
                CLogProcessor.Instance().LOG_INF("ConditionTrace ---- ({0}): {1} = {2};\n", GetLineNum(), m_strConditionExpression, dValue);
            }

            return dValue > AI.AI_EPS || dValue < -AI.AI_EPS;
        }

        /// <summary>
        /// A condition is never a step of a block: it only works out its value.
        /// </summary>
        public override bool Execute(CAiRunTimeData pAiRunTimeData, ref CStatement rpNextStatement)
        {
            rpNextStatement = null;
            Check(pAiRunTimeData);
            return !pAiRunTimeData.GetError();
        }
    }
}
