/*
 * Script function returning the smallest of one or more numbers: each argument is read as a double
 * and the least is kept, Value returns it boxed, and Init rejects an empty argument list.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "Min", Prototype = "Min(var $num1, var $num2, ...)",
        Description = "获得多个数字的最小值", Return = "最小值", Parameters = "需要计算的数字，可以多个", Example = "Min(1, 2, 3, 4)")]
    public class Min : IFunction
    {
        IExpression[] parameters;
        double result = double.MaxValue;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length == 0)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        public object Value
        {
            get { return result; }
        }

        #region IStatement 成员
        public void Execute(Runtime rt)
        {
            result = double.MaxValue; // 每执行一次都要重置，否则结果错误

            foreach (var p in parameters)
            {
                double value;
                rt.GetParam<double>(p, out value);
                // For Min(4, 2, 3) result goes 4, 2, then stays 2.
                if (value < result)
                {
                    result = value;
                }
            }
        }

        #endregion
    }
}
