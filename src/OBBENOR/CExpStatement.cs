/*
 * Runs one statement of the form out = a op b. The operator name is resolved once to an ID through
 * the shared operator processor. On each run, the declarations in slots 1 and 2 are read as
 * doubles from the run's variable manager, combined, and written to the variable in slot 0.
 * CheckExpLegal confirms that slot 0 and the operator are both set. Execute returns false without
 * touching the output if the run already carries an error, the output variable cannot be found, or
 * the processor rejects the operator.
 */
namespace OBBENOR
{
    // 表达式语句，最完善的语句，但也是最复杂的语句，C语言精髓
    // 仅支持简单的单次表达式，格式Exp1 = Exp2 Operator Exp3
    /// <summary>
    /// 表达式语句，最完善的语句，但也是最复杂的语句，C语言精髓
    /// </summary>
    public class CExpStatement : CStatement
    {
        /// <summary>
        /// 表达式操作符
        /// </summary>
        private EOperatorID m_nOperatorID = EOperatorID.EO_INVALID;

        /// <summary>
        /// 操作符处理器
        /// </summary>
        private COperatorProcessor m_pOperatorProcessor = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pOperatorProcessor">操作符处理器</param>
        public CExpStatement(COperatorProcessor pOperatorProcessor, uint dwStatementSeq)
            : base(dwStatementSeq)
        {
            m_nStatementType = EStatementType.EST_EXP;
            m_nOperatorID = EOperatorID.EO_INVALID;
            m_pOperatorProcessor = pOperatorProcessor;
        }

        /// <summary>
        /// 检测表达式合法性
        /// </summary>
        /// <returns>检测结果</returns> 
        public bool CheckExpLegal()
        {
            // Slot 0 is always the output. Slots 1 and 2 are the operands.
            CVariableDeclare pVariableOut = GetVariableByIndex(0);

            if (pVariableOut == null)
            {
                CLogProcessor.Instance().LOG_CRI("{0}, no output variable\n", GetStatementString());
                return false;
            }

            if (m_nOperatorID == EOperatorID.EO_INVALID)
            {
                CLogProcessor.Instance().LOG_CRI("{0}, no operator\n", GetStatementString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 设置操作符
        /// </summary>
        /// <param name="rstrOperatorName">操作符名字</param>
        /// <returns>操作是否成功</returns> 
        public bool SetOperatorName(string rstrOperatorName)
        {
            // The processor trims and lowercases the name. An unknown spelling stores EO_INVALID,
            // so a failed call also makes CheckExpLegal fail afterwards.
            m_nOperatorID = m_pOperatorProcessor.GetOperatorID(rstrOperatorName);

            if (m_nOperatorID == EOperatorID.EO_INVALID)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 执行语句
        /// </summary>
        /// <param name="pAiRunTimeData">Ai运行时数据</param>
        /// <param name="rpNextStatement">下一个语句</param>
        /// <returns>执行结果</returns> 
        public override bool Execute(CAiRunTimeData pAiRunTimeData,
            ref CStatement rpNextStatement)
        {
            // A run that has already failed is not evaluated further, and no next statement is
            // set.
            if (pAiRunTimeData.GetError())
            {
                CLogProcessor.Instance().LOG_CRI("{0}, run error\n", GetStatementString());
                return false;
            }

            // 得到输入与输出
            CVariableDeclare pVariableDeclareOut = m_oVariableList.GetVariableByIndex(0);
            // Maps the slot 0 declaration to the variable instance of this particular run. If that
            // instance is missing, Execute returns false without logging.
            CVariable pVariableOut =
                pAiRunTimeData.GetVariableMgr().GetVariable(pVariableDeclareOut);

            if (pVariableOut == null)
            {
                return false;
            }

            double dVariable1 = 0.0;
            double dVariable2 = 0.0;
            double dVariableOut = 0.0;

            // Both operands are always read. Unary not and plain assignment then use only the
            // first.
            m_oVariableList.GetVariableValue(1, pAiRunTimeData.GetVariableMgr(), out dVariable1,
                       pAiRunTimeData.GetIsDebug());
            m_oVariableList.GetVariableValue(2, pAiRunTimeData.GetVariableMgr(), out dVariable2,
                       pAiRunTimeData.GetIsDebug());

            if (!m_pOperatorProcessor.ExecuteOperator(m_nOperatorID,
                dVariable1, dVariable2, out dVariableOut))
            {
                CLogProcessor.Instance().LOG_CRI("{0}, ExecuteOperator Error! OperatorID:{1}, dParam1:{2}, dParam2:{3}", GetStatementString(),
                    m_nOperatorID, dVariable1, dVariable2);
                return false;
            }
             
            // The output is written only after the operator succeeds, so a failed evaluation
            // leaves the previous value in place.
            pVariableOut.SetVariableValue(dVariableOut);

            if (pAiRunTimeData.GetIsDebug())
            {
                // 变量名字||变量值
                CLogProcessor.Instance().LOG_INF("ResultTrace ---- {0} = {1};\n",
                      pVariableOut.GetVariableDeclare().GetVariableName(),
                      pVariableOut.GetVariableValue());
            }

            // An expression never branches, so control goes to the statement that follows it.
            rpNextStatement = GetNextExecuteStatement(false);

            return true;
        }
    }
}
