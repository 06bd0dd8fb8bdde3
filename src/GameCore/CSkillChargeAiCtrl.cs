/*
 * Drives a unit's charge toward a target unit or a fixed point before it casts a skill. Init
 * creates and starts an AI named "skillcharge" or "freecharge" through the unit's AI manager, and
 * UnInit removes it. Start records the target, skill and charge type. It derives a speed as a
 * ratio to the unit's run speed and an end tick from Environment.TickCount, then fires
 * "OnActivate" on the same manager. The other methods answer queries during the charge:
 * destination, speed refresh, range, whether a cast may start, and whether time is up. Ending goes
 * through the manager's StopSkillCharge, either from StopMe or from OnSkillEnd once a cast has
 * begun.
 */
namespace GameCore
{
    using core.buff;
    using core.process;
    using core.skill;
    using core.unit;
    using System;
    using OBBENOR;

    public class CSkillChargeAiCtrl : CAiCtrlBase
    {
        /// <summary>
        /// When true, CheckCastSkillDistance accepts a distance up to 0.6 instead of 0.1 between
        /// the two units.
        /// </summary>
        private bool m_bCloseBound;
        /// <summary>
        /// Charge speed as a multiple of the unit's run speed; set by Start and, for ESCT_TIME,
        /// refreshed by UpdateSpeed.
        /// </summary>
        private float m_fSpeed;
        /// <summary>
        /// Tick from Environment.TickCount after which CheckTimeLimit reports the charge as over;
        /// for the two time-based types it also holds back CanCastSkill until then.
        /// </summary>
        private int m_nEndTime;
        /// <summary>
        /// Set by CastSkill; OnSkillEnd stops the charge only after this is set.
        /// </summary>
        private bool m_bStartCast;
        private uint m_nTargetUnitID = 1;
        private ushort m_wSkillID = 0x3e8;
        /// <summary>
        /// Set by Start, which may turn ESCT_FREE into ESCT_STATICPOS_TIME for units other than the
        /// current hero.
        /// </summary>
        public ESkillChargeType m_Type;
        /// <summary>
        /// Fixed destination; the move getters use it only while the type is ESCT_STATICPOS_TIME.
        /// </summary>
        private CGeometry3D.CPoint3 m_oDestPos = new CGeometry3D.CPoint3();

        public CSkillChargeAiCtrl(CUnit pUnit) : base(pUnit)
        {
        }

        public float Speed
        {
            get
            {
                return this.m_fSpeed;
            }
            set
            {
                this.m_fSpeed = value;
            }
        }

        public bool CloseBound
        {
            get
            {
                return this.m_bCloseBound;
            }
            set
            {
                this.m_bCloseBound = value;
            }
        }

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

        // 施放技能
        public bool CastSkill()
        {
            // A zero skill ID means there is nothing to cast, so the charge is stopped at once.
            if (this.m_wSkillID == 0)
            {
                this.StopMe();
                return false;
            }
            // Marked before the cast so that a failed cast, through OnSkillEnd below, also stops
            // the charge.
            this.m_bStartCast = true;
            ILearnedSkill component = this.m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            // Any skill in progress is cancelled before the charge skill is cast.
            component.CancelSkill();
            // 施放技能
            CastSkillProcess process = component.CastSkill(this.m_wSkillID);
            if (process == null)
            {
                this.OnSkillEnd();
                return false;
            }
            return true;
        }

        public bool CheckCastSkillDistance(int skillID, uint targetUnitID)
        {
            if (Core.Scene == null)
            {
                return false;
            }
            // Units count as in range within 0.1, or within 0.6 with CloseBound; a distance of 0.4
            // passes only with CloseBound set.
            float a = this.CloseBound ? 0.5f : 0f;
            CUnit unit = Core.Scene.GetUnit(targetUnitID);
            if (unit == null)
            {
                return false;
            }
            CGeometry3D.CPoint3 point = CGeometry3D.FloatV3ToPoint3(this.m_pUnit.Position.Coordinate);
            CGeometry3D.CPoint3 point2 = CGeometry3D.FloatV3ToPoint3(unit.Position.Coordinate);
            float distance = CGeometry3D.Distance(point, point2);
            return ((distance <= (a + 0.1)));
        }

