/*
 * Drives Activate from a GeneralTimer built with TriggerInterval, MaxTriggeredCount and Offset,
 * passing the count of earlier activations as data. Install succeeds only if the timer reports
 * itself installed.
 */
using core.utility;

namespace core.trigger
{
    /** @brief 定时触发器(每隔TriggerInterval激活触发器，如果MaxTriggeredCount大于0，则达到最大激活次数后终止) */
    public class TimerTrigger : Trigger
    {
        private GeneralTimer timer;
        public string Name { get; private set; }
        public uint Offset { get; private set; }

        public TimerTrigger(uint offset)
            : base(TriggerType.Timer)
        {
            this.Name = "Timer Trigger";
            this.Offset = offset;
            base.IsInstalled = false;
        }

        // timer start
        protected override bool OnInstalling()
        {
            // MaxTriggeredCount defaults to -1, which the uint cast turns into 4294967295.
            // Activate applies its own TriggerInterval gate to each tick.
            timer = new GeneralTimer(GameCore.CSingletonCore.Instance().Core, () => { Activate(TriggeredCount); }, this.TriggerInterval, (uint)MaxTriggeredCount, this.Offset);
            timer.Install();

            return timer.Installed;
        }

        // timer stop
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
