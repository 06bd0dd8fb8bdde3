/*
 * Runs timed NPC AI rules and skill cooldowns through the timer manager. StartPoll registers a
 * CAiPollCtrl as a repeating timer. On each tick it tests every condition in its CAiTimeInfo
 * against the controlled unit, and only when all pass does it run every effect and count one
 * firing. It stops itself once the configured effect count is reached. CAiSkillCoolDownTimer, when
 * fired, clears the cooldown flag on its CNpcAiCtrl.
 */
namespace GameCore
{
    using OBBENOR;

    internal class CAiPollCtrl : OBBENOR.CTimer
    {
        private CAiTimeInfo m_pAiTimeInfo;
        private CNpcAiCtrl m_pUnitAiCtrl;
        /// <summary>
        /// Number of times the effect list has run. StartPoll does not reset it, so once the limit
        /// is reached a restarted poll stops on its first tick.
        /// </summary>
        private uint m_dwCurEffectCount;

        public CAiPollCtrl(CAiTimeInfo pAiTimeInfo, CNpcAiCtrl pUnitAiCtrl)
        {
            this.m_pAiTimeInfo = pAiTimeInfo;
            this.m_pUnitAiCtrl = pUnitAiCtrl;
            this.m_dwCurEffectCount = 0;
        }

        public void OnDead()
        {
            this.OnTimer();
        }

        public override void OnTimer()
        {
            // A missing scene, account or hero skips the tick without counting it, and the timer
            // keeps running.
            if (CSingletonCore.Instance().Core.Scene == null)
            {
                return;
            }
            if (CSingletonCore.Instance().Core.Account == null)
            {
                return;
            }
            if (CSingletonCore.Instance().Core.Account.CurHero == null)
            {
                return;
            }
            if (this.m_dwCurEffectCount >= this.m_pAiTimeInfo.m_dwEffectCount)
            {
                this.StopPoll();
                return;
            }
            // One failing condition ends the tick with nothing run or counted.
            int index = 0;
            for (index = 0; index < this.m_pAiTimeInfo.m_oVecAiCondition.Count; index++)
            {
                if (!this.m_pAiTimeInfo.m_oVecAiCondition[index].Check(this.m_pUnitAiCtrl.Unit))
                {
                    return;
                }
            }
            for (index = 0; index < this.m_pAiTimeInfo.m_oVecAiEffect.Count; index++)
            {
                this.m_pAiTimeInfo.m_oVecAiEffect[index].Execute(this.m_pUnitAiCtrl.Unit);
            }
            this.m_dwCurEffectCount++;
            // Example: with m_dwEffectCount 3, the third tick whose conditions all pass runs the
            // effects and kills the timer.
            if (this.m_dwCurEffectCount >= this.m_pAiTimeInfo.m_dwEffectCount)
            {
                this.StopPoll();
            }
        }

        public bool StartPoll()
        {
            // Killing any existing registration first avoids registering twice. A count of 0
            // leaves it stopped but still reports success.
            this.StopPoll();
            if (this.m_pAiTimeInfo.m_dwEffectCount == 0)
            {
                return true;
            }
            if (!this.m_pUnitAiCtrl.Unit.Core.TimerMgr.SetTimer(this, "CAiPollCtrl Timer", this.m_pAiTimeInfo.m_dwCheckConditionIntervalTime, uint.MaxValue, 0))
            {
                return false;
            }
            return true;
        }

        public bool StopPoll()
        {
            this.m_pUnitAiCtrl.Unit.Core.TimerMgr.KillTimer(this);
            return true;
        }
    }

    internal class CAiSkillCoolDownTimer : OBBENOR.CTimer
    {
        private CNpcAiCtrl m_pUnitAiCtrl;

        public CAiSkillCoolDownTimer(CNpcAiCtrl pUnitAiCtrl)
        {
            this.m_pUnitAiCtrl = pUnitAiCtrl;
        }

        public override void OnTimer()
        {
            this.m_pUnitAiCtrl.IsAiSkillCoolDown = false;
        }
    }
}
