/*
 * Repeat-until loop: the body runs at least once, and the loop stops when the condition becomes
 * true.
 */
using core.script.expression;

namespace core.script.statement
{
    public class RepeatStatement : IStatement
    {
        private IStatement action;
        private IExpression condition;

        public RepeatStatement(IStatement action, IExpression condition)
        {
            this.action = action;
            this.condition = condition;
        }

        public void Execute(Runtime rt)
        {
            bool ret = true;
            do
            {
                action.Execute(rt);
                if (rt.Break)
                {
                    break;
                }
                if (rt.Continue)
                {
                    rt.Continue = false;
                }
                rt.GetParam(condition, out ret);
            }
            while (!ret);

            // On exit Break stays set only for a pending return, and Continue is cleared, matching
            // the other loops.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
