/*
 * While loop that checks its condition before each pass, so a false start runs the body zero
 * times.
 */
using core.script.expression;

namespace core.script.statement
{
    public class WhileStatement : IStatement
    {
        private IExpression condition;
        private IStatement action;

        public WhileStatement(IExpression condition, IStatement action)
        {
            this.condition = condition;
            this.action = action;
        }

        public void Execute(Runtime rt)
        {
            // Holds the keep-looping condition despite its name, and is refreshed after each pass.
            bool exit;
            rt.GetParam(condition, out exit);
            while (exit)
            {
                action.Execute(rt);
                if (rt.Break)
                {
                    break;
                }
                if (rt.Continue)
                {
                    // Cleared so a continue ends only the current pass, and the condition is
                    // checked again.
                    rt.Continue = false;
                }
                rt.GetParam(condition, out exit);
            }
            // Flags are cleared on exit so they do not stop the outer block; a return keeps Break.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
