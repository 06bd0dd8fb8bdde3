/*
 * Script function that knocks a target down by posting a SkillDownMessage and interrupting the
 * target's current skill. Execute returns early under the Server-stage cast-skill guard, for a
 * null target, or when the unit template disallows being knocked down. A target in the Rigid
 * status gets a UnitRigidMessage instead and keeps its skill. Value returns the duration read in
 * the last call.
 */
using core.script.expression;
using core.script.statement;
using core.skill;
using core.unit;
using core.process;

using GameCore;
namespace core.script.function
{
	[Document(
		Name				= "SkillDown",
		Prototype			= "SkillDown(var $caster, var $target, var $duration)",
		Description			= "击倒目标",
		Parameters			= "caster: 施法者；target: 被击倒目标；duration: 时间",
		Example				= "SkillDown($caster, $target, 100)"
		)]
	public class SkillDown : IExpression, IFunction
	{
		private CUnit caster;
		private CUnit target;
		private float duration;
        private IExpression[] parameters;

        public SkillDown(){ }

        public bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 3)
				return false;
			this.parameters = parameters;
			return true;
        }

		public void Execute(Runtime rt)
		{
			Process proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (proc is CastSkillProcess &&
				(proc as CastSkillProcess).Stage == SkillSource.Server)
				return;

			// Arguments go into fields. duration is read before the target checks, so Value
			// reports it even when nothing is posted.
			rt.GetParam<CUnit>(parameters[0], out caster);
			rt.GetParam<CUnit>(parameters[1], out target);
			rt.GetParam<float>(parameters[2], out duration);

            if (target == null || !target.UnitTemplate.AllowHitDown)
            {
                return;
            }

            // 如果是刚直状态，不产生任何击打动画
            UnitStatus tgtStatus = target.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (tgtStatus != null && tgtStatus[EUnitStatus.Rigid])
            {
                UnitRigidMessage rigid_message = new UnitRigidMessage(target);
                target.Core.MessageDispatcher.PostMessage(rigid_message);
                return;
            }

			SkillDownMessage message
				= new SkillDownMessage(caster, target, duration);
			target.Core.MessageDispatcher.PostMessage(message);
			// The interrupt comes after the message is posted, and is skipped when the target has
			// no LearnedSkill component.
			ILearnedSkill skill = target.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
			if (null != skill)
				skill.InterruptSkill();

			OBBENOR.CLogProcessor.Instance().LOG_DBG(
				"SkillDown Unit {0}", target.UnitID);
		}

		public object Value { get { return duration; } }
	}
}
