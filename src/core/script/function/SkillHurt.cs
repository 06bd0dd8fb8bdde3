/*
 * Script function that makes a target play its hit reaction and calls InterruptSkill on its
 * learned-skill component. Inside a CastSkillProcess the caster comes from that process and the
 * server stage is skipped; outside one the caster stays null. A SkillHurtMessage is posted through
 * the target's dispatcher before the interrupt.
 */
using System;
using core.script.expression;
using GameCore;
using core.unit;
using core.message;
using core.skill;
using core.process;

namespace core.script.function
{
    [Document(Name = "SkillHurt", Prototype = "SkillHurt(var $target)",
        Description = "目标播放受击动作",
        Parameters = "target: 目标",
        Example = "SkillHurt($target)")]
    public class SkillHurt : IExpression, IFunction
    {
        private IExpression[] parameters;

        public SkillHurt()
        {

        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // Stays null when the current process is not a skill cast, so receivers of
            // SkillHurtMessage may get no caster.
            CUnit caster = null;
            Process curProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (curProcess is CastSkillProcess)
            {
                if ((curProcess as CastSkillProcess).Stage == SkillSource.Server)
                {
                    return;
                }
                caster = (curProcess as CastSkillProcess).Caster;
            }
            CUnit target;
            rt.GetParam(parameters[0], out target);
            Message msg = new SkillHurtMessage(caster, target);
            target.Core.MessageDispatcher.PostMessage(msg);
            // 中断技能
            ILearnedSkill skill = target.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            // Units without a LearnedSkill component still get the message and the log entry; only
            // the interrupt is skipped.
            if (skill != null)
            {
                skill.InterruptSkill();
            }
            OBBENOR.CLogProcessor.Instance().LOG_DBG("SkillHurt Unit {0}", target.UnitID);
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}
