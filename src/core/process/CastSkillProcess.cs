/*
 * Runs one cast of a skill as a process. Each update it advances time scaled by Acceleration,
 * counts down the casting time, and runs the skill's sections in order as their start times are
 * reached, each inside a new scope of its own cloned script runtime. Its progress goes out through
 * dispatcher messages: begin, casting, each section end, each state change and the end. The
 * state-change handler undoes what OnInit set up on the caster and kills any effect timers it
 * created. A player-operate handler, added in OnInit and removed on death, lets walking or
 * charging break the chain or fail the skill.
 */
using System.Collections.Generic;
using GameCore;
using core.unit;
using System;
using core.script;
using core.skill;
using core.message;
using OBBENOR;


namespace core.process
{
    public class CastSkillProcess : Process
    {
        /// <summary>
        /// Client-side cast. Source is always set to Client here, and the stage comes from the
        /// caller.
        /// </summary>
        public CastSkillProcess(CUnit caster, Skill skill, ushort level, ushort unmappedID, SkillSource stage)
        {
            Caster = caster;
            Skill = skill;
            SkillLevel = level;

            Runtime = Caster.Core.SkillManager.Runtime.Clone() as Runtime; // Dangerous

            CurrentSection = 0;
            Acceleration = 1.0f;
            UnmappedSkillID = unmappedID;

            Source = SkillSource.Client;
            Stage = stage;

            if (Skill.CanBeAccelerated)
            {
                var attr = Caster.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (attr != null)
                {
                    // The attribute is scaled by 10000, so a value of 12000 gives an Acceleration
                    // of 1.2.
                    Acceleration = attr[EAttribute.ATTR_SKILL_ACCELERATION] / 10000.0f;
                }
            }

            OnStateChanged += CastSkillProcess_OnStateChanged;

            // A skill with no sections is logged and loaded. This cast keeps its own Skill
            // reference.
            if (Skill.SectionCount == 0)
            {
                CLogProcessor.Instance().LOG_CRI("Skill {0} is not loaded", Skill.ID);
                Caster.Core.SkillManager.LoadSkill(Skill.ID);
            }
        }

        /// <summary>
        /// Server-driven cast: acceleration comes from the caller.
        /// </summary>
        public CastSkillProcess(CUnit caster, Skill skill, ushort level, float acceleration)
        {
            Caster = caster;
            Skill = skill;
            SkillLevel = level;

            Runtime = Caster.Core.SkillManager.Runtime.Clone() as Runtime;

            CurrentSection = 0;
            Acceleration = acceleration;
            UnmappedSkillID = skill.ID;

            // For a server-driven cast, Source is Server and Stage is always Client.
            Source = SkillSource.Server;
            Stage = SkillSource.Client;

            OnStateChanged += CastSkillProcess_OnStateChanged;
        }

        public CUnit Caster
        {
            get; private set;
        }

        public Skill Skill
        {
            get; private set;
        }

        public UInt16 SkillLevel
        {
            get; private set;
        }

        public UInt32 CastTimeLeft
        {
            get; private set;
        }

        public Runtime Runtime
        {
            get; private set;
        }

        public int CurrentSection
        {
            get; private set;
        }

        public float Acceleration
        {
            get; private set;
        }

        public UInt16 UnmappedSkillID
        {
            get; set;
        }

        public SkillSource Source
        {
            get; private set;
        }

        public SkillSource Stage
        {
            get; private set;
        }

        /// <summary>
        /// Fails without posting anything if the skill, the caster or the caster's scene is
        /// missing.
        /// </summary>
        public override bool OnInit()
        {
            if (Skill == null || Caster == null || Caster.Scene == null)
            {
                Fail();
                return false;
            }

            // The casting countdown starts from the skill's full cast time. Update subtracts
            // accelerated time from it.
            CastTimeLeft = Skill.CastTime;

            SkillSection firstSection = Skill.GetSection(0);
            if (firstSection != null)
            {
                nextSectionTime = firstSection.StartTime;
            }

            // These are posted rather than sent, so handlers receive them on the dispatcher's next
            // Update.
            SkillBeginMessage skillBegin_Msg = new SkillBeginMessage(Caster, Skill, SkillLevel, Acceleration, Source, Stage);
            Caster.Core.MessageDispatcher.PostMessage(skillBegin_Msg);

            if (CastTimeLeft > 0)
            {
                SkillCastingBeginMessage skillCastingBegin_Msg = new SkillCastingBeginMessage(Caster, Skill, SkillLevel, CastTimeLeft);
                Caster.Core.MessageDispatcher.PostMessage(skillCastingBegin_Msg);
            }
            // Movement is locked here and unlocked in the state-change handler once the process is
            // dead.
            if (!Skill.Movable)
            {
                Caster.CanMove = false;
            }

            // Some skill cannot be interrupted by releasing direction stick.
            Caster.Core.MessageDispatcher.AddHandler(MessageType.PlayerOperate, OnPlayerOperated);
            return true;
        }

