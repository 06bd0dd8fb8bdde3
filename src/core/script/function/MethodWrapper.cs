/*
 * Reflection bridge that lets a script call a method of a wrapped object: Init keeps the argument
 * expressions, and Execute evaluates each, converts it to the declared parameter type, picks the
 * target instance, and calls MethodInfo.Invoke, storing the return value for Value.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace core.script.function
{
    using System.Reflection;

    using GameCore;
    using core.skill;
    using core.process;
    using core.unit;
    using core.trigger;

    using script.expression;
    using script.statement;

    // 这个类是用于实现包裹类方法执行时的问题，因为执行方法时，我们通过传参方式，向方法传入了一个MethodWwrapper对象
    // 因此需要这样的一个类，能够提供调用目标成员方法的工具。本质上原理就是利用反射
    public class MethodWrapper : IFunction
    {
        /// <summary>
        /// Fixed target set by the three-argument constructor; exprObj, when set, replaces it on
        /// each call.
        /// </summary>
        object obj;
        TableExpr table;
        /// <summary>
        /// Evaluated anew on every Execute, so the call goes to whatever object the expression
        /// yields at that moment.
        /// </summary>
        IExpression exprObj;
        MethodInfo method;
        IExpression[] parameters;
        Type[] paramTypes;
        object result;

        public MethodWrapper()
        {
            throw new Exception("Cannot use this directly!");
        }

        public MethodWrapper(object obj, MethodInfo method, Type[] paramTypes)
        {
            this.obj = obj;
            this.method = method;
            this.paramTypes = paramTypes;
        }

        public MethodWrapper(TableExpr table, IExpression exprObj, MethodInfo method, Type[] paramTypes)
        {
            this.table = table;
            this.exprObj = exprObj;
            this.method = method;
            this.paramTypes = paramTypes;
        }

        #region IFunction 成员

        /// <summary>
        /// 保存参数
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;
            return true;
        }

        #endregion

        #region IExpression 成员
        public object Value
        {
            get { return result; }
        }

        #endregion

        #region IStatement 成员

        /// <summary>
        /// 通过反射执行包裹类的对象接口
        /// </summary>
        /// <param name="rt"></param>
        public void Execute(Runtime rt)
        {
            List<object> paramList = new List<object>();
            if (parameters != null && parameters.Length > 0)
            {
                int i = 0;
                foreach (IExpression expr in parameters)
                {
                    object value;
                    rt.GetParam<object>(expr, out value);
                    // paramTypes is indexed in step with the arguments, so it needs at least as
                    // many entries as there are argument expressions.
                    Type paramType = paramTypes[i++];
                    // Values already of the parameter type pass unchanged; others go through
                    // Convert.ChangeType, e.g. a double 2.0 for an int parameter becomes 2.
                    paramList.Add(paramType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, paramType));
                }
            }

            object instance = obj;

            if (exprObj != null)
            {
                exprObj.Execute(rt);
                instance = exprObj.Value;
            }

            result = method.Invoke(instance, paramList.ToArray());
        }

        #endregion
    }
}
