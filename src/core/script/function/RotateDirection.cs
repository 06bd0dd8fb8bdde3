/*
 * Script function that turns a facing direction by an angle and returns the new direction. Execute
 * converts the direction to a face vector, rotates that vector about the origin and converts it
 * back. Value returns the last result as a double, or 0 before the first Execute.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    [Document(
		Name				= "RotateDirection",
		Prototype			= "RotateDirection(var $dir, var $angle)",
		Description			= "旋转角度",
		Return				= "方向float",
		Parameters			= "dir：原始方向，angle：角度",
		Example				= "RotateDirection(GetUnitDirection($caster), 30)"
	)]
	public class RotateDirection : IExpression, IFunction
    {
        private IExpression[] parameters;
		private float direction;
		public RotateDirection() { }

		public object Value { get { return (double)direction; } }
        public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;
			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			float dir;
			rt.GetParam<float>(parameters[0], out dir);
			int angle;
			rt.GetParam<int>(parameters[1], out angle);

			float res = dir;
			// An angle of 0 skips the round trip through the vector, so the input direction comes
			// back exactly as given.
			if (angle != 0)
			{
				CGeometry2D.CPoint faceVec = CGeometry2D.GetFaceVecByAngle(dir);
				faceVec = faceVec.RotateByPoint(CGeometry2D.ZERO, angle);

				res = CGeometry2D.GetAngleByFaceVec(faceVec);
			}
			direction = res;
		}
    }
}
