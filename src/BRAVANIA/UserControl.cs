/*
 * Turns the player's touch input into movement and facing for the current hero, and reports the
 * hero's movement goal every frame. Update runs a small mode machine: from eNone it tries the
 * joystick, then a double tap, then a single tap, and it stays in eJoystick until the stick is
 * released. The static enable flag, the on-screen joystick built by Init, and CurrentHero are
 * shared by all the checks. Update uses CurrentHero without a null check, so a hero must be
 * assigned before Update is first called.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class UserControl
    {
        /// <summary>
        /// Selects the branch Update runs: eNone looks for new input each frame, and eJoystick
        /// holds until the stick is released.
        /// </summary>
        public enum EControlMode
        {
            eNone,
            eJoystick,
            eClick,
            eDoubleClick
        }

        /// <summary>
        /// Single shared instance, created when the type is first used.
        /// </summary>
        public static readonly UserControl Instance = new UserControl();

        /// <summary>
        /// Static, unlike the other fields; while false, Update returns at once and no input is
        /// read or uploaded.
        /// </summary>
        private static bool m_enable = true;
        private Role currentHero;
        private EControlMode m_controlMde;
        private GameObject m_joystick;

        /// <summary>
        /// Write-only. Turning control off also clears the hero's remembered angle and hides the
        /// joystick; turning it on only sets the flag.
        /// </summary>
        public bool Enable
        {
            set
            {
                m_enable = value;
                if (value == false)
                {
                    if (null != CurrentHero)
                    {
                        CurrentHero.Move.m_lastAngle = Mathf.Infinity;
                    }

                    if (null != m_joystick && m_joystick.activeInHierarchy)
                    {
                        m_joystick.SetActive(false);
                    }
                }
            }
        }

        public Role CurrentHero
        {
            get { return currentHero; }
            set { currentHero = value; }
        }

        /// <summary>
        /// Attaches the HandPoint UI under the given transform and keeps its HandPoint child hidden
        /// until a drag begins. CheckJoystick expects this object's second child to be the movable
        /// knob.
        /// </summary>
        public void Init(Transform transform)
        {
            GameObject joystick = Client.UIProxy.AttachtUI("UI/Battle/HandPoint", transform.gameObject);
            m_joystick = joystick.transform.Find("HandPoint").gameObject;
            m_joystick.SetActive(false);
        }

        public void Update()
        {
            if (!m_enable) { return; }
            switch (m_controlMde)
            {
                // The checks run in priority order, and the first that succeeds returns from
                // Update, so the goal upload at the bottom is skipped on that frame.
                case EControlMode.eNone:
                    {
                        if (CheckJoystick())
                        {
                            m_controlMde = EControlMode.eJoystick;
                            return;
                        }

                        if (CheckDoubleClick())
                        {
                            return;
                        }

                        if (CheckClick())
                        {
                            return;
                        }
                        break;
                    }
                // When the stick is released, the hero is stopped, its remembered angle is cleared
                // and control drops back to eNone. The upload below still runs on every frame
                // spent in this mode.
                case EControlMode.eJoystick:
                    {
                        if (!CheckJoystick())
                        {
                            CurrentHero.Move.PrepareStop();
                            CurrentHero.Move.JoyStickStopAround();
                            if (null != CurrentHero)
                            {
                                CurrentHero.Move.m_lastAngle = Mathf.Infinity;
                            }
                            m_controlMde = UserControl.EControlMode.eNone;
                        }
                    }
                    break;
                case EControlMode.eClick:
                    break;
                default:
                    break;
            }

            // Reports the hero's position and destination. With a move target, the destination is
            // the last waypoint, or the target's own position when there are no waypoints. Without
            // a target, it is the last waypoint, or the hero's current position when the hero has
            // no path.
            if (CurrentHero.Move.MoveTarget != null)
            {
                if (CurrentHero.Move.WayPoint == null || CurrentHero.Move.WayPoint.Count == 0)
                {
                    CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), CurrentHero.Move.MoveTarget, CurrentHero.Move.MoveTarget.Position, CurrentHero.Move.IsMoveByDir);
                }
                else
                {
                    CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), CurrentHero.Move.MoveTarget, CurrentHero.Move.WayPoint[CurrentHero.Move.WayPoint.Count - 1], CurrentHero.Move.IsMoveByDir);
                }
            }
            else
            {
                if (CurrentHero.Move.WayPoint != null && CurrentHero.Move.WayPoint.Count != 0)
                {
                    CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), null, CurrentHero.Move.WayPoint[CurrentHero.Move.WayPoint.Count - 1], true);
                }
                else
                {
                    CoreProxy.SetUploadTarget(CurrentHero.GetHorizontalPosition(), null, CurrentHero.GetHorizontalPosition(), true);
                }
            }
        }

        /// <summary>
        /// Reads the stick, draws it, applies a dead zone, and then either moves the hero or clears
        /// its angle. Returns true only when a drag past the dead zone moved the hero.
        /// </summary>
        private bool CheckJoystick()
        {
            if (null == Camera.main)
            {
                return false;
            }
            float angle;
            Vector2 first;
            Vector2 second;

            bool isH = BRAVANIAInput.GetJoystick(out angle, out first, out second);

            if (isH)
            {
                if (m_joystick != null)
                {
                    if (!m_joystick.activeInHierarchy)
                    {
                        m_joystick.SetActive(true);
                    }

                    // The base sits at the touch origin, and the knob is offset by the drag
                    // vector, both in ScreenToUI units.
                    m_joystick.transform.localPosition = ScreenToUI(first);
                    Vector3 _dir = (ScreenToUI(second) - ScreenToUI(first)).normalized;
                    float _dis = (ScreenToUI(second) - ScreenToUI(first)).magnitude;
                    Transform small = m_joystick.transform.GetChild(1);
                    small.localPosition = _dir * _dis;

                    // Dead zone of about 14 UI units. On a 1024-pixel-wide screen the scale is 2,
                    // so a 7-pixel drag gives 14 units, which squares to 196; that is below 200,
                    // so the drag is ignored.
                    if (small.localPosition.sqrMagnitude < 200)
                    {
                        isH = false;
                    }
                }
            }
            else if(null != m_joystick && m_joystick.activeInHierarchy)
            {
                m_joystick.SetActive(false);
            }
            if (isH)
            {
                // Adds the camera's yaw to the stick angle to get a world heading; a yaw of 90
                // plus a stick angle of 30 gives 120.
                float dir = Camera.main.transform.rotation.eulerAngles.y + angle;
                CoreProxy.OnJoyStickFire(dir);
                CurrentHero.Move.StopHitBack();
                // In free skill-charge AI the hero turns and moves by its last angle instead of
                // TryMoveByDir. Both paths report a walk operation.
                if (null != CurrentHero.CoreUnit && null != CurrentHero.CoreUnit.UnitAiMgr && CurrentHero.CoreUnit.UnitAiMgr.AiType == GameCore.EAiType.EAT_SKILLCHARGE
                    && null != CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl && CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.m_Type == ESkillChargeType.ESCT_FREE)
                {
                    CoreProxy.ChangeFaceByDir(dir);
                    CurrentHero.Move.TryMoveByLastAngle(dir);
                    CoreProxy.OnPlayerOperate(CurrentHero.UnitID, EMoveState.MOVE_STATE_WALK, true);
				    return true;
                }

                CurrentHero.Move.TryMoveByDir(dir, true);
				CoreProxy.OnPlayerOperate(CurrentHero.UnitID, EMoveState.MOVE_STATE_WALK, true);
                return true;
            }
            else
            {
                if (null != CurrentHero)
                {
                    CurrentHero.Move.m_lastAngle = Mathf.Infinity;
                }
                // With no stick input during a free skill charge, the hero keeps moving along the
                // stored charge direction.
                if (null != CurrentHero.CoreUnit && null != CurrentHero.CoreUnit.UnitAiMgr && CurrentHero.CoreUnit.UnitAiMgr.AiType == GameCore.EAiType.EAT_SKILLCHARGE
                    && null != CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl && CurrentHero.CoreUnit.UnitAiMgr.SkillChargeAiCtrl.m_Type == ESkillChargeType.ESCT_FREE)
                {
                    CurrentHero.Move.TryMoveByLastAngle(CurrentHero.CoreUnit.UnitAiMgr.m_fLastChargeDir);
                }
            }

            return false;
        }

        /// <summary>
        /// On touch release, a monster under the finger is made the priority attack target. The
        /// result depends only on the ground hit: true when ground was hit outside skill-charge AI,
        /// where the hero instead just turns toward the point and false is returned.
        /// </summary>
        private bool CheckClick()
        {
            if (null == Camera.main)
            {
                return false;
            }

            Vector3 pos = Vector3.zero;
            if (BRAVANIAInput.GetTouchEnd(out pos.x, out pos.y))
            {
                if (null != Camera.main)
                {
                    bool selectMonster = false;
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(pos);
                    // Only colliders on the Monster layer are tested; when nothing is hit,
                    // hit.collider stays null.
                    Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Monster"));
                    if (hit.collider)
                    {
                        Role mobUnit = hit.collider.gameObject.GetComponent<Role>();
                        if (mobUnit.CoreUnit != null)
                        {
                            CoreProxy.SelectPriorityAttack(mobUnit.CoreUnit.UnitID);
                            selectMonster = true;
                        }
                    }

                    Vector2 impact = Vector2.zero;
                    if (SceneUtility.Instance.GetScreenPointRaycast(pos, out impact))
                    {
                        if (currentHero.CoreUnit.UnitAiMgr.AiType == GameCore.EAiType.EAT_SKILLCHARGE)
                        {
                            CoreProxy.ChangeFaceByPoint(impact);                            
                            return false;
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Double-tap dodge movement. Skipped on PVP maps, and when a skill button exists but its
        /// dodge is not visible; a missing skill button does not block it.
        /// </summary>
        private bool CheckDoubleClick()
        {
            if (PVEState.Instance.IsPVPMap())
            {
                return false;
            }
            SkillButton _sb = PVEState.Instance.GetSkillButton();
            if (_sb!=null && _sb.IsDodgenVisible() == false)
            {
                return false;
            }
            Vector3 pos = Vector3.zero;
            if (BRAVANIAInput.GetTouchDouble(out pos.x, out pos.y))
            {
                Vector2 impact = Vector2.zero;
                if (SceneUtility.Instance.GetScreenPointRaycast(pos, out impact))
                {
                    // Skills are stopped before the skill-charge check, so this runs even when the
                    // method then returns false.
                    CurrentHero.Move.StopAllSkillBeforeDoubleClick();
                    if (currentHero.CoreUnit.UnitAiMgr.AiType == GameCore.EAiType.EAT_SKILLCHARGE)
                    {
                        return false;
                    }

                    if (currentHero.CoreUnit.UnitAiMgr.IsCasting())
                    {
                        // While casting, if moving or double-tapping during the skill is not
                        // allowed and CheckSKillBeforeDoubleClick fails, the tap is stored as a
                        // charge point and no move starts.
                        if (!CurrentHero.CoreUnit.UnitAiMgr.CanMoveWithSkill || !CurrentHero.CoreUnit.UnitAiMgr.CanDoubleClickWithSkill)
                        {
                            if (!CurrentHero.CoreUnit.UnitAiMgr.CheckSKillBeforeDoubleClick())
                            {
                                // Offset from the hero's horizontal position to the tapped ground
                                // point.
                                CoreProxy.RegisterChargePoint(impact - CurrentHero.GetHorizontalPosition());
                                return false;
                            }
                        }
                    }

                    CurrentHero.Move.StartMoveByDoubleClick(impact, true, false, false);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Maps screen pixels to UI space centred on the screen, scaled so the screen's width spans
        /// 2048 units. For example, on a 1024x768 screen the point (768, 384) maps to (512, 0).
        /// </summary>
        public Vector3 ScreenToUI(Vector3 scr)
        {
            float _scale = 0;
            float rate = (float)Screen.width / Screen.height;
            _scale = 2048f / Screen.width;
            return new Vector3((scr.x - Screen.width / 2f) * _scale,
                 (scr.y - Screen.height / 2f) * _scale, 0);
        }
    }
}
