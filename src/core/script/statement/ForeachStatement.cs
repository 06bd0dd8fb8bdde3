/*
 * Loop that binds a script variable to each element of an enumerable value and runs the body once
 * per element. Break ends the iteration, and Continue only ends the current element's pass.
 */
using System.Collections;
using core.script.expression;

namespace core.script.statement
{
    public class ForeachStatement : IStatement
    {
        private VarExpr variable;
        private IStatement stmt;
        private IExpression expr;

        public ForeachStatement(VarExpr variable, IExpression expr, IStatement stmt)
        {
            this.variable = variable;
            this.expr = expr;
            this.stmt = stmt;
        }

        public void Execute(Runtime rt)
        {
            // 将集合对象转换成可枚举对象
            IEnumerable enumer;
            // The value must implement IEnumerable; a null result makes the foreach below throw.
            rt.GetParam(expr, out enumer);
            // 将循环变量加入作用域
            variable.Execute(rt);
            // 对集合进行迭代
            foreach (object item in enumer)
            {
                // 设定循环变量的值
                rt.AddVar(variable, item);
                // 执行循环体
                stmt.Execute(rt);
                // break指令处理
                if (rt.Break)
                {
                    break;
                }
                // continue指令处理
                if (rt.Continue)
                {
                    // Cleared after each pass, so a continue in the body ends only that element's
                    // pass.
                    rt.Continue = false;
                }
            }
            // Flags are cleared so a break here does not stop the outer block; a return keeps Break.
            rt.Break = rt.Return;
            rt.Continue = false;
        }
    }
}
