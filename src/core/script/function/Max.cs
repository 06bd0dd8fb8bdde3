/*
 * Script function returning the largest of one or more numbers: Execute reads each argument as a
 * double and keeps the greatest, which Value returns boxed.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "Max", Prototype = "Max(var $num1, var $num2, ...)",
        Description = "获得多个数字的最大值", Return = "最大值", Parameters = "需要计算的数字，可以多个", Example = "Max(1, 2)")]
    public class Max : IFunction
    {
        IExpression[] parameters;
        double result = double.MinValue;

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
            // Restarting at double.MinValue each call keeps an earlier maximum from leaking in;
            // for Max(1, 5, 3) result goes 1, 5, then stays 5.
            result = double.MinValue;

            foreach (var p in parameters)
            {
                double value;
                rt.GetParam<double>(p, out value);
                if (value > result)
                {
                    result = value;
                }
            }
        }

        #endregion
    }
}
