/*
 * Script function that reads a unit's bounding-box radius: Execute resolves the single argument to
 * a CUnit, looks up its BoundingBox component, and stores box.Radius for Value to return as a
 * float.
 */
using GameCore;
using core.unit;

namespace core.script.function
{
    using core.unit;

    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "GetUnitRadius", Prototype = "GetUnitRadius(var $unit)",
        Description = "获得指定目标的包围盒半径", Return = "半径float", Parameters = "unit：需要获得半径的目标", Example = "GetUnitRadius($caster)")] 
    public class GetUnitRadius : IFunction
    {
        float radius;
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
            // Reset first, so both a missing unit and a unit with no BoundingBox component give 0
            // rather than the previous result.
            radius = 0;
            GameCore.CUnit unit;
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
            if (unit == null)
            {
                return;
            }
            // The as cast yields null when the component is absent or of another type, which the
            // check below handles.
            BoundingBox box = unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;

            if (box != null)
            {
                radius = box.Radius;
            }
        }

        #endregion

        public object Value
        {
            get { return this.radius; }
        }
    }
}
