/*
 * Enforces a one-shot scene time limit. When it fires, it marks the current scene as timed out.
 * Unless StopPost was called, it also posts a SceneTimeoutMessage and fires the controller's
 * SceneTimeout event. It then kills itself.
 */
using UnityEngine;
using OBBENOR;

namespace GameCore
{
    class CSceneKeepTimer : CTimer
    {        
        public CSceneKeepTimer()
        {
        }

        public override void OnTimer()
        {            
            if (this.Scene == null)
            {
                // With no scene there is nothing to time out, so the timer only removes itself.
                CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);
                return;
            }
            this.Scene.IsSceneTimeOut = true;
            
            SceneTimeoutMessage oSceneTimeoutMessage = new SceneTimeoutMessage();
            if (!m_bStopPost)
            {
                this.Scene.Core.MessageDispatcher.PostMessage(oSceneTimeoutMessage);
                if (this.Scene.SceneController != null)
                {
                    this.Scene.SceneController.FireEvent("SceneTimeout");
                }
            }

            CSingletonCore.Instance().Core.TimerMgr.KillTimer(this);

        }

        bool m_bStopPost = false;
        public void StopPost()
        {                        
            // Saves the remaining time before posting is suppressed. IsSceneTimeOut is still set
            // when the timer fires.
            this.Scene.m_nStopSceneTime = this.Scene.GetRemainTime();
            m_bStopPost = true;
        }

        public CScene Scene
        {
            get
            {
                return CSingletonCore.Instance().Core.Scene;
            }
        }
    }
}
