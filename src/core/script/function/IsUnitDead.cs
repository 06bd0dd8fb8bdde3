/*
 * Script predicate for whether a unit is dead: Execute resolves its one argument to a CUnit,
 * fetches the Attribute component as IAttributes and copies IsDead into result, which Value
 * returns.
 */
using System;

using GameCore;

namespace core.script.function
{
    using core.unit;

    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "IsUnitDead", Prototype = "IsUnitDead(var $unit)",
        Description = "判断目标是否死亡", Return = "true: 是，false: 否", Parameters = "unit: 目标", Example = "IsUnitDead($target)")]
    public class IsUnitDead : IFunction
    {
        /// <summary>
        /// Overwritten on every Execute, either by IsDead or by false for a missing unit.
        /// </summary>
        bool result;
        private IExpression[] parameters;
        #region IFunction 成员

        /// <summary>
        /// Exactly one argument expression is accepted; any other count makes Init return false.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        #region IStatement 成员

        /// <summary>
        /// A missing unit gives false; a found unit must have its Attribute component.
        /// </summary>
        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit == null)
            {
                result = false;
                return;
            }
            IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

            result = attr.IsDead;
        }

        #endregion

        public object Value
        {
            get { return result; }
        }
    }
}
