/*
 * Tracks a unit's learned skills and runs its skill casts as CastSkillProcess objects. A cast
 * first resolves its ID through the remap table and is checked by CanCast: exclusivity, learning,
 * SP charge, death, status, move state and cooldown. It is then attached to the core
 * ProcessManager, or chained as Child of the running exclusive skill. Process state changes keep
 * ExclusiveSkill and InclusiveSkills current, refund SP on early failure and retry a pending
 * server-requested skill. PostInit learns the role's and hero's skills and hooks dying, status and
 * scene-leave events that interrupt casts, and UnInit unhooks them; static handlers for knockback,
 * charge and forward-rush messages are registered once on the dispatcher.
 */
using System;
using System.Collections.Generic;
using core.message;
using core.script.statement;
using core.unit;
using GameCore;
using core.process;
using OBBENOR;


namespace core.skill
{
    public class LearnedSkill : ILearnedSkill, IUnitComponent
    {
        /// <summary>
        /// Per-skill learned state stored in _SkillMap: the skill definition, the learned level and
        /// the current SP charge, which is refilled to full on each learn or level raise.
        /// </summary>
        private class SkillInfo
        {
            public SkillInfo() { }
            public Skill Skill { get; set; }

            public ushort Level { get; set; }

            public uint SP { get; set; }
        }

        public LearnedSkill()
        {
            InclusiveSkills = new List<process.CastSkillProcess>();
        }

        /// <summary>
        /// Static, so the message handlers below are registered on the dispatcher only by the first
        /// Init; SetFirstInit re-arms it so the next Init registers them again.
        /// </summary>
        private static bool _first_init = true;

