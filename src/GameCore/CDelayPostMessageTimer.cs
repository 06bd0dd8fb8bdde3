/*
 * Timer that, when it fires, halts movement in the scene and then posts a stored message. Bind
 * supplies the message before the timer fires. OnTimer stops all NPC movement, cancels the current
 * hero's skill and path movement, posts the message through the core dispatcher and then removes
 * itself from the timer manager.
 */
using OBBENOR;
using core;
using core.skill;
using core.message;
using core.unit;

namespace GameCore
{
    public class CDelayPostMessageTimer : CTimer
    {
        /// <summary>
        /// Message posted when the timer fires; null until Bind is called.
        /// </summary>
        private Message msg;

        public CDelayPostMessageTimer()
        {
            msg = null;
        }

        public void Bind(Message m)
        {
            msg = m;
        }

        public override void OnTimer()
        {
            // With no scene, the method returns before both the post and KillTimer, so neither
            // happens on that call.
            if (CSingletonCore.Instance().Core.Scene == null)
                return;

            if (CSingletonCore.Instance().Core.Scene != null)
            {
                CSingletonCore.Instance().Core.Scene.StopAllNpcMove();
            }

            if (CSingletonCore.Instance().Core.Account != null &&
                CSingletonCore.Instance().Core.Account.CurHero != null &&
                CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr != null)
            {
                CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr.StopSkillImmediately();
            }
            
            // The message post below runs without the null guards used above.
            if (CSingletonCore.Instance().Core.Account != null &&
                CSingletonCore.Instance().Core.Account.CurHero != null)
                CSingletonCore.Instance().Core.PathMgr.StopMove(CSingletonCore.Instance().Core.Account.CurHero, true);
            
            CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);

            // The timer removes itself from the manager only after the message has been posted.
            CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);
        }
    }
}
