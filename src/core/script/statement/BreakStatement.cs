/*
 * Statement that sets the runtime's Break flag, which blocks and loops check after each statement.
 */
namespace core.script.statement
{
    public class BreakStatement : IStatement
    {
        public BreakStatement()
        {

        }

        public void Execute(Runtime rt)
        {
            rt.Break = true;
        }
    }
}
