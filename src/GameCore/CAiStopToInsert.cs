/*
 * Interrupts an NPC's current skill and movement and queues a configured skill ID as a priority
 * skill.
 */
using System;

namespace GameCore
{
    public class CAiStopToInsert : CAiEffect
    {
        private uint m_dwSkillID;
        public CAiStopToInsert()
        {
        }

        public override string GetName()
        {
            return("StopToInsert");
        }

        public override CAiEffect Create()
        {
            return new CAiStopToInsert();
        }

        /// <summary>
        /// Only oVecArg[0] is read; TryParse sets m_dwSkillID to 0 on failure, e.g. "-5", and false
        /// is returned.
        /// </summary>
        protected override bool _Param(string[] oVecArg)
        {
            m_dwSkillID = 0;
            if (!UInt32.TryParse(oVecArg[0], out m_dwSkillID))
            {
                return false;
            }
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
            // Needs both the AI manager and its NPC controller; otherwise nothing is stopped and
            // false is returned.
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null)
            {
                return false;
            }

            // The skill is stopped before movement, and both before the priority skill is
            // inserted.
            pUnit.UnitAiMgr.StopSkillImmediately();
            pUnit.UnitAiMgr.StopMove();

            pUnit.UnitAiMgr.NpcAiCtrl.InsertPrioritySkillID(m_dwSkillID);
            return true;
        }
    }
}
