/*
 * Spawns the bound heroes into the scene one per OnTimer tick, each at the position of the same
 * index. Bind stores a copy of the heroes, the four positions and the facing, and resets the
 * cursor. Each tick moves the cursor by one. UnInit kills the timer through the core's timer
 * manager and empties both lists.
 */
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// Brings the battle heroes into the scene one per tick at the map's hero positions 1 to 4, all
    /// facing the same way. Heroes past the fourth stay out.
    /// </summary>
    public class CRoleOutTimer : CTimer
    {
        private List<CUnit> m_oVecHero = new List<CUnit>();
        private List<FloatVector3> m_oVecPosition = new List<FloatVector3>();
        private float m_fFaceTo;
        private int m_nNextIndex;

        public void Bind(List<CUnit> oVecHero, FloatVector3 oPos1, FloatVector3 oPos2, FloatVector3 oPos3, FloatVector3 oPos4, float fFaceTo)
        {
            // The heroes are copied from the caller's list, and the cursor restarts at the first
            // hero and the first position.
            m_oVecHero = new List<CUnit>(oVecHero);
            m_oVecPosition.Clear();
            m_oVecPosition.Add(oPos1);
            m_oVecPosition.Add(oPos2);
            m_oVecPosition.Add(oPos3);
            m_oVecPosition.Add(oPos4);
            m_fFaceTo = fFaceTo;
            m_nNextIndex = 0;
        }

        public override void OnTimer()
        {
            CCore pCore = CSingletonCore.Instance().Core;
            if (pCore == null || pCore.Scene == null)
            {
                return;
            }
            // Once either list is used up, later ticks do nothing until UnInit kills the timer.
            if (m_nNextIndex >= m_oVecHero.Count || m_nNextIndex >= m_oVecPosition.Count)
            {
                return;
            }
            CUnit pHero = m_oVecHero[m_nNextIndex];
            FloatVector3 oPos = m_oVecPosition[m_nNextIndex];
            // The cursor moves before the checks. A null hero, or one already in the scene,
            // therefore uses up its slot and position, and the next hero gets the next position
            // rather than this one.
            m_nNextIndex++;
            if (pHero == null || pCore.Scene.IsExist(pHero))
            {
                return;
            }
            pCore.Scene.AddUnit(pHero, oPos, m_fFaceTo, true);
        }

        public void UnInit()
        {
            CCore pCore = CSingletonCore.Instance().Core;
            if (pCore != null && pCore.TimerMgr != null)
            {
                pCore.TimerMgr.KillTimer(this);
            }
            m_oVecHero.Clear();
            m_oVecPosition.Clear();
            m_nNextIndex = 0;
        }
    }
}
