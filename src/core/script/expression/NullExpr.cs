/*
 * A single shared expression whose Value is always null; the private constructor leaves Instance
 * as the only one.
 */
namespace core.script.expression
{
    public class NullExpr : IExpression, statement.IStatement
    {
        NullExpr() { }

        public static readonly NullExpr Instance = new NullExpr();

        public object Value
        {
            get { return null; }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
