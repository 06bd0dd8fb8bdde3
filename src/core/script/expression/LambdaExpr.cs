/*
 * Creates one LambdaFunction at construction from the table, captured variables, parameter names
 * and body. Execute evaluates each captured variable inside a runtime scope and stores the values
 * on that function, in declaration order. Value hands out a Clone of the function rather than the
 * shared instance.
 */
using core.script.statement;
using core.script.function;

namespace core.script.expression
{
    public class LambdaExpr : IExpression, statement.IStatement
    {
        public VarStatement[] CapturedVars { get; private set; }

        public VarExpr[] ParamsterNames { get; private set; }

        LambdaFunction function;

        public LambdaExpr(TableExpr table, VarStatement[] capturedVars, VarExpr[] paramNames, core.script.statement.IStatement stmt)
        {
            this.CapturedVars   = capturedVars;
            this.ParamsterNames = paramNames;

            this.function = new LambdaFunction(table, capturedVars, paramNames, stmt);
        }

        public object Value
        {
            get
            {
                return function.Clone();
            }
        }

        public void Execute(Runtime rt)
        {
            // The scope is left once the captures are read, so their declarations do not outlive
            // this call.
            rt.EnterScope();
            object[] ps = new object[CapturedVars.Length];

            int i = 0;
            foreach (core.script.statement.VarStatement expr in CapturedVars)
            {
                expr.Execute(rt);
                ps[i++] = expr.Variable.Value;
            }

            this.function.CapturedValue = ps;
            rt.LeaveScope();
        }
    }
}
