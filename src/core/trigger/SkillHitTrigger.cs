/*
 * Activates each time the watched unit's learned skills report a hit it landed, passing the
 * message's Target, the unit struck, as data. The property named Target is the unit whose OnHit is
 * watched, not the unit struck. There is no deactivation.
 */
using System;
using GameCore;
using core.skill;

namespace core.trigger
{
    /** @brief 单位命中其它单位时激活触发器 */
    public class SkillHitTrigger : Trigger
    {
        public CUnit Target { get; private set; }

        public SkillHitTrigger(CUnit target)
            : base(TriggerType.SkillHit)
        {
            this.Target = target;
        }

        void ls_OnHit(SkillHitMessage msg)
        {
            Activate(msg.Target);
        }

        protected override bool OnInstalling()
        {
            // Without a LearnedSkill component, install returns false.
            ILearnedSkill ls = Target.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnHit += new System.Action<SkillHitMessage>(ls_OnHit);
                return true;
            }
            return false;
        }

        protected override bool OnUninstalling()
        {
            ILearnedSkill ls = Target.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnHit -= new System.Action<SkillHitMessage>(ls_OnHit);
                return true;
            }
            return false;
        }

    }
}
