/*
 * Defines the named AI effects that a behaviour row runs when its conditions pass. As with the
 * conditions, a registered instance is a prototype: Create gives a blank object of the same kind,
 * and Param splits its bracket text on ';', trims every piece and passes the pieces to _Param.
 * Execute later acts on one unit. Every effect here requires the unit to be an NPC with an NPC
 * controller and forwards its stored argument to that controller, to open or close a branch, queue
 * priority skills, or start, stop or reset a poll by index.
 */
using core;
using core.skill;
using core.unit;
using core.message;
using OBBENOR;
using core.buff;
using core.process;
using System.Collections.Generic;
using System;
namespace GameCore
{
    public abstract class CAiEffect
    {
        /// <summary>
        /// 加载字符参数
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        public bool Param(string strParam)
        {
            string[] oVecArg = strParam.Trim().Split(';');
            for (int i = 0; i < oVecArg.Length; ++i)
            {
                    // Unlike CAiCondition.Param, each piece is trimmed here, so 'a ; b' yields 'a'
                    // and 'b'.
                    oVecArg[i] = oVecArg[i].Trim();
            }
            return _Param(oVecArg);
        }
        public abstract string GetName();
        public abstract CAiEffect Create();
        protected abstract bool _Param(string[] oVecArg);
        /// <summary>
        /// Returns false when the unit cannot run the effect; otherwise the result comes from the
        /// controller call.
        /// </summary>
        public abstract bool Execute(CUnit pUnit);
    }
    public class CAiOpenBranch : CAiEffect
    {
        string m_strBranch = null;
        public CAiOpenBranch()
        {}
        public override string GetName()
        {
            return "OpenBranch";
        }
        public override CAiEffect Create()
        {
            return new CAiOpenBranch();
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_strBranch = oVecArg[0];
            return true;
        }
        public override bool Execute(CUnit pUnit)
        {
            // Units that are not NPCs with an NPC controller are refused before any dereference.
            // The same guard opens every Execute in this file.
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.OpenBranch(m_strBranch);
        }
    } 
    public class CAiCloseBranch : CAiEffect
    {
        string m_strBranch = null;
        public CAiCloseBranch()
        {}
        public override string GetName()
        {
            return "CloseBranch";
        }
        public override CAiEffect Create()
        {
            return new CAiCloseBranch();
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_strBranch = oVecArg[0];
            return true;
        }
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.CloseBranch(m_strBranch);
        }
    }
    public class CAiInsertSkill : CAiEffect
    {
        List<UInt32> m_oVecSkillID = new List<UInt32>();
        public CAiInsertSkill()
        { }
        public override string GetName()
        {
            return "InsertSkill";
        }
        public override CAiEffect Create()
        {
            return new CAiInsertSkill();
        }
        protected override bool _Param(string[] oVecArg)
        {
            // Clearing first makes a repeated Param replace the list rather than append to it.
            m_oVecSkillID.Clear();
            for (int i = 0; i < oVecArg.Length; ++i)
            {
                // Takes any number of IDs, one per ';' piece. An empty parameter still yields one
                // empty piece, and UInt32.Parse throws on it or on any other non-numeric text
                // instead of returning false.
                UInt32 skillID = UInt32.Parse(oVecArg[i]);
                m_oVecSkillID.Add(skillID);
            }
            return true;
        }
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            // IDs are inserted in the order written, and true is returned whenever the NPC guard
            // passes.
            for (int i = 0; i < m_oVecSkillID.Count; ++i)
            {
                pUnit.UnitAiMgr.NpcAiCtrl.InsertPrioritySkillID(m_oVecSkillID[i]);
            }
            return true;
        }
    }

    public class CAiStartPoll : CAiEffect
    {
        /// <summary>
        /// Index from the single argument, passed unchanged to StartPoll; StopPoll and ResetPoll
        /// store theirs the same way.
        /// </summary>
        int m_nIndex;
        public CAiStartPoll()
        { }
        public override string GetName()
        {
            return "StartPoll";
        }
        public override CAiEffect Create()
        {
            return new CAiStartPoll();
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = Int32.Parse(oVecArg[0]);
            return true;
        }
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.StartPoll(m_nIndex);
        }
    }
    public class CAiStopPoll : CAiEffect
    {
        int m_nIndex;
        public CAiStopPoll()
        { }
        public override string GetName()
        {
            return "StopPoll";
        }
        public override CAiEffect Create()
        {
            return new CAiStopPoll();
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = Int32.Parse(oVecArg[0]);
            return true;
        }
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.StopPoll(m_nIndex);
        }
    }
    public class CAiResetPoll : CAiEffect
    {
        int m_nIndex;
        public CAiResetPoll()
        { }
        public override string GetName()
        {
            return "ResetPoll";
        }
        public override CAiEffect Create()
        {
            return new CAiResetPoll();
        }
        protected override bool _Param(string[] oVecArg)
        {
            if (oVecArg.Length != 1)
            {
                return false;
            }
            m_nIndex = Int32.Parse(oVecArg[0]);
            return true;
        }
        public override bool Execute(CUnit pUnit)
        {
            if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null
                                        || pUnit.UnitAiMgr.AiType != EAiType.EAT_NPC)
            {
                return false;
            }
            return pUnit.UnitAiMgr.NpcAiCtrl.ResetPoll(m_nIndex);
        }
    }
}
