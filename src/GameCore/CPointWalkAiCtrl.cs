/*
 * Runs a "pointwalk" AI script for a unit and, once Start is called, checks arrival every 100 ms
 * with CCheckReachPointTimer. In follow mode the timer sets m_bReachTarget by whether the unit is
 * within both bounding radii plus 0.5 of the player's current hero. Otherwise it waits until the
 * unit is within 0.5 of UnitAiMgr.m_oMoveDest, then hands the unit back to its NPC AI and stops
 * itself. KillBullet fires "OnDead" and removes the unit from the scene.
 */
using OBBENOR;

namespace GameCore
{
    /// <summary>
    /// Bind must be called before the timer is armed, because every tick reads the bound
    /// controller.
    /// </summary>
    class CCheckReachPointTimer : OBBENOR.CTimer
    {
        private CPointWalkAiCtrl m_pPointWalkAiCtrl;

        public CCheckReachPointTimer()
        {
            m_pPointWalkAiCtrl = null;
        }

        public void Bind(CPointWalkAiCtrl pPointWalkAiCtrl)
        {
            m_pPointWalkAiCtrl = pPointWalkAiCtrl;
        }

        public override void  OnTimer()
        {
            // 防ramde:如果主角为空,则立即返回且清掉定时器
            if (m_pPointWalkAiCtrl.Unit.UnitAiMgr.m_bIsFollowing)
            {
                var curUnitBoundingBox = m_pPointWalkAiCtrl.Unit.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
                //防ramde
                if (m_pPointWalkAiCtrl.Core.Account.CurHero == null)
                {
                    m_pPointWalkAiCtrl.Core.TimerMgr.KillTimer(this);
                    m_pPointWalkAiCtrl.m_bReachTarget = true;
                    return;
                }

                var heroBoundingBox = m_pPointWalkAiCtrl.Core.Account.CurHero.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
                // A missing bounding box on either unit stops the checks and counts as reached.
                if(curUnitBoundingBox == null || heroBoundingBox == null)
                {
                    m_pPointWalkAiCtrl.Core.TimerMgr.KillTimer(this);
                    m_pPointWalkAiCtrl.m_bReachTarget = true;
                    return;
                }

                float curDis = (float)CGeometry2D.Distance(m_pPointWalkAiCtrl.Unit.Position.Coordinate, m_pPointWalkAiCtrl.Core.Account.CurHero.Position.Coordinate);
                // Example: radii 0.5 and 0.6 give a threshold of 1.6, so distance 1.5 is reached
                // and 1.7 is not. In follow mode the timer keeps running, and the flag is worked
                // out again on every tick.
                if (curDis < curUnitBoundingBox.Radius + heroBoundingBox.Radius + 0.5f)
                {
                    m_pPointWalkAiCtrl.m_bReachTarget = true;
                }
                else
                {
                    m_pPointWalkAiCtrl.m_bReachTarget = false;
                }
            }
            else
            {
                // Compares 2D points. Until the unit is within 0.5 of the destination, the timer
                // keeps running without effect.
                float curDis = (float)CGeometry2D.Distance(m_pPointWalkAiCtrl.Unit.UnitAiMgr.m_oMoveDest, CGeometry2D.FloatV3ToPoint2(m_pPointWalkAiCtrl.Unit.Position.Coordinate));
                if (curDis < 0.5f)
                {
                    m_pPointWalkAiCtrl.Unit.UnitAiMgr.ReturnNpcAi();
                    m_pPointWalkAiCtrl.Core.TimerMgr.KillTimer(this);
                }
            }
        }
    }
    public class CPointWalkAiCtrl : CAiCtrlBase
    {
        /// <summary>
        /// Set by the check timer on each follow-mode tick. It is forced true when the hero or
        /// either bounding box is missing.
        /// </summary>
        public bool m_bReachTarget;

        private CCheckReachPointTimer m_pCheckTimer = new CCheckReachPointTimer();

        public CPointWalkAiCtrl(CUnit pUnit): base(pUnit)
        {
        }


        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool Init()
        {
            if (!m_pUnit.UnitAiMgr.CreateAi("pointwalk"))
            {
                return false;
            }

            if (!m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        /// <returns></returns>
        public void UnInit()
        {
            // The timer is killed before the AI is removed, so no later tick runs against a
            // removed script.
            Core.TimerMgr.KillTimer(m_pCheckTimer);
            m_pUnit.UnitAiMgr.RemoveAi();
        }

        public void KillBullet()
        {
            // "OnDead" fires while the unit is still in the scene. With no scene loaded, only the
            // event fires.
            m_pUnit.UnitAiMgr.FireEvent("OnDead");
            if (Core.Scene != null)
            {
                Core.Scene.RemoveUnit(m_pUnit.UnitID, -500);
            }
        }

        public void Start()
        {
            m_pCheckTimer.Bind(this);
            // Checks arrival every 100 ms; the arrival or lost-hero paths, or UnInit, end it.
            Core.TimerMgr.SetTimer(m_pCheckTimer, "CPointWalkAiCtrl::CCheckReachPointTimer Start", 100, 268435455, 0);

            // "OnActivate" fires after the check timer is armed.
            m_pUnit.UnitAiMgr.FireEvent("OnActivate");
        }
    }
}
