using core.script.expression;

namespace core.script.statement
{
    /// <summary>
    /// Stores the return value and sets Break and Return so blocks and loops stop; loops keep Break
    /// when Return is set, and FunctionStatement clears both.
    /// </summary>
    public class ReturnStatement : IStatement
    {
        private IExpression result;

        public ReturnStatement(IExpression result)
        {
            this.result = result;
        }

        public void Execute(Runtime rt)
        {
            if (result != null)
            {
                result.Execute(rt);
                rt.ReturnValue = result.Value;
            }
            else
            {
                rt.ReturnValue = null;
            }
            rt.Break = true;
            rt.Return = true;
        }
    }
}
