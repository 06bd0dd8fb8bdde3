/*
 * Implements the &expression form by running the inner expression on Execute and returning its
 * value unchanged.
 */
namespace core.script.expression
{
    //&expression
    public class AddressExpr : IExpression, statement.IStatement
    {
        IExpression expr;

        public AddressExpr(IExpression expr)
        {
            this.expr = expr;
        }

        public object Value
        {
            get { return expr.Value; }
        }

        public void Execute(Runtime rt)
        {
            expr.Execute(rt);
        }
    }
}
