/*
 * Outgoing counterpart of the before-be-hit trigger: activates with the unit passed by OnBeforeHit
 * on Caster's learned skills and deactivates on OnHit. This brackets each hit that Caster makes.
 */
using System;
using GameCore;
using core.skill;

namespace core.trigger
{
    /** @brief 单位攻击前/后触发器 */
    public class SkillBeforeHitTrigger : Trigger
    {
        public CUnit Caster { get; private set; }

        public SkillBeforeHitTrigger(CUnit caster)
            : base(TriggerType.SkillBeforeHit)
        {
            this.Caster = caster;
        }

        protected override bool OnInstalling()
        {
            ILearnedSkill ls = Caster.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnBeforeHit += new System.Action<CUnit>(ls_OnBeforeHit);
                ls.OnHit += new System.Action<SkillHitMessage>(ls_OnHit);
                return true;
            }
            // Returns false when Caster has no LearnedSkill component, so Install fails.
            return false;
        }

        void ls_OnBeforeHit(CUnit obj)
        {
            Activate(obj);
        }

        /// <summary>
        /// When OnUntriggered has listeners, each Deactivate lowers StackCount, so a positive
        /// MaxStackCount lets the next OnBeforeHit activate again.
        /// </summary>
        void ls_OnHit(SkillHitMessage msg)
        {
            Deactivate();
        }

        protected override bool OnUninstalling()
        {
            ILearnedSkill ls = Caster.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
            {
                ls.OnHit -= new System.Action<SkillHitMessage>(ls_OnHit);
                ls.OnBeforeHit -= new System.Action<CUnit>(ls_OnBeforeHit);
                return true;
            }
            return false;
        }
    }
}
