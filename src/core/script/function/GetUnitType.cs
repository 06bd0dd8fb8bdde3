/*
 * Script function that returns a unit's EUnitType: Init requires exactly one argument expression,
 * Execute resolves it to a CUnit and stores its UnitType, and Value returns that enum.
 */
using GameCore;
using core.unit;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "GetUnitType", Prototype = "GetUnitType(var $unit)",
        Description = "获得目标的类型", Return = "EUnitType枚举",
        Parameters = "$unit: 要获取的目标", Example = "GetUnitType($target)")]
    public class GetUnitType : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Holds the type from the latest Execute, or the EUnitType default when the argument gave
        /// no unit.
        /// </summary>
        EUnitType unitType;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        public object Value
        {
            get { return unitType; }
        }

        #region IStatement 成员

        /// <summary>
        /// The unit is dereferenced only when the argument resolves to a unit.
        /// </summary>
        public void Execute(Runtime rt)
        {
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);

            unitType = unit != null ? unit.UnitType : default(EUnitType);
        }

        #endregion
    }
}
