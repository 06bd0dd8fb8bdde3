/*
 * Declares a script variable and, when the runtime accepts it, evaluates the initializer into it.
 */
using core.script.expression;

namespace core.script.statement
{
    public class VarStatement : IStatement
    {
        public VarExpr Variable;
        private IExpression value;

        public VarStatement(VarExpr variable, IExpression value)
        {
            this.Variable = variable;
            this.value = value;
        }

        public void Execute(Runtime rt)
        {
            Variable.Execute(rt);
            // The initializer is evaluated only when AddVar returns true, and Depth is set to 0
            // before it runs.
            if (rt.AddVar(Variable, null))
            {
                Variable.Depth = 0;
                value.Execute(rt);
                Variable.Value = value.Value;
            }
        }
    }
}