        public event Action<CUnit> OnBeforeHit;
        public event Action<SkillHitMessage> OnHit;
        public event Action<CUnit> OnBeforeBeHit;
        public event Action<SkillHitMessage> OnBeHit;
        public event Action<CUnit> OnKill;

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.LearnedSkill; }
        }

        public CUnit Owner
        {
            get;
            private set;
        }

        public static void SetFirstInit()
        {
            _first_init = true;
        }


        /// <summary>
        /// Learned skills keyed by skill ID; a missing entry reads as level 0 and SP 0.
        /// </summary>
        Dictionary<ushort, SkillInfo> _SkillMap = new Dictionary<ushort, SkillInfo>();

        /// <summary>
        /// Remap table from a requested skill ID to the ID actually cast; GetRealSkill reads it,
        /// and MapSkill and UnmapSkill edit it.
        /// </summary>
        Dictionary<ushort, ushort> _SkillIDMap = new Dictionary<ushort, ushort>();

        /// <summary>
        /// Unit IDs already reported through OnKill, so each target raises OnKill at most once for
        /// this component.
        /// </summary>
        HashSet<uint> _KilledUnits = new HashSet<uint>();



        /// <summary>
        /// Skill ID the server asked for that could not be cast yet, with 0 meaning none pending.
        /// It is retried when a process dies with nothing chained, or when stun, sleep or silence
        /// ends.
        /// </summary>
        private ushort _ServerRequestSkill;

        /// <summary>
        /// The single running or starting exclusive cast; a new exclusive cast queues behind it as
        /// its Child instead of running alongside it.
        /// </summary>
        public CastSkillProcess ExclusiveSkill
        {
            get;
            private set;
        }

        /// <summary>
        /// Non-exclusive casts that have gone from Ready to Running and have not died yet,
        /// maintained by SkillProcess_OnStateChanged.
        /// </summary>
        public List<CastSkillProcess> InclusiveSkills
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by the parameterless CastNextSkill to permit one chained cast; cleared by exclusive
        /// casts and consumed by CastNextSkill(id).
        /// </summary>
        bool bCanCastNext;


        /// <summary>
        /// Checks run on the remapped skill's ID, not the requested id, so learning, SP and
        /// cooldown are those of the skill that will really run. An exclusive skill is refused only
        /// when the current exclusive cast is not interruptible; otherwise CastSkill chains it.
        /// </summary>
        public bool CanCast(ushort id)
        {
           Skill skill = GetRealSkill(id);
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} not found", id);
                return false;
            }

            if (skill.Exclusive && ExclusiveSkill != null && !ExclusiveSkill.Skill.Interruptible)
            {
                return false;
            }

            if (this.NeedToLearnedSkill(skill.ID) && !HasLearnedSkill(skill.ID))
            {
                return false;
            }

            // SP acts as a charge that must be full: with a skill SP of 100 and 60 stored, the
            // cast is refused.
            if (!_CheckSP(skill.ID))
            {
                return false;
            }

            return _CanCastNext(skill.ID);
        }

        /// <summary>
        /// Holds the checks shared by fresh casts and chained next skills: life, status, movement
        /// and cooldown, but not learning or SP.
        /// </summary>
        private bool _CanCastNext(ushort id)
        {
            IAttributes attr = Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // A dying unit may still cast; only a unit that is dead and not dying is blocked.
            if (attr.IsDead && !attr.IsDying)
            {
                CLogProcessor.Instance().LOG_DBG("Cast Skill {0} fail, Unit {1} died", id, Owner.UnitID);
                return false;
            }

            if (!_CheckStatus(id))
                return false;

            if (!_CheckMoveState())
                return false;

            if (_IsCooling(id))
            {
                CLogProcessor.Instance().LOG_DBG("Cast Skill {0} fail, cooling", id);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stun and sleep block every skill, and silence blocks all but the regular skill; skills
        /// without CheckStatus ignore status. Expects an id that SkillManager knows, as CanCast and
        /// CastNextSkill ensure before calling.
        /// </summary>
        private bool _CheckStatus(ushort id)
        {
            Skill skill = Owner.Core.SkillManager.Find(id);
            if (skill.CheckStatus)
            {
                UnitStatus status = Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
                if (status != null)
                {
                    if (status[EUnitStatus.Stun])
                        return false;

                    if (status[EUnitStatus.Sleep])
                        return false;

                    if (status[EUnitStatus.Silence] && !skill.IsRegular)
                        return false;
                }
            }

            return true;
        }


        /// <summary>
        /// A unit that is being knocked airborne, floated or knocked down cannot start a cast.
        /// </summary>
        private bool _CheckMoveState()
        {
            EMoveState state = Owner.GetMoveState();
            switch (state)
            {
                case EMoveState.MOVE_STATE_HITFLY:
                case EMoveState.MOVE_STATE_HITFLOAT:
                case EMoveState.MOVE_STATE_HITDOWN:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A skill with a total SP of 0 never needs charge, and the simulator skips this check
        /// entirely.
        /// </summary>
        private bool _CheckSP(ushort id)
        {
            uint total = TotalSP(id);
            uint current = CurrentSP(id);
            if (!CSingletonCore.Instance().IsSimulator && total > 0 && current < total)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Either the skill's own cooldown or its shared cooldown group blocks the cast; a unit
        /// with no cooldown list never counts as cooling.
        /// </summary>
        private bool _IsCooling(ushort id)
        {
            Skill skill = Owner.Core.SkillManager.Find(id);
            if (skill == null) return false;

            CoolDownList list = Owner.GetComponent(EUnitComponentType.CoolDownList) as CoolDownList;
            if (list == null) return false;

            if (list.IsCooling(skill.CoolDownID))
                return true;

            if (list.IsCooling(skill.SharedCoolDownID))
                return true;
            return false;
        }


        /// <summary>
        /// Returns the new process, or null when CanCast refuses. Non-exclusive skills, and
        /// exclusive ones when none is running, are attached to the ProcessManager. An exclusive
        /// skill cast while another exclusive runs becomes that process's Child and is not attached
        /// here.
        /// </summary>
        public CastSkillProcess CastSkill(ushort id)
        {
            if (!CanCast(id))
                return null;

            Skill skill = GetRealSkill(id);
            if (skill == null)
            {
                return null;
            }


            // A new exclusive cast withdraws any pending permission to chain a next skill.
            if (skill.Exclusive)
                bCanCastNext = false;

            ushort level = this.GetSkillLevel(skill.ID);
            // The process is marked server-sourced in an online scene and client-sourced
            // otherwise, including when the unit has no scene.
            SkillSource source = Owner.Scene != null && Owner.Scene.IsOnlineScene ? SkillSource.Server : SkillSource.Client;
            CastSkillProcess process = new CastSkillProcess(Owner, skill, level, id, source);
            process.OnStateChanged += SkillProcess_OnStateChanged;

            if (ExclusiveSkill == null || !skill.Exclusive)
            {
                Owner.Core.ProcessManager.Attach(process);
                if (skill.Exclusive)
                {
                    ExclusiveSkill = process;
                }

                CLogProcessor.Instance().LOG_DBG("Unit {1} Cast Skill {0} ({2})", skill.ID, Owner.UnitID, id);
            }
            else
            {
                ExclusiveSkill.Child = process;

                CLogProcessor.Instance().LOG_DBG("Unit {1} Replace By Skill {0} ({2})", skill.ID, Owner.UnitID, id);
            }

            return process;
        }

        /// <summary>
        /// Chains id after the current skill process, which is the ProcessManager's current one or
        /// else ExclusiveSkill. It ends that process with Succeed and returns its Child. A Child
        /// that is already set is kept and returned instead of building a new process, so its skill
        /// may differ from id.
        /// </summary>
        public CastSkillProcess CastNextSkill(ushort id)
        {
            Skill skill = GetRealSkill(id);
            if (skill == null)
            {
                CLogProcessor.Instance().LOG_DBG("Unit {0} Cannot Next Skill, Skill {1} not found", Owner.UnitID, id);
                return null;
            }
            

            CastSkillProcess currProc = Owner.Core.ProcessManager.CurrentProcess as CastSkillProcess;
              if (currProc == null)
                currProc = this.ExclusiveSkill;
         
            if (currProc == null)
            {
                CLogProcessor.Instance().LOG_DBG("Unit {0} Cannot Next Skill, no current skill", Owner.UnitID);
                return null;
            }

            // Outside the simulator, chaining after a regular skill under the auto-attack AI needs
            // the permission set by CastNextSkill(); all other cases skip this gate.
            if (!CSingletonCore.Instance().IsSimulator
                && currProc.Skill.IsRegular
                && Owner.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK
                && !bCanCastNext)
            {
                CLogProcessor.Instance().LOG_DBG("Unit {0} Cannot Next Skill in manual attack mode", Owner.UnitID);
                return null;
            }

            // The permission is single-use and is cleared even when the chain below fails.
            bCanCastNext = false;

            if (currProc.Child == null)
            {
                // Only life, status, movement and cooldown are checked here; SP and learning are
                // not.
                if (!_CanCastNext(skill.ID))
                {
                    CLogProcessor.Instance().LOG_DBG("Unit {0} Cannot Next Skill", Owner.UnitID);
                    return null;
                }

                ushort level = this.GetSkillLevel(skill.ID);
                SkillSource source = Owner.Scene != null && Owner.Scene.IsOnlineScene ? SkillSource.Server : SkillSource.Client;
                CastSkillProcess process = new CastSkillProcess(Owner, skill, level, id, source);
                process.OnStateChanged += SkillProcess_OnStateChanged;

                currProc.Child = process;
            }


            if (currProc.Child != null)
            {
                // Succeed ends the current process and its Child runs on, so ExclusiveSkill is
                // pointed at the child when the chained skill is exclusive.
                currProc.Succeed();
                CastSkillProcess proc = currProc.Child as CastSkillProcess;

                if (skill.Exclusive)
                {
                    ExclusiveSkill = proc;
                }

                CLogProcessor.Instance().LOG_DBG("Unit {1} Next Skill {0} ({2})", proc.Skill.ID, Owner.UnitID, id);

                return proc;
            }

            CLogProcessor.Instance().LOG_DBG("Unit {0} Cannot Next Skill, CancelNextSkill", Owner.UnitID);
            return null;
        }

        /// <summary>
        /// Uses the same checks and chaining as CastSkill, with two differences. A process that is
        /// not chained starts at once through RunImmediately instead of being attached. The
        /// next-skill permission is cleared for any skill, not only exclusive ones.
        /// </summary>
        public CastSkillProcess CastSkillImmediately(ushort id)
        {
            if (!CanCast(id))
                return null;

            Skill skill = GetRealSkill(id);
            if (skill == null)
            {
                return null;
            }

            bCanCastNext = false;

            ushort level = this.GetSkillLevel(skill.ID);
            SkillSource source = Owner.Scene != null && Owner.Scene.IsOnlineScene ? SkillSource.Server : SkillSource.Client;
            CastSkillProcess process = new CastSkillProcess(Owner, skill, level, id, source);
            process.OnStateChanged += SkillProcess_OnStateChanged;

            if (ExclusiveSkill == null || !skill.Exclusive)
            {
                if (skill.Exclusive)
                {
                    ExclusiveSkill = process;
                }
                
                CLogProcessor.Instance().LOG_DBG("Unit {1} cast skill immediately {0} ({2})", skill.ID, Owner.UnitID, id);
                Owner.Core.ProcessManager.RunImmediately(process);
            }
            else
            {
                    ExclusiveSkill.Child = process;

                CLogProcessor.Instance().LOG_DBG("Unit {1} replace by skill immediately {0} ({2})", skill.ID, Owner.UnitID, id);
            }

            return process;
        }

        /// <summary>
        /// Casts what the server dictates, at its level and acceleration, with no CanCast checks
        /// and no remapping. An exclusive server skill replaces the current exclusive one, and any
        /// running exclusive cast is aborted first.
        /// </summary>
        public CastSkillProcess CastServerSkill(ushort id, ushort level, float acceleration)
        {
            Skill skill = Owner.Core.SkillManager.Find(id);
            if (skill == null)
            {
                return null;
            }


            if (skill.Exclusive)
                bCanCastNext = false;

            CastSkillProcess process = new CastSkillProcess(Owner, skill, level, acceleration);
            process.OnStateChanged += SkillProcess_OnStateChanged;

            if (skill.Exclusive)
            {
                if (ExclusiveSkill == null)
                {
                    CLogProcessor.Instance().LOG_DBG("Unit {1} Cast Server Skill {0} ({2})", skill.ID, Owner.UnitID, id);
                }
                else
                {
                    CLogProcessor.Instance().LOG_WRN("Unit {0} skill not match, client skill {1}, server skill {2}",
                                                       Owner.UnitID, ExclusiveSkill.Skill.ID, id);
                    InterruptSkill();
                }
                ExclusiveSkill = process;
            }

            process.Init();
            // Keyed by the server's id, this empties that skill's charge if the skill is learned.
            ConsumeSP(id);

            return process;
        }

        /// <summary>
        /// A server request that cannot be cast now is kept in _ServerRequestSkill for a later
        /// retry; a later failed request overwrites an earlier one.
        /// </summary>
        public void ResponseServerRequest(ushort id)
        {
            if (CastSkill(id) == null)
                _ServerRequestSkill = id;
        }

        /// <summary>
        /// Grants the single-use permission that CastNextSkill(id) checks for regular-skill chains
        /// under the auto-attack AI.
        /// </summary>
        public void CastNextSkill()
        {
            bCanCastNext = true;
            CLogProcessor.Instance().LOG_DBG("Unit {0} Can Next Skill", Owner.UnitID);
        }



        /// <summary>
        /// Keeps ExclusiveSkill and InclusiveSkills in step with each process's life: a process is
        /// registered when it goes from Ready to Running and dropped when it dies.
        /// </summary>
        void SkillProcess_OnStateChanged(object sender, ProcessStateChangedEventArgs e)
        {

            CastSkillProcess proc = sender as CastSkillProcess;
            Skill skill = proc.Skill;

            if (proc.IsDead)
            {
                if (skill.Exclusive)
                {
                    ExclusiveSkill = null;
                    CLogProcessor.Instance().LOG_DBG("Unit {1} Exclusive Skill {0} stopped", skill.ID, Owner.UnitID);
                }
                else
                {
                    InclusiveSkills.Remove(proc);
                    CLogProcessor.Instance().LOG_DBG("Unit {1} Inclusive Skill {0} removed", skill.ID, Owner.UnitID);
                }

                // A cast that fails with cast time still left refunds half its SP, capped at the
                // total: a skill SP of 100 gives back 50, and an odd 7 gives back 3.
                if (e.NewState == ProcessState.Failed && proc.CastTimeLeft > 0 && skill.SP > 0)
                {
                    this.AddSP(skill.ID, skill.SP / 2);
                }

                // A pending server request is retried once the dead process has nothing chained
                // after it; the pending ID is cleared whether or not the retry succeeds.
                if (proc.Child == null && _ServerRequestSkill != 0)
                {
                    this.CastSkill(this._ServerRequestSkill);
                    _ServerRequestSkill  = 0;
                }
            }
            else if (e.OldState == ProcessState.Ready && e.NewState == ProcessState.Running)
            {
                if (skill.Exclusive)
                {
                    // Set here as well as at cast time, so a chained exclusive child that starts
                    // running becomes the tracked exclusive cast.
                    ExclusiveSkill = proc;
                    CLogProcessor.Instance().LOG_DBG("Unit {2} Exclusive Skill {0} started, duration {1}", skill.ID, skill.Duration, Owner.UnitID);
                }
                else
                {
                    InclusiveSkills.Add(proc);
                    CLogProcessor.Instance().LOG_DBG("Unit {1} Inclusive Skill {0} added", skill.ID, Owner.UnitID);
                }
            }
        }


        /// <summary>
        /// Fails the exclusive cast if its skill ID matches, otherwise the first matching inclusive
        /// cast, and returns false when none matches. Matching uses the process's real skill ID,
        /// not a remapped request ID.
        /// </summary>
        public bool CancelSkill(ushort id)
        {
            if (ExclusiveSkill != null && ExclusiveSkill.Skill.ID == id)
            {
                ExclusiveSkill.Fail();
                return true;
            }

            for (int i = 0; i < InclusiveSkills.Count; i++)
            {
                if (InclusiveSkills[i].Skill.ID == id)
                {
                    InclusiveSkills[i].Fail();
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Cancel, interrupt and break-chain differ only in the call made on the exclusive process:
        /// Fail, Abort or BreakChain. Only a Failed state with cast time left earns the SP refund
        /// in SkillProcess_OnStateChanged.
        /// </summary>
        public bool CancelSkill()
        {
            if (ExclusiveSkill != null)
            {
                ExclusiveSkill.Fail();
                return true;
            }
            return false;
        }

        public bool InterruptSkill()
        {
            if (ExclusiveSkill != null)
            {
                ExclusiveSkill.Abort();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the exclusive cast alive but calls BreakChain on it; returns false when there is
        /// no exclusive cast.
        /// </summary>
        public bool CancelNextSkill()
        {
            if (ExclusiveSkill != null)
            {
                ExclusiveSkill.BreakChain();
                return true;
            }
            return false;
        }


        #region message handler

        /// <summary>
        /// The message handlers are static: each acts only on the units carried by its message, so
        /// one registration serves every instance.
        /// </summary>
        static void OnDied(Message msg)
        {

        }

        static void OnHurt(Message msg)
        {
            
        }

        static void OnSkillEnd(Message msg)
        {
            CUnit caster = (msg as SkillEndMessage).Caster;
            Skill skill = (msg as SkillEndMessage).Skill;
            if (caster != null && skill != null)
            {
                CLogProcessor.Instance().LOG_DBG("Unit {0} Skill {1} end", caster.UnitID, skill.ID);
            }
        }

        static void OnHitBack(Message msg)
        {
            SkillHitBackMessage hitBackMsg = msg as SkillHitBackMessage;
            if (hitBackMsg.Target != null)
            {
                hitBackMsg.Target.Core.PathMgr.RequestHitBack(hitBackMsg.Target,
                    new CGeometry2D.CPoint(hitBackMsg.Destination), hitBackMsg.Duration, false);
            }
        }

        /// <summary>
        /// Turns the target along the vector from the hit-fly destination to its current position,
        /// then requests the hit-fly move with separate move and total durations.
        /// </summary>
        static void OnHitFly(Message msg)
        {
            SkillHitFlyMessage hitFlyMsg = msg as SkillHitFlyMessage;
            if (hitFlyMsg.Target != null)
            {
                float angle = CGeometry2D.GetAngleByFaceVec(new CGeometry2D.CPoint(
                    hitFlyMsg.Target.Position.Coordinate.m_fX - hitFlyMsg.Destination.m_fX,
                    hitFlyMsg.Target.Position.Coordinate.m_fZ - hitFlyMsg.Destination.m_fZ));
                hitFlyMsg.Target.Core.PathMgr.RequestRotate(hitFlyMsg.Target, angle, false);

                hitFlyMsg.Target.Core.PathMgr.RequestHitFly(hitFlyMsg.Target,
                    new CGeometry2D.CPoint(hitFlyMsg.Destination),
                    hitFlyMsg.MoveDuration, hitFlyMsg.TotalDuration, false);
            }
        }

        /// <summary>
        /// A free charge needs only a caster and passes the inverse of CheckBoundingBox. Any other
        /// charge type needs both a caster and a target and passes the flag unchanged.
        /// </summary>
        static void OnCharge(Message msg)
        {
            SkillChargeMessage chargeMsg = msg as SkillChargeMessage;
            if (chargeMsg.Caster != null && chargeMsg.ChargeType == ESkillChargeType.ESCT_FREE)
            {
                chargeMsg.Caster.UnitAiMgr.StartFreeCharge(chargeMsg.TargetSkillID,
                    !chargeMsg.CheckBoundingBox, chargeMsg.SpeedOrTime, chargeMsg.MaxTime);
            }
            else if (chargeMsg.Caster != null && chargeMsg.Target != null)
            {
                chargeMsg.Caster.UnitAiMgr.StartSkillCharge(chargeMsg.Target.UnitID, chargeMsg.TargetSkillID,
                    chargeMsg.CheckBoundingBox, chargeMsg.SpeedOrTime, chargeMsg.ChargeType, chargeMsg.MaxTime);
            }
        }

        /// <summary>
        /// When a caster is known, the target is first turned along the vector from itself toward
        /// the caster; the knock-down is requested either way.
        /// </summary>
        static void OnDown(Message msg)
        {
            SkillDownMessage downMsg = msg as SkillDownMessage;
            if (downMsg.Target != null)
            {
                if (downMsg.Caster != null)
                {
                    float angle = CGeometry2D.GetAngleByFaceVec(new CGeometry2D.CPoint(
                        downMsg.Caster.Position.Coordinate.m_fX - downMsg.Target.Position.Coordinate.m_fX,
                        downMsg.Caster.Position.Coordinate.m_fZ - downMsg.Target.Position.Coordinate.m_fZ));
                    downMsg.Target.Core.PathMgr.RequestRotate(downMsg.Target, angle, false);
                }

                downMsg.Target.Core.PathMgr.RequestHitDown(downMsg.Target, downMsg.Duration, false);
            }
        }

        /// <summary>
        /// Uses the same facing rule as OnDown, followed by a float request.
        /// </summary>
        static void OnFloat(Message msg)
        {
            SkillFloatMessage floatMsg = msg as SkillFloatMessage;
            if (floatMsg.Target != null)
            {
                if (floatMsg.Caster != null)
                {
                    float angle = CGeometry2D.GetAngleByFaceVec(new CGeometry2D.CPoint(
                        floatMsg.Caster.Position.Coordinate.m_fX - floatMsg.Target.Position.Coordinate.m_fX,
                        floatMsg.Caster.Position.Coordinate.m_fZ - floatMsg.Target.Position.Coordinate.m_fZ));
                    floatMsg.Target.Core.PathMgr.RequestRotate(floatMsg.Target, angle, false);
                }

                floatMsg.Target.Core.PathMgr.RequestHitFloat(floatMsg.Target, floatMsg.Duration, false);
            }
        }

        /// <summary>
        /// Rushes the caster, not a target, to the destination, passing ForwardThrough in the last
        /// argument slot.
        /// </summary>
        static void OnForward(Message msg)
        {
            SkillForwardMessage forwardMsg = msg as SkillForwardMessage;
            if (forwardMsg.Caster != null)
            {
                CLogProcessor.Instance().LOG_DBG("Unit {0} Real Skill forward to [{1}, {2}]", forwardMsg.Caster.UnitID,
                    forwardMsg.Destination.m_fX, forwardMsg.Destination.m_fZ);
                forwardMsg.Caster.Core.PathMgr.RequestHitRush(forwardMsg.Caster,
                    new CGeometry2D.CPoint(forwardMsg.Destination), forwardMsg.Duration, forwardMsg.ForwardThrough);
            }
        }

        #endregion

        #region IUnitComponent Members


        /// <summary>
        /// Only stores the owner and, on the first call since start or since SetFirstInit,
        /// registers the static handlers; other components are not touched until PostInit.
        /// </summary>
        public bool Init(CUnit unit)
        {
            this.Owner = unit;
            if (_first_init)
            {
                // register handlers
                core.message.Dispatcher dispatcher = this.Owner.Core.MessageDispatcher;
                
                dispatcher.AddHandler(MessageType.SkillEnd, OnSkillEnd);

                dispatcher.AddHandler(MessageType.SkillHitBack, OnHitBack);
                dispatcher.AddHandler(MessageType.SkillHitFly, OnHitFly);
                dispatcher.AddHandler(MessageType.SkillCharge, OnCharge);
                dispatcher.AddHandler(MessageType.SkillDown, OnDown);
                dispatcher.AddHandler(MessageType.SkillFloat, OnFloat);
                dispatcher.AddHandler(MessageType.SkillForward, OnForward);

                _first_init = false;
            }

            return true;
        }

        /// <summary>
        /// Learns the role's regular, listed and assist skills at level 1, then each hero skill
        /// group at its stored level. LearnSkill only raises levels, so a group level of 3 lifts a
        /// skill learned at 1, while a duplicate at an equal or lower level is ignored.
        /// </summary>
        public void PostInit()
        {
            RoleItem item = this.Owner.RoleItem;
            this.LearnSkill((ushort)item.RegularSkill, 1);

            for (int i = 0; i < item.Skill.Count; ++i)
                this.LearnSkill((ushort)item.Skill[i], 1);

            this.LearnSkill((ushort)item.AssistSkill, 1);

            if (Owner.HeroInfo != null)
            {
                for (int i = 0; i < Owner.HeroInfo.m_oSkillLevel.Count; ++i)
                {
                    global::SkillInfo info = Owner.HeroInfo.m_oSkillLevel[i];
                    SkillGroupConf groupConf = Owner.Core.TableMgr.SkillGroupTable.GetSkillGroupConf(info.m_wSkillGroupID);
                    if (groupConf != null)
                        for (int j = 0; j < groupConf.m_oSkillIDs.Count; ++j)
                            LearnSkill(groupConf.m_oSkillIDs[j], info.m_wSkillLevel);
                }
            }

            // The event hooks are added after learning, and UnInit removes the same three.
            IAttributes attr = this.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
                attr.OnDying += new DyingHandler(attr_OnDying);

            UnitStatus status = this.Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (status != null)
            {
                status.OnStatusChanged += new StatusChangedHandler(status_OnStatusChanged);
            }

            this.Owner.OnLeavingScene += Caster_OnLeavingScene;
        }

        /// <summary>
        /// Gaining stun, sleep or silence aborts the exclusive cast, even a regular skill that
        /// silence would have let start. Losing one of them retries a pending server request. The
        /// request stays pending if that cast still fails, for example while another of the three
        /// remains.
        /// </summary>
        void status_OnStatusChanged(UnitStatus status, EUnitStatus type, Boolean value)
        {
            if (value)
            {
                switch (type)
                {
                    case EUnitStatus.Stun:
                    case EUnitStatus.Sleep:
                    case EUnitStatus.Silence:
                        this.InterruptSkill();
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case EUnitStatus.Stun:
                    case EUnitStatus.Sleep:
                    case EUnitStatus.Silence:
                        if (_ServerRequestSkill != 0)
                        {
                           if (this.CastSkill(_ServerRequestSkill) != null)
                               this._ServerRequestSkill = 0;
                        }
                        break;
                }
            }
        }

        void attr_OnDying(CUnit unit)
        {
            this.InterruptSkill();
        }

        /// <summary>
        /// Leaving a scene aborts the exclusive cast and drops any pending server request.
        /// </summary>
        void Caster_OnLeavingScene(CUnit unit, CScene scene)
        {
            this.InterruptSkill();
            this._ServerRequestSkill = 0;
        }

        /// <summary>
        /// Fails the exclusive cast before clearing the skill tables, then unhooks the events that
        /// PostInit added. A fresh DyingHandler can be removed because delegates compare equal by
        /// target and method.
        /// </summary>
        public void UnInit()
        {
            CancelSkill();
            _SkillMap.Clear();
            _SkillIDMap.Clear();

            this.Owner.OnLeavingScene -= Caster_OnLeavingScene;
            UnitStatus status = this.Owner.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (status != null)
            {
                status.OnStatusChanged -= status_OnStatusChanged;
            }

            IAttributes attr = this.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null)
                attr.OnDying -= new DyingHandler(attr_OnDying);
        }

        #endregion

        /// <summary>
        /// Returns false for an unknown skill, or when the stored level is already at or above
        /// level. A new or raised level refills the SP charge to the skill's total.
        /// </summary>
        public bool LearnSkill(ushort id, ushort level)
        {
            SkillInfo info;
            if (_SkillMap.TryGetValue(id, out info))
            {
                if (info.Level >= level)
                {
                    return false;
                }
            }
            else
            {
                Skill skill = Owner.Core.SkillManager.Find(id);
                if (skill == null)
                {
                    return false;
                }
                info = new SkillInfo();
                info.Skill = skill;
                _SkillMap[id] = info;
            }

            info.Level = level;
            info.SP = info.Skill.SP;

            return true;
        }

        /// <summary>
        /// Sets every learned skill's charge to value, capped at each total: a value of 80 with
        /// totals of 50 and 100 gives 50 and 80.
        /// </summary>
        public void ResetSkillSP(uint value)
        {
            foreach (SkillInfo info in _SkillMap.Values)
            {
                info.SP = value;
                uint max = TotalSP(info.Skill.ID);
                if (info.SP > max)
                {
                    info.SP = max;
                }
            }
        }


        public void MapSkill(ushort oldID, ushort newID)
        {
            _SkillIDMap[oldID] = newID;
            CLogProcessor.Instance().LOG_DBG("Unit {0} map skill {1} --> {2}", Owner.UnitID, oldID, newID);

            MapSkillMessage msg = new MapSkillMessage(Owner, oldID, newID);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        public void UnmapSkill(ushort id)
        {
            ushort newID;
            if (_SkillIDMap.TryGetValue(id, out newID))
            {
                _SkillIDMap.Remove(id);
                CLogProcessor.Instance().LOG_DBG("Unit {0} unmap skill {1}", Owner.UnitID, id);

                UnmapSkillMessage msg = new UnmapSkillMessage(Owner, id, newID);
                Owner.Core.MessageDispatcher.PostMessage(msg);
            }
        }

        /// <summary>
        /// Falls back to id when no mapping exists, since a failed TryGetValue leaves realID at 0.
        /// Returns null for an unknown skill.
        /// </summary>
        public Skill GetRealSkill(ushort id)
        {
            ushort realID = id;
            if (!_SkillIDMap.TryGetValue(id, out realID))
                realID = id;

            return Owner.Core.SkillManager.Find(realID);
        }

        public ushort GetSkillLevel(ushort id)
        {
            SkillInfo info;
            if (_SkillMap.TryGetValue(id, out info))
            {
                return info.Level;
            }
            return 0;
        }

        public bool HasLearnedSkill(ushort id)
        {
            return GetSkillLevel(id) > 0;
        }

        /// <summary>
        /// An unknown skill counts as needing to be learned.
        /// </summary>
        public bool NeedToLearnedSkill(ushort id)
        {
            Skill skill = Owner.Core.SkillManager.Find(id);
            if (skill != null)
            {
                return skill.NeedToLearn;
            }
            return true;
        }

        public uint CurrentSP(ushort id)
        {
            SkillInfo info;
            if (_SkillMap.TryGetValue(id, out info))
            {
                return info.SP;
            }
            return 0;
        }

        public uint TotalSP(ushort id)
        {
            Skill skill = Owner.Core.SkillManager.Find(id);
            if (skill != null)
            {
                return skill.SP;
            }
            return 0;
        }

        /// <summary>
        /// Adds value to every learned skill's charge and caps each at its total; a value of 0
        /// returns at once.
        /// </summary>
        public void AddSP(uint value)
        {
            if (value == 0)
                return;

            foreach (SkillInfo info in _SkillMap.Values)
            {
                CLogProcessor.Instance().LOG_DBG("Add {0} sp of skill {1}", value, info.Skill.ID);
                info.SP += value;
                uint max = TotalSP(info.Skill.ID);
                if (info.SP > max)
                {
                    info.SP = max;
                }
            }
        }

        public void AddSP(ushort id, uint value)
        {
            if (value == 0)
                return;

            SkillInfo info;
            if (!_SkillMap.TryGetValue(id, out info))
                return;

            info.SP += value;
            uint max = TotalSP(id);
            if (info.SP > max)
            {
                info.SP = max;
            }
        }

        /// <summary>
        /// Empties a learned skill's charge; returns false and changes nothing when the skill is
        /// not learned.
        /// </summary>
        public bool ConsumeSP(ushort id)
        {
            SkillInfo info;
            if (_SkillMap.TryGetValue(id, out info))
            {
                CLogProcessor.Instance().LOG_DBG("Consume sp of skill {0}, value {1}", id, info.SP);
                info.SP = 0;
                return true;
            }
            return false;
        }

        public void OnBeforeAttack(CUnit target)
        {
            if (OnBeforeHit != null)
                OnBeforeHit(target);
        }

        /// <summary>
        /// Raises OnHit, then OnKill once per dead target, then forwards the hit to the owning
        /// unit's LearnedSkill with depth + 1. Calls with depth 0 through 5 run, so at most six
        /// units in an ownership chain see one hit.
        /// </summary>
        public void OnAttack(SkillHitMessage msg, int depth = 0)
        {
            if (depth > 5)
                return;

            if (OnHit != null)
                OnHit(msg);

            IAttributes attr = msg.Target.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null && attr.IsDead)
            {
                if (OnKill != null && !_KilledUnits.Contains(msg.Target.UnitID))
                {
                    OnKill(msg.Target);
                    _KilledUnits.Add(msg.Target.UnitID);
                }
            }

            CUnit owner = this.Owner.Owner;
            if (owner != null)
            {
                ILearnedSkill skill = owner.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                if (skill != null)
                {
                    skill.OnAttack(msg, depth + 1);
                }
            }
        }

        public void OnBeforeBeAttacked(CUnit caster)
        {
            if (OnBeforeBeHit != null)
                OnBeforeBeHit(caster);
        }

        public void OnBeAttacked(SkillHitMessage msg)
        {
            if (OnBeHit != null)
                OnBeHit(msg);
        }
    }
}
