/*
 * Script function that turns a unit toward a direction by asking its core's path manager for a
 * rotation. Both arguments are evaluated before the null check, and a null unit makes the call a
 * no-op. Value is always null.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.process;
using core.unit;
using core.skill;


namespace core.script.function
{
	[Document(
		Name				= "SetUnitDirection",
		Prototype			= "SetUnitDirection(var $unit, var $dir)",
		Description			= "设置目标的面向",
		Parameters			= "unit：要设置的目标，dir：需要的方向",
		Example				= "SetUnitDirection($caster, GetUnitDirection($target))"
	)]
	public class SetUnitDirection : IExpression, IFunction
	{
        private IExpression[] parameters;
        public SetUnitDirection() { }

		public object Value { get { return null; } }
        public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;
			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			CUnit unit;
			rt.GetParam<CUnit>(parameters[0], out unit);
			float dir;
			rt.GetParam<float>(parameters[1], out dir);

			if (null != unit)
			{
				unit.Core.PathMgr.RequestRotate(unit, dir, false);
			}
		}
	}
}
