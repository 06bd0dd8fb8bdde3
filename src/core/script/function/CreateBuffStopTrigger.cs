/*
 * Script function that creates a BuffStoppedTrigger over a unit's buff list. Init needs exactly
 * three arguments. Execute clears the previous trigger and reads the unit. When the unit has a
 * BuffList component, it reads the buff ID and type as UInt16 and builds the trigger on that list.
 * Otherwise Value is null.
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
    using core.unit;

    /// <summary>
    /// 创建buff结束（不存在）触发器
    /// </summary>
    [Document(Name = "CreateBuffStopTrigger", Prototype = "CreateBuffStopTrigger(var $unit, var $id, var $type)",
        Description = "创建buff结束（不存在）触发器", Return = "触发器对象", Parameters = "unit: 目标，id: buff的id（0表示所有）；type: buff的类型（0表示所有）",
        Example = "CreateBuffStopTrigger($target, 0, 1)")]
    public class CreateBuffStopTrigger : IFunction
    {
        private IExpression[] parameters;
        private Trigger trigger;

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
            get { return trigger; }
        }

        public void Execute(Runtime rt)
        {
            // Reset first, so an early exit never reports a trigger from an earlier Execute.
            trigger = null;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    UInt16 buffID;
                    rt.GetParam<UInt16>(parameters[1], out buffID);

                    UInt16 buffType;
                    // The type is read as UInt16 here, while the started and starting variants
                    // read it as UInt32.
                    rt.GetParam<UInt16>(parameters[2], out buffType);

                    trigger = new BuffStoppedTrigger(buffList, buffID, buffType);
                }
            }
        }

        #endregion
    }
}
