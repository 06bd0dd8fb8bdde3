/*
 * Keeps a registry of action prototypes keyed by the name each action reports, and fills it with
 * the built-in actions. Registration rejects a duplicate name and also writes the name into the
 * action's public name field. Lookup returns the registered instance itself, or null when the name
 * is unknown.
 */
using System;
using System.Collections.Generic;



namespace OBBENOR
{
    public class CActionMgr
    {
        private SortedDictionary<string, CActionBase> m_oMapAction = new SortedDictionary<string, CActionBase>();

        public CActionMgr()
        {
        }

        /// <summary>
        /// Registers the built-ins in a fixed order and stops at the first failure; actions
        /// registered before the failing one stay in the map. Calling Init a second time fails on
        /// the first name, because that name is already registered.
        /// </summary>
        public bool Init()
        {
            if(false == RegisterAction(new CFireEventAction()))
                return false;
            if( false == RegisterAction(new CGetTickCountAction()))
                return false;
            if( false == RegisterAction(new CLuaAction()))
                return false;
            if( false == RegisterAction(new CStopPollAction()) )
                return false;
            if( false == RegisterAction(new CStartPollAction()) )
                return false;
            if( false == RegisterAction(new CBreakAction()) )
                return false;
            if( false == RegisterAction(new CRandAction()) )
                return false;
            if( false == RegisterAction(new CReturnAction()) )
                return false;
            if( false == RegisterAction(new CContinueAction()) )
                return false;
            if (false == RegisterAction(new CSwitchStateAction()))
                return false;
            if (false == RegisterAction(new CAsyncRandSleepAction()))
                return false;
            if (false == RegisterAction(new CSyncRandSleepAction()))
                return false;
            if (false == RegisterAction(new CAsyncWaitAction()))
                return false;
            if (false == RegisterAction(new CSyncWaitAction()))
                return false;
            if (false == RegisterAction(new CPrintAction()))
                return false;
            return true;
        }

        /// <summary>
        /// A duplicate name is logged as critical and returns false, and the existing entry is
        /// kept. GetActionName is called more than once, so it must return the same value on every
        /// call.
        /// </summary>
        public bool RegisterAction(CActionBase pActionBase)
        {
            if (m_oMapAction.ContainsKey(pActionBase.GetActionName()))
            {
                CLogProcessor.Instance().LOG_CRI("the Action name:{0} is the same!\n", pActionBase.GetActionName());
                return false;
            }

            m_oMapAction[pActionBase.GetActionName()] = pActionBase;
            pActionBase.m_strActionName = pActionBase.GetActionName();

            return true;
        }

        /// <summary>
        /// Returns the shared registered object, not a copy made with CreateCopy, so its parameter
        /// list and return value are shared by every holder.
        /// </summary>
        public CActionBase GetAction(string rstrActionName)
        {
            CActionBase pActionBase = null;

            if (m_oMapAction.TryGetValue(rstrActionName, out pActionBase) == false)
                return null;
            return pActionBase;
        }
    }
}
