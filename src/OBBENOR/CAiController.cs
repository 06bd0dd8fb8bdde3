/*
 * Acts as the public entry point for the AI system. It owns the action, condition, state-machine
 * and operator registries, and maps numeric AI IDs to per-instance runtime data. Actions and
 * conditions are registered in the constructor, so custom ones added through RegisterAction and
 * RegisterCondition sit beside the built-ins. Init then builds the operator processor and loads
 * the state machines from the list file. CreateAi binds a named state machine to a unit and
 * returns an ID. Every per-instance operation looks up that ID and returns false (or does nothing)
 * when the ID is unknown.
 */
using System;
using System.Collections.Generic;



namespace OBBENOR
{
    public class CAiController : IAiController
    {
        /// <summary>
        /// Runtime data for each live AI, keyed by the ID that CreateAi returns.
        /// </summary>
        SortedDictionary<uint, CAiRunTimeData>
                                    m_oAiRunTimeDataMgr     = new SortedDictionary<uint, CAiRunTimeData>();

        private CTimerMgr           m_pTimerMgr;
        private CConditionMgr       m_pConditionMgr         = new CConditionMgr();
        private CActionMgr          m_pActionMgr            = new CActionMgr();
        private CAiStateMachineMgr  m_pAiStateMachineMgr    = new CAiStateMachineMgr();
        private COperatorProcessor  m_pOperatorProcessor    = new COperatorProcessor();
        private ILuaCallBack        m_pLuaCallBack;
        private IAiCallBack         m_pAiCallBack;
        /// <summary>
        /// Starts at 1, so 0 is left free to signal failure from CreateAi.
        /// </summary>
        private uint                m_dwNextAiID;
        private IFileReader         m_pFileReader;

        /// <summary>
        /// The built-ins are registered here rather than in Init, so they survive UnInit and a
        /// later Init. The results of both Init calls are ignored.
        /// </summary>
        public CAiController()
        {
            m_pFileReader               = null;
            m_dwNextAiID                = 1;
            m_pConditionMgr.Init();
            m_pActionMgr.Init();
        }

        public override bool RegisterAction(CActionBase pActionBase)
        {
            return m_pActionMgr.RegisterAction(pActionBase);
        }

        public override bool RegisterCondition(CConditionBase pConditionBase)
        {
            return m_pConditionMgr.RegisterCondition(pConditionBase);
        }

        /// <summary>
        /// Drops all AI instances, the state machines and the operator processor. The action and
        /// condition registries are kept, so actions registered earlier stay valid.
        /// </summary>
        public override void UnInit()
        {
            m_oAiRunTimeDataMgr.Clear();
            m_pAiStateMachineMgr                   = null;
            m_pOperatorProcessor                = null;
        }
        
        /// <summary>
        /// SetFileReader must be called before this if a reader is needed, because the current
        /// m_pFileReader is passed to the state-machine manager here.
        /// </summary>
        public override bool Init(string strAiListFileName, CTimerMgr pTimerMgr, ILuaCallBack pLuaCallBack, IAiCallBack pAiCallBack)
        {
            UnInit();
            m_pAiCallBack                           = pAiCallBack;
            m_pLuaCallBack                          = pLuaCallBack;
            m_pOperatorProcessor                    = new COperatorProcessor();
            m_pTimerMgr                             = pTimerMgr;

            // If this fails, the state-machine manager stays null after UnInit, and CreateAi
            // cannot be used until a later Init succeeds.
            if(false == m_pOperatorProcessor.Init())
            {
                CLogProcessor.Instance().LOG_INF("Register COperatorProcessor Fail!\n");
                return false;
            }
            m_pAiStateMachineMgr   = new CAiStateMachineMgr();
            if(false == m_pAiStateMachineMgr.Init(strAiListFileName, m_pActionMgr, m_pConditionMgr, m_pFileReader, m_pOperatorProcessor))
            {
                CLogProcessor.Instance().LOG_CRI("Init CAiStateMachineMgr Fail!\n");
                return false;
            }
            // IDs restart at 1 after each Init, so an ID handed out before a re-Init can match a
            // new AI.
            m_oAiRunTimeDataMgr.Clear();
            m_dwNextAiID                            = 1;
            
            return true;
        }
        
        /// <summary>
        /// Returns 0 when no state machine has the given name. Otherwise it takes the next ID and
        /// stores the new runtime data under it.
        /// </summary>
        public override UInt32 CreateAi(string rstrAiName, IAiUnit pAiUnit)
        {
            CAiStateMachine pAiStateMachine = m_pAiStateMachineMgr.GetAiStateMachine(rstrAiName);
            if(null == pAiStateMachine)
                return 0;
            
            CAiRunTimeData  pAiRunTimeData  = new CAiRunTimeData(this, pAiStateMachine, pAiUnit, m_pTimerMgr);
            uint dwAiID = m_dwNextAiID++;
            m_oAiRunTimeDataMgr[dwAiID] = pAiRunTimeData;
            pAiRunTimeData.SetID(dwAiID);

            return dwAiID;
        }
        
