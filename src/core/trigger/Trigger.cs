/*
 * Base of all triggers. Install runs the subclass's OnInstalling, which subscribes to an event
 * source, and the subclass then calls Activate or Deactivate as its condition starts or stops
 * holding. Activate filters by interval, Condition, stack limit and listener presence, raises
 * OnTriggered, counts the activation and uninstalls the trigger once MaxTriggeredCount is reached.
 * Negative MaxTriggeredCount and MaxStackCount, the defaults, mean no limit.
 */
using System;
using core.utility;
using GameCore;

namespace core.trigger
{
    /** @brief 触发器行为基类 */
    public abstract class Trigger
    {
        /// <summary>
        /// Set while OnInstalling runs. An Uninstall arriving then, such as Activate reaching its
        /// maximum during an initial check, is only recorded in uninstallWhileInstalling and
        /// carried out after install finishes.
        /// </summary>
        private bool installing;
        private bool uninstallWhileInstalling;

        public event System.Action<Trigger, object> OnTriggered;
        public event System.Action<Trigger> OnUntriggered;
        public event System.Action<Trigger> OnInstalled;
        public event System.Action<Trigger> OnUninstalled;

        public TriggerType Type { get; private set; }
        public bool IsInstalled { get; protected set; }
        public int TriggeredCount { get; protected set; }
        public int MaxTriggeredCount { get; set; }
        public uint TriggerInterval { get; set; }
        public int StackCount { get; protected set; }
        public int MaxStackCount { get; set; }
        public Predicate<object> Condition { get; set; }
        /// <summary>
        /// Frame time of the last accepted activation; starts at 0.
        /// </summary>
        protected uint LastTriggerTime { get; private set; }

        public Trigger(TriggerType type)
        {
            this.Type = type;
            this.IsInstalled = false;
            this.TriggeredCount = 0;
            this.MaxTriggeredCount = -1;
            this.TriggerInterval = 0;
            this.StackCount = 0;
            this.MaxStackCount = -1;
            this.Condition = null;

        }

        /** @brief 安装触发器 */
        public bool Install()
        {
            if (IsInstalled == false)
            {
                // The first delegate marks the install as running. The second runs when the using
                // block ends, after IsInstalled is set; it clears the flag and performs any
                // deferred Uninstall. If OnInstalling fails, IsInstalled stays false and the
                // deferred Uninstall does nothing.
                using (new Scoped(delegate { installing = true; uninstallWhileInstalling = false; }, delegate { installing = false; if (uninstallWhileInstalling) Uninstall(); }))
                {
                    if (OnInstalling())
                    {
                        IsInstalled = true;
                        if (OnInstalled != null)
                            OnInstalled(this);
                        return true;
                    }
                }
                return false;
            }
            // Installing an already installed trigger does nothing and reports success.
            return true;
        }

        /** @brief 卸载触发器 */
        public void Uninstall()
        {
            if (installing)
            {
                uninstallWhileInstalling = true;
                return;
            }
            // If OnUninstalling returns false, the trigger stays installed and OnUninstalled is
            // not raised.
            if (IsInstalled && OnUninstalling())
            {
                IsInstalled = false;
                if (OnUninstalled != null)
                    OnUninstalled(this);
            }
        }

        // 重置触发次数为0
        public void Reset()
        {
            // Only the count is cleared; StackCount and LastTriggerTime keep their values.
            // Reinstalling restores a trigger that uninstalled itself at MaxTriggeredCount.
            TriggeredCount = 0;
            if (!IsInstalled)
                Install();
        }

        /** @brief 激活已安装的触发器(当满足各种条件时调用该接口以通知触发器激活) */
        protected bool Activate(object data)
        {
            uint current = CSingletonCore.Instance().Core.FrameBeginTime;
            // The interval check uses uint subtraction: with TriggerInterval 500, last 1000 and
            // current 1400, the gap of 400 rejects the call. The operators bind as (MaxStackCount
            // == 0 && !Deactivate()) || (MaxStackCount <= 0 || StackCount < MaxStackCount). With
            // 0, every call that passes the earlier tests first runs Deactivate, so listeners get
            // OnUntriggered before the new OnTriggered. That Deactivate runs before the
            // OnTriggered null check, so it can happen even when the activation is then refused.
            if (current - LastTriggerTime >= TriggerInterval &&
                (Condition == null || Condition(data)) &&
                (MaxStackCount == 0 && !Deactivate() || (MaxStackCount <= 0 || StackCount < MaxStackCount)) &&
               OnTriggered != null)
            {
                OnTriggered(this, data);
                LastTriggerTime = current;
                // The counts rise only when OnTriggered had listeners; with MaxTriggeredCount 3,
                // the third accepted call uninstalls the trigger.
                TriggeredCount++;
                StackCount++;

                if (MaxTriggeredCount > 0 && TriggeredCount >= MaxTriggeredCount)
                    Uninstall();
                return true;
            }
            return false;
        }

        /** @brief 反激活已安装的触发器(通知已触发的目标，如果满足特定条件，则终止触发) */
        protected bool Deactivate()
        {
            // Returns false when nobody listens, and callers such as AttributeRangeTrigger keep
            // their state in that case. StackCount is decremented when listeners are notified.
            if (OnUntriggered != null)
            {
                if (StackCount > 0)
                    StackCount--;
                OnUntriggered(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Subclasses subscribe to their sources here and may call Activate at once; returning
        /// false makes Install fail.
        /// </summary>
        protected abstract bool OnInstalling();
        /// <summary>
        /// Must remove what OnInstalling added; returning false keeps IsInstalled true.
        /// </summary>
        protected abstract bool OnUninstalling();
    }
}
