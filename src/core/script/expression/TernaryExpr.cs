/*
 * Conditional expression: evaluates the condition through the runtime, then only the chosen
 * branch, and keeps that branch's value for Value.
 */
namespace core.script.expression
{
    public class TernaryExpr : IExpression, statement.IStatement
    {
        IExpression ifExpr, thenExpr, elseExpr;

        public TernaryExpr(IExpression ifExpr, IExpression thenExpr, IExpression elseExpr)
        {
            this.ifExpr     = ifExpr;
            this.thenExpr   = thenExpr;
            this.elseExpr   = elseExpr;
        }

        public void Execute(Runtime rt)
        {
            bool b;

            // The branch not taken is never evaluated, so its side effects do not happen.
            rt.GetParam<bool>(ifExpr, out b);
            if (b)
            {
                rt.GetParam<object>(thenExpr, out result);
            }
            else
            {
                rt.GetParam<object>(elseExpr, out result);
            }
        }

        object result;

        public object Value
        {
            get { return result; }
        }
    }
}