        /// <summary>
        /// Runs on every state change. It always posts a state-change message, and when the new
        /// state is terminal it releases everything OnInit took.
        /// </summary>
        private void CastSkillProcess_OnStateChanged(object sender, ProcessStateChangedEventArgs e)
        {
            // After this skill is dead, its child skill still has the ability to kill this skill!
            var nextSkill = Child != null && Child is CastSkillProcess ? (Child as CastSkillProcess).Skill : null;
            var nextLevel = nextSkill == null ? (ushort)0 : (Child as CastSkillProcess).SkillLevel;

            CLogProcessor.Instance().LOG_DBG("Unit {3} Skill {0} state changed: {1} --> {2}, next skill {4}", Skill.ID, e.OldState, e.NewState, Caster.UnitID, nextSkill == null ? (ushort)0 : nextSkill.ID);

            Message skillStateChangedMsg = new SkillStateChangedMessage(
                Caster, Skill, 1,
                e.OldState, e.NewState, nextSkill,
                Source, Stage
                );
            Caster.Core.MessageDispatcher.PostMessage(skillStateChangedMsg);

            // This runs for Succeeded, Failed or Aborted, but not for Paused.
            if (IsDead)
            {
                Caster.Core.MessageDispatcher.RemoveHandler(MessageType.PlayerOperate, OnPlayerOperated);
                if (!Skill.Movable)
                {
                    Caster.CanMove = true;
                }
                // The caster's jump and rotation flags take their values from this skill and from
                // the chained child skill, if there is one.
                Caster.UnitAiMgr.CanSmallJump = Skill.CanJumpAfter;

                if (nextSkill != null)
                {
                    Caster.RotateOnSkillStateChange = nextSkill.AutoSteering;
                }
                else
                {
                    Caster.RotateOnSkillStateChange = true;
                }

                // A casting result is posted only if casting was still in progress. When Update
                // drives CastTimeLeft to 0 it has already posted the casting-end message.
                if (Skill.CastTime > 0 && CastTimeLeft > 0)
                {
                    if (e.NewState == ProcessState.Failed)
                    {
                        SkillCastingCancelledMessage skillCastingCancelled_Msg = new SkillCastingCancelledMessage(Caster, Skill, SkillLevel);
                        Caster.Core.MessageDispatcher.PostMessage(skillCastingCancelled_Msg);
                    }
                    else if (e.NewState == ProcessState.Aborted)
                    {
                        SkillCastingInterruptedMessage skillCastingInterrupted_Msg = new SkillCastingInterruptedMessage(Caster, Skill, SkillLevel);
                        Caster.Core.MessageDispatcher.PostMessage(skillCastingInterrupted_Msg);
                    }
                    else
                    {
                        SkillCastingEndMessage skillCastingEnd_Msg = new SkillCastingEndMessage(Caster, Skill, SkillLevel);
                        Caster.Core.MessageDispatcher.PostMessage(skillCastingEnd_Msg);
                    }
                }

                Message skillEnd_Msg = new SkillEndMessage(
                    Caster, Skill, SkillLevel,
                    nextSkill, nextLevel,
                    Source, Stage
                    );
                Caster.Core.MessageDispatcher.PostMessage(skillEnd_Msg);

                // Timers are created only by CreateEffectTimer, and each one is killed here so
                // that it cannot fire after the skill is dead.
                if (timers != null)
                {
                    for (int i = 0; i < timers.Count; i++)
                    {
                        Caster.Core.TimerMgr.KillTimer(timers[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores operations by any unit other than the caster.
        /// </summary>
        private void OnPlayerOperated(Message msg)
        {
            PlayerOperateMessage playerOperateMsg = msg as PlayerOperateMessage;
            if (ReferenceEquals(playerOperateMsg.Unit, Caster))
            {
                switch (playerOperateMsg.MoveState)
                {
                    // Walking only breaks the chain. This skill keeps running, but no child skill
                    // will follow it.
                    case EMoveState.MOVE_STATE_WALK:
                        if (Skill.Interruptible && !Skill.Movable)
                        {
                            BreakChain();
                        }
                        break;
                    // Charging fails the skill if it is interruptible or still casting.
                    case EMoveState.MOVE_STATE_CHARGE:
                        if (Skill.Interruptible || CastTimeLeft > 0)
                        {
                            Fail();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// At most one section runs per call, even if more than one start time has passed.
        /// </summary>
        public override void Update(UInt32 elapsedMS)
        {
            if (Skill == null || Caster == null || Caster.Scene == null)
            {
                Fail();
                return;
            }

            // Truncates to whole milliseconds. For example, 16 ms at 1.2 acceleration gives 19.
            UInt32 acceleratedElapsedMS = (UInt32)(elapsedMS * Acceleration);
            elapsedTime += acceleratedElapsedMS;

            if (CastTimeLeft > 0)
            {
                if (CastTimeLeft <= acceleratedElapsedMS)
                {
                    CastTimeLeft = 0;
                    SkillCastingEndMessage skillCastingEnd_Msg = new SkillCastingEndMessage(Caster, Skill, SkillLevel);
                    Caster.Core.MessageDispatcher.PostMessage(skillCastingEnd_Msg);
                }
                else
                {
                    CastTimeLeft -= acceleratedElapsedMS;
                }
            }

            // Succeeds only when the full duration has passed and every section has been handled.
            if (elapsedTime >= Skill.Duration && CurrentSection >= Skill.SectionCount)
            {
                Succeed();
                return;
            }

            if (elapsedTime >= nextSectionTime)
            {
                SkillSection curSection = Skill.GetSection(CurrentSection);
                // The counter moves forward before the script runs, so the section number logged
                // on error is one-based.
                CurrentSection++;

                if (curSection != null)
                {
                    CLogProcessor.Instance().LOG_DBG("====== Skill {0}: at time {1}, section {2}, start time {3} ======", Skill.ID.ToString("D5"), elapsedTime, CurrentSection, curSection.StartTime);

                    // Each section runs in a new scope of this process's own cloned runtime.
                    // LeaveScope follows even when an exception is caught.
                    Runtime.Restart = true;
                    Runtime.EnterScope();
                    // In the simulator, exceptions from the script are not caught and leave
                    // Update.
                    if (CSingletonCore.Instance().IsSimulator)
                    {
                        Caster.Core.SkillManager.Parser.CallFunction<object>(curSection.Action as core.script.function.IFunction, Runtime, Caster);
                    }
                    else
                    {
                        try
                        {
                            Caster.Core.SkillManager.Parser.CallFunction<object>(curSection.Action as core.script.function.IFunction, Runtime, Caster);
                        }
                        catch (Exception e)
                        {
                            CLogProcessor.Instance().LOG_CRI("Something wrong in skill script (id: {0}, section: {1}): {2}\r\n{3}", Skill.ID, CurrentSection, e.ToString(), e.StackTrace);
                        }
                    }
                    Runtime.LeaveScope();

                    UInt16 nextSkillID = Child != null && Child is CastSkillProcess ? (Child as CastSkillProcess).Skill.ID : (UInt16)0;
                    Message skillSectionEnd_Msg = new SkillSectionEndMessage(Caster, Skill, SkillLevel, nextSkillID);
                    Caster.Core.MessageDispatcher.PostMessage(skillSectionEnd_Msg);

                    // Once the last section has run, the next threshold becomes Duration, which
                    // triggers the success check above.
                    if (CurrentSection < Skill.SectionCount)
                    {
                        nextSectionTime = Skill.GetSection(CurrentSection).StartTime;
                    }
                    else
                    {
                        nextSectionTime = Skill.Duration;
                    }
                }
            }
        }

        /// <summary>
        /// Takes effect only when no scaling is active and the scene is an offline scene. The
        /// coefficient and duration are stored.
        /// </summary>
        public void ScaleTime(float scaleCoef, uint scaleDuration)
        {
            if (scaleTime == 0
                && Caster.Scene.IsOfflineScene 
                )
            {
                CLogProcessor.Instance().LOG_DBG("Scale skill time to {0} for {1} long", scaleCoef, scaleDuration);
                this.scaleCoef = scaleCoef;
                scaleTime = scaleDuration;
                // The message is not posted on the three listed map types.
                if (Caster.Scene != null && Caster.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA &&
                    Caster.Scene.MapCfg.MapType != EMapType.EMT_OFFLINE_ARENA && 
                    Caster.Scene.MapCfg.MapType != EMapType.EMT_ZHENGBA)
                {
                    Message scaleSkillTimeMsg = new ScaleSkillTimeMessage(Caster, Skill, scaleCoef, scaleDuration);
                    Caster.Core.MessageDispatcher.PostMessage(scaleSkillTimeMsg);
                }
            }
        }

        /// <summary>
        /// The list is created only when the first timer is needed. Each timer is registered with
        /// the caster's timer manager and remembered so it can be killed when the process dies.
        /// </summary>
        public void CreateEffectTimer(uint interval, uint count, uint offset, core.script.statement.IStatement stmt, Runtime rt)
        {
            if (timers == null)
            {
                timers = new List<CTimer>();
            }
            var timer = new EffectTimer(stmt, rt);
            Caster.Core.TimerMgr.SetTimer(timer, "EffectTimer", interval, count, offset);
            timers.Add(timer);
        }

        private float scaleCoef = 1.0f;
        private uint scaleTime;
        /// <summary>
        /// Elapsed time at which the next section runs. It is compared against the accelerated
        /// elapsedTime.
        /// </summary>
        private UInt32 nextSectionTime;
        private UInt32 elapsedTime;

        /// <summary>
        /// Remains null when no effect timer has been created.
        /// </summary>
        private List<CTimer> timers;
    }
}
