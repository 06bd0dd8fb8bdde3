/*
 * User-defined script function that acts as both the function body and its call site. Init stores
 * the argument expressions and sizes the value buffer, so it must run before Execute. Execute
 * evaluates the arguments, opens a new scope, binds each parameter, runs the body, takes
 * rt.ReturnValue as the result and leaves the scope.
 */
using core.script.expression;
using core.script.function;

namespace core.script.statement
{
    public class FunctionStatement : IExpression, IFunction
    {
        private VarExpr[] paramNames;
        private IExpression[] paramValues;
        private object[] values;
        private object result;

        public FunctionStatement(string name, VarExpr[] paramNames, IStatement stmt)
        {
            this.paramNames = paramNames;
            this.Statement = stmt;
        }

        public IStatement Statement { get; set; }

        #region IStatement Members

        public void Execute(Runtime rt)
        {
            // 计算所有参数的值
            for (int i = 0; i < paramValues.Length; i++)
            {
                // Arguments are evaluated before EnterScope, so they see the caller's variables,
                // not the parameters being bound.
                paramValues[i].Execute(rt);
                values[i] = paramValues[i].Value;
            }
            // 将所有参数加入变量表
            rt.EnterScope();
            for (int i = 0; i < paramNames.Length; i++)
            {
                paramNames[i].Execute(rt);
                rt.AddVar(paramNames[i], values[i]);
            }
            // 执行方法
            Statement.Execute(rt);
            // The result is whatever rt.ReturnValue holds after the body, which a ReturnStatement
            // sets when one runs.
            Value = rt.ReturnValue;
            rt.LeaveScope();

            // Return works by setting Break and Return, so both are cleared here to keep them from
            // stopping the caller's block.
            rt.Break = false;
            rt.Return = false;
        }

        public bool Init(IExpression[] parameters)
        {
            // The argument count must equal the parameter count exactly; there are no optional
            // parameters.
            if (parameters.Length != paramNames.Length)
            {
                return false;
            }
            paramValues = parameters;
            values = new object[parameters.Length];
            return true;
        }
        #endregion

        #region IExpression Members


        public object Value
        {
            get { return result; }
            set { result = value; }
        }

        #endregion
    }
}
