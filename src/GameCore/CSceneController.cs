/*
 * Ties a scene to a scripted AI instance run by the core's AiController. Init asks the concrete
 * subclass for an AI name, then creates an AI bound to this controller and starts it. FireEvent
 * forwards named events to that instance, and UnInit stops and removes it before the subclass's
 * own cleanup. The stored AI id is the state they share, and zero means no AI was created.
 */
using core;
using core.message;
using OBBENOR;

namespace GameCore
{
	public abstract class CSceneController : IAiUnit
    {
        protected CCore m_pCore;
        protected CScene m_pScene;
        /// <summary>
        /// Holds the id from AiController.CreateAi; it stays 0 until CreateAi returns a nonzero id,
        /// and FireEvent refuses to fire while it is 0.
        /// </summary>
        protected uint m_dwSceneAiID;

        public CSceneController(CCore pCore, CScene pScene)
        {
            m_pCore = pCore;
            m_pScene = pScene;
            m_dwSceneAiID = 0;
        }

        public CScene Scene
        {
            get { return m_pScene; }
        }

        /// <summary>
        /// Succeeds only if both creating and starting the AI succeed.
        /// </summary>
        public bool Init()
        {
            if (!StartAi(GetAiName()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order is stop, then remove, then the subclass cleanup, so _UnInit runs with the AI
        /// already gone.
        /// </summary>
        public void UnInit()
        {
            StopAi();

            m_pCore.AiController.RemoveAi(m_dwSceneAiID);

            _UnInit();
        }

        protected abstract string GetAiName();

        /// <summary>
        /// An id of 0 from CreateAi is treated as failure. If Start then fails, the nonzero id is
        /// kept, so UnInit can still stop and remove it.
        /// </summary>
        public bool StartAi(string strAiName)
        {
            m_dwSceneAiID = m_pCore.AiController.CreateAi(strAiName, this);
            if (m_dwSceneAiID == 0)
            {
                return false;
            }

            if (!m_pCore.AiController.Start(m_dwSceneAiID))
            {
                return false;
            }

            return true;
        }

        public void StopAi()
        {
            m_pCore.AiController.Stop(m_dwSceneAiID);
        }

        public bool FireEvent(string strEventName)
        {
            if (m_dwSceneAiID == 0)
            {
                return false;
            }
            return m_pCore.AiController.FireEvent(m_dwSceneAiID, strEventName);
        }

        protected abstract void _UnInit();

		/// <summary>
		/// Empty defaults that subclasses may override to react to scene entry, scene exit and hero
		/// death.
		/// </summary>
		public virtual void OnAfterEnterScene(NtfEnterSceneInfo oNtfEnterSceneInfo)
		{
		}
		
		public virtual void OnAfterLeaveScene(ushort wMapID)
		{
		}

		public virtual void OnHeroDead(CUnit pUnit)
		{
		}
	}
}
