/*
 * Base for script functions whose effect can be reversed: subclasses supply Do, Undo, Init, Value
 * and Clone, and Execute runs Do and then passes this instance to rt.Trace, in that order.
 */
using System;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    public abstract class UndoableFunction : ICloneable, IFunction, IUndoableFunction
    {
        public abstract void Do(Runtime rt);

        public abstract void Undo(Runtime rt);

        public abstract bool Init(IExpression[] parameters);

        public abstract object Value
        {
            get;
        }

        public abstract object Clone();

        public void Execute(Runtime rt)
        {
            Do(rt);
            rt.Trace(this);
        }
    }
}
