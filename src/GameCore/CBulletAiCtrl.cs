/*
 * Controls a bullet unit. SetBullet stores its skill, caster, target, flight mode and limits, Init
 * creates and starts the "bulletskill" AI on the unit's UnitAiMgr, and Start fires "OnActivate"
 * into it. CheckBullet enforces range, time, hit and caster limits. GetMoveDestX, GetMoveDestZ and
 * GetRealTarget say where to fly, ReachTarget and AttackNeighbor cast the skill on targets, and
 * OnSkillEnd moves on to the next target. m_oNoAttack (units already struck) and m_oAttackList
 * (units queued along the flight path) are shared by these methods, and KillBullet fires "OnDead"
 * and removes the unit from the scene.
 */
namespace GameCore
{
    using core;
    using core.process;
    using core.skill;
    using core.unit;
    using System;
    using System.Collections.Generic;
    using OBBENOR;

    public class CBulletAiCtrl : CAiCtrlBase
    {
        /// <summary>
        /// True when the caster is itself a bullet NPC, which lets this bullet go on after the
        /// caster is gone.
        /// </summary>
        private bool m_bIsBulletSon;
        /// <summary>
        /// Set once an EBAT_BACK bullet has passed m_fRangeLimit and turned toward its caster.
        /// </summary>
        private bool m_bStartBack;
        /// <summary>
        /// Set by CastSkill and cleared by OnSkillEnd. While it is set, ReachTarget starts no new
        /// cast and OnSkillEnd counts a hit.
        /// </summary>
        private bool m_bStartCast;
        private EBulletActionType m_nActionType;
        private uint m_nCasterID;
        private int m_nEndTick;
        /// <summary>
        /// m_nAttackCount counts successful casts and caps CastSkill. m_nHitCount counts finished
        /// casts and ends non-back bullets in CheckBullet.
        /// </summary>
        private int m_nMaxAttackCount;
        private int m_nAttackCount;
        private int m_nHitCount;
        private uint m_nTargetUnitID = 1;
        /// <summary>
        /// Position at the previous AttackNeighbor call. Together with the current position it
        /// forms the segment swept since then.
        /// </summary>
        private CGeometry2D.CPoint m_oPrePosition = new CGeometry2D.CPoint();
        /// <summary>
        /// Ground point (Y 0) where the bullet was set up. Range limits are measured from here.
        /// </summary>
        private FloatVector3 m_oCastPos;
        private ushort m_wFirstSkill;
        private ushort m_wSkillID = 0x3e8;
        private float m_fAttackRange;
        /// <summary>
        /// For EBAT_POINTDIR and an outbound EBAT_BACK, the facing vector added to the current
        /// position to get the move destination.
        /// </summary>
        private float m_fDeltaX;
        private float m_fDeltaZ;
        private float m_fEnemyMaxRange;
        private float m_fRangeLimit;
        private float m_fTimeLimit;
        /// <summary>
        /// Units already targeted by a cast. Target selection and CastSkill skip them until the set
        /// is cleared.
        /// </summary>
        private Dictionary<uint, bool> m_oNoAttack = new Dictionary<uint, bool>();
        /// <summary>
        /// Units found along the flight path, in the order found. The head is the one being
        /// attacked, and OnSkillEnd removes it.
        /// </summary>
        private List<uint> m_oAttackList = new List<uint>();

        public CBulletAiCtrl(CUnit pUnit) : base(pUnit)
        {
        }

