/*
 * Wraps a fixed value of any type as an expression whose Execute does nothing.
 */
using System;

namespace core.script.expression
{
    public class ExpressionWrapper<T> : IExpression, statement.IStatement
    {
        T value;
        public ExpressionWrapper(T t)
        {
            value = t;
        }

        public object Value
        {
            get { return value; }
        }

        public override bool Equals(object obj)
        {
            if (obj is ExpressionWrapper<T>)
            {
                ExpressionWrapper<T> ew = obj as ExpressionWrapper<T>;
                // Two wrappers of the same type are equal when their values are equal, and the
                // hash matches the value's hash, so wrappers can serve as dictionary keys.
                return Value.Equals(ew.Value);
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public void Execute(Runtime rt)
        {
        }
    }
}
