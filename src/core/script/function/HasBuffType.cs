/*
 * Script predicate for whether a unit holds any buff of a given type: the first argument is
 * resolved to a CUnit, its BuffList component is fetched, the second argument is read as a ushort
 * type, and result becomes true when FindBuffByType finds a buff.
 */
using GameCore;
using core.buff;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "HasBuffType", Prototype = "HasBuffType(var $unit, var $bufftype)",
        Description = "目标是否拥有某类型的buff", Return = "true: 是，false: 否",
        Parameters = "unit: 目标，bufftype: buff类型", Example = "HasBuffType($target, 1)")]
    public class HasBuffType : IFunction
    {
        IExpression[] parameters;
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
        /// result is reset first, so a missing unit or BuffList yields false.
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
                    // The type is read as ushort, the same width HasBuffID uses for IDs, and its
                    // argument is evaluated only once a BuffList exists.
                    rt.GetParam<ushort>(parameters[1], out id);

                    result = buffList.FindBuffByType(id) != null;
                }
            }
        }

        #endregion
    }
}
