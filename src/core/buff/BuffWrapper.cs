using System;
using System.Collections.Generic;
using core.script;
using core.script.function;
using core.trigger;
using core.utility;
using GameCore;
using OBBENOR;

namespace core.buff
{
    /// <summary>
    /// What both kinds of running buff keep: who added it, its level and time, the duration timer
    /// and the events of its start and stop. TimeAtStart is the time the buff has when it starts
    /// (UInt32.MaxValue: until removed); LeftTime counts down from it while it runs.
    /// </summary>
    public abstract class BuffWrapperBase : IBuffWrapper
    {
        public event Action<IBuffWrapper> OnBuffStarted;
        public event Action<IBuffWrapper> OnBuffStarting;
        public event Action<IBuffWrapper> OnBuffStopped;

        protected uint startTime;
        private GeneralTimer durationTimer;

        public CUnit AddByUnit
        {
            get
            {
                CScene scene = this.Owner.Scene;
                return scene == null ? null : scene.GetUnit(this.AddByUnitID);
            }
        }

        public uint AddByUnitID { get; protected set; }

        public Buff Buff { get; protected set; }

        public BuffList BuffList { get; protected set; }

        public uint Duration { get; protected set; }

        public bool IsRunning { get; private set; }

        public uint LeftTime
        {
            get
            {
                if (this.TimeAtStart == UInt32.MaxValue)
                {
                    return UInt32.MaxValue;
                }
                if (!this.IsRunning)
                {
                    return this.TimeAtStart;
                }
                uint elapsed = this.Owner.Core.FrameBeginTime - this.startTime;
                return elapsed >= this.TimeAtStart ? 0 : this.TimeAtStart - elapsed;
            }
        }

        public ushort Level { get; set; }

        public CUnit Owner
        {
            get { return this.BuffList.Owner; }
        }

        public Runtime Runtime { get; protected set; }

        public bool Resetting { get; protected set; }

        protected abstract uint TimeAtStart { get; }

        public void Start()
        {
            if (this.IsRunning)
            {
                return;
            }

            if (this.OnBuffStarting != null)
                this.OnBuffStarting(this);

            this.IsRunning = true;
            this.startTime = this.Owner.Core.FrameBeginTime;

            OnStart();
            StartTimer();

            if (this.OnBuffStarted != null)
                this.OnBuffStarted(this);
        }

        public void Stop()
        {
            if (!this.IsRunning)
            {
                return;
            }
            this.IsRunning = false;

            StopTimer();
            OnStop();

            if (this.OnBuffStopped != null)
                this.OnBuffStopped(this);
        }

        public abstract void Reset(ushort oldLevel, ushort newLevel);

        public abstract void InstallTrigger(Trigger trigger);

        /// <summary>Runs after the buff is marked running, before its timer starts.</summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>Runs after the timer is stopped, before OnBuffStopped.</summary>
        protected virtual void OnStop()
        {
        }

        /// <summary>The timer stops the buff when TimeAtStart has passed since startTime.</summary>
        protected void StartTimer()
        {
            if (this.TimeAtStart == UInt32.MaxValue)
            {
                return;
            }

            this.durationTimer = new GeneralTimer(this.Owner.Core, OnDurationTimer, Math.Max(this.TimeAtStart, 1u), 1, 0);
            this.durationTimer.Install();
        }

        protected void StopTimer()
        {
            if (this.durationTimer != null)
            {
                this.durationTimer.Uninstall();
                this.durationTimer = null;
            }
        }

        private void OnDurationTimer()
        {
            // The timer has run out by itself; nothing is left to kill.
            this.durationTimer = null;
            Stop();
        }
    }

    /// <summary>
    /// A buff running on a unit, added by the client. Its script runs with its own Runtime: the
    /// duration function gives the length (UInt32.MaxValue: until removed), the effect function
    /// runs at Start under a trace, and Stop undoes what the effect traced and uninstalls its
    /// triggers. A Reset runs the effect again but keeps the triggers (InstallBuffTrigger installs
    /// none while resetting).
    /// </summary>
    public class BuffWrapper : BuffWrapperBase
    {
        private EBuffSource source;
        private uint sourceID;
        private LinkedListNode<Stack<IUndoableFunction>> tracer;
        private List<Trigger> triggers = new List<Trigger>();

