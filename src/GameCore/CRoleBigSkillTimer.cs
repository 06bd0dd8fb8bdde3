/*
 * Lets the bound heroes cast big skills in a round robin. Each OnTimer tick scans the heroes from
 * m_nNextIndex, wrapping around, and stops at the first hero that casts a skill with an SP cost on
 * its current AI target. The scan then resumes after that hero on the next tick. Bind must come
 * before the ticks, and UnInit kills the timer through the core's timer manager and resets the
 * rotation.
 */
using System.Collections.Generic;
using OBBENOR;
using core.skill;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// In the modes where the heroes fight by themselves, lets one hero per tick cast a big skill
    /// (one that costs SP) as soon as it can, taking the heroes in turn.
    /// </summary>
    public class CRoleBigSkillTimer : CTimer
    {
        private List<CUnit> m_oVecHero = new List<CUnit>();
        private int m_nNextIndex;

        public void Bind(List<CUnit> oVecHero)
        {
            // The list is copied, so later changes to the caller's list don't reach the rotation,
            // and the rotation restarts at the first hero.
            m_oVecHero = new List<CUnit>(oVecHero);
            m_nNextIndex = 0;
        }

        public override void OnTimer()
        {
            CCore pCore = CSingletonCore.Instance().Core;
            if (pCore == null || pCore.Scene == null || m_oVecHero.Count == 0)
            {
                return;
            }
            for (int n = 0; n < m_oVecHero.Count; n++)
            {
                // The modulo wraps the scan: with 3 heroes and m_nNextIndex 2, the order tried is
                // 2, 0, 1.
                CUnit pHero = m_oVecHero[(m_nNextIndex + n) % m_oVecHero.Count];
                if (_TryCastBigSkill(pCore, pHero))
                {
                    // The next tick starts after the hero that cast: with 3 heroes, m_nNextIndex 2
                    // and n 1 give (2+1+1)%3 = 1. When nobody casts, the index stays and the same
                    // hero is tried first again.
                    m_nNextIndex = (m_nNextIndex + n + 1) % m_oVecHero.Count;
                    return;
                }
            }
        }

        private bool _TryCastBigSkill(CCore pCore, CUnit pHero)
        {
            if (pHero == null || !pCore.Scene.IsExist(pHero) || pHero.UnitState == EUnitState.EUS_DEAD)
            {
                return false;
            }
            // A hero already casting, or one whose AI has no target (0), is skipped for this tick.
            if (pHero.UnitAiMgr == null || pHero.UnitAiMgr.IsCasting() || pHero.UnitAiMgr.GetAiTarget() == 0)
            {
                return false;
            }
            ILearnedSkill oLearnedSkill = pHero.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (oLearnedSkill == null)
            {
                return false;
            }
            for (int i = 0; i < pHero.RoleItem.Skill.Count; i++)
            {
                ushort wSkillID = (ushort)pHero.RoleItem.Skill[i];
                Skill pSkill = pCore.SkillManager.Find(wSkillID);
                // SP 0 marks a skill as not big. CanCast leaves out skills the learned-skill
                // component refuses, such as unlearned ones.
                if (pSkill == null || pSkill.SP == 0 || !oLearnedSkill.CanCast(wSkillID))
                {
                    continue;
                }
                // Skills are tried in RoleItem order, and the first one CastSkill accepts ends the
                // search, so each hero casts at most once per tick.
                if (pHero.UnitAiMgr.CastSkill(wSkillID, pHero.UnitAiMgr.GetAiTarget()))
                {
                    return true;
                }
            }
            return false;
        }

        public void UnInit()
        {
            CCore pCore = CSingletonCore.Instance().Core;
            if (pCore != null && pCore.TimerMgr != null)
            {
                pCore.TimerMgr.KillTimer(this);
            }
            m_oVecHero.Clear();
            m_nNextIndex = 0;
        }
    }
}
