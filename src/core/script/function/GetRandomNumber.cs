/*
 * Script function that produces a random whole number in [min, max) from two numeric arguments.
 * The number is drawn from the Random instance that the core singleton holds.
 */
using System;
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// [a, b)
    /// </summary>
    [DocumentAttribute(Name = "GetRandomNumber",
                       Prototype = "GetRandomNumber(var $min, var $max)",
                       Description = "获得随机数",
                       Return = "大于或等于min，并小于max的数字，即取值范围是[min, max)",
                       Parameters = "min：最小值（含），max：最大值（不含）",
                       Example = "GetRandomNumber(0, 100)")]
    public class GetRandomNumber : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetRandomNumber() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            double min;
            rt.GetParam<double>(parameters[0], out min);
            double max;
            rt.GetParam<double>(parameters[1], out max);
            // Swapping keeps the bounds in order, so GetRandomNumber(10, 0) behaves like
            // GetRandomNumber(0, 10).
            if (min > max)
            {
                double tmp = min;
                min = max;
                max = tmp;
            }
            
            Random rd = CSingletonCore.Instance().Core.rd;
            // The casts truncate toward zero. Bounds 2.7 and 10.9 become Next(2, 10), which gives
            // 2 to 9. Equal truncated bounds, such as 3.2 and 3.8, return 3. Truncation preserves
            // order, so Next never gets a min above max.
            int m = rd.Next((int)min, (int)max);
            
            result = m;
        }

        public object Value
        {
            get
            {
                return result;
            }
        }

        private double result;
        private IExpression[] parameters;
    }
}
