/*
 * Brackets an incoming skill hit: activates with the unit passed by OnBeforeBeHit and deactivates
 * on the following OnBeHit. Listeners thus see a trigger/untrigger pair around each hit on Target.
 * Both handlers sit on one learned-skill component and are added and removed together.
 */
using System;
using GameCore;
using core.skill;

namespace core.trigger
{
    /** @brief 单位受到其它技能攻击前/后激活触发器 */
    public class SkillBeforeBeHitTrigger : Trigger
    {
        public CUnit Target { get; private set; }

        public SkillBeforeBeHitTrigger(CUnit target)
            : base(TriggerType.SkillBeforeBeHit)
        {
            this.Target = target;
        }

        protected override bool OnInstalling()
        {
            ILearnedSkill ls = Target.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnBeforeBeHit += new System.Action<CUnit>(ls_OnBeforeBeHit);
                ls.OnBeHit += new System.Action<SkillHitMessage>(ls_OnBeHit);
                return true;
            }
            // A missing LearnedSkill component makes install fail, leaving the trigger
            // uninstalled.
            return false;
        }

        void ls_OnBeforeBeHit(CUnit obj)
        {
            Activate(obj);
        }

        void ls_OnBeHit(SkillHitMessage msg)
        {
            Deactivate();
        }

        protected override bool OnUninstalling()
        {
            ILearnedSkill ls = Target.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnBeHit -= new System.Action<SkillHitMessage>(ls_OnBeHit);
                ls.OnBeforeBeHit -= new System.Action<CUnit>(ls_OnBeforeBeHit);
                return true;
            }
            return false;
        }
    }
}
