/*
 * Evaluates an array and an item through the runtime, then appends the item to that list, which
 * becomes this expression's value.
 */
using System.Collections.Generic;

namespace core.script.expression
{
    //@(array, expression)
    public class AppendExpr : IExpression, statement.IStatement
    {
        IExpression array;
        IExpression expr;
        List<object> value = new List<object>();

        public AppendExpr(IExpression array, IExpression expr)
        {
            this.array = array;
            this.expr = expr;
        }

        public object Value
        {
            get { return value; }
        }

        public void Execute(Runtime rt)
        {
            // The list the runtime yields replaces the initial empty one, and the new item is
            // added to that list.
            rt.GetParam<List<object>>(array, out value);

            object r;

            rt.GetParam<object>(expr, out r);
            value.Add(r);
        }
    }
}
