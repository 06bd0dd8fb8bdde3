/*
 * Script predicate that tells whether a unit currently carries a buff with a given ID: Execute
 * resolves the first argument to a CUnit, fetches its BuffList component, reads the second
 * argument as a ushort ID, and sets result to whether FindBuffByID returns a buff.
 */
using GameCore;
using core.buff;
using core.unit;
using core.process;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "HasBuffID", Prototype = "HasBuffID(var $unit, var $buffid)",
        Description = "目标是否拥有某ID的buff", Return = "true: 是，false: 否",
        Parameters = "unit: 目标，buffid: buff ID", Example = "HasBuffID($target, 1)")]
    public class HasBuffID : IFunction
    {
        IExpression[] parameters;
        bool result;

        #region IFunction 成员

        /// <summary>
        /// Accepts exactly two argument expressions, the unit then the buff ID.
        /// </summary>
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
            get { return result; }
        }

        #endregion

        #region IStatement 成员

        /// <summary>
        /// result is only set from the buff lookup when both the unit and its BuffList exist;
        /// otherwise Value is false.
        /// </summary>
        public void Execute(Runtime rt)
        {
            result = false;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit != null)
            {
                BuffList buffList = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (buffList != null)
                {
                    ushort id;
                    // The ID argument is evaluated only after the unit and its BuffList are found,
                    // so with no unit its expression is never run.
                    rt.GetParam<ushort>(parameters[1], out id);

                    result = buffList.FindBuffByID(id) != null;
                }
            }
        }

        #endregion
    }
}
