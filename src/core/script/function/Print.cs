/*
 * Script function that logs a formatted message: the first argument must be a StringExpr whose
 * value is the format string, and every later argument is evaluated and passed as a format item.
 */
using System.Collections.Generic;
using System.Linq;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    public class Print : IFunction
    {
        IExpression[] exprs;

        public Print()
        {
        }

        public bool Init(IExpression[] parameters)
        {
            exprs = parameters;
            return exprs.Length > 0;
        }

        public void Execute(Runtime rt)
        {
            List<object> paramList = new List<object>();
            foreach (IExpression param in exprs.Skip<IExpression>(1))
            {
                object value;
                rt.GetParam<object>(param, out value);
                paramList.Add(value);
            }

            // E.g. Print("{0} hp", $x) with $x equal to 5 logs 5 hp.
            OBBENOR.CLogProcessor.Instance().LOG_INF(string.Format((exprs[0] as StringExpr).Value as string, paramList.ToArray()));
        }

        public object Value
        {
            get { return null; }
        }
    }
}
