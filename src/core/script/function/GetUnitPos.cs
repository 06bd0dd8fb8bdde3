/*
 * Script function returning a unit's position: Init takes exactly one argument expression, Execute
 * resolves it to a CUnit and copies Position.Coordinate into pos, and Value hands back that
 * FloatVector3 boxed as object.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    // GetUnitPos(var $unit)
    // 参数：unit：需要获得位置的目标
    // 返回值:位置信息FloatVector3
    // 示例：GetUnitPos($caster)

    [DocumentAttribute(Name = "GetUnitPos", Prototype = "GetUnitPos(var $unit)",
        Description = "获得指定目标的位置", Return = "位置信息FloatVector3", Parameters = "unit：需要获得位置的目标", Example = "GetUnitPos($caster)")] 
    public class GetUnitPos : IFunction
    {
        /// <summary>
        /// Holds the unit resolved by the most recent Execute; it is overwritten on every call,
        /// including with null.
        /// </summary>
        CUnit unit;
        FloatVector3 pos;
        private IExpression[] parameters;    // 参数表达式
        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
                return false;

            this.parameters = parameters;

            return true;
        }
        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            rt.GetParam<GameCore.CUnit>(parameters[0], out this.unit);
            // With no unit, pos is reset, so Value holds no position from an earlier call.
            if (this.unit == null)
            {
                this.pos = default(FloatVector3);
                return;
            }
            this.pos = this.unit.Position.Coordinate;
        }

        #endregion

        /// <summary>
        /// Meant to be read after Execute; before any Execute it is the default FloatVector3.
        /// </summary>
        public object Value
        {
            get { return this.pos; }
        }
    }
}
