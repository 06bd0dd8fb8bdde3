/*
 * Script function that forwards a call to a Lua function through the core. The first argument is
 * the function name. Any remaining arguments are evaluated in order as plain objects and passed as
 * an array. Value is the first value returned, or null when the call returns null or an empty
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 调用Lua脚本
    /// </summary>
    [Document(Name = "CallLua", Prototype = "CallLua(var $functionName, ...)",
        Description = "调用Lua脚本", Return = "Lua返回结果",
        Parameters = "functionName: Lua脚本函数名，...：参数",
        Example = "CallLua(\"LuaAttack\", $caster, $target, $damage, $type, $present, $result)")]
    public class CallLua : IFunction
    {
        IExpression[] exprs;
        object result;

        public bool Init(IExpression[] parameters)
        {
            this.exprs = parameters;
            // Any count of one or more is accepted. Zero fails, because index 0 must hold the
            // function name.
            return this.exprs.Length > 0;
        }

        public void Execute(Runtime rt)
        {
            string functionName;
            rt.GetParam<string>(this.exprs[0], out functionName);
            List<object> funcParams = new List<object>();
            foreach (var expr in this.exprs.Skip(1))
            {
                object funcParam;
                rt.GetParam<object>(expr, out funcParam);
                funcParams.Add(funcParam);
            }

            object[] ret = CSingletonCore.Instance().Core.CallLuaFunction(functionName, funcParams.ToArray());
            // Cleared on every Execute, so a call that returns nothing does not leave the previous
            // result in Value.
            result = null;
            if (ret != null && ret.Length > 0)
            {
                result = ret[0];
            }

            OBBENOR.CLogProcessor.Instance().LOG_DBG("Call lua function {0}", functionName);
        }

        public object Value { get { return result; } }
    }
}
