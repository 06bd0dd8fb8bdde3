/*
 * Assignment runs the target and then the value, and writes the value through the target's
 * ILValueExpr setter; Value reads the target back afterwards.
 */
namespace core.script.expression
{
    //a = expression
    public class AssignExpr : IExpression, statement.IStatement
    {
        IExpression variable, value;

        public AssignExpr(IExpression variable, IExpression value)
        {
            this.variable    = variable;
            this.value      = value;
        }

        public object Value
        {
            get { return variable.Value; }
        }

        public void Execute(Runtime rt)
        {
            variable.Execute(rt);
            value.Execute(rt);

            (variable as ILValueExpr).Value = value.Value;
        }
    }
}
