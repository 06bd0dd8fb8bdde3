/*
 * Script function that fetches a buff by ID from the buff manager and attaches script functions
 * for its duration and its effect. Init needs exactly three arguments. Execute reads a UInt16 ID
 * and two IFunction arguments, gets the buff through GetBuff, and overwrites its Duration and
 * Action with them. Value returns that buff.
 */
namespace core.script.function
{
    using GameCore;
    using core.skill;
    using core.script.expression;
    using System;
    using core.script.statement;
    using core.trigger;
    using core.buff;


		[Document(Name = "CreateBuff", Prototype = "CreateBuff(var $id, var $duration, var $effect)",
		Description = "创建Buff", Return = "Buff对象", Parameters = "id: buff的id；duration: 持续时间函数；effect: 效果函数",
		Example = "CreateBuff(1, <>(){return 1000;}, <>(){})")]
    class CreateBuff : IFunction
    {
        IExpression[] parameters;
        Buff buff;

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get
            {
                return buff;
            }
        }

        public void Execute(Runtime rt)
        {
            // Cleared first, so if fetching or setting up the buff throws, Value reads null
            // instead of a buff from an earlier Execute.
            buff = null;

            UInt16 id = 0;
            rt.GetParam<UInt16>(parameters[0], out id);            

            IFunction duration;
            rt.GetParam<IFunction>(parameters[1], out duration);

            IFunction effect;
            rt.GetParam<IFunction>(parameters[2], out effect);

            buff = CSingletonCore.Instance().Core.BuffManager.GetBuff(id);
            // Both assignments replace whatever Duration and Action the fetched buff held before.
            buff.Duration = duration;
            buff.Action = effect;
        }

        #endregion
    }
}
