/*
 * Script function that starts a charge by posting a SkillChargeMessage, either toward a target or
 * freely when the type is ESCT_FREE. Init takes five to seven arguments. When they are left out,
 * the type defaults to ESCT_SPEED and the maximum time to -1. Every argument is evaluated first.
 * The message is posted only for a non-null caster that has a target or is making a free charge.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.buff;
using core.process;
using core.unit;
using core.skill;

namespace core.script.function
{
	[Document(
		Name				= "SkillCharge",
		Prototype			= "SkillCharge(var $caster, var $target, var $checkBBox, var $timeOrSpeed, var $skillID, var $type, var $maxTime)",
		Description			= "技能冲锋",
		Parameters			= "caster: 施法者，target: 冲向的目标，checkBBox: 是否冲到边缘，timeOrSpeed: 时间或者速度，skillID: 冲到目标时放的技能，type: 冲锋类型（定时或者定速），maxTime: 最大时间",
		Example				= "SkillCharge($caster, $target, true, 100, 1001, ESkillChargeType.ESCT_SPEED, 1000)"
		)]
	public class SkillCharge : IExpression, IFunction
	{
        private IExpression[] parameters;

        public SkillCharge() { }

		public object Value { get { return null; } }
        public bool Init(IExpression[] parameters)
        {
			if (parameters.Length < 5 || parameters.Length > 7)
				return false;
			this.parameters = parameters;
			return true;
        }

		public void Execute(Runtime rt)
        {
			CUnit caster;
			rt.GetParam<CUnit>(parameters[0], out caster);
			CUnit target;
			rt.GetParam<CUnit>(parameters[1], out target);
			bool checkBBox;
			rt.GetParam<bool>(parameters[2], out checkBBox);
			float timeOrSpeed;
			rt.GetParam<float>(parameters[3], out timeOrSpeed);
			ushort skillID;
			rt.GetParam<ushort>(parameters[4], out skillID);
			ESkillChargeType type = ESkillChargeType.ESCT_SPEED;

			if (parameters.Length >= 6)
				rt.GetParam<ESkillChargeType>(parameters[5], out type);

			float maxTime = -1;
			if (parameters.Length >= 7)
			{
				rt.GetParam<float>(parameters[6], out maxTime);
				// A given maximum time is multiplied by 33, so 30 becomes 990; the -1 default is
				// passed unscaled.
				maxTime *= 33;  // 换算为毫秒
			}

			if (type == ESkillChargeType.ESCT_TIME)
			{
				// Only a time-based charge is scaled: a time of 10 becomes 330, while a speed of
				// 10 stays 10.
				timeOrSpeed *= 33;  // 换算为毫秒
			}

			if (null != caster)
			{
				if (null != target || type == ESkillChargeType.ESCT_FREE)
				{
					SkillChargeMessage message
					= new SkillChargeMessage(caster, target, skillID, checkBBox, timeOrSpeed, type, maxTime);
					caster.Core.MessageDispatcher.PostMessage(message);
					OBBENOR.CLogProcessor.Instance().LOG_DBG(
					"Unit {0} charge to target {1} with {2} {3}", caster.UnitID, (null == target) ? 0 : target.UnitID, type, timeOrSpeed);
				}
			}
        }
    }
}
