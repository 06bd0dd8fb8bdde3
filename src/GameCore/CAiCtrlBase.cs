/*
 * Base class for per-unit AI controllers. It keeps the owning unit and passes pause and resume on
 * to that unit's AI manager. Core is read from the global singleton on every access and is never
 * stored.
 */
using OBBENOR;
using UnityEngine;

namespace GameCore
{
    //Ai控制器基类
    public class CAiCtrlBase
    {
        public CAiCtrlBase(CUnit pUnit)
        {
            this.m_pUnit = pUnit;
        }        

        protected CUnit m_pUnit = null; //该对象所属的单位对象

        public CCore Core
        {
            get { return CSingletonCore.Instance().Core; }
        }

        public CUnit Unit
        {
            get
            {
                return m_pUnit;
            }
        }

        //暂停ai
        public void PauseAi()
        {
            m_pUnit.UnitAiMgr.PauseAi();
        }

        //恢复ai
        public void ResumeAi()
        {
            m_pUnit.UnitAiMgr.ResumeAi();
        }
    }
}
