/*
 * Script function that advances an IEnumerator held in its single argument and reports through
 * Value whether another element exists.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    public class MoveNext : IFunction
    {
        bool result;
        private IExpression[] parameters;    // 参数

        public MoveNext()
        {
        }

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;
            this.parameters = parameters;
            return true;
        }

        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            System.Collections.IEnumerator iter;
            rt.GetParam<System.Collections.IEnumerator>(parameters[0], out iter);
            // The runtime's Restart flag is consumed here: it is cleared and the enumerator reset,
            // so the MoveNext below starts again from the first element.
            if (rt.Restart)
            {
                rt.Restart = false;
                iter.Reset();
            }
            result = iter.MoveNext();
        }

        public object Value
        {
            get { return result; }
        }

        #endregion
    }
}