        public bool CanCastSkill(ushort skillID)
        {
            if (this.m_wSkillID == 0)
            {
                return false;
            }
            if (!this.m_pUnit.CanMove)
            {
                return false;
            }
            // For the time-based types, casting waits until the end tick set by Start has passed.
            if ((this.m_Type == ESkillChargeType.ESCT_TIME) || (this.m_Type == ESkillChargeType.ESCT_STATICPOS_TIME))
            {
                int tickCount = Environment.TickCount;
                if (tickCount < this.m_nEndTime)
                {
                    return false;
                }
            }
            ILearnedSkill component = this.m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            if (!component.CanCast(skillID))
            {
                return false;
            }
            // A unit that already holds an exclusive skill cannot start this one.
            if ((component != null) && (component.ExclusiveSkill != null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the speed, as a ratio to run speed, that covers the current distance to the
        /// target in remainTime; a distance of 2, remainTime 1000 and run speed 20000 give 2 *
        /// 10000000 / 1000 / 20000 = 1.0. A missing target yields 0.
        /// </summary>
        public float CalcRemainSpeed(float remainTime)
        {
            CUnit unit = Core.Scene.GetUnit(this.m_nTargetUnitID);
            if (unit == null)
            {
                return 0f;
            }
            CGeometry3D.CPoint3 point = CGeometry3D.FloatV3ToPoint3(this.m_pUnit.Position.Coordinate);
            CGeometry3D.CPoint3 point2 = CGeometry3D.FloatV3ToPoint3(unit.Position.Coordinate);
            float distance = CGeometry3D.Distance(point, point2);
            return ((((distance * 10000000f) / remainTime) / this.m_pUnit.GetRunSpeed()));
        }

        public void Start(uint targetID, ushort skillID, bool closeBound, float parameter, ESkillChargeType type, float timeLimit)
        {
            this.m_Type = type;
            this.m_nTargetUnitID = targetID;
            this.m_wSkillID = skillID;
            this.m_bCloseBound = closeBound;
            if (type == ESkillChargeType.ESCT_SPEED)
            {
                // For ESCT_SPEED the parameter is an absolute speed, stored as a ratio to the unit's
                // run speed.
                this.m_fSpeed = parameter / this.m_pUnit.GetRunSpeed();
                // Any time limit of zero or less gives the 300000 ms default.
                if (timeLimit > 0f)
                {
                    this.m_nEndTime = Environment.TickCount + ((int)timeLimit);
                }
                else
                {
                    this.m_nEndTime = Environment.TickCount + 300000;
                }
            }
            else if ((type == ESkillChargeType.ESCT_TIME) || (type == ESkillChargeType.ESCT_STATICPOS_TIME))
            {
                // Here the parameter is the charge time in ms; it sets both the speed needed to
                // reach the target in that time and the end tick.
                this.m_fSpeed = this.CalcRemainSpeed(parameter);
                this.m_nEndTime = Environment.TickCount + ((int)parameter);
                // The destination is taken from the target's position now; if the target is gone,
                // the unit's own position is used, so a static-position charge has nowhere to go.
                CUnit unit = Core.Scene.GetUnit(this.m_nTargetUnitID);
                if (unit == null)
                {
                    unit = this.m_pUnit;
                }
                this.m_oDestPos = CGeometry3D.FloatV3ToPoint3(unit.Position.Coordinate);
            }
            else if (type == ESkillChargeType.ESCT_FREE)
            {
                // Units other than the current hero, or any unit when there is no hero, get a
                // fixed point straight ahead instead of a free charge.
                if ((Core.Account.CurHero == null) || (this.m_pUnit.UnitID != Core.Account.CurHero.UnitID))
                {
                    this.m_Type = ESkillChargeType.ESCT_STATICPOS_TIME;
                    this.m_fSpeed = parameter / this.m_pUnit.GetRunSpeed();
                    this.m_nEndTime = Environment.TickCount + ((int)timeLimit);

                    CGeometry2D.CPoint faceVecByAngle = CGeometry2D.GetFaceVecByAngle(this.m_pUnit.Position.FaceTo).Normalized();
                    // The offset is the unit facing vector scaled by parameter * timeLimit /
                    // 10000000; parameter 20000 and timeLimit 1000 give an offset of length 2.
                    faceVecByAngle = ((faceVecByAngle * ((double)parameter)) * ((double)timeLimit)) / 10000000.0;
                    this.m_oDestPos = CGeometry3D.FloatV3ToPoint3(this.m_pUnit.Position.Coordinate) + faceVecByAngle.ToPoint3();
                }
                else
                {
                    this.m_fSpeed = parameter / this.m_pUnit.GetRunSpeed();
                    this.m_nEndTime = Environment.TickCount + ((int)timeLimit);
                    // Unlike ESCT_SPEED, a timeLimit of exactly zero is kept here, so the charge
                    // ends at once; only a negative limit becomes 300000 ms.
                    if (timeLimit < 0f)
                    {
                        this.m_nEndTime = Environment.TickCount + 300000;
                    }
                    // Records the hero's facing at the start of the free charge on the AI manager.
                    this.m_pUnit.UnitAiMgr.m_fLastChargeDir = this.m_pUnit.Position.FaceTo;
                }
            }

            // Fired for every type, after all fields are set.
            this.m_pUnit.UnitAiMgr.FireEvent("OnActivate");
        }

        public void OnSkillEnd()
        {
            // A free charge is never ended here; the other types end only if CastSkill has started
            // a cast.
            if (this.m_Type != ESkillChargeType.ESCT_FREE)
            {
                if (this.m_bStartCast)
                {
                    // 冲锋
                    this.m_pUnit.UnitAiMgr.StopSkillCharge();
                }
            }
        }

        public void OnSkillStateChanged()
        {
            this.m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
        }

        /// <summary>
        /// The X and Z getters read the stored point for static-position charges and the target's
        /// live position otherwise.
        /// </summary>
        public float GetMoveDestX()
        {
            if (this.m_Type == ESkillChargeType.ESCT_STATICPOS_TIME)
            {
                return ((float)this.m_oDestPos.x);
            }
            return this.m_pUnit.UnitAiMgr.GetUnitPosX(this.m_nTargetUnitID);
        }

        public float GetMoveDestZ()
        {
            if (this.m_Type == ESkillChargeType.ESCT_STATICPOS_TIME)
            {
                return ((float)this.m_oDestPos.z);
            }
            return this.m_pUnit.UnitAiMgr.GetUnitPosZ(this.m_nTargetUnitID);
        }

        public bool Init(ESkillChargeType esct)
        {
            string aiName = "skillcharge";
            if (esct == ESkillChargeType.ESCT_FREE)
            {
                aiName = "freecharge";
            }
            // The AI is created and then started; either step failing makes Init return false.
            if (!this.m_pUnit.UnitAiMgr.CreateAi(aiName))
            {
                return false;
            }
            if (!this.m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }
            return true;
        }

        public void UnInit()
        {
            this.m_pUnit.UnitAiMgr.RemoveAi();
        }

        public void UpdateSpeed()
        {
            // Only ESCT_TIME re-aims its speed on each update; the other types keep the speed from
            // Start.
            if (this.m_Type == ESkillChargeType.ESCT_TIME)
            {
                int tickCount = Environment.TickCount;
                int remainTime = this.m_nEndTime - tickCount;
                if (remainTime <= 0)
                {
                    // Once the end tick is reached the remaining time is clamped to 100 so the
                    // division stays positive, and the speed is then forced to 0 once the tick is
                    // strictly past the end.
                    remainTime = 100;
                }
                this.m_fSpeed = this.CalcRemainSpeed(remainTime);
                if (tickCount > this.m_nEndTime)
                {
                    this.m_fSpeed = 0f;
                }
            }
        }

        // TimeLimit检查
        public bool CheckTimeLimit()
        {
            int tickCount = Environment.TickCount;
            ILearnedSkill component = this.m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
            // While an exclusive skill is active the charge does not time out, except for a free
            // charge; otherwise it is over once the tick passes m_nEndTime.
            if (((component != null) && (component.ExclusiveSkill != null)) && (this.m_Type != ESkillChargeType.ESCT_FREE))
            {
                return false;
            }
            if (tickCount > this.m_nEndTime)
            {
                return true;
            }
            return false;
        }

        // 停止冲锋
        public bool StopMe()
        {
            // Always returns true; the stopping itself is left to the AI manager.
            this.m_pUnit.UnitAiMgr.StopSkillCharge();
            return true;
        }
    }
}
