/*
 * Conditional statement that runs the then branch when the condition is true and the optional else
 * branch otherwise.
 */
using core.script.expression;

namespace core.script.statement
{
    public class IfStatement : IStatement
    {
        private IExpression condition;
        private IStatement thenStatement;
        private IStatement elseStatement;

        public IfStatement()
        {

        }

        public IfStatement(IExpression condition, IStatement thenStatement, IStatement elseStatement)
        {
            this.condition = condition;
            this.thenStatement = thenStatement;
            this.elseStatement = elseStatement;
        }

        public void Execute(Runtime rt)
        {
            condition.Execute(rt);
            // The condition's value is cast directly, so a null or non-bool value throws.
            bool ret = (bool)condition.Value;
            if (ret)
            {
                thenStatement.Execute(rt);
            }
            else
            {
                if (elseStatement != null)
                {
                    elseStatement.Execute(rt);
                }
            }
        }
    }
}
