/*
 * Activates when a skill heal message on the core's dispatcher names Patient, passing a Hashtable
 * with the keys Healer and HealValue as data. Heals on any other unit are ignored by reference
 * comparison. There is no deactivation.
 */
using System.Collections;
using GameCore;
using core.skill;
using core.message;

namespace core.trigger
{
    /** @brief 被治疗时激活触发器 */
    public class BeHealedTrigger : Trigger
    {
        public CUnit Patient { get; private set; }

        public BeHealedTrigger(CUnit patient)
            : base(TriggerType.BeHealed)
        {
            this.Patient = patient;
        }

        private void OnHeal(core.message.Message msg)
        {
            SkillHealMessage heal = msg as SkillHealMessage;
            if (heal != null && heal.Patient == Patient)
            {
                Hashtable ht = new Hashtable();
                ht["Healer"] = heal.Healer;
                ht["HealValue"] = heal.HealValue;
                Activate(ht);
            }
        }

        protected override bool OnInstalling()
        {
            // Subscribes on the shared dispatcher of Patient.Core, so every heal message in that
            // core reaches OnHeal and is filtered there.
            Patient.Core.MessageDispatcher.AddHandler(MessageType.SkillHeal, OnHeal);
            return true;
        }

        protected override bool OnUninstalling()
        {
            Patient.Core.MessageDispatcher.RemoveHandler(MessageType.SkillHeal, OnHeal);
            return true;
        }
    }
}
