/*
 * Script function that returns the distance between two FloatVector3 positions, computed by
 * CGeometry2D.Distance. Init needs exactly two arguments. Execute reads both positions and stores
 * the result, and Value returns whatever the last Execute stored, 0 before any.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    /// <summary>
    /// 计算两坐标点之间的距离
    /// </summary>
    [Document(Name = "CalcDistance", Prototype = "CalcDistance(var $pos1, var $pos2)",
        Description = "计算两坐标点之间的距离", Return = "距离数值",
        Parameters = "pos1：位置1，pos2：位置2", 
        Example = "CalcDistance(GetUnitPos($caster), GetUnitPos($target))")]
    public class CalcDistance : IFunction
    {
        IExpression[] parameters;
        /// <summary>
        /// Holds the last result. Unlike CalcUnitDistance, this distance is between raw positions,
        /// with no radius subtracted.
        /// </summary>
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
            FloatVector3 pos1;
            rt.GetParam<FloatVector3>(parameters[0], out pos1);

            FloatVector3 pos2;
            rt.GetParam<FloatVector3>(parameters[1], out pos2);

            distance = CGeometry2D.Distance(pos1, pos2);
        }

        #endregion
    }
}
