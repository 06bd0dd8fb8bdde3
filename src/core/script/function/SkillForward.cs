/*
 * Script function that moves a caster forward by posting a SkillForwardMessage with a destination
 * point. Execute evaluates all five arguments and may scale the distance by the caster's forward
 * coefficient attribute. It then finds the destination by moving the current coordinate along the
 * face vector for dir, and logs the old and new points. Value returns the distance after scaling,
 * as a float.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.process;
using core.skill;
using core.unit;

using GameCore;
namespace core.script.function
{
	[Document(
		Name				= "SkillForward",
		Prototype			= "SkillForward(var $caster, var $distance, var $duration, var $dir, var $forwardThrough)",
		Description			= "技能前移",
		Parameters			= "caster: 施法者，distance: 前移距离，duration: 前移时间，dir: 方向，forwardThrough: 是否穿越目标",
		Example				= "SkillForward($caster, 10, 1000, 0, false)"
		)]
	public class SkillForward : IExpression, IFunction
	{
		private double distance;

        private IExpression[] parameters;

        public SkillForward() { }

        public bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 5)
				return false;
			this.parameters = parameters;
			return true;
        }

		public void Execute(Runtime rt)
		{
			CUnit caster;
			rt.GetParam<CUnit>(parameters[0], out caster);
			rt.GetParam<double>(parameters[1], out distance);
			float duration;
			rt.GetParam<float>(parameters[2], out duration);
			double dir;
			rt.GetParam<double>(parameters[3], out dir);
			bool forwardThrough;
			rt.GetParam<bool>(parameters[4], out forwardThrough);

			IAttributes attributes = caster.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			// A coefficient of 10000 is treated as no change, so the current process is looked up
			// only for other values.
			if (null != attributes && attributes[EAttribute.ATTR_SKILL_FORWARD_COEF] != 10000)
			{
				CastSkillProcess skillProc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess as CastSkillProcess;

                // Dividing by 10000.0 keeps the ratio in double. Coefficient 12000 and distance 10
                // give 12, where integer division would give a ratio of 1 and leave 10.
                if (null != skillProc && skillProc.Skill.CanChangeForward)
					distance *= attributes[EAttribute.ATTR_SKILL_FORWARD_COEF] / 10000.0;
            }

			// oldCoord is used only in the log line.
			CGeometry2D.CPoint oldCoord = new CGeometry2D.CPoint(caster.Position.Coordinate);
			FloatVector3 newCoord =
				CGeometry2D.MoveByVec(caster.Position.Coordinate,
				CGeometry2D.GetFaceVecByAngle((float)dir),
				(float)distance);

			SkillForwardMessage skillFwdMsg = 
				new SkillForwardMessage(caster, newCoord, duration, forwardThrough);
			caster.Core.MessageDispatcher.PostMessage(skillFwdMsg);
			OBBENOR.CLogProcessor.Instance().LOG_DBG(
				"Skill forward {5}, Unit {0}, [{1}, {2}] --> [{3}, {4}], dir {6}", caster.UnitID, oldCoord.x, oldCoord.y,
				newCoord.m_fX, newCoord.m_fZ, distance, dir);
		}

		public object Value { get { return (float)distance; } }
	}
}
