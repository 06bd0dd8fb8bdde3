/*
 * C-style for loop: it runs the optional init once, then repeats the body and the optional step
 * while the end expression is true.
 */
using core.script.expression;

namespace core.script.statement
{
    public class ForStatement : IStatement
    {
        private IStatement initStmt;
        private IExpression endExpr;
        private IStatement stepStmt;
        private IStatement stmt;

        public ForStatement(IStatement initStmt, IExpression endExpr, IStatement stepStmt, IStatement stmt)
        {
            this.initStmt = initStmt;
            this.endExpr = endExpr;
            this.stepStmt = stepStmt;
            this.stmt = stmt;
        }

        public void Execute(Runtime rt)
        {
            if (initStmt != null)
            {
                initStmt.Execute(rt);
            }
            // Despite its name this holds the keep-looping condition; it is evaluated before the
            // first pass, so a false result runs the body zero times.
            bool exit = true;
            rt.GetParam(endExpr, out exit);
            while (exit)
            {
                stmt.Execute(rt);
                if (rt.Break)
                {
                    break;
                }
                if (rt.Continue)
                {
                    // Clearing Continue here, before the step, means a continue in the body still
                    // runs the step, as in C.
                    rt.Continue = false;
                }
                if (stepStmt != null)
                {
                    stepStmt.Execute(rt);
                }
                rt.GetParam(endExpr, out exit);
            }
            // Flags are cleared on exit so they do not leak into the outer block; a return keeps
            // Break.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
