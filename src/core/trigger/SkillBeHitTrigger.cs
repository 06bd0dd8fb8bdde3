/*
 * Activates with the attacking caster from the hit message each time Target's learned-skill
 * component reports a skill hit on it. There is no deactivation.
 */
using System;
using GameCore;
using core.skill;

namespace core.trigger
{
    /** @brief 单位受到来自其它技能攻击时激活触发器 */
    public class SkillBeHitTrigger : Trigger
    {
        public CUnit Target { get; private set; }

        public SkillBeHitTrigger(CUnit target)
            : base(TriggerType.SkillBeHit)
        {
            this.Target = target;
        }

        void ls_OnBeHit(SkillHitMessage msg)
        {
            Activate(msg.Caster);
        }

        protected override bool OnInstalling()
        {
            // Without a LearnedSkill component, OnInstalling returns false, so Install returns
            // false and IsInstalled stays false.
            ILearnedSkill ls = Target.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnBeHit += new System.Action<SkillHitMessage>(ls_OnBeHit);
                return true;
            }
            return false;
        }

        protected override bool OnUninstalling()
        {
            // Returning false here leaves IsInstalled true in Trigger.Uninstall.
            ILearnedSkill ls = Target.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnBeHit -= new System.Action<SkillHitMessage>(ls_OnBeHit);
                return true;
            }
            return false;
        }

    }
}
