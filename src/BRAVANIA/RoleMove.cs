using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// The movement of a Role's view. The core decides every move; HandleMove and HandleStop carry
    /// its move events to the view, which then walks the role (its core position and its transform,
    /// Role.SetPosition) toward MoveTarget at the given speed on the ground. The player's own moves
    /// (joystick direction, click, double click) are asked of the core here: a path is found, kept
    /// in WayPoint, and its points are requested one by one as the hero reaches them.
    /// </summary>
    public class RoleMove
    {
        /// <summary>
        /// Where the view is heading, how fast, and in which move state.
        /// </summary>
        public class MoveTargetStruct
        {
            public Vector2 Position;
            public float Speed;
            public EMoveState State;
        }

        public MoveTargetStruct MoveTarget = null;
        public List<Vector2> WayPoint = null;
        public bool AutoMove = false;
        public int IsInSkillMove = 0;
        public bool IsMoveByDir = false;
        public float JoystickAngle = 0f;
        public bool MoveByDoubleClick = false;
        public bool m_bNoCrash = false;
        public float m_lastAngle = Mathf.Infinity;
        public int m_nHitRushStartTime = 0;
        public int m_nHitRushEndTime = 0;
        public int m_nHitRushAddTime = 0;

        private readonly Role m_role;
        private bool m_isStopping = false;

        public RoleMove(Role role)
        {
            m_role = role;
        }

        public void Update()
        {
            if (null == MoveTarget)
            {
                return;
            }
            Vector2 pos = m_role.GetHorizontalPosition();
            Vector2 offset = MoveTarget.Position - pos;
            float step = MoveTarget.Speed * Time.deltaTime;
            if (offset.magnitude <= step || MoveTarget.Speed <= 0)
            {
                m_role.SetPosition(MoveTarget.Position);
                OnReachTarget();
                return;
            }
            Vector2 next = pos + offset.normalized * step;
            m_role.SetPosition(next);
            if (!IsMoveByDir && offset.sqrMagnitude > 0.0001f)
            {
                m_role.transform.rotation = Quaternion.Euler(0, Mathf.Atan2(offset.x, offset.y) * Mathf.Rad2Deg, 0);
            }
        }

        public void FixedUpdate()
        {
            // A hit rush ends by time: the role stops when its end time has passed.
            if (AutoMove && m_nHitRushEndTime > 0 && Environment.TickCount > m_nHitRushEndTime)
            {
                AutoMove = false;
                m_nHitRushEndTime = 0;
            }
        }

        private void OnReachTarget()
        {
            MoveTarget = null;
            if (null != WayPoint && WayPoint.Count > 0)
            {
                WayPoint.RemoveAt(0);
                if (WayPoint.Count > 0 && !m_isStopping)
                {
                    RequestMoveTo(WayPoint[0], IsMoveByDir ? EMoveState.MOVE_STATE_DIR : EMoveState.MOVE_STATE_RUN);
                }
            }
        }

        /// <summary>
        /// The core's move event: head for dst at speed.
        /// </summary>
        public void HandleMove(Vector2 dst, float speed)
        {
            m_isStopping = false;
            MoveTarget = new MoveTargetStruct();
            MoveTarget.Position = dst;
            MoveTarget.Speed = speed;
            MoveTarget.State = null != m_role.CoreUnit ? m_role.CoreUnit.GetMoveState() : EMoveState.MOVE_STATE_RUN;
        }

        /// <summary>
        /// The core's stand event: the view stops where it is.
        /// </summary>
        public void HandleStop()
        {
            MoveTarget = null;
            WayPoint = null;
            IsMoveByDir = false;
            MoveByDoubleClick = false;
            m_isStopping = false;
        }

        public void PrepareStop()
        {
            m_isStopping = true;
            WayPoint = null;
        }

        public void JoyStickStopAround()
        {
            if (IsMoveByDir && null != m_role.CoreUnit)
            {
                CoreProxy.StopUnitMove(m_role.CoreUnit, true);
            }
            IsMoveByDir = false;
        }

        public void StopHitBack()
        {
            if (null != MoveTarget && MoveTarget.State == EMoveState.MOVE_STATE_HITBACK)
            {
                MoveTarget = null;
            }
        }

        public void StopMoveByHit()
        {
            MoveTarget = null;
            WayPoint = null;
            AutoMove = false;
        }

        public void StopAllSkillBeforeDoubleClick()
        {
            CoreProxy.CancelAllBufferAction();
        }

        /// <summary>
        /// Moves along the joystick's direction (world yaw in degrees).
        /// </summary>
        public void TryMoveByDir(float angle, bool isJoystick)
        {
            IsMoveByDir = true;
            JoystickAngle = angle;
            m_lastAngle = angle;
            m_isStopping = false;
            Vector2 pos = m_role.GetHorizontalPosition();
            List<Vector2> path = CoreProxy.FindPathByDir(pos, angle);
            if (null == path || path.Count == 0)
            {
                return;
            }
            WayPoint = path;
            RequestMoveTo(WayPoint[0], EMoveState.MOVE_STATE_DIR);
        }

        /// <summary>
        /// Asks for a new move only when the direction changed.
        /// </summary>
        public void TryMoveByLastAngle(float angle)
        {
            if (Mathf.Abs(m_lastAngle - angle) < 0.01f && null != MoveTarget)
            {
                return;
            }
            TryMoveByDir(angle, false);
        }

        public void StartMoveByPoint(Vector2 target, bool isUpload, bool isRun)
        {
            IsMoveByDir = false;
            MoveByDoubleClick = false;
            m_isStopping = false;
            List<Vector2> path = CoreProxy.FindPath(m_role.GetHorizontalPosition(), target, m_role.CoreUnit);
            if (null == path || path.Count == 0)
            {
                return;
            }
            WayPoint = path;
            RequestMoveTo(WayPoint[0], isRun ? EMoveState.MOVE_STATE_RUN : EMoveState.MOVE_STATE_WALK);
        }

        public void StartMoveByDoubleClick(Vector2 target, bool isRoll)
        {
            StartMoveByDoubleClick(target, isRoll, false, false);
        }

        public void StartMoveByDoubleClick(Vector2 target, bool isRoll, bool isUpload)
        {
            StartMoveByDoubleClick(target, isRoll, isUpload, false);
        }

        /// <summary>
        /// A roll (or dash) in a straight line toward target, as far as the role's roll reaches.
        /// </summary>
        public void StartMoveByDoubleClick(Vector2 target, bool isRoll, bool isUpload, bool isAround)
        {
            IsMoveByDir = false;
            MoveByDoubleClick = true;
            m_isStopping = false;
            List<Vector2> path = CoreProxy.FindDirectPath(m_role.CoreUnit, m_role.GetHorizontalPosition(), target);
            if (null == path || path.Count == 0)
            {
                return;
            }
            WayPoint = path;
            if (isRoll)
            {
                m_role.Roll();
            }
            RequestMoveTo(WayPoint[0], EMoveState.MOVE_STATE_DOUBLECLICK, isAround);
        }

        private void RequestMoveTo(Vector2 point, EMoveState state, bool isAround = false)
        {
            if (null == m_role.CoreUnit)
            {
                return;
            }
            CoreProxy.RequestMove(m_role.CoreUnit, m_role.GetHorizontalPosition(), point, state, isAround, 1.0f, m_bNoCrash);
        }
    }
}
