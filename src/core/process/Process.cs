/*
 * Defines a base process with a state machine and an optional child that follows it. Every state
 * change goes through the State setter. That setter lets a changing handler cancel the change,
 * then raises the changed event. Subclasses put their setup in OnInit and their per-tick work in
 * Update. BreakChain stops any child from being set until FormChain is called.
 */
using System;
using OBBENOR;


namespace core.process
{
    public class ProcessStateChangedEventArgs : EventArgs
    {
        public ProcessStateChangedEventArgs(ProcessState oldState, ProcessState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public ProcessState OldState
        {
            get; private set;
        }

        public ProcessState NewState
        {
            get; private set;
        }
    }

    /// <summary>
    /// Setting Cancel in an OnStateChanging handler stops the transition.
    /// </summary>
    public class ProcessStateChangingEventArgs : EventArgs
    {
        public ProcessStateChangingEventArgs(ProcessState oldState, ProcessState newState)
        {
            OldState = oldState;
            NewState = newState;
            Cancel = false;
        }

        public ProcessState OldState
        {
            get; private set;
        }

        public ProcessState NewState
        {
            get; private set;
        }

        public bool Cancel
        {
            get; set;
        }
    }

    public abstract class Process
    {
        private ProcessState state;
        private Process child;
        /// <summary>
        /// While this is true, assignments to Child are ignored.
        /// </summary>
        private bool breakChain;

        public event ProcessStateChangingEventHandler OnStateChanging;
        public event ProcessStateChangedEventHandler OnStateChanged;

        public Process Child
        {
            get
            {
                return child;
            }
            set
            {
                if (breakChain)
                {
                    return;
                }
                child = value;
            }
        }

        /// <summary>
        /// Moves to Running only if OnInit succeeds; a failing OnInit may set its own state, such
        /// as Failed.
        /// </summary>
        public virtual bool Init()
        {
            if (OnInit())
            {
                State = ProcessState.Running;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paused is not dead, so a paused process stays in the manager's list.
        /// </summary>
        public bool IsDead
        {
            get { return State == ProcessState.Succeeded || State == ProcessState.Failed || State == ProcessState.Aborted; }
        }

        public ProcessState State
        {
            get
            {
                return state;
            }
            private set
            {
                // Setting the same state again raises neither event.
                if (state != value)
                {
                    // A cancelled change leaves state untouched and raises no changed event.
                    if (OnStateChanging != null)
                    {
                        var e = new ProcessStateChangingEventArgs(state, value);
                        OnStateChanging(this, e);
                        if (e.Cancel)
                        {
                            return;
                        }
                    }
                    // The changed event reports the state the process actually left.
                    var lastState = state;
                    state = value;

                    if (OnStateChanged != null)
                    {
                        var e = new ProcessStateChangedEventArgs(lastState, state);
                        OnStateChanged(this, e);
                    }
                }
            }
        }

        public virtual void Succeed()
        {
            State = ProcessState.Succeeded;
        }

        public virtual void Fail()
        {
            State = ProcessState.Failed;
        }

        public virtual void Abort()
        {
            State = ProcessState.Aborted;
        }

        public virtual void Pause()
        {
            State = ProcessState.Paused;
        }

        public virtual void Resume()
        {
            State = ProcessState.Running;
        }

        /// <summary>
        /// Clears any child now, and Child stays null until FormChain is called.
        /// </summary>
        public virtual void BreakChain()
        {
            breakChain = true;
            if (child != null)
            {
                child = null;
            }
        }

        /// <summary>
        /// Only allows children again; a child cleared earlier is not restored.
        /// </summary>
        public virtual void FormChain()
        {
            breakChain = false;
        }

        public virtual bool OnInit()
        {
            return true;
        }

        public abstract void Update(uint elapsedMS);
    }
}
