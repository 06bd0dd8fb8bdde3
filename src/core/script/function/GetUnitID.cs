/*
 * Script function GetUnitID: Init accepts exactly one argument expression, and each Execute
 * resolves it through the runtime to a CUnit and stores that unit's UnitID, which Value then
 * returns as a uint.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    // GetUnitID函数(var $unit)
    // 参数：unit：需要获得的目标
    // 返回值: 单位ID
    // 示例：GetUnitID($caster)

    [DocumentAttribute(Name = "GetUnitID", Prototype = "GetUnitID(var $unit)",
        Description = "获得指定目标的ID", Return = "Unit ID", Parameters = "unit：需要获得的目标", Example = "GetUnitID($caster)")]
    public class GetUnitID : IFunction
    {
        IExpression[] parameters;    // 参数表达式
        /// <summary>
        /// Result of the latest Execute; 0 before the first call and whenever the argument does not
        /// resolve to a unit.
        /// </summary>
        uint unitID;
        #region IFunction 成员
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }
        #endregion

        #region IExpression 成员

        public object Value
        {
            get { return unitID; }
        }

        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            unitID = 0;

            GameCore.CUnit unit;
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
            // A missing unit keeps the 0 set above.
            if (unit != null)
                unitID = unit.UnitID;
        }

        #endregion
    }
}
