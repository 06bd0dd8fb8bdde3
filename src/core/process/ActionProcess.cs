/*
 * Runs an optional delegate once, then succeeds.
 */
using System;
using core.unit;


namespace core.process
{
    public class ActionProcess : Process
    {
        public delegate void ActionDelegate();

        public ActionProcess(ActionDelegate action = null)
        {
            Action = action;
        }

        public ActionDelegate Action
        {
            get; set;
        }

        /// <summary>
        /// Succeeds in the same update it runs in; a null Action simply succeeds.
        /// </summary>
        public override void Update(uint elapsedMS)
        {
            if (Action != null)
            {
                Action();
            }
            Succeed();
        }
    }
}
