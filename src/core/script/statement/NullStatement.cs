/*
 * Statement that does nothing, shared through the single static Instance because its constructor
 * is private.
 */
namespace core.script.statement
{
    public class NullStatement : IStatement
    {
        private NullStatement()
        {

        }

        public static IStatement Instance = new NullStatement();

        public void Execute(Runtime rt)
        {
            // 不做任何处理
        }

    }
}
