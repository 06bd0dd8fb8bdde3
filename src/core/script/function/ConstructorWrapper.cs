/*
 * Exposes a reflected .NET constructor as a script function. An instance is built with a
 * ConstructorInfo and its parameter types. Init accepts any argument list. Execute evaluates each
 * argument and converts it with Convert.ChangeType when it is not already an instance of the
 * declared type. It then invokes the constructor and stores the new object as Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using core.trigger;
using core.buff;
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    public class ConstructorWrapper : IFunction
    {
        ConstructorInfo ctor;
        IExpression[] parameters;
        Type[] paramTypes;
        object result;

        public ConstructorWrapper()
        {
            // The parameterless constructor always throws, so usable instances only come from the
            // two-argument one.
            throw new System.Exception("Cannot use this directly!");
        }

        public ConstructorWrapper(ConstructorInfo ctor, Type[] paramTypes)
        {
            this.ctor = ctor;
            this.paramTypes = paramTypes;
        }

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            List<object> ctorParams = new List<object>();

            // With null or no arguments, the constructor is invoked with an empty array.
            if (parameters != null && parameters.Length > 0)
            {
                int i = 0;
                foreach (var p in parameters)
                {
                    object ctorParam;
                    rt.GetParam<object>(p, out ctorParam);

                    // Arguments are matched to paramTypes by position, so they must come in the
                    // constructor's order.
                    Type paramType = this.paramTypes[i++];
                    // For example, a double 3.0 for an Int32 parameter is not an instance, so
                    // ChangeType gives 3. A value already of the type passes through unchanged.
                    ctorParams.Add(paramType.IsInstanceOfType(ctorParam) ? ctorParam : Convert.ChangeType(ctorParam, paramType));
                }
            }

            result = ctor.Invoke(ctorParams.ToArray());
        }

        #endregion
    }
}
