/*
 * Rolls a random double at install and activates when it is below Probability: with 0.3, a roll of
 * 0.25 fires and a roll of 0.3 does not. The constructor sets MaxTriggeredCount to 1, so the first
 * success uninstalls the trigger, which also stops the retry timer.
 */
using System;
using core.utility;

namespace core.trigger
{
    /** @brief 指定概率触发器(如果MaxTriggeredCount大于0，则每隔TriggerInterval进行测试，直到达到指定的测试次数或满足概率为止，否则只测试一次) */
    public class ProbabilityTrigger : Trigger
    {
        private GeneralTimer timer;
        public Double Probability { get; private set; }

        public ProbabilityTrigger(double probability)
            : base(TriggerType.Probability)
        {
            this.Probability = probability;
            this.MaxTriggeredCount = 1;
        }

        private void CheckProbability()
        {
            double next = GameCore.CSingletonCore.Instance().Core.rd.NextDouble();
            if (next < Probability)
                Activate(next);
        }

        protected override bool OnInstalling()
        {
            CheckProbability();
            // A success during install already brings TriggeredCount to the maximum, so no timer
            // is created. Otherwise a timer re-runs the roll at TriggerInterval, with
            // MaxTriggeredCount as its count. A MaxTriggeredCount of 0 or below leaves only the
            // single roll.
            if (MaxTriggeredCount > 0 && TriggeredCount < MaxTriggeredCount)
            {
                timer = new GeneralTimer(GameCore.CSingletonCore.Instance().Core, () => { CheckProbability(); }, this.TriggerInterval, (uint)MaxTriggeredCount, 0);
                timer.Install();
            }
            return true;
        }

        protected override bool OnUninstalling()
        {
            if (timer != null)
            {
                timer.Uninstall();
                timer = null;
            }
            return true;
        }
    }
}
