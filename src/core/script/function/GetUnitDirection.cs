/*
 * Script function that returns the direction a unit faces, read as the float FaceTo of the unit's
 * Position. Init keeps one argument expression; Execute resolves it and caches the float, and
 * Value returns it.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 获得指定目标面向的脚本函数
    /// </summary>
    [DocumentAttribute(Name = "GetUnitDirection",
                       Prototype = "GetUnitDirection(var $unit)",
                       Description = "获得指定目标的面向",
                       Return = "方向float",
                       Parameters = "unit：需要获得面向的目标",
                       Example = "GetUnitDirection($caster)")]
    public class GetUnitDirection : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetUnitDirection() { }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            // A null unit gives 0.
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit == null)
            {
                dir = 0;
                return;
            }

            // FaceTo is copied when Execute runs, so later turns of the unit are not reflected
            // until Execute runs again.
            dir = unit.Position.FaceTo;
        }

        public object Value
        {
            get
            {
                return dir;
            }
        }

        private IExpression[] parameters;
        /// <summary>
        /// The resolved unit is kept in a field between calls, but only Execute reads it.
        /// </summary>
        private CUnit unit;
        private float dir;
    }
}