        /// <summary>
        /// For straight-flying bullets, queues enemies lying within m_fAttackRange of the segment
        /// flown since the last call, so a unit passed between two calls is still caught. Other
        /// action types return false without scanning.
        /// </summary>
        public bool AttackNeighbor()
        {
            if ((this.m_nActionType != EBulletActionType.EBAT_POINTDIR) && (this.m_nActionType != EBulletActionType.EBAT_BACK))
            {
                return false;
            }
            CGeometry2D.CPoint p = CGeometry2D.FloatV3ToPoint2(base.m_pUnit.Position.Coordinate);
            foreach (CUnit unit in (IEnumerable<CUnit>) Core.Scene.GetAllUnits())
            {
                if (base.m_pUnit.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                if (unit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }
                if (this.m_oNoAttack.ContainsKey(unit.UnitID))
                {
                    continue;
                }
                if (this.m_oAttackList.Contains(unit.UnitID))
                {
                    continue;
                }
                if (unit.UnitID == this.TargetUnitID)
                {
                    continue;
                }
                // Traps, other bullets and units with UnityHasInit false are never queued.
                if (((unit.UnitType == EUnitType.EUT_NPC) && (unit.NpcType == ENpcType.ENT_TRAP)) || ((unit.UnitType == EUnitType.EUT_NPC) && (unit.NpcType == ENpcType.ENT_BULLET)))
                {
                    continue;
                }
                if (!unit.UnityHasInit)
                {
                    continue;
                }
                CGeometry2D.CPoint pointb = CGeometry2D.FloatV3ToPoint2(unit.Position.Coordinate);
                CGeometry2D.CLine line = new CGeometry2D.CLine(this.m_oPrePosition, p);
                float distance = (float) line.DisPoint2Seg(pointb);
                if (distance < this.m_fAttackRange)
                {
                    this.m_oAttackList.Add(unit.UnitID);
                }
            }
            // Updating after the scan makes the next call test only new ground.
            this.m_oPrePosition = p;
            // Retargets only when the queue head differs from the current target, so the same unit
            // is not re-cast on every call.
            if ((this.m_oAttackList.Count > 0) && (this.TargetUnitID != this.m_oAttackList[0]))
            {
                this.TargetUnitID = this.m_oAttackList[0];
                this.RotateToTarget();
                this.CastSkill();
            }
            return true;
        }

        /// <summary>
        /// Casts the optional opening skill. m_wFirstSkill is cleared only on a successful cast, so
        /// CheckBullet retries it on each call until one succeeds.
        /// </summary>
        public bool CastFirstSkill()
        {
            if (this.m_wFirstSkill == 0)
            {
                return false;
            }
            ILearnedSkill componentByName = base.m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            CastSkillProcess process = componentByName.CastSkill(this.m_wFirstSkill);
            if (process == null)
            {
                return false;
            }
            this.m_wFirstSkill = 0;
            return true;
        }

        /// <summary>
        /// Casts SkillID at the current target, at most once per target and at most
        /// m_nMaxAttackCount times in all.
        /// </summary>
        public bool CastSkill()
        {
            if (this.m_oNoAttack.ContainsKey(this.TargetUnitID))
            {
                return false;
            }
            if (this.m_nAttackCount >= this.m_nMaxAttackCount)
            {
                return false;
            }
            // The target is recorded and m_bStartCast set before the cast, so both hold even when
            // CastSkill returns null. Only a successful cast raises m_nAttackCount.
            this.m_oNoAttack.Add(this.TargetUnitID, true);
            this.m_bStartCast = true;
            ILearnedSkill componentByName = base.m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            CastSkillProcess process = componentByName.CastSkill(this.m_wSkillID);
            if (process == null)
            {
                return false;
            }
            this.m_nAttackCount++;
            return true;
        }

        /// <summary>
        /// Checks whether the bullet should die or turn, and calls KillBullet when it should die.
        /// Every path returns false, so callers learn the outcome only through the state it
        /// changes.
        /// </summary>
        public bool CheckBullet()
        {
            if (((base.m_pUnit == null) || (base.m_pUnit.Position == null)) || (base.m_pUnit.Position.Coordinate == null))
            {
                this.KillBullet();
                return false;
            }
            this.CastFirstSkill();
            if (this.m_nActionType == EBulletActionType.EBAT_BACK)
            {
                float distance = (float) CGeometry2D.Distance(this.m_oCastPos, base.m_pUnit.Position.Coordinate);
                // An EBAT_BACK bullet is not ended by distance, time or hit count. Reaching
                // m_fRangeLimit once turns it toward the caster instead.
                if ((distance >= this.m_fRangeLimit) && !this.m_bStartBack)
                {
                    this.m_bStartBack = true;
                    this.TargetUnitID = this.m_nCasterID;
                    this.RotateToTarget();
                    if (Core.Scene == null)
                    {
                        this.KillBullet();
                        return false;
                    }
                    CUnit unit = Core.Scene.GetUnit(this.TargetUnitID);
                    if (((unit == null) || (unit.Position == null)) || (unit.Position.Coordinate == null))
                    {
                        this.KillBullet();
                        return false;
                    }
                    // The delta now points at the caster, but while m_bStartBack is set
                    // GetMoveDestX and GetMoveDestZ read the caster's position directly.
                    this.m_fDeltaX = unit.Position.Coordinate.m_fX - base.m_pUnit.Position.Coordinate.m_fX;
                    this.m_fDeltaZ = unit.Position.Coordinate.m_fZ - base.m_pUnit.Position.Coordinate.m_fZ;
                    // Clearing both lists lets units hit on the way out be hit again on the way
                    // back.
                    this.m_oAttackList.Clear();
                    this.m_oNoAttack.Clear();
                    return false;
                }
            }
            else
            {
                float distance = (float) CGeometry2D.Distance(this.m_oCastPos, base.m_pUnit.Position.Coordinate);
                if (distance >= this.m_fRangeLimit)
                {
                    this.KillBullet();
                    return false;
                }
                // Comparing the difference keeps the deadline test correct when
                // Environment.TickCount wraps to negative values, given unchecked arithmetic.
                // Example: m_nEndTick 1000 and tick 1001 give 1 > 0, so the bullet is killed.
                int tickCount = Environment.TickCount;
                if ((tickCount - this.m_nEndTick) > 0)
                {
                    this.KillBullet();
                    return false;
                }
                if (this.m_nHitCount >= this.m_nMaxAttackCount)
                {
                    this.KillBullet();
                    return false;
                }
            }
            if (this.m_nActionType == EBulletActionType.EBAT_TARGET)
            {
                if ((base.m_pUnit.Scene == null) || (base.m_pUnit.Scene.GetUnit(this.m_nTargetUnitID) == null))
                {
                    this.KillBullet();
                    return false;
                }
            }
            // A missing caster ends the bullet unless that caster was itself a bullet.
            if ((base.m_pUnit.Scene == null) || ((base.m_pUnit.Scene.GetUnit(this.m_nCasterID) == null) && !this.m_bIsBulletSon))
            {
                this.KillBullet();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the X to fly to. For EBAT_POINTDIR or an outbound EBAT_BACK it is one facing
        /// vector ahead of the bullet, a point that moves with it so the bullet keeps flying
        /// straight. A returning EBAT_BACK uses the caster's X, and every other case uses the X of
        /// targetID. A missing scene, zero ID or unknown unit gives 0.
        /// </summary>
        public float GetMoveDestX(uint targetID)
        {
            if ((this.m_nActionType == EBulletActionType.EBAT_POINTDIR) || ((this.m_nActionType == EBulletActionType.EBAT_BACK) && !this.m_bStartBack))
            {
                return (base.m_pUnit.Position.Coordinate.m_fX + this.m_fDeltaX);
            }
            if ((this.m_nActionType == EBulletActionType.EBAT_BACK) && this.m_bStartBack)
            {
                targetID = this.m_nCasterID;
            }
            if ((Core.Scene == null) || (targetID == 0))
            {
                return 0f;
            }
            CUnit unit = Core.Scene.GetUnit(targetID);
            if (unit == null)
            {
                return 0f;
            }
            return unit.Position.Coordinate.m_fX;
        }

        /// <summary>
        /// Z counterpart of GetMoveDestX, with the same cases and the same 0 fallback.
        /// </summary>
        public float GetMoveDestZ(uint targetID)
        {
            if ((this.m_nActionType == EBulletActionType.EBAT_POINTDIR) || ((this.m_nActionType == EBulletActionType.EBAT_BACK) && !this.m_bStartBack))
            {
                return (base.m_pUnit.Position.Coordinate.m_fZ + this.m_fDeltaZ);
            }
            if ((this.m_nActionType == EBulletActionType.EBAT_BACK) && this.m_bStartBack)
            {
                targetID = this.m_nCasterID;
            }
            if ((Core.Scene == null) || (targetID == 0))
            {
                return 0f;
            }
            CUnit unit = Core.Scene.GetUnit(targetID);
            if (unit == null)
            {
                return 0f;
            }
            return unit.Position.Coordinate.m_fZ;
        }

        /// <summary>
        /// The unit the bullet is heading for: the caster once an EBAT_BACK bullet has turned,
        /// otherwise the stored target.
        /// </summary>
        public uint GetRealTarget()
        {
            if ((this.m_nActionType == EBulletActionType.EBAT_BACK) && this.m_bStartBack)
            {
                return this.m_nCasterID;
            }
            return this.m_nTargetUnitID;
        }

        /// <summary>
        /// Returns false if the AI named "bulletskill" cannot be created or started. Start then
        /// fires "OnActivate" into it.
        /// </summary>
        public bool Init()
        {
            if (!base.m_pUnit.UnitAiMgr.CreateAi("bulletskill"))
            {
                return false;
            }
            if (!base.m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The "OnDead" event is fired before the unit is removed from the scene. Without a scene,
        /// only the event fires.
        /// </summary>
        public void KillBullet()
        {
            OBBENOR.CLogProcessor.Instance().LOG_DBG("kill bullet {0}", new object[] { base.m_pUnit.UnitID });
            base.m_pUnit.UnitAiMgr.FireEvent("OnDead");
            if (Core.Scene != null)
            {
                Core.Scene.RemoveUnit(base.m_pUnit.UnitID, -500);
            }
        }

        /// <summary>
        /// Moves the bullet on after a cast ends. EBAT_REFLEX picks a new target, straight bullets
        /// drop the head of the queue, and a cast started by CastSkill counts as a hit.
        /// </summary>
        public void OnSkillEnd()
        {
            if (this.m_nActionType == EBulletActionType.EBAT_REFLEX)
            {
                // Example: if the current target is the only enemy in range,
                // SelectClosestBattleNpc clears m_oNoAttack, finds no other candidate and returns
                // the current target, so the bullet strikes it again. A result of 0 kills the
                // bullet.
                this.m_nTargetUnitID = this.SelectClosestBattleNpc();
                if (this.m_nTargetUnitID == 0)
                {
                    this.KillBullet();
                    return;
                }
                this.RotateToTarget();
                // A target returned as the fallback may still be in m_oNoAttack, so removing it
                // lets CastSkill accept it.
                if (this.m_oNoAttack.ContainsKey(this.TargetUnitID))
                {
                    this.m_oNoAttack.Remove(this.m_nTargetUnitID);
                }
            }
            if ((this.m_nActionType == EBulletActionType.EBAT_POINTDIR) || (this.m_nActionType == EBulletActionType.EBAT_BACK))
            {
                if (this.m_oAttackList.Count > 0)
                {
                    this.m_oAttackList.RemoveAt(0);
                }
            }
            // Once m_nAttackCount reaches the maximum, the bullet dies as soon as this cast ends.
            if ((Core.Scene != null) && this.m_bStartCast)
            {
                this.m_nHitCount++;
                if (this.m_nAttackCount >= this.m_nMaxAttackCount)
                {
                    this.KillBullet();
                    return;
                }
            }
            // Clearing the flag lets ReachTarget start the next cast.
            this.m_bStartCast = false;
        }

        /// <summary>
        /// On arrival, a returning bullet dies once CheckDistance to the caster passes and
        /// otherwise keeps flying. A bullet mid-cast reports true, and any other bullet tries
        /// CastSkill and returns its result.
        /// </summary>
        public bool ReachTarget()
        {
            if (this.m_bStartBack)
            {
                if (base.m_pUnit.UnitAiMgr.CheckDistance(this.m_nCasterID))
                {
                    this.KillBullet();
                }
                return true;
            }
            if (this.m_bStartCast)
            {
                return true;
            }
            return this.CastSkill();
        }

        /// <summary>
        /// EBAT_POINTDIR keeps its launch facing and never rotates. Other types ask PathMgr to turn
        /// toward m_nTargetUnitID if that unit exists.
        /// </summary>
        public void RotateToTarget()
        {
            if (this.ActionType == EBulletActionType.EBAT_POINTDIR)
            {
                return;
            }
            if (Core.Scene != null)
            {
                CUnit unit = Core.Scene.GetUnit(this.m_nTargetUnitID);
                if (unit != null)
                {
                    Core.PathMgr.RequestRotate(base.m_pUnit, unit, false);
                }
            }
        }

        /// <summary>
        /// Returns the nearest live opposite unit that is not in m_oNoAttack and is not the current
        /// target; for EBAT_REFLEX it must also lie within m_fEnemyMaxRange of the cast point.
        /// Distance is measured from the bullet's current position. With no candidate it returns
        /// the current target, and with no scene it sets and returns 0.
        /// </summary>
        public uint SelectClosestBattleNpc()
        {
            if (Core.Scene == null)
            {
                this.m_nTargetUnitID = 0;
                return this.m_nTargetUnitID;
            }
            // First pass: if no enemy (within reflex range) is left unhit, m_oNoAttack is cleared
            // so struck units become eligible again. This pass does not apply the trap, bullet and
            // UnityHasInit filters.
            bool hasUnhitEnemy = false;
            foreach (CUnit unit in (IEnumerable<CUnit>) Core.Scene.GetAllUnits())
            {
                if (base.m_pUnit.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                if (unit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }
                if ((this.m_nActionType == EBulletActionType.EBAT_REFLEX) && ((float) CGeometry2D.Distance(this.m_oCastPos, unit.Position.Coordinate) > this.m_fEnemyMaxRange))
                {
                    continue;
                }
                if (!this.m_oNoAttack.ContainsKey(unit.UnitID))
                {
                    hasUnhitEnemy = true;
                }
            }
            if (!hasUnhitEnemy)
            {
                this.m_oNoAttack.Clear();
            }
            CGeometry2D.CPoint point = CGeometry2D.FloatV3ToPoint2(base.m_pUnit.Position.Coordinate);
            // 1E+08 is a sentinel. A closest distance still above 9.9999E+07 after the loop means
            // no unit qualified.
            float closestDistance = 1E+08f;
            uint unitID = 0;
            foreach (CUnit unit in (IEnumerable<CUnit>) Core.Scene.GetAllUnits())
            {
                if (base.m_pUnit.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                if (unit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }
                if (this.m_oNoAttack.ContainsKey(unit.UnitID))
                {
                    continue;
                }
                if ((unit.UnitType == EUnitType.EUT_NPC) && (unit.NpcType == ENpcType.ENT_TRAP))
                {
                    continue;
                }
                if ((unit.UnitType == EUnitType.EUT_NPC) && (unit.NpcType == ENpcType.ENT_BULLET))
                {
                    continue;
                }
                if (!unit.UnityHasInit)
                {
                    continue;
                }
                if ((this.m_nActionType == EBulletActionType.EBAT_REFLEX) && ((float) CGeometry2D.Distance(this.m_oCastPos, unit.Position.Coordinate) > this.m_fEnemyMaxRange))
                {
                    continue;
                }
                CGeometry2D.CPoint pointb = CGeometry2D.FloatV3ToPoint2(unit.Position.Coordinate);
                float distance = (float) CGeometry2D.Distance(point, pointb);
                if (unit.UnitID == this.TargetUnitID)
                {
                    continue;
                }
                if (distance < closestDistance)
                {
                    unitID = unit.UnitID;
                    closestDistance = distance;
                }
            }
            if (closestDistance > 9.9999E+07f)
            {
                return this.m_nTargetUnitID;
            }
            return unitID;
        }

        /// <summary>
        /// Resets every counter and both lists, so one instance can be set up for a new flight.
        /// </summary>
        public void SetBullet(ushort skillID, uint caster, uint targetID, EBulletActionType ebat = EBulletActionType.EBAT_TARGET, int attackCount = 1, float timeLimit = 999999f, float rangeLimit = 99999f, ushort firstSkill = 0, float enemyMaxRange = 10f)
        {
            this.m_bIsBulletSon = false;
            this.m_nAttackCount = 0;
            this.m_nHitCount = 0;
            this.ActionType = ebat;
            this.SkillID = skillID;
            this.TargetUnitID = targetID;
            this.m_nMaxAttackCount = attackCount;
            this.m_fTimeLimit = timeLimit;
            this.m_fRangeLimit = rangeLimit;
            this.m_fEnemyMaxRange = enemyMaxRange;
            this.m_nCasterID = caster;
            // The origin takes the unit's current X and Z with Y 0. It also seeds m_oPrePosition,
            // so the first AttackNeighbor sweep starts here.
            this.m_oCastPos = CBlockResMgr.Instance.NewFloatVector3(base.m_pUnit.Position.Coordinate.m_fX, 0f, base.m_pUnit.Position.Coordinate.m_fZ);
            this.m_oPrePosition = CGeometry2D.FloatV3ToPoint2(this.m_oCastPos);
            this.m_oAttackList.Clear();
            this.m_oNoAttack.Clear();
            // The end tick is Environment.TickCount plus 20000 ms, whatever timeLimit was passed.
            timeLimit = 20000f;
            this.m_wFirstSkill = firstSkill;
            this.m_nEndTick = Environment.TickCount + ((int) timeLimit);
            if (ebat == EBulletActionType.EBAT_BACK)
            {
                this.m_bStartBack = false;
                // Straight flyers store their facing vector and clear the target. GetMoveDestX and
                // GetMoveDestZ then use position plus delta, and AttackNeighbor supplies targets.
                CGeometry2D.CPoint faceVecByAngle = CGeometry2D.GetFaceVecByAngle(base.m_pUnit.Position.FaceTo);
                this.m_fDeltaX = (float) faceVecByAngle.x;
                this.m_fDeltaZ = (float) faceVecByAngle.y;
                this.TargetUnitID = 0;
            }
            if (ebat == EBulletActionType.EBAT_POINTDIR)
            {
                CGeometry2D.CPoint pointb = CGeometry2D.GetFaceVecByAngle(base.m_pUnit.Position.FaceTo);
                this.m_fDeltaX = (float) pointb.x;
                this.m_fDeltaZ = (float) pointb.y;
                this.TargetUnitID = 0;
            }
            Skill skill = Core.SkillManager.Find(skillID);
            if (skill != null)
            {
                // Attack range comes from the skill's AiDistance through GetLeastAiDistance. If
                // the skill is not found, the previous range stays.
                this.m_fAttackRange = base.m_pUnit.UnitAiMgr.GetLeastAiDistance(skill.AiDistance);
            }
            if (Core.Scene != null)
            {
                CUnit unit = Core.Scene.GetUnit(caster);
                // A caster that is itself a bullet NPC marks this bullet as a son, which exempts
                // it from the caster-alive check in CheckBullet.
                if (((unit != null) && (unit.UnitType == EUnitType.EUT_NPC)) && (unit.NpcType == ENpcType.ENT_BULLET))
                {
                    this.m_bIsBulletSon = true;
                }
            }
        }

        public void Start()
        {
            base.m_pUnit.UnitAiMgr.FireEvent("OnActivate");
        }

        /// <summary>
        /// Removes the AI created by Init.
        /// </summary>
        public void UnInit()
        {
            base.m_pUnit.UnitAiMgr.RemoveAi();
        }

        public EBulletActionType ActionType
        {
            get
            {
                return this.m_nActionType;
            }
            set
            {
                this.m_nActionType = value;
            }
        }

        /// <summary>
        /// Setting the target alone does not rotate the bullet; this class follows it with
        /// RotateToTarget where a turn is needed.
        /// </summary>
        public uint TargetUnitID
        {
            get
            {
                return this.m_nTargetUnitID;
            }
            set
            {
                this.m_nTargetUnitID = value;
            }
        }

        public ushort SkillID
        {
            get
            {
                return this.m_wSkillID;
            }
            set
            {
                this.m_wSkillID = value;
            }
        }
    }
}
