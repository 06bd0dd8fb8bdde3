/*
 * Script function that offsets a position by a distance along an angle. Execute reads a start
 * position, an angle such as CalcDirection returns, and a distance. It turns the angle into a
 * facing vector and moves the position along it by the distance. Value returns the new
 * FloatVector3.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 计算偏移位置
    /// </summary>
    [Document(Name = "CalcPos", Prototype = "CalcPos(var $pos, var $dir, var $distance)",
        Description = "计算偏移后的位置", Return = "位置信息FloatVector3",
        Parameters = "pos：原始位置，dir：方向，distance：偏移距离",
        Example = "CalcPos(GetUnitPos($caster), CalcDirection(GetUnitPos($caster), GetUnitPos($target)), 100)")]
    public class CalcPos : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Result of the last Execute; the default FloatVector3 until the first one.
        /// </summary>
        FloatVector3 pos;

        #region IFunction Members

        public object Value
        {
            get { return pos; }
        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            FloatVector3 oldPos;
            rt.GetParam<FloatVector3>(parameters[0], out oldPos);

            double dir;
            rt.GetParam<double>(parameters[1], out dir);

            double distance;
            rt.GetParam<double>(parameters[2], out distance);

            // The angle and distance arrive as doubles and are narrowed to float before the
            // geometry calls.
            pos = CGeometry2D.MoveByVec(oldPos, CGeometry2D.GetFaceVecByAngle((float)dir), (float)distance);
        }

        #endregion
    }
}