        public BuffWrapper(Buff buff, ushort level, uint addByUnitID, EBuffSource source, uint sourceID, BuffList buffList)
        {
            this.Buff = buff;
            this.Level = level;
            this.AddByUnitID = addByUnitID;
            this.source = source;
            this.sourceID = sourceID;
            this.BuffList = buffList;

            this.Runtime = this.Owner.Core.BuffManager.Runtime.Clone() as Runtime;
            this.Duration = CalcDuration();
        }

        protected override uint TimeAtStart
        {
            get { return this.Duration; }
        }

        protected override void OnStart()
        {
            RunEffect();
        }

        protected override void OnStop()
        {
            UninstallTriggers();
            UndoEffect();
        }

        /// <summary>
        /// Adding a buff that is already on the unit: the effect of the old level is undone, the
        /// effect runs again at the buff's level and the duration starts again; installed triggers
        /// stay.
        /// </summary>
        public override void Reset(ushort oldLevel, ushort newLevel)
        {
            if (!this.IsRunning)
            {
                return;
            }

            this.Resetting = true;
            try
            {
                StopTimer();
                UndoEffect();

                this.Duration = CalcDuration();
                this.startTime = this.Owner.Core.FrameBeginTime;

                RunEffect();
                StartTimer();
            }
            finally
            {
                this.Resetting = false;
            }

            BuffResetMessage msg = new BuffResetMessage(this);
            this.Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        public override void InstallTrigger(Trigger trigger)
        {
            if (trigger == null)
            {
                return;
            }

            if (trigger.Install())
            {
                this.triggers.Add(trigger);
            }
        }

        private uint CalcDuration()
        {
            if (this.Buff.Duration == null)
            {
                return UInt32.MaxValue;
            }
            return this.Owner.Core.BuffManager.CallFunction<uint>(this, this.Buff.Duration, this, this.AddByUnit, this.Owner);
        }

        private void RunEffect()
        {
            this.tracer = null;
            IFunction action = this.Buff.Action as IFunction;
            if (action == null)
            {
                return;
            }

            this.Runtime.BeginTrace();
            try
            {
                this.Owner.Core.BuffManager.CallFunction<object>(this, action, this, this.AddByUnit, this.Owner);
            }
            finally
            {
                this.tracer = this.Runtime.EndTrace();
            }
        }

        private void UninstallTriggers()
        {
            foreach (Trigger trigger in this.triggers)
            {
                trigger.Uninstall();
            }
            this.triggers.Clear();
        }

        private void UndoEffect()
        {
            if (this.tracer != null)
            {
                this.Runtime.Undo(this.tracer);
                this.tracer = null;
            }
        }
    }

    /// <summary>
    /// A buff the server put on a unit: the server sends its effects, so no script runs here; the
    /// wrapper keeps its level and time and stops when the time is up.
    /// </summary>
    public class ServerBuffWrapper : BuffWrapperBase
    {
        private uint leftTimeAtStart;

        public ServerBuffWrapper(BuffInfo buffInfo, BuffList buffList)
        {
            this.BuffList = buffList;
            this.Buff = buffList.Owner.Core.BuffManager.GetBuff(buffInfo.m_wBuffID);
            this.Level = buffInfo.m_wBuffLevel;
            this.AddByUnitID = buffInfo.m_dwAddByUnitID;
            this.Duration = buffInfo.m_dwDuration;
            this.leftTimeAtStart = buffInfo.m_dwLeftTime;
            this.Runtime = buffList.Owner.Core.BuffManager.Runtime.Clone() as Runtime;
        }

        protected override uint TimeAtStart
        {
            get { return this.leftTimeAtStart; }
        }

        /// <summary>
        /// The buff was added again: its time starts over.
        /// </summary>
        public override void Reset(ushort oldLevel, ushort newLevel)
        {
            if (!this.IsRunning)
            {
                return;
            }

            this.Resetting = true;
            StopTimer();
            this.leftTimeAtStart = this.Duration;
            this.startTime = this.Owner.Core.FrameBeginTime;
            StartTimer();
            this.Resetting = false;

            BuffResetMessage msg = new BuffResetMessage(this);
            this.Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// Triggers belong to buff scripts, which run on the server for these buffs.
        /// </summary>
        public override void InstallTrigger(Trigger trigger)
        {
        }
    }
}
