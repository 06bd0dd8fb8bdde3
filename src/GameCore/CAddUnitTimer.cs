/*
 * Delays adding units to the current scene. Units are queued together with their position, and
 * each timer tick adds at most the oldest one. If a unit was flagged for activation while it
 * waited, it gets its OnActivate AI event as it is added. The scene is read from the core
 * singleton on every access, so a tick with no scene leaves the queue untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using OBBENOR;

namespace GameCore
{
    class CAddUnitTimer : CTimer
    {
        private List<CUnit> unitList = new List<CUnit>();

        public CAddUnitTimer()
        {
        }

        public override void OnTimer()
        {
            if (this.Scene == null)
            {
                return;
            }

            if (unitList.Count == 0)
            {
                return;
            }

            CLogProcessor.Instance().LOG_INF("real Add unit by timer {0}",unitList[0].UnitID);
            Scene.RealAddUnit(unitList[0], unitList[0].Position.Coordinate, unitList[0].Position.FaceTo);
            // Set by ActivateUnAddedNpc while the unit was still queued.
            if (unitList[0].m_bNeedActivate)
            {
                unitList[0].UnitAiMgr.FireEvent("OnActivate");
            }
            unitList.RemoveAt(0);
        }

        public CScene Scene
        {
            get
            {
                return CSingletonCore.Instance().Core.Scene;
            }
        }

        public void AddUnit(CUnit oUnit, FloatVector3 oVector3, float fFaceTo)
        {
            // The position is stored on the unit now because OnTimer reads it back when the unit
            // is finally added.
            oUnit.SetPosition(oVector3, fFaceTo, 0);
            unitList.Add(oUnit);
        }

        public void ActivateUnAddedNpc(uint unitID)
        {
            for (int i = 0; i < unitList.Count; i++)
            {
                CUnit o = unitList[i];
                // Flags every queued unit with this ID, not only the first.
                if (o.UnitID == unitID)
                {
                    o.m_bNeedActivate = true;
                }
            }
        }

        public int GetBufferCount()
        {
            if(unitList.Count == 0)
            {
                return 0;
            }
            return unitList.Count;
        }
    }
}
