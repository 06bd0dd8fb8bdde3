/*
 * Runtime form of an anonymous script function, carrying the captured variable statements with
 * their values from definition time, the parameter names, and the body. Do opens a scope, re-adds
 * each captured variable with its saved value, evaluates each argument and binds it to its
 * parameter name, runs the body, keeps ReturnValue as result, and leaves the scope.
 */
using System;

namespace core.script.function
{
    using expression;
    using statement;

    // 提供该接口的原因，还有算法上的一种考虑，就是函数在定义时和执行时，里面绑定的变量可能值是不一样的
    // 比如for循环里面定义的匿名函数，第一次定义时，参数i可能是1，第二次定义时，参数i可能是2
    // 因此这里保存了定义时的变量的值，到执行时，根据定义时的value来执行
    // 另外由于LambdaFunction类必需实现IFunction接口，因此在这里提供Init接口个 Value访问接口
    public class LambdaFunction : UndoableFunction
    {
        TableExpr table;
        VarExpr[] paramNames;       // 参数列表
        IExpression[] paramValues;  // 参数值
        IStatement stmt;            // 匿名函数语句块
        object result;              // 匿名函数return的值

        public LambdaFunction()
        {
            // Only the four-argument constructor gives a usable instance; this one throws.
            throw new Exception("Cannot use this directly!");
        }

        public LambdaFunction(TableExpr table, VarStatement[] capturedVars, VarExpr[] paramNames, IStatement stmt)
        {
            this.table = table;
            this.CapturedVars = capturedVars;
            this.paramNames = paramNames;
            this.stmt = stmt;
        }

        public VarStatement[] CapturedVars
        {
            get;
            private set;
        }

        /// <summary>
        /// Must be set before Do, with one value per entry of CapturedVars at the same index.
        /// </summary>
        public object[] CapturedValue
        {
            get;
            set;
        }

        #region IUndoableFunction 成员

        public override void Do(Runtime rt)
        {
            rt.EnterScope();

            // 把绑定的变量重新设置为创建时的值
            for (int depth = 0; depth < CapturedVars.Length; depth++)
            {
                // Depth is set to 0 only when AddVar reports that it added the variable.
                if (rt.AddVar(CapturedVars[depth].Variable, CapturedValue[depth]))
                {
                    CapturedVars[depth].Variable.Depth = 0;
                }
            }
            
            // 参数设置为传入值
            for (int i = 0; i < paramNames.Length; i++)
            {
                // The argument expression runs before its name expression, and both before AddVar
                // binds the value into the new scope.
                paramValues[i].Execute(rt);
                paramNames[i].Execute(rt);
                rt.AddVar(paramNames[i], paramValues[i].Value);
            }

            // 执行匿名函数代码
            stmt.Execute(rt);
            // Break and Return are cleared so that a return inside the body does not stop the
            // caller's loop.
            rt.Break = false;
            rt.Return = false;
            result = rt.ReturnValue;
            rt.LeaveScope();
        }

        public override void Undo(Runtime rt)
        {
            
        }

        #endregion

        #region IFunction 成员

        public override bool Init(IExpression[] parameters)
        {
            // A lambda with no parameter names accepts any argument count; otherwise the count
            // must match, e.g. two names and three arguments returns false.
            if (paramNames.Length > 0 && parameters.Length != paramNames.Length)
                return false;
            this.paramValues = parameters;
            return true;
        }

        #endregion

        #region IExpression 成员

        public override object Value
        {
            get { return result; }
        }

        #endregion

        public override object Clone()
        {
            // The copy shares the table, captured arrays, parameter arrays and body with this
            // instance rather than duplicating them.
            LambdaFunction lambda = new LambdaFunction(this.table, this.CapturedVars, this.paramNames, this.stmt);
            lambda.paramValues = this.paramValues;
            lambda.result = this.result;
            lambda.CapturedValue = this.CapturedValue;
            return lambda;
        }
    }
}
