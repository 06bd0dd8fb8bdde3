/*
 * Registry of AI condition prototypes, looked up by name while the AI table loads. Init registers
 * one instance of each condition kind and stops at the first one rejected. Register and
 * GetAiCondition both trim and lower-case names, so 'HpCheck', ' hpcheck ' and 'HPCHECK' find the
 * same entry.
 */
using core;
using core.skill;
using OBBENOR;
using System.Collections.Generic;
using System;
namespace GameCore
{
    public class CAiConditionMgr
    {
        CCore m_pCore = null;
        /// <summary>
        /// Keys are trimmed, lower-case names; values are prototypes that callers copy with Create
        /// before calling Param.
        /// </summary>
        SortedDictionary<string, CAiCondition> m_oMapAiCondition = new SortedDictionary<string, CAiCondition>();
        public CAiConditionMgr(CCore pCore)
        {
            m_pCore = pCore;
        }
        /// <summary>
        /// Registers fifteen kinds; CAiTrueCondition's empty name takes the empty key.
        /// </summary>
        public bool Init()
        {
            if (!Register(new CAiBranch()))
            {
                return false;
            }
            if (!Register(new CAiTrueCondition()))
            {
                return false;
            }
            if (!Register(new CAiRandCheck()))
            {
                return false;
            }
            if (!Register(new CAiHpCheck()))
            {
                return false;
            }
            if (!Register(new CAiDistanceCheck()))
            {
                return false;
            }
            if (!Register(new CAiUnitDeadCondition()))
            {
                return false;
            }
            if (!Register(new CAiUnitPosDistanceCondition()))
            {
                return false;
            }
            if (!Register(new CAiBuffCheckCondition()))
            {
                return false;
            }
            if (!Register(new CAiUnitPlayerDistanceCondition()))
            {
                return false;
            }
            if (!Register(new CAiKilledEnemyCountCondition()))
            {
                return false;
            }
            if (!Register(new CAiIsTargetSingCondition()))
            {
                return false;
            }
            if (!Register(new CAiKilledByAnyNpcCountCondition()))
            {
                return false;
            }
            if (!Register(new CAiUnitKilledByPlayerCondition()))
            {
                return false;
            }
            if (!Register(new CAiReachPointCountCondition()))
            {
                return false;
            }
            if (!Register(new CAiRoleCountCondition()))
            {
                return false;
            }
            return true;
        }
        public bool Register(CAiCondition pAiCondition)
        {
            if (pAiCondition == null)
            {
                return false;
            }
            // Duplicates are found through GetAiCondition, which normalises the name the same way
            // as the key added below. Names that differ only in case or in outer spaces therefore
            // clash.
            if (GetAiCondition(pAiCondition.GetName()) != null)
            {
                return false;
            }
            m_oMapAiCondition.Add(pAiCondition.GetName().Trim().ToLower(), pAiCondition);
            return true;
        }
        public CAiCondition GetAiCondition(string strConditionName)
        {
            string strName = strConditionName.Trim().ToLower();
            CAiCondition pAiCondition = null;
            if (!m_oMapAiCondition.TryGetValue(strName, out pAiCondition))
            {
                return null;
            }
            return pAiCondition;
        }
    }
}
