/*
 * Script function that attaches a trigger to a buff: Execute resolves the first argument to an
 * IBuffWrapper and, only when it exists and is not Resetting, resolves the second argument to a
 * Trigger and calls InstallTrigger with it. Value is always null.
 */
using GameCore;
using core.buff;
using core.trigger;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "InstallBuffTrigger", Prototype = "InstallBuffTrigger(var $buff, var $trigger)",
        Description = "安装Buff触发器", Parameters = "buff: 要安装到的Buff；trigger: 触发器",
        Example="InstallBuffTrigger($buff, CreateTrigger(CreateTimerTrigger(0), -1, 0, -1, null, <>(){}))")]
    public class InstallBuffTrigger : IFunction
    {
        private IExpression[] parameters;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        #region IExpression 成员

        public object Value
        {
            get { return null; }
        }

        #endregion

        #region 成员

        public void Execute(Runtime rt)
        {
            IBuffWrapper buff = null;
            rt.GetParam<core.buff.IBuffWrapper>(parameters[0], out buff);
            if (buff != null &&
                !buff.Resetting)
            {
                core.trigger.Trigger trigger;
                // The trigger expression is evaluated only in this branch, so a missing or
                // resetting buff never runs it.
                rt.GetParam<core.trigger.Trigger>(parameters[1], out trigger);
                buff.InstallTrigger(trigger);
            }
        }

        #endregion
    }
}
