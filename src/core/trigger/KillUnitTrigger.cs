/*
 * Activates with the killed unit whenever the killer's learned skills or buff list report a kill.
 * Each component is optional; with neither present, installing still succeeds, but nothing can
 * fire. There is no deactivation.
 */
using core.buff;
using GameCore;
using core.skill;

namespace core.trigger
{
    /** @brief 攻击、BUFF击杀单位时激活触发器 */
    public class KillUnitTrigger : Trigger
    {
        public CUnit Killer { get; private set; }
        public CUnit Body { get; private set; }

        public KillUnitTrigger(CUnit unit)
            : base(TriggerType.KillUnit)
        {
            this.Killer = unit;
        }

        protected override bool OnInstalling()
        {
            ILearnedSkill ls = Killer.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
                ls.OnKill += OnKill;

            BuffList bl = Killer.GetComponent(core.unit.EUnitComponentType.BuffList) as BuffList;
            if (bl != null)
                bl.OnKill += OnKill;

            return true;
        }

        void OnKill(CUnit obj)
        {
            Activate(obj);
        }

        protected override bool OnUninstalling()
        {
            // Components are fetched again here, so the handlers removed are those on the
            // components present at uninstall time.
            BuffList bl = Killer.GetComponent(core.unit.EUnitComponentType.BuffList) as BuffList;
            if (bl != null)
                bl.OnKill -= OnKill;
            ILearnedSkill ls = Killer.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (ls != null)
                ls.OnKill -= OnKill;

            return true;
        }
    }
}
