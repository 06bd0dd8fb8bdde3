/*
 * Script predicate for whether a unit is in a given EUnitStatus: Execute resolves the first
 * argument to a CUnit, gets its UnitStatus component, reads the second argument as an EUnitStatus,
 * and takes result from the component's indexer for that status.
 */
using GameCore;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "HasStatus", Prototype = "HasStatus(var $unit, var $status)",
        Description = "判断目标是否处于某种状态", Return = "true: 是，false: 否",
        Parameters = "unit: 目标，status: EUnitStatus状态类型", Example = "HasStatus($caster, EUnitStatus.Stun)")]
    public class HasStatus : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Result of the latest Execute, read through Value as a boxed bool.
        /// </summary>
        bool result;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        public object Value
        {
            get { return result; }
        }

        #region IStatement 成员

        /// <summary>
        /// result is only set from the unit's Status component; otherwise it is false.
        /// </summary>
        public void Execute(Runtime rt)
        {
            result = false;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                UnitStatus status = unit.GetComponent(EUnitComponentType.Status) as UnitStatus;
                if (status != null)
                {
                    EUnitStatus us;
                    // The status argument is only evaluated when the unit has a Status component.
                    rt.GetParam<EUnitStatus>(parameters[1], out us);

                    result = status[us];
                }
            }
        }

        #endregion
    }
}
