/*
 * Script function that creates a BuffStartingTrigger over a unit's buff list. Init needs exactly
 * three arguments. Execute clears the previous trigger and reads the unit. If the unit is present
 * and has a BuffList component, it reads a UInt16 buff ID and a UInt32 type and builds the trigger
 * on that list. Otherwise Value stays null.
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
    /// 创建buff开始效果前触发器
    /// </summary>
    [Document(Name = "CreateBuffStartingTrigger", Prototype = "CreateBuffStartingTrigger(var $unit, var $id, var $type)",
        Description = "创建buff开始效果前触发器", Return = "触发器对象",  Parameters = "unit: 目标，id: buff的id（0表示所有）；type: buff的类型（0表示所有）",
        Example = "CreateBuffStartingTrigger($target, 0, 1)")]
    public class CreateBuffStartingTrigger : IFunction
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
            // Reset first, so a missing unit or buff list leaves Value null instead of an older
            // trigger.
            trigger = null;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    UInt16 buffID;
                    // ID and type are read only once a buff list exists, so their expressions are
                    // skipped for a unit without one.
                    rt.GetParam<UInt16>(parameters[1], out buffID);

                    UInt32 buffType;
                    rt.GetParam<UInt32>(parameters[2], out buffType);

                    trigger = new BuffStartingTrigger(buffList, buffID, buffType);
                }
            }
        }

        #endregion
    }
}
