namespace OBBENOR
{
    /// <summary>
    /// 条件轮询
    /// </summary>
    public class CPoll
    {
        /// <summary>
        /// 轮询的名字
        /// </summary>
        private string m_strPollName;

        /// <summary>
        /// 轮询条件表达式
        /// </summary>
        private CConditionExpression m_pConditionExpression;

        /// <summary>
        /// 轮询序列块
        /// </summary>
        private CSeqStatementBlock m_pSeqStatementBlock;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rstrPollName">轮询的名字</param>
        /// <param name="pConditionExpression">轮询条件表达式</param>
        public CPoll(string rstrPollName, CConditionExpression pConditionExpression)
        {
            // The statement block is not set by the constructor and stays null until
            // SetSeqStatementBlock is called. The name and condition are fixed for the poll's
            // lifetime.
            m_strPollName = rstrPollName;
            m_pConditionExpression = pConditionExpression;
        }

        /// <summary>
        /// 得到轮询的名字
        /// </summary>
        /// <returns>轮询的名字</returns> 
        public string GetPollName()
        {
            return m_strPollName;
        }

        /// <summary>
        /// 设置序列化语句块
        /// </summary>
        /// <param name="pSeqStatementBlock">序列化语句块</param>
        public void SetSeqStatementBlock(CSeqStatementBlock pSeqStatementBlock)
        {
            m_pSeqStatementBlock = pSeqStatementBlock;
        }

        /// <summary>
        /// 得到条件
        /// </summary>
        /// <returns>条件</returns> 
        public CConditionExpression GetCondition()
        {
            return m_pConditionExpression;
        }

        /// <summary>
        /// 得到首语句块
        /// </summary>
        /// <returns>首语句块</returns> 
        public CSeqStatementBlock GetSeqStatementBlock()
        {
            return m_pSeqStatementBlock;
        }
    }
}
