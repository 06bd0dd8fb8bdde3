/*
 * Statement that sets the runtime's Continue flag, ending the current block so the enclosing loop
 * moves on.
 */
namespace core.script.statement
{
    public class ContinueStatement : IStatement
    {
        public ContinueStatement()
        {

        }

        public void Execute(Runtime rt)
        {
            rt.Continue = true;
        }
    }
}
