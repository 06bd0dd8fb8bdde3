using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// Brings the battle heroes out one a tick, at the map's hero positions 1 to 4 and facing,
    /// in the modes where all of them fight at once (CAccount.OnAfterEnterScene).
    /// </summary>
    public class CRoleOutTimer : CTimer
    {
        private List<CUnit> m_oHeros = new List<CUnit>();
        private List<FloatVector3> m_oPositions = new List<FloatVector3>();
        private float m_fFaceTo = 0;
        private int m_nNextIndex = 0;

        public void Bind(List<CUnit> oHeros, FloatVector3 oPos1, FloatVector3 oPos2, FloatVector3 oPos3, FloatVector3 oPos4, float fFaceTo)
        {
            UnInit();
            m_oHeros.AddRange(oHeros);
            m_oPositions.Add(oPos1);
            m_oPositions.Add(oPos2);
            m_oPositions.Add(oPos3);
            m_oPositions.Add(oPos4);
            m_fFaceTo = fFaceTo;
        }

        public void UnInit()
        {
            m_oHeros.Clear();
            m_oPositions.Clear();
            m_nNextIndex = 0;
        }

        public override void OnTimer()
        {
            CScene pScene = CSingletonCore.Instance().Core.Scene;
            if (pScene == null || m_nNextIndex >= m_oHeros.Count || m_nNextIndex >= m_oPositions.Count)
            {
                return;
            }
            CUnit pHero = m_oHeros[m_nNextIndex];
            pScene.AddUnit(pHero, m_oPositions[m_nNextIndex], m_fFaceTo, true);
            ++m_nNextIndex;
        }
    }

    /// <summary>
    /// In the all-heroes-out modes, gives every living battle hero but the one the player
    /// controls a regular turn to pick its next skill (its AI's "OnSkillTurns" event), so the
    /// AI-driven heroes use their big skills as the fight goes on.
    /// </summary>
    public class CRoleBigSkillTimer : CTimer
    {
        private List<CUnit> m_oHeros = new List<CUnit>();

        public void Bind(List<CUnit> oHeros)
        {
            m_oHeros.Clear();
            m_oHeros.AddRange(oHeros);
        }

        public void UnInit()
        {
            m_oHeros.Clear();
        }

        public override void OnTimer()
        {
            CCore pCore = CSingletonCore.Instance().Core;
            if (pCore.Scene == null || pCore.Account == null)
            {
                return;
            }
            for (int i = 0; i < m_oHeros.Count; ++i)
            {
                CUnit pHero = m_oHeros[i];
                if (pHero == pCore.Account.CurHero || pHero.UnitState == EUnitState.EUS_DEAD || !pCore.Scene.IsInScene(pHero.UnitID))
                {
                    continue;
                }
                pHero.UnitAiMgr.FireEvent("OnSkillTurns");
            }
        }
    }
}
