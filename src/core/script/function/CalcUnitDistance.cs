/*
 * Script function that measures the gap between two units' edges instead of their centres. Execute
 * starts from the distance between the two position coordinates. It subtracts each unit's
 * bounding-box radius when that unit has a BoundingBox component and clamps the result at 0, so
 * overlapping units read as touching. If either unit is null, the result is -1.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 计算两Unit之间的距离
    /// </summary>
    [Document(Name = "CalcUnitDistance", Prototype = "CalcUnitDistance(var $unit1, var $unit2)",
        Description = "计算两Unit之间的距离，即中心点距离减去两个包围盒半径，如果有重叠，距离算作0", Return = "距离数值",
        Parameters = "unit1: 单位1，unit2: 单位2",
        Example = "CalcUnitDistance($caster, $target)")]
    public class CalcUnitDistance : IFunction
    {
        IExpression[] parameters;
        double distance;

        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public object Value
        {
            get { return distance; }
        }

        public void Execute(Runtime rt)
        {
            // -1 marks a missing unit. It cannot arise from a real measurement, because those are
            // clamped to at least 0.
            distance = -1;

            CUnit unit1;
            rt.GetParam<CUnit>(parameters[0], out unit1);
            CUnit unit2;
            rt.GetParam<CUnit>(parameters[1], out unit2);

            if (unit1 == null || unit2 == null)
            {
                return;
            }

            distance = CGeometry2D.Distance(unit1.Position.Coordinate, unit2.Position.Coordinate);
            // A unit without a BoundingBox counts as a point, so only the other radius, or
            // neither, is subtracted.
            BoundingBox bbox1 = unit1.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            BoundingBox bbox2 = unit2.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            if (bbox1 != null)
            {
                distance -= bbox1.Radius;
            }

            if (bbox2 != null)
            {
                distance -= bbox2.Radius;
            }

            // For example, centres 10 apart with radii 3 and 4 give 3, while radii 6 and 5 give
            // -1, which is clamped to 0.
            if (distance < 0)
            {
                distance = 0;
            }
        }

        #endregion
    }
}