        /// <summary>
        /// Unknown IDs return false. Removing an ID does not make it available to CreateAi again,
        /// because the counter only increases.
        /// </summary>
        public override bool RemoveAi(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            m_oAiRunTimeDataMgr.Remove(dwID);
            
            return true;
        }
        
        /// <summary>
        /// This method and the ones below it all follow one pattern: find the runtime data by ID,
        /// return false for an unknown ID, and otherwise pass the call on.
        /// </summary>
        public override bool AddWatchVariable(uint dwID, string rstrVaribaleName)  
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return  pAiRunTimeData.AddWatchVariable(rstrVaribaleName);
        }
        
        public override bool RemoveWatchVariable(uint dwID, string rstrVaribaleName)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.RemoveWatchVariable(rstrVaribaleName);
        }
        
        /// <summary>
        /// rdValue is set to 0 before the lookup, so an unknown ID reports false with a value of 0.
        /// </summary>
        public override bool WatchVariable(uint dwID, string rstrVaribaleName, out double rdValue)
        {
            rdValue = 0;
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.WatchVariable(rstrVaribaleName, out rdValue);
        }

        public override bool ModifyVariable(uint dwID, string rstrVaribaleName, double dValue)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.ModifyVariable(rstrVaribaleName, dValue);
        }
        
        public override bool PrintWatchVariable(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            pAiRunTimeData.PrintWatchVariable();
            return true;
        }

        public override bool AddBreakPointStatement(uint dwID, uint dwLineNum)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.AddBreakPointStatement(dwLineNum);
        }

        public override bool RemoveBreakPointStatement(uint dwID, uint dwLineNum)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.RemoveBreakPointStatement(dwLineNum);
        }
        
        public override bool ClearBreakPointStatement(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            pAiRunTimeData.ClearBreakPointStatement();
            return true;
        }
        
        public override bool Pause(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.Pause();
        }
        
        public override bool Resume(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.Resume();
        }
        
        public override bool Start(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.Start();
        }
        
        public override bool Stop(uint dwID)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.Stop();
        }
        
        /// <summary>
        /// Unlike the other per-ID calls, an unknown ID is ignored without any signal, because this
        /// method returns nothing.
        /// </summary>
        public override void SetIsDebug(uint dwID, bool bIsDebug)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return;
            pAiRunTimeData.SetIsDebug(bIsDebug);
        }
        
        public override bool FireEvent(uint dwID, string rstrEvent)
        {
            CAiRunTimeData pAiRunTimeData = _GetAiRunTimeData(dwID);
            if(null == pAiRunTimeData)
                return false;
            return pAiRunTimeData.FireEvent(rstrEvent);            
        }
        
        public override void SetFileReader(IFileReader pFileReader)
        {
            m_pFileReader = pFileReader;
        }

        public CTimerMgr GetTimerMgr()
        {
            return m_pTimerMgr;
        }

        /// <summary>
        /// The null check covers the map; a missing key returns null instead of throwing.
        /// </summary>
        private CAiRunTimeData _GetAiRunTimeData(uint dwID)
        {
            if(null == m_oAiRunTimeDataMgr)
                return null;
            CAiRunTimeData pAiRunTimeData = null;
            if(false == m_oAiRunTimeDataMgr.TryGetValue(dwID, out pAiRunTimeData))
                return null;
            return pAiRunTimeData;
        }

        /// <summary>
        /// Lists the AIs in ascending ID order, numbered by position rather than by ID. With IDs 3
        /// and 7 the output is "1: name" and "2: name", each on a new line.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder pSB = new System.Text.StringBuilder();
            int i = 1;
            foreach(var item in m_oAiRunTimeDataMgr)
            {
                pSB.Append("\n");
                pSB.Append(i.ToString() + ": ");
                pSB.Append(item.Value.GetAiStateMachine().GetName());
                ++i;
            }
            
            return pSB.ToString();
        }
        
        /// <summary>
        /// Exposes the callbacks given to Init, so that code holding this controller can reach
        /// them.
        /// </summary>
        public ILuaCallBack LuaCallBack
        {
            get
            {
                return m_pLuaCallBack;
            }
        }
        
        public IAiCallBack AiCallBack
        {
            get
            {
                return m_pAiCallBack;
            }
        }
    }
}
