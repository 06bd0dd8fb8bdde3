/*
 * Holds the comparison tolerance used by the operator code, and a factory that returns a new
 * controller through its abstract interface.
 */
namespace OBBENOR
{
    public class AI
    {
        // 0.001
        public const double AI_EPS = 0.001;

        // 条件表达式结果
        public const string COND_EXP_RES = "$$CondExpRes";

        /// <summary>
        /// 创建AI控制器
        /// </summary>
        public static IAiController CreateAiController()
        {
            return new CAiController();
        }
    }
}
