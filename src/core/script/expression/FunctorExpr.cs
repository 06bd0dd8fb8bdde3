/*
 * Holds an already resolved function object and returns it as Value; Execute does nothing to it.
 */
namespace core.script.expression
{
    public class FunctorExpr : IExpression, statement.IStatement
    {
        function.IFunction functor;

        public FunctorExpr(function.IFunction functor)
        {
            this.functor = functor;
        }

        public object Value
        {
            get { return functor; }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
