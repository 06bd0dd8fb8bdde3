/*
 * Script function that returns the facing angle of the line from one position to another, ignoring
 * the third axis. Execute converts both FloatVector3 arguments to 2D points and builds a line. It
 * shifts the line to the origin to get a direction vector and turns that vector into an angle.
 * CalcPos accepts this angle as its dir argument.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 计算方向
    /// </summary>
    [Document(Name = "CalcDirection", Prototype = "CalcDirection(var $startPos, var $endPos)",
        Description = "计算从startPos到endPos两个坐标点的连线方向", Return = "方向float",
        Parameters = "startPos：开始位置，endPos：结束位置",
        Example = "CalcDirection(GetUnitPos($caster), GetUnitPos($target))")]
    public class CalcDirection : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Stored as float by Execute. Value widens it to double, the numeric type the other Calc
        /// functions hand back.
        /// </summary>
        float direction;

        #region IFunction Members

        public object Value
        {
            get
            {
                return (double)direction;
            }
        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            FloatVector3 startPos;
            rt.GetParam<FloatVector3>(parameters[0], out startPos);

            FloatVector3 endPos;
            rt.GetParam<FloatVector3>(parameters[1], out endPos);

            // Order matters: the line runs from startPos to endPos, so swapping the arguments
            // gives the opposite direction.
            CGeometry2D.CLine line = new CGeometry2D.CLine(CGeometry2D.FloatV3ToPoint2(startPos), CGeometry2D.FloatV3ToPoint2(endPos));
            CGeometry2D.CPoint p = CGeometry2D.MoveLineToOrig(line);
            direction = CGeometry2D.GetAngleByFaceVec(p);
        }

        #endregion
    }
}
