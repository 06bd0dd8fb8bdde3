/*
 * Reports the bound unit's position to the server on timer ticks, but only in online arena, online
 * campaign and guild boss maps. Movement code stores the latest position, target, speed and move
 * state through SetState or SetLastMove. OnTimer sends only after one of those has run, and only
 * while the bound unit is the account's current hero. Bind must come first, since every other
 * method dereferences the unit.
 */
using UnityEngine;

using core.message;
using core.unit;
using CPoint = GameCore.CGeometry2D.CPoint;

namespace GameCore
{
    public class CUnitPositionUploaderTimer : OBBENOR.CTimer
    {
        public CUnitPositionUploaderTimer()
        {
            m_pUnit = null;
        }
        public void Bind(CUnit pUnit)
        {
            m_pUnit = pUnit;
        }
        /// <summary>
        /// Ignored when there is no scene; otherwise it marks the timer as initialised, which
        /// enables sending in OnTimer.
        /// </summary>
        public void SetState(CPoint upPos, CPoint target, float speed, EMoveState ems)
        {
            if (m_pUnit.Core.Scene == null)
            {
                return;
            }

            m_oUpPos.x = upPos.x;
            m_oUpPos.y = upPos.y;

            m_oUpTarget.x = target.x;
            m_oUpTarget.y = target.y;

            m_fSpeed = speed;
            m_oMoveState = ems;

            m_bHasInit = true;
        }
        /// <summary>
        /// Like SetState, but keeps the previously stored speed and move state.
        /// </summary>
        public void SetLastMove(CPoint upPos, CPoint target)
        {
            if (m_pUnit.Core.Scene == null)
            {
                return;
            }

            m_oUpPos.x = upPos.x;
            m_oUpPos.y = upPos.y;

            m_oUpTarget.x = target.x;
            m_oUpTarget.y = target.y;

            m_bHasInit = true;
        }
        public bool SendMessage()
        {
            if (m_pUnit.Scene == null)
            {
                return false;
            }

            if (m_pUnit.Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA
                && m_pUnit.Scene.MapCfg.MapType != EMapType.EMT_ONLINE_CAMPAIGN
                && m_pUnit.Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
            {
                return false;
            }

            // The flag is set before sending, so the ground offset goes out at most once per timer
            // object, even if that send fails.
            if (false == m_bHasSendGround && m_pUnit.Scene != null)
            {
                m_bHasSendGround = true;
                PtcC2GNtf_NtfGroundDelta ptGnd = new PtcC2GNtf_NtfGroundDelta();
                ptGnd.m_oGroundDelta.m_fX = m_pUnit.Scene.GetBlockInfo().m_fGroundStartX;
                ptGnd.m_oGroundDelta.m_fY = m_pUnit.Scene.GetBlockInfo().m_fGroundLevelY;
                ptGnd.m_oGroundDelta.m_fZ = m_pUnit.Scene.GetBlockInfo().m_fGroundStartZ;
                ptGnd.m_dwUnitID = m_pUnit.UnitID;
                m_pUnit.Core.SendProtocol(ptGnd);
            }

            // On the second and later consecutive standing ticks, the stored position and target
            // are refreshed from the unit's actual coordinate with speed 0. The first standing
            // tick after moving still reports the last stored values.
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND && m_oPreState == EMoveState.MOVE_STATE_STAND)
            {
                CPoint pt = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
                this.SetState(pt, pt, 0, EMoveState.MOVE_STATE_STAND);
            }

            m_oPreState = m_pUnit.GetMoveState();

            PtcC2GNtf_SyncUnitPosition ptpos = new PtcC2GNtf_SyncUnitPosition();
            ptpos.m_oMapPositionInfo[m_pUnit.UnitID] = new PositionInfo();
            ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_eMoveState = m_oMoveState;
            ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_fSpeed = m_fSpeed;
            ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_fFaceTo = m_pUnit.Position.FaceTo;
            // The 2D point's y becomes the message's Z coordinate.
            ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_oPos.m_fX = (float)m_oUpPos.x;
            ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_oPos.m_fZ = (float)m_oUpPos.y;
            m_oPreUpPos.x = m_oUpPos.x;
            m_oPreUpPos.y = m_oUpPos.y;
            // While casting a charge, the state is forced to charge and the target collapses onto
            // the current position.
            if (m_pUnit.UnitAiMgr.IsCasting() && m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
            {
                ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_eMoveState = EMoveState.MOVE_STATE_SKILLCHARGE;
                m_oUpTarget.x = m_oUpPos.x;
                m_oUpTarget.y = m_oUpPos.y;
            }
            // A standing unit reports its position as its target, regardless of the stored target.
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND)
            {
                ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fX = (float)m_oUpPos.x;
                ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fZ = (float)m_oUpPos.y;
                m_oPreUpTarget.x = m_oUpPos.x;
                m_oPreUpTarget.y = m_oUpPos.y;
            }
            else
            {
                ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fX = (float)m_oUpTarget.x;
                ptpos.m_oMapPositionInfo[m_pUnit.UnitID].m_oTarget.m_fZ = (float)m_oUpTarget.y;
                m_oPreUpTarget.x = m_oUpTarget.x;
                m_oPreUpTarget.y = m_oUpTarget.y;
            }

            // The result reflects only whether the position message was accepted by SendProtocol.
            if (false == m_pUnit.Core.SendProtocol(ptpos))
            {
                return false;
            }
            return true;
        }
        public override void OnTimer()
        {
            // The return value of SendMessage is ignored here.
            if (m_bHasInit && m_pUnit.Core.Account.CurHero != null
                && m_pUnit.Core.Account.CurHero.UnitID == m_pUnit.UnitID
                )
            {
                SendMessage();
            }
        }
        /// <summary>
        /// After this, SetState, SetLastMove and SendMessage must not run again, because they write
        /// into point fields nulled here.
        /// </summary>
        public void UnInit()
        {
            m_oUpPos = null;
            m_oUpTarget = null;
            m_oPreUpPos = null;
            m_oPreUpPos = null;
        }
        /// <summary>
        /// Guards the one-time ground offset message.
        /// </summary>
        private bool m_bHasSendGround = false;
        private bool m_bHasInit = false;
        private CUnit m_pUnit;
        private CPoint m_oUpPos = new CPoint();
        private CPoint m_oUpTarget = new CPoint();
        private CPoint m_oPreUpPos = new CPoint();
        private CPoint m_oPreUpTarget = new CPoint();
        private float m_fSpeed = 0;
        private EMoveState m_oMoveState = EMoveState.MOVE_STATE_NULL;
        /// <summary>
        /// Move state seen on the previous send, used to detect consecutive standing ticks.
        /// </summary>
        private EMoveState m_oPreState = EMoveState.MOVE_STATE_NULL;
    }
}
