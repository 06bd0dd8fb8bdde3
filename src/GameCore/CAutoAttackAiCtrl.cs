/*
 * Controls a unit's auto-attack mode and replays player input that was buffered while a skill ran.
 * ChangeNextSkill records a requested skill with a timestamp, and callers may also set a charge
 * point or a start-move point. The skill callbacks (OnSkillStateChanged, OnCanMove, OnSkillEnd)
 * flush these through CastBufferSkill, DoBufferCharge and DoBufferStartMove, each of which drops
 * input older than 500 ms. A buffered move is finished by CAutoAttackCheckStandTimer once the unit
 * stands. Targeting picks the nearest hostile unit, or the one closest to the joystick direction
 * within a range, and the AI manager's priority target wins when eligible.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core.process;
namespace GameCore
{
    /// <summary>
    /// Finishes a buffered move. Each tick does nothing until the unit is standing, then requests a
    /// walk to StartMovePoint and reports it as a joystick-or-click operation, which fires the
    /// operator event without posting a message.
    /// </summary>
    class CAutoAttackCheckStandTimer : CTimer
    {
        CAutoAttackAiCtrl m_pAutoAttackAiCtrl = null;
        public CAutoAttackCheckStandTimer()
        {
            m_pAutoAttackAiCtrl = null;
        }
        /// <summary>
        /// OnTimer reads the bound controller, so binding must happen before the timer fires.
        /// </summary>
        public void Bind(CAutoAttackAiCtrl pAutoAttackAiCtrl)
        {
            m_pAutoAttackAiCtrl = pAutoAttackAiCtrl;
        }
        public override void OnTimer()
        {
            if (m_pAutoAttackAiCtrl.Unit.GetMoveState() != EMoveState.MOVE_STATE_STAND)
            {
                return;
            }
            m_pAutoAttackAiCtrl.Core.PathMgr.RequestStartMove(m_pAutoAttackAiCtrl.Unit, (float)m_pAutoAttackAiCtrl.StartMovePoint.x, (float)m_pAutoAttackAiCtrl.StartMovePoint.y, EMoveState.MOVE_STATE_WALK);
            m_pAutoAttackAiCtrl.OnPlayerOperate(EMoveState.MOVE_STATE_WALK, true);
        }
    }
    public class CAutoAttackAiCtrl : CAiCtrlBase
    {
        /// <summary>
        /// Logs a critical line on offline-arena and zhengba maps but still proceeds. It creates
        /// and starts the "autoattack" AI and only then binds the stand-check timer; a failure
        /// returns false before binding.
        /// </summary>
        public bool Init()
        {
            if (Core.Scene.MapCfg.MapType == EMapType.EMT_OFFLINE_ARENA || Core.Scene.MapCfg.MapType == EMapType.EMT_ZHENGBA)
            {
                CLogProcessor.Instance().LOG_CRI("ai change wrong in 4 v x");
            }
            if (m_pUnit.UnitAiMgr.CreateAi("autoattack") == false)
            {
                return false;
            }

            if (m_pUnit.UnitAiMgr.StartAi() == false)
            {
                return false;
            }
            m_pCheckTimer.Bind(this);
            return true;
        }
        /// <summary>
        /// Kills the stand-check timer so a pending buffered move doesn't run, then removes the AI.
        /// </summary>
        public void UnInit()
        {
            Core.TimerMgr.KillTimer(m_pCheckTimer);
            m_pUnit.UnitAiMgr.RemoveAi();
        }

        /// <summary>
        /// Always stores its result as the current target, which is 0 when there is no scene or no
        /// match. The AI manager's PriorityAttack unit, if eligible, gets distance -1 and beats any
        /// real distance; for example, a priority unit 50 away wins over another unit 3 away.
        /// </summary>
        public UInt32 SelectClosestBattleNpc(bool needDeadUnit = false)
        {
            if (Core.Scene == null)
            {
                m_nTargetUnitID = 0;
                return m_nTargetUnitID;
            }
            CGeometry2D.CPoint selfPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            Single shortDis = 100000000f;
            UInt32 targetID = 0;

            IEnumerable<CUnit> allUnits = Core.Scene.GetAllUnits();
            foreach (CUnit utit in allUnits)
            {
                if (m_pUnit.GetRelation(utit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    continue;
                if (needDeadUnit == false && utit.UnitState == EUnitState.EUS_DEAD)
                    continue;

                if (utit.UnitType == EUnitType.EUT_NPC && utit.NpcType == ENpcType.ENT_TRAP)
                    continue;
                if (utit.UnitType == EUnitType.EUT_NPC && utit.NpcType == ENpcType.ENT_BULLET)
                    continue;
                if (!utit.UnityHasInit)
                    continue;
                CGeometry2D.CPoint npcPoint = CGeometry2D.FloatV3ToPoint2(utit.Position.Coordinate);
                Single tempDis = (Single)CGeometry2D.Distance(selfPoint, npcPoint);
                if (utit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
                {
                    tempDis = -1;
                }
                if (tempDis < shortDis)
                {
                    targetID = utit.UnitID;
                    shortDis = tempDis;
                }
            }

            m_nTargetUnitID = targetID;
            return targetID;
        }

        /// <summary>
        /// Among eligible hostile units within fRange, picks the one making the smallest angle with
        /// the joystick facing, and the priority unit gets angle -1. The range check runs first, so
        /// a priority unit outside fRange is still skipped. The result is stored as the current
        /// target, or 0 if none qualifies.
        /// </summary>
        public UInt32 SelectClosestDirBattleNpcInRange(Single fRange)
        {
            if (Core.Scene == null)
            {
                m_nTargetUnitID = 0;
                return m_nTargetUnitID;
            }
            CGeometry2D.CPoint faceVec = CGeometry2D.GetFaceVecByAngle(m_pUnit.UnitAiMgr.JoyStickAngle);
            CGeometry2D.CPoint selfPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            Single shortAngle = 100000000f;
            UInt32 targetID = 0;

            IEnumerable<CUnit> allUnits = Core.Scene.GetAllUnits();
            foreach (CUnit utit in allUnits)
            {
                if (m_pUnit.GetRelation(utit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    continue;
                if (utit.UnitState == EUnitState.EUS_DEAD)
                    continue;

                if (utit.UnitType == EUnitType.EUT_NPC && utit.NpcType == ENpcType.ENT_TRAP)
                    continue;
                if (utit.UnitType == EUnitType.EUT_NPC && utit.NpcType == ENpcType.ENT_BULLET)
                    continue;
                if (!utit.UnityHasInit)
                    continue;
                CGeometry2D.CPoint npcPoint = CGeometry2D.FloatV3ToPoint2(utit.Position.Coordinate);
                Single tempAngle = CGeometry2D.GetAngle(new CGeometry2D.CLine(selfPoint, selfPoint + faceVec), npcPoint);// 夹角
                Single disToSelf = (Single)CGeometry2D.Distance(selfPoint, npcPoint);

                if (disToSelf > fRange)
                    continue;

                if (utit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
                {
                    tempAngle = -1;
                }
                if (tempAngle < shortAngle)
                {
                    targetID = utit.UnitID;
                    shortAngle = tempAngle;
                }
            }

            m_nTargetUnitID = targetID;
            return targetID;
        }


        public void CancleSkill()
        {
            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            if (pLearnedSkill != null)
            {
                pLearnedSkill.CancelSkill();
            }
        }
        /// <summary>
        /// Casts the skill buffered by ChangeNextSkill if it was requested at most 500 ms ago. The
        /// steps are: stop moving, cancel the current skill, make sure a target exists and is
        /// faced, cast, then clear the buffer. NextSkill 0 means nothing is buffered.
        /// </summary>
        public void CastBufferSkill()
        {
            if (NextSkill == 0)
            {
                return;
            }
            Int32 nCurTimeTick = Environment.TickCount;
            // For example, a skill buffered at tick 10000 and flushed at 10450 gives 450 and is
            // cast; flushed at 10600, the method returns and NextSkill stays set but stale until
            // LastBufferTick is refreshed.
            if (nCurTimeTick - LastBufferTick > 500)
            {
                return;
            }
            Core.PathMgr.StopMove(m_pUnit, true);
            CancleSkill();
            BeforeRealCastSkill();
            CastSkill(NextSkill, TargetUnitID);
            NextSkill = 0;
        }
        /// <summary>
        /// Replays a buffered double-click charge under the same 500 ms rule. It stops, cancels the
        /// skill, clears the flag, requests the charge toward ChargePoint, and reports a
        /// non-joystick double-click, which posts a PlayerOperateMessage.
        /// </summary>
        public void DoBufferCharge()
        {
            if (!HasChargePoint)
            {
                return;
            }
            Int32 nCurTimeTick = Environment.TickCount;
            if (nCurTimeTick - LastBufferTick > 500)
            {
                return;
            }
            Core.PathMgr.StopMove(m_pUnit, true);
            CancleSkill();
            HasChargePoint = false;
            Core.PathMgr.RequestDoubleClickCharge(m_pUnit, CGeometry2D.Point2ToFloatV3(ChargePoint));
            OnPlayerOperate(EMoveState.MOVE_STATE_DOUBLECLICK, false);
        }
        /// <summary>
        /// Replays a buffered move under the same 500 ms rule. The walk is not issued here; the
        /// scheduled stand-check timer issues it once the unit stands after the cancel and stop.
        /// </summary>
        public void DoBufferStartMove()
        {
            if (!HasStartMovePoint)
            {
                return;
            }
            Int32 nCurTimeTick = Environment.TickCount;
            if (nCurTimeTick - LastBufferTick > 500)
            {
                return;
            }
            CancleSkill();
            Core.PathMgr.StopMove(m_pUnit, true);
            HasStartMovePoint = false;
            Core.TimerMgr.SetTimer(m_pCheckTimer, "CAutoAttackAiCtrl::DoBufferStartMove, CheckStartMove timer", 10, 25);
        }

        /// <summary>
        /// Only with a joystick: stops movement and cancels the running skill.
        /// </summary>
        public void StopSKillAfterOperator()
        {
            if (!m_pUnit.UnitAiMgr.HasJoyStick)
            {
                return;
            }
            Core.PathMgr.StopMove(m_pUnit, true);
            CancleSkill();
        }
        /// <summary>
        /// Records whether the skill auto-steers, and retargets and faces the nearest enemy unless
        /// the joystick is in use. When the skill is interruptible and not the regular one, it
        /// flushes the buffers in order: skill, charge, move, then the joystick stop.
        /// </summary>
        public void OnSkillStateChanged(bool autoSteering)
        {
            m_pUnit.UnitAiMgr.AutoSteering = autoSteering;// 使用需要自动拉向的技能
            if (!m_pUnit.UnitAiMgr.IsJoyStickNow)
            {
                SelectClosestBattleNpc();
                m_pUnit.UnitAiMgr.RotateBeforeCastSkill(m_pUnit.UnitAiMgr.GetTargetID(), false, false);
            }
            if (m_pUnit.UnitAiMgr.CanInterruptible && !m_bIsRegularSkill)
            {
                CastBufferSkill();
                DoBufferCharge();
                DoBufferStartMove();
                StopSKillAfterOperator();
            }
        }
        public void CheckUnitDead()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
        }
        /// <summary>
        /// Buffers a skill request stamped with the current tick and discards any buffered charge
        /// or move, so only this latest request replays.
        /// </summary>
        public void ChangeNextSkill(UInt16 skillID)
        {
            LastBufferTick = Environment.TickCount;
            NextSkill = skillID;
            HasChargePoint = false;
            HasStartMovePoint = false;
        }

        public void SelectNewTarget()
        {
            TargetUnitID = SelectClosestBattleNpc();
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(TargetUnitID, false, false);
        }
        public bool IsTargetDead(UInt32 dwTargetUnitID)
        {
            if (dwTargetUnitID == 0)
            {
                return true;
            }
            if (Core.Scene == null)
            {
                return true;
            }
            CUnit pTargetUnit = Core.Scene.GetUnit(TargetUnitID);
            if (pTargetUnit != null)
            {
                core.unit.IAttributes pAttributes = pTargetUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                if (pAttributes.IsDead)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        public void BeforeRealCastSkill()
        {
            if (TargetUnitID == 0)
            {
                SelectNewTarget();
                return;
            }

            if (Core.Scene != null && IsTargetDead(TargetUnitID))
            {
                SelectNewTarget();
                return;
            }

            if (m_pUnit.UnitAiMgr.RotateBeforeCastSkill(TargetUnitID, false, false) == false)
            {
                SelectNewTarget();
            }
        }
        /// <summary>
        /// Always fires OnUserOperator; a PlayerOperateMessage is posted only for a non-standing
        /// state that does not come from a joystick or click.
        /// </summary>
        public void OnPlayerOperate(EMoveState ems, bool isJoyOrClick)
        {
            m_pUnit.UnitAiMgr.FireEvent("OnUserOperator");

            if (ems != EMoveState.MOVE_STATE_STAND && isJoyOrClick == false)
            {
                core.message.Message pMessage = new core.unit.PlayerOperateMessage(m_pUnit, ems);
                m_pUnit.Core.MessageDispatcher.PostMessage(pMessage);
            }
        }
        /// <summary>
        /// Remembers whether the running skill is the regular one; OnSkillStateChanged skips
        /// flushing for it, and CheckSkillBeforeCast interrupts only it.
        /// </summary>
        public void OnSkillStart(bool isRegular)
        {
            m_bIsRegularSkill = isRegular;
        }

        /// <summary>
        /// Marks the cast as AI-driven before trying, even if the cast then fails. On success it
        /// stores the skill process on the AI manager; it returns false when the component refuses.
        /// </summary>
        public bool CastSkill(UInt32 dwSkillID, UInt32 dwTargetUnitID)
        {
            m_bIsCastByAI = true;
            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            CastSkillProcess pCastSkillProcess = pLearnedSkill.CastSkill((UInt16)dwSkillID);
            if (pCastSkillProcess == null)
            {
                return false;
            }
            m_pUnit.UnitAiMgr.SkillProcess = pCastSkillProcess;
            return true;
        }
        /// <summary>
        /// Returns false while the unit can't move or an exclusive skill is active, and true
        /// otherwise.
        /// </summary>
        public bool CanCastSkill()
        {
            if (m_pUnit.CanMove == false)
                return false;

            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            bool result = pLearnedSkill.CanCast((UInt16)m_pUnit.RoleItem.RegularSkill);
            if (pLearnedSkill != null && pLearnedSkill.ExclusiveSkill != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When movement returns, flushes the buffers; while an exclusive skill is still active,
        /// this happens only if that skill is interruptible.
        /// </summary>
        public void OnCanMove()
        {
            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            if (pLearnedSkill != null && pLearnedSkill.ExclusiveSkill != null)
            {
                if (m_pUnit.UnitAiMgr.CanInterruptible)
                {
                    CastBufferSkill();
                    DoBufferCharge();
                    DoBufferStartMove();
                }
            }
            else
            {
                CastBufferSkill();
                DoBufferCharge();
                DoBufferStartMove();
            }
        }
        /// <summary>
        /// At skill end it fires the state event, stops a leftover hit-rush, flushes the skill,
        /// charge and move buffers in that order, and clears the regular-skill mark.
        /// </summary>
        public void OnSkillEnd()
        {

            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");

            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                Core.PathMgr.StopMove(m_pUnit, true);
            }
            CastBufferSkill();
            DoBufferCharge();
            DoBufferStartMove();
            IsRegularSkill = false;
        }
        public void OnSkillHit()
        {

        }

        /// <summary>
        /// Interrupts the running skill before a double-click when it is interruptible or still has
        /// cast time left, and passes on StopSkillImmediately's result. With no skill, or in any
        /// other case, it returns false.
        /// </summary>
        public bool CheckSKillBeforeDoubleClick()
        {
            if (m_pUnit.UnitAiMgr.SkillProcess == null)
                return false;

            if (m_pUnit.UnitAiMgr.CanInterruptible)
            {
                return m_pUnit.UnitAiMgr.StopSkillImmediately();
            }
            else
            {
                if (m_pUnit.UnitAiMgr.SkillProcess.CastTimeLeft != 0)
                {
                    return m_pUnit.UnitAiMgr.StopSkillImmediately();
                }
            }

            return false;
        }

        /// <summary>
        /// Before a new cast, only a regular skill that is currently interruptible is stopped.
        /// </summary>
        public bool CheckSkillBeforeCast()
        {
            if (m_pUnit.UnitAiMgr.SkillProcess == null)
                return false;

            if (IsRegularSkill && m_pUnit.UnitAiMgr.CanInterruptible)
            {
                return m_pUnit.UnitAiMgr.StopSkillImmediately();
            }

            return false;
        }
        bool m_bIsCastByAI = false;
        /// <summary>
        /// Buffered skill ID; 0 means none.
        /// </summary>
        UInt16 m_wNextSkill = 0;
        bool m_bHasChargePoint = false;
        bool m_bHasStartMovePoint = false;
        /// <summary>
        /// Environment.TickCount value in milliseconds, recorded when a skill was last buffered;
        /// each flush compares against it.
        /// </summary>
        Int32 m_nLastBufferTick = 0;
        bool m_bIsRegularSkill = false;
        CGeometry2D.CPoint m_oChargePoint = new CGeometry2D.CPoint();
        CGeometry2D.CPoint m_oStartMovePoint = new CGeometry2D.CPoint();
        /// <summary>
        /// One timer per controller, bound in Init and killed in UnInit.
        /// </summary>
        CAutoAttackCheckStandTimer m_pCheckTimer = new CAutoAttackCheckStandTimer();
        public Int32 LastBufferTick
        {
            get { return m_nLastBufferTick; }
            set { m_nLastBufferTick = value; }
        }

        public bool IsRegularSkill
        {
            get { return m_bIsRegularSkill; }
            set { m_bIsRegularSkill = value; }
        }

        UInt32 m_nTargetUnitID = 0;
        public UInt32 TargetUnitID
        {
            get { return m_nTargetUnitID; }
            set { m_nTargetUnitID = value; }
        }

        public bool HasStartMovePoint
        {
            get { return m_bHasStartMovePoint; }
            set { m_bHasStartMovePoint = value; }
        }

        public CGeometry2D.CPoint StartMovePoint
        {
            get { return m_oStartMovePoint; }
            set { m_oStartMovePoint = value; }
        }



        public bool HasChargePoint
        {
            get { return m_bHasChargePoint; }
            set { m_bHasChargePoint = value; }
        }

        public CGeometry2D.CPoint ChargePoint
        {
            get { return m_oChargePoint; }
            set { m_oChargePoint = value; }
        }

        public UInt16 NextSkill
        {
            get { return m_wNextSkill; }
            set { m_wNextSkill = value; }
        }

        public bool IsCastByAI
        {
            get { return m_bIsCastByAI; }
            set { m_bIsCastByAI = value; }
        }

        public CAutoAttackAiCtrl(CUnit pUnit)
            : base(pUnit)
        {
        }
    };
}
