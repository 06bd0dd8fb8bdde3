/*
 * Gives one unit its AI: it owns the unit's script handle in the core's AiController, chooses
 * which controller drives the unit, and forwards to that controller whatever depends on the
 * controller type. LoadAi picks a controller on scene entry through _StartCtrl. StartPointWalk and
 * StartSkillCharge save the current type in m_ePrevAiType, and ReturnNpcAi later restores it. Five
 * static handlers registered on the core's message dispatcher route skill and movement messages to
 * the caster's manager; they refresh the shared permission flags and then notify the current
 * controller. The remaining public methods are the queries and actions that the script and the
 * controllers call, such as distances, targets, casts, moves and follow timers. Units can reach
 * each other's managers: attackers claim slots on the target manager's attack-point ring, and they
 * must release those slots again.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core.message;
using core.process;
using core.skill;
using core.unit;

namespace GameCore
{
    /// <summary>
    /// The AI facade of one unit. It owns the unit's AI script instance in the core's
    /// AiController (m_dwAiID, 0 when none), the controller that drives the unit now (AiType and
    /// the matching *AiCtrl) and the flags the controllers and the AI functions share. LoadAi picks
    /// the controller when the unit enters a scene; point walks and skill charges switch to their
    /// own controller for a while and then return to the one that ran before.
    /// </summary>
    public class CUnitAiMgr
    {
        /// <summary>
        /// The unit this manager serves; it is fixed at construction and is read by every query and
        /// move below.
        /// </summary>
        private CUnit m_pUnit;
        /// <summary>
        /// Handle of the AI script in Core.AiController. Zero means there is no script, and every
        /// script call below returns early on zero.
        /// </summary>
        private uint m_dwAiID = 0;
        /// <summary>
        /// Holds the result of AiController.Start and is cleared in StopAi, so at most one Stop is
        /// sent for each successful start.
        /// </summary>
        private bool m_bAiRunning = false;
        private EAiType m_eAiType = EAiType.EAT_NPC;
        /// <summary>
        /// The controller to return to when a point walk or a charge ends. It is written only when
        /// one of those is entered from another type, so a chain of walks or charges still returns
        /// to the controller that ran before the first one.
        /// </summary>
        private EAiType m_ePrevAiType = EAiType.EAT_NPC;
        /// <summary>
        /// Set to true by UnInit and back to false by LoadAi.
        /// </summary>
        private bool m_bIsUnInit = false;
        /// <summary>
        /// Whether m_eAiType names a controller that _StartCtrl or StartSkillCharge started.
        /// _StopCtrl calls UnInit on a controller only when this is set. The flag is set even when
        /// the controller's Init fails.
        /// </summary>
        private bool m_bHasCtrl = false;

        /// <summary>
        /// Controllers are created on first use and kept, so switching back reuses the same object.
        /// The charge controller is the exception: StartSkillCharge builds a new one for every
        /// charge.
        /// </summary>
        private CNpcAiCtrl m_pNpcAiCtrl = null;
        private CAutoPlayAiCtrl m_pAutoPlayAiCtrl = null;
        private CAutoAttackAiCtrl m_pAutoAttackAiCtrl = null;
        private CArenaAutoAiCtrl m_pArenaAutoAiCtrl = null;
        private CBulletAiCtrl m_pBulletAiCtrl = null;
        private CPointWalkAiCtrl m_pPointWalkAiCtrl = null;
        private CSkillChargeAiCtrl m_pSkillChargeAiCtrl = null;

        /// <summary>
        /// The follow and can-move timers live as long as the manager. MoveTo replaces the
        /// check-handler timer with a fresh one on each deferred move.
        /// </summary>
        private CFollowUnitTimer m_oFollowUnitTimer = new CFollowUnitTimer();
        private COnUnitCanMoveTimer m_oCanMoveTimer = new COnUnitCanMoveTimer();
        private CCheckHandlerTimer m_oCheckHandlerTimer = null;

        /// <summary>
        /// This unit's own ring of attack points, which attackers claim through
        /// SelectMoveDestBySkill on this manager. It is built by the first attacker and dropped
        /// again in LoadAi.
        /// </summary>
        private CBeAttackPointPoll m_oBeAttackPointPoll = null;
        /// <summary>
        /// The slot this unit holds on another unit's ring, recorded as owner and index so that
        /// ReleaseLastAttackPoint can hand it back. An index of -1 means no slot is held.
        /// </summary>
        private CUnit m_pLastAttackPointOwner = null;
        private int m_nLastAttackPointIndex = -1;

        private int m_nNappTimeAfterSkill = 0;
        /// <summary>
        /// A hero change waiting for the running skill to end; zero means none is waiting. The flag
        /// below records whether the system asked for it.
        /// </summary>
        private uint m_dwBufferChangeHeroID = 0;
        private bool m_bBufferChangeHeroBySystem = false;
        private bool m_bIsSkillButtonPress = false;

        /// <summary>
        /// One generator is shared by every manager, so the random picks of all units come from one
        /// sequence.
        /// </summary>
        private static Random ms_oRand = new Random();

        public bool m_bIsFollowing = false;                                  //是否在跟随主角
        public bool m_bIsInFollowPoint = false;                              //是否跟随指定的点
        public CGeometry2D.CPoint m_oFollowPoint = new CGeometry2D.CPoint(); //跟随的点
        public CGeometry2D.CPoint m_oMoveDest = new CGeometry2D.CPoint();    //移动目标点
        public float m_fLastChargeDir = 0f;                                  //最后一次冲锋方向
        public int m_nLastChargeTick = 0;                                    //最后一次冲锋时间

        public CUnitAiMgr(CUnit pUnit)
        {
            m_pUnit = pUnit;
            // Binding gives each timer this manager, so its callbacks reach this unit.
            m_oFollowUnitTimer.Bind(this);
            m_oCanMoveTimer.Bind(this);
        }

        #region 属性
        public CCore Core
        {
            // The core is fetched from the singleton on every access rather than cached.
            get { return CSingletonCore.Instance().Core; }
        }

        public CUnit Unit
        {
            get { return m_pUnit; }
        }

        public EAiType AiType
        {
            get { return m_eAiType; }
        }

        public bool IsUnInit
        {
            get { return m_bIsUnInit; }
        }

        public CNpcAiCtrl NpcAiCtrl { get { return m_pNpcAiCtrl; } }
        public CAutoPlayAiCtrl AutoPlayAiCtrl { get { return m_pAutoPlayAiCtrl; } }
        public CAutoAttackAiCtrl AutoAttackAiCtrl { get { return m_pAutoAttackAiCtrl; } }
        public CArenaAutoAiCtrl ArenaAutoAiCtrl { get { return m_pArenaAutoAiCtrl; } }
        public CBulletAiCtrl BulletAiCtrl { get { return m_pBulletAiCtrl; } }
        public CPointWalkAiCtrl PointWalkAiCtrl { get { return m_pPointWalkAiCtrl; } }
        public CSkillChargeAiCtrl SkillChargeAiCtrl { get { return m_pSkillChargeAiCtrl; } }

        /// <summary>
        /// The cast the controllers started last; cleared when a skill of this unit ends.
        /// </summary>
        public CastSkillProcess SkillProcess { get; set; }

        /// <summary>
        /// A unit ID that target selection takes before any nearer one.
        /// </summary>
        public uint PriorityAttack { get; set; }

        /// <summary>
        /// False until the unit's AI activates it (SetNpcActivate); inactive NPCs are left alone by
        /// the heroes' automatic target selection.
        /// </summary>
        public bool IsActivate { get; set; }

        public bool CanSmallJump { get; set; }
        public bool AutoSteering { get; set; }
        /// <summary>
        /// Stick state set from outside. Nothing in this class reads it.
        /// </summary>
        public bool HasJoyStick { get; set; }
        public bool IsJoyStickNow { get; set; }
        public float JoyStickAngle { get; set; }

        /// <summary>
        /// While charmed the unit picks its targets as its charmer would.
        /// </summary>
        public bool IsMeiHuo { get; set; }
        /// <summary>
        /// Only read while IsMeiHuo is set. If this is null while charmed, CheckTargetFaction falls
        /// back to judging by the unit itself.
        /// </summary>
        public CUnit MeiHuoCaster { get; set; }

        /// <summary>
        /// Read from the running skill: whether it may be interrupted, whether the unit may move
        /// and dash during it. All true while no skill runs.
        /// </summary>
        public bool CanInterruptible { get; set; }
        public bool CanMoveWithSkill { get; set; }
        public bool CanDoubleClickWithSkill { get; set; }
        #endregion

        #region 生命周期
        /// <summary>
        /// Picks the controller for the unit and starts it: bullets get the bullet AI, other NPCs
        /// the NPC AI; heroes fight by themselves in the offline arena and ZhengBa, and so does the
        /// enemy team in TaoHua; the local player's heroes elsewhere get the auto-play or the
        /// auto-attack AI as the map's AI state says, and other players' heroes get none.
        /// </summary>
        public void LoadAi(EUnitType eUnitType, ENpcType eNpcType, EMapType eMapType)
        {
            // Per-entry state is reset before any controller starts. The unit is not activated,
            // every skill permission is open, no cast is remembered, and the attack-point ring
            // from the previous scene is dropped, so stale slots cannot be claimed.
            m_bIsUnInit = false;
            IsActivate = false;
            CanInterruptible = true;
            CanMoveWithSkill = true;
            CanDoubleClickWithSkill = true;
            SkillProcess = null;
            m_oBeAttackPointPoll = null;

            // NPCs choose between the bullet and NPC controllers by NPC type alone; the map type
            // does not matter for them.
            if (eUnitType == EUnitType.EUT_NPC)
            {
                if (eNpcType == ENpcType.ENT_BULLET)
                {
                    _StartCtrl(EAiType.EAT_BULLET, false);
                }
                else
                {
                    _StartCtrl(EAiType.EAT_NPC, false);
                }
                return;
            }

            // Units that are neither NPCs nor heroes get no controller, and m_eAiType keeps
            // whatever value it had.
            if (eUnitType != EUnitType.EUT_HERO)
            {
                return;
            }

            // In these two maps every hero, the player's own included, is driven by the arena AI.
            // This check runs before ownership is looked at.
            if (eMapType == EMapType.EMT_OFFLINE_ARENA || eMapType == EMapType.EMT_ZHENGBA)
            {
                _StartCtrl(EAiType.EAT_ARENAAUTO, false);
                return;
            }

            // With no account, every hero counts as another player's hero. Of those, only heroes
            // in TaoHua get a controller; all others are left without one.
            if (Core.Account == null || m_pUnit.AccountID != Core.Account.GetAccountID())
            {
                if (eMapType == EMapType.EMT_TAOHUA)
                {
                    _StartCtrl(EAiType.EAT_ARENAAUTO, false);
                }
                return;
            }

            // The map's auto-play state picks the controller for the player's own hero.
            // EAPS_NOSKILL gives auto-play limited to the general skill (bOnlyGeneral true),
            // EAPS_WITHSKILL gives full auto-play, and any other state gives the auto-attack AI.
            EAutoPlayState eState = Core.GetAiState(eMapType);
            if (eState == EAutoPlayState.EAPS_NOSKILL)
            {
                _StartCtrl(EAiType.EAT_AUTOPLAY, true);
            }
            else if (eState == EAutoPlayState.EAPS_WITHSKILL)
            {
                _StartCtrl(EAiType.EAT_AUTOPLAY, false);
            }
            else
            {
                _StartCtrl(EAiType.EAT_AUTOATTACK, false);
            }
        }

        /// <summary>
        /// Builds (or reuses) the controller of the given type, makes it current and initialises
        /// it; the controller creates and starts its AI script through CreateAi/StartAi.
        /// </summary>
        private bool _StartCtrl(EAiType eType, bool bOnlyGeneral)
        {
            // Type and flag are set before Init, so even a failed Init leaves this type current
            // and marked as started. _StopCtrl will later uninitialise it.
            m_eAiType = eType;
            m_bHasCtrl = true;
            bool bRet = false;
            switch (eType)
            {
                case EAiType.EAT_NPC:
                    if (m_pNpcAiCtrl == null)
                    {
                        m_pNpcAiCtrl = new CNpcAiCtrl(m_pUnit);
                    }
                    bRet = m_pNpcAiCtrl.Init();
                    break;
                case EAiType.EAT_BULLET:
                    if (m_pBulletAiCtrl == null)
                    {
                        m_pBulletAiCtrl = new CBulletAiCtrl(m_pUnit);
                    }
                    bRet = m_pBulletAiCtrl.Init();
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl == null)
                    {
                        m_pAutoAttackAiCtrl = new CAutoAttackAiCtrl(m_pUnit);
                    }
                    bRet = m_pAutoAttackAiCtrl.Init();
                    break;
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl == null)
                    {
                        m_pAutoPlayAiCtrl = new CAutoPlayAiCtrl(m_pUnit, bOnlyGeneral);
                    }
                    else
                    {
                        // An existing auto-play controller is re-armed through InitAsCreate so
                        // that a new bOnlyGeneral takes effect. The other controllers are reused
                        // exactly as they are.
                        m_pAutoPlayAiCtrl.InitAsCreate(m_pUnit, bOnlyGeneral);
                    }
                    bRet = m_pAutoPlayAiCtrl.Init();
                    break;
                case EAiType.EAT_ARENAAUTO:
                    // The arena controller is told whether this is its first Init. That is true
                    // only once per manager, because the controller is kept afterwards.
                    bool bIsFirst = (m_pArenaAutoAiCtrl == null);
                    if (m_pArenaAutoAiCtrl == null)
                    {
                        m_pArenaAutoAiCtrl = new CArenaAutoAiCtrl(m_pUnit);
                    }
                    bRet = m_pArenaAutoAiCtrl.Init(bIsFirst);
                    break;
                case EAiType.EAT_POINTWALK:
                    if (m_pPointWalkAiCtrl == null)
                    {
                        m_pPointWalkAiCtrl = new CPointWalkAiCtrl(m_pUnit);
                    }
                    bRet = m_pPointWalkAiCtrl.Init();
                    break;
                // EAT_SKILLCHARGE has no case here because StartSkillCharge builds its own
                // controller. It and any other type leave bRet false, which logs the warning
                // below.
                default:
                    break;
            }
            if (!bRet)
            {
                CLogProcessor.Instance().LOG_WRN("CUnitAiMgr: unit {0} ai {1} init fail", m_pUnit.UnitID, eType);
            }
            return bRet;
        }

        /// <summary>
        /// Uninitialises the current controller, which removes its AI script.
        /// </summary>
        private void _StopCtrl()
        {
            // Even without a started controller, a script created directly through CreateAi is
            // removed.
            if (!m_bHasCtrl)
            {
                RemoveAi();
                return;
            }
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    if (m_pNpcAiCtrl != null) m_pNpcAiCtrl.UnInit();
                    break;
                case EAiType.EAT_BULLET:
                    if (m_pBulletAiCtrl != null) m_pBulletAiCtrl.UnInit();
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.UnInit();
                    break;
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.UnInit();
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.UnInit();
                    break;
                case EAiType.EAT_POINTWALK:
                    if (m_pPointWalkAiCtrl != null) m_pPointWalkAiCtrl.UnInit();
                    break;
                case EAiType.EAT_SKILLCHARGE:
                    if (m_pSkillChargeAiCtrl != null) m_pSkillChargeAiCtrl.UnInit();
                    break;
            }
            // The script is removed after the controller's UnInit, whatever the controller type
            // was.
            RemoveAi();
            m_bHasCtrl = false;
        }

        /// <summary>
        /// Called when the unit leaves its scene: stops the controller and the timers. A controller
        /// initialised after this (NPC AI) does nothing until LoadAi runs again.
        /// </summary>
        public void UnInit()
        {
            // Timers are killed first, so none of them calls back into this manager after its
            // controller is gone.
            Core.TimerMgr.KillTimer(m_oFollowUnitTimer);
            Core.TimerMgr.KillTimer(m_oCanMoveTimer);
            if (m_oCheckHandlerTimer != null)
            {
                Core.TimerMgr.KillTimer(m_oCheckHandlerTimer);
            }
            // The slot this unit holds on another unit's ring is returned before the controller
            // stops.
            ReleaseLastAttackPoint();
            _StopCtrl();
            m_bIsFollowing = false;
            m_bIsUnInit = true;
        }

        /// <summary>
        /// Creates the named AI script for this unit, replacing the one it had.
        /// </summary>
        public bool CreateAi(string strAiName)
        {
            // The old script is removed first, so a unit never holds two scripts in the
            // controller.
            if (m_dwAiID != 0)
            {
                RemoveAi();
            }
            m_dwAiID = Core.AiController.CreateAi(strAiName, m_pUnit);
            // On failure m_dwAiID stays zero. StartAi, FireEvent and the other script calls then
            // return early.
            if (m_dwAiID == 0)
            {
                CLogProcessor.Instance().LOG_WRN("CUnitAiMgr::CreateAi, unit {0} ai {1} fail", m_pUnit.UnitID, strAiName);
                return false;
            }
            return true;
        }

        public bool StartAi()
        {
            if (m_dwAiID == 0)
            {
                return false;
            }
            // The running flag takes Start's result, so a failed start leaves StopAi with nothing
            // to stop.
            m_bAiRunning = Core.AiController.Start(m_dwAiID);
            return m_bAiRunning;
        }

        /// <summary>
        /// Only a running script is stopped; a unit can be stopped from several places on its way
        /// out (death, removal, leaving the scene).
        /// </summary>
        public void StopAi()
        {
            if (m_dwAiID == 0 || !m_bAiRunning)
            {
                return;
            }
            // The flag is cleared before Stop is sent.
            m_bAiRunning = false;
            Core.AiController.Stop(m_dwAiID);
        }

        public void PauseAi()
        {
            if (m_dwAiID == 0)
            {
                return;
            }
            Core.AiController.Pause(m_dwAiID);
        }

        public void ResumeAi()
        {
            if (m_dwAiID == 0)
            {
                return;
            }
            Core.AiController.Resume(m_dwAiID);
        }

        public bool RemoveAi()
        {
            if (m_dwAiID == 0)
            {
                return false;
            }
            // A running script is stopped first, so its polls and waits end with it.
            StopAi();
            bool bRet = Core.AiController.RemoveAi(m_dwAiID);
            // The handle is dropped even when the controller reports failure, so a later CreateAi
            // starts clean.
            m_dwAiID = 0;
            return bRet;
        }

        /// <summary>
        /// Events reach the unit's script only while it has one.
        /// </summary>
        public bool FireEvent(string strEventName)
        {
            if (m_dwAiID == 0)
            {
                return false;
            }
            return Core.AiController.FireEvent(m_dwAiID, strEventName);
        }
        #endregion

        #region 技能消息
        /// <summary>
        /// The AI follows the skills of every unit through these shared handlers; each message is
        /// handed to its caster's AI manager. Paired with EndRemoveHandle.
        /// </summary>
        public static void StartAddHandler()
        {
            // The handlers are static and shared by all units. Each one finds the right manager
            // through the caster's UnitAiMgr, so this must run once per core, not per unit.
            Dispatcher oDispatcher = CSingletonCore.Instance().Core.MessageDispatcher;
            oDispatcher.AddHandler(MessageType.SkillBegin, OnSkillBeginMsg);
            oDispatcher.AddHandler(MessageType.SkillStateChanged, OnSkillStateChangedMsg);
            oDispatcher.AddHandler(MessageType.SkillEnd, OnSkillEndMsg);
            oDispatcher.AddHandler(MessageType.SkillHit, OnSkillHitMsg);
            oDispatcher.AddHandler(MessageType.OnCanMove, OnCanMoveMsg);
        }

        public static void EndRemoveHandle()
        {
            // Removal works with fresh delegates because delegates made from the same static
            // method compare equal.
            Dispatcher oDispatcher = CSingletonCore.Instance().Core.MessageDispatcher;
            oDispatcher.RemoveHandler(MessageType.SkillBegin, OnSkillBeginMsg);
            oDispatcher.RemoveHandler(MessageType.SkillStateChanged, OnSkillStateChangedMsg);
            oDispatcher.RemoveHandler(MessageType.SkillEnd, OnSkillEndMsg);
            oDispatcher.RemoveHandler(MessageType.SkillHit, OnSkillHitMsg);
            oDispatcher.RemoveHandler(MessageType.OnCanMove, OnCanMoveMsg);
        }

        private static void OnSkillBeginMsg(Message msg)
        {
            SkillBeginMessage oMsg = msg as SkillBeginMessage;
            // Messages without a caster, manager or skill are dropped. The skill is required
            // because its flags are copied in _OnSkillBegin.
            if (oMsg == null || oMsg.Caster == null || oMsg.Caster.UnitAiMgr == null || oMsg.Skill == null)
            {
                return;
            }
            oMsg.Caster.UnitAiMgr._OnSkillBegin(oMsg.Skill);
        }

        private static void OnSkillStateChangedMsg(Message msg)
        {
            SkillStateChangedMessage oMsg = msg as SkillStateChangedMessage;
            if (oMsg == null || oMsg.Caster == null || oMsg.Caster.UnitAiMgr == null || oMsg.Skill == null)
            {
                return;
            }
            oMsg.Caster.UnitAiMgr._OnSkillStateChanged(oMsg.Skill);
        }

        private static void OnSkillEndMsg(Message msg)
        {
            SkillEndMessage oMsg = msg as SkillEndMessage;
            // Skill end does not read the skill, so only the caster and its manager are checked
            // here and in the hit handler.
            if (oMsg == null || oMsg.Caster == null || oMsg.Caster.UnitAiMgr == null)
            {
                return;
            }
            oMsg.Caster.UnitAiMgr._OnSkillEnd();
        }

        private static void OnSkillHitMsg(Message msg)
        {
            SkillHitMessage oMsg = msg as SkillHitMessage;
            if (oMsg == null || oMsg.Caster == null || oMsg.Caster.UnitAiMgr == null)
            {
                return;
            }
            oMsg.Caster.UnitAiMgr._OnSkillHit();
        }

        private static void OnCanMoveMsg(Message msg)
        {
            // This message names the unit itself rather than a caster.
            OnCanMoveMsg oMsg = msg as OnCanMoveMsg;
            if (oMsg == null || oMsg.Unit == null || oMsg.Unit.UnitAiMgr == null)
            {
                return;
            }
            oMsg.Unit.UnitAiMgr._OnCanMove();
        }

        private void _OnSkillBegin(Skill pSkill)
        {
            // The permission flags come from the skill. Double-click permission follows
            // Interruptible; it has no flag of its own.
            CanInterruptible = pSkill.Interruptible;
            CanMoveWithSkill = pSkill.Movable;
            CanDoubleClickWithSkill = pSkill.Interruptible;
            // Only the three hero controllers hear about a skill start, together with whether it
            // is the regular skill. The NPC, bullet, point-walk and charge controllers are not
            // told.
            switch (m_eAiType)
            {
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.OnSkillStart(pSkill.IsRegular);
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.OnSkillStart(pSkill.IsRegular);
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.OnSkillStart(pSkill.IsRegular);
                    break;
            }
        }

        private void _OnSkillStateChanged(Skill pSkill)
        {
            // The flags are read again on each state change because a later state of a skill may
            // allow different things than its first state.
            CanInterruptible = pSkill.Interruptible;
            CanMoveWithSkill = pSkill.Movable;
            CanDoubleClickWithSkill = pSkill.Interruptible;
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    if (m_pNpcAiCtrl != null) m_pNpcAiCtrl.OnSkillStateChanged();
                    break;
                case EAiType.EAT_AUTOPLAY:
                    // Auto-play and auto-attack also receive the new state's AutoSteering value;
                    // the NPC, arena and charge controllers are only told that the state changed.
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.OnSkillStateChanged(pSkill.AutoSteering);
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.OnSkillStateChanged(pSkill.AutoSteering);
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.OnSkillStateChanged();
                    break;
                case EAiType.EAT_SKILLCHARGE:
                    if (m_pSkillChargeAiCtrl != null) m_pSkillChargeAiCtrl.OnSkillStateChanged();
                    break;
            }
        }

        private void _OnSkillEnd()
        {
            // With no skill running, every permission is open again.
            CanInterruptible = true;
            CanMoveWithSkill = true;
            CanDoubleClickWithSkill = true;
            // A remembered cast is forgotten only when its process is dead; a process that is
            // still alive stays stored.
            if (SkillProcess != null && SkillProcess.IsDead)
            {
                SkillProcess = null;
            }
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    if (m_pNpcAiCtrl != null) m_pNpcAiCtrl.OnSkillEnd();
                    break;
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.OnSkillEnd();
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.OnSkillEnd();
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.OnSkillEnd();
                    break;
                case EAiType.EAT_BULLET:
                    if (m_pBulletAiCtrl != null) m_pBulletAiCtrl.OnSkillEnd();
                    break;
                case EAiType.EAT_SKILLCHARGE:
                    if (m_pSkillChargeAiCtrl != null) m_pSkillChargeAiCtrl.OnSkillEnd();
                    break;
            }

            // A hero change asked for while the skill ran is carried out now.
            if (m_dwBufferChangeHeroID != 0 && Core.Account != null && Core.Account.CurHero == m_pUnit)
            {
                // The buffered change runs only if this unit is still the account's current hero;
                // otherwise it stays buffered. The ID is taken and cleared before ChangeHero is
                // called, so the change is carried out once.
                uint dwRoleID = m_dwBufferChangeHeroID;
                m_dwBufferChangeHeroID = 0;
                Core.Account.ChangeHero(dwRoleID, m_bBufferChangeHeroBySystem);
            }
        }

        private void _OnSkillHit()
        {
            // Only the hero controllers react to hits from their unit's skills; the can-move
            // handler below is routed the same way.
            switch (m_eAiType)
            {
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.OnSkillHit();
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.OnSkillHit();
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.OnSkillHit();
                    break;
            }
        }

        private void _OnCanMove()
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.OnCanMove();
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.OnCanMove();
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.OnCanMove();
                    break;
            }
        }

        public void StartCanMoveTimer()
        {
            // StopCanMoveTimer and UnInit are the places that kill this timer.
            Core.TimerMgr.SetTimer(m_oCanMoveTimer, "CUnitAiMgr::COnUnitCanMoveTimer", 10, 1, 0);
        }

        public void StopCanMoveTimer()
        {
            Core.TimerMgr.KillTimer(m_oCanMoveTimer);
        }
        #endregion

        #region 查询
        private ILearnedSkill _LearnedSkill()
        {
            return m_pUnit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
        }

        private CAiCfg _AiCfg()
        {
            // The NPC controller's loaded config takes priority. Otherwise the config is looked up
            // by the role item's AiCfgID, so a unit without an NPC controller reads its ranges and
            // pauses from there.
            if (m_pNpcAiCtrl != null && m_pNpcAiCtrl.AiCfg != null)
            {
                return m_pNpcAiCtrl.AiCfg;
            }
            return Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
        }

        private CUnit _GetUnit(uint dwUnitID)
        {
            // Every lookup by ID goes through here, so with no scene every target counts as gone.
            if (Core.Scene == null)
            {
                return null;
            }
            return Core.Scene.GetUnit(dwUnitID);
        }

        private CRoomSceneController _RoomSceneController()
        {
            if (Core.Scene == null)
            {
                return null;
            }
            // This is null when another kind of controller runs the scene; the room queries below
            // then return their defaults.
            return Core.Scene.SceneController as CRoomSceneController;
        }

        private static float _Radius(CUnit pUnit)
        {
            // The bounding box is tried first, then the role item's radius, else zero, so a unit
            // with neither counts as a point.
            BoundingBox oBox = pUnit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
            if (oBox != null)
            {
                return oBox.Radius;
            }
            return pUnit.RoleItem != null ? pUnit.RoleItem.Radius : 0f;
        }

        private static bool _IsUnitDead(CUnit pUnit)
        {
            // Death can be marked by either the unit state or the attribute component.
            if (pUnit.UnitState == EUnitState.EUS_DEAD)
            {
                return true;
            }
            IAttributes oAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            return oAttr != null && oAttr.IsDead;
        }

        /// <summary>
        /// The target of the current controller, 0 for none.
        /// </summary>
        public uint GetAiTarget()
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    return m_pNpcAiCtrl != null ? m_pNpcAiCtrl.TargetUnitID : 0;
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl != null ? m_pAutoPlayAiCtrl.TargetUnitID : 0;
                case EAiType.EAT_AUTOATTACK:
                    return m_pAutoAttackAiCtrl != null ? m_pAutoAttackAiCtrl.TargetUnitID : 0;
                case EAiType.EAT_ARENAAUTO:
                    return m_pArenaAutoAiCtrl != null ? m_pArenaAutoAiCtrl.TargetUnitID : 0;
                case EAiType.EAT_BULLET:
                    // A bullet reports its real target as computed by its controller, not a stored
                    // ID.
                    return m_pBulletAiCtrl != null ? m_pBulletAiCtrl.GetRealTarget() : 0;
                case EAiType.EAT_SKILLCHARGE:
                    return m_pSkillChargeAiCtrl != null ? m_pSkillChargeAiCtrl.TargetUnitID : 0;
            }
            // Point walks and any other type have no target.
            return 0;
        }

        public uint GetTargetID()
        {
            // Returns the same value as GetAiTarget under a second name.
            return GetAiTarget();
        }

        public bool ClearTarget()
        {
            // For bullets, point walks and charges, nothing is cleared and the method returns
            // false.
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    if (m_pNpcAiCtrl != null) m_pNpcAiCtrl.TargetUnitID = 0;
                    break;
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null) m_pAutoPlayAiCtrl.TargetUnitID = 0;
                    break;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null) m_pAutoAttackAiCtrl.TargetUnitID = 0;
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null) m_pArenaAutoAiCtrl.TargetUnitID = 0;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The skill of the bullet or of the charge the unit runs.
        /// </summary>
        public uint GetSkillID()
        {
            if (m_eAiType == EAiType.EAT_BULLET && m_pBulletAiCtrl != null)
            {
                return m_pBulletAiCtrl.SkillID;
            }
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                return m_pSkillChargeAiCtrl.SkillID;
            }
            return 0;
        }

        public float GetHuntRange()
        {
            CAiCfg pAiCfg = _AiCfg();
            // Each config getter returns zero when no config is found, so a missing config means
            // zero ranges, rates and pauses.
            return pAiCfg != null ? pAiCfg.m_fHuntRange : 0f;
        }

        public float GetWanderRange()
        {
            CAiCfg pAiCfg = _AiCfg();
            return pAiCfg != null ? pAiCfg.m_fWanderRange : 0f;
        }

        public uint GetMoveNappRate()
        {
            CAiCfg pAiCfg = _AiCfg();
            return pAiCfg != null ? pAiCfg.m_dwMoveNappRate : 0;
        }

        public uint GetCheckMoveNappIntervalTime()
        {
            CAiCfg pAiCfg = _AiCfg();
            return pAiCfg != null ? pAiCfg.m_dwCheckMoveNappIntervalTime : 0;
        }

        public uint GetMoveNappTime()
        {
            CAiCfg pAiCfg = _AiCfg();
            return pAiCfg != null ? pAiCfg.m_dwMoveNappTime : 0;
        }

        public uint GetSkillNappRate()
        {
            CAiCfg pAiCfg = _AiCfg();
            return pAiCfg != null ? pAiCfg.m_dwSkillNappRate : 0;
        }

        public uint GetSkillNappTime()
        {
            CAiCfg pAiCfg = _AiCfg();
            return pAiCfg != null ? pAiCfg.m_dwSkillNappTime : 0;
        }

        /// <summary>
        /// The pause an aitable effect asked for after the next skill.
        /// </summary>
        public void AddNappAfterSkill(int nNappTime)
        {
            // Overwrites any earlier request. Nothing in this class resets it;
            // GetNappTimeAfterSkill only reads it.
            m_nNappTimeAfterSkill = nNappTime;
        }

        public int GetNappTimeAfterSkill()
        {
            return m_nNappTimeAfterSkill;
        }

        /// <summary>
        /// Ms the arena heroes wait before they start to fight: the map's fight start time.
        /// </summary>
        public uint GetAreanWaitTime()
        {
            if (Core.Scene == null || Core.Scene.MapCfg == null)
            {
                return 0;
            }
            // Seconds become milliseconds in unsigned arithmetic; a fight start time of 5 gives
            // 5000.
            return Core.Scene.MapCfg.m_wFightStartTime * 1000u;
        }

        public int GetRand()
        {
            // Uniform over 0 to 99, so a check such as GetRand() < 30 passes about 30 times in
            // 100.
            return ms_oRand.Next(100);
        }

        public int GetCurGroupIndex()
        {
            CRoomSceneController pRoom = _RoomSceneController();
            // Without a room controller the current group and region queries return 0.
            return pRoom != null ? pRoom.GetCurGroupIndex() : 0;
        }

        public int GetCurRegionIndex()
        {
            CRoomSceneController pRoom = _RoomSceneController();
            return pRoom != null ? pRoom.GetCurRegionIndex() : 0;
        }

        public int GetNextRegionIndex()
        {
            CRoomSceneController pRoom = _RoomSceneController();
            // Without a room controller this query returns -1, unlike the 0 from the current-index
            // queries.
            return pRoom != null ? pRoom.GetNextRegionIndex() : -1;
        }

        public float GetRegionPosX(int nRegionIndex)
        {
            CRoomSceneController pRoom = _RoomSceneController();
            // With no room or an unknown region index, the coordinate is 0.
            RoomMapRegion oRegion = pRoom != null ? pRoom.GetRegion(nRegionIndex) : null;
            return oRegion != null ? oRegion.X : 0f;
        }

        public float GetRegionPosY(int nRegionIndex)
        {
            CRoomSceneController pRoom = _RoomSceneController();
            RoomMapRegion oRegion = pRoom != null ? pRoom.GetRegion(nRegionIndex) : null;
            return oRegion != null ? oRegion.Y : 0f;
        }

        public bool IsGroupClear(int nRegionIndex, int nGroupIndex)
        {
            CRoomSceneController pRoom = _RoomSceneController();
            // False when there is no room controller.
            return pRoom != null && pRoom.RegionClear(nRegionIndex, nGroupIndex);
        }

        public int GetGeneralSkillID()
        {
            // The general skill is the role item's regular skill; GetGeneralSkillRange applies the
            // same radius floor as other skills.
            return m_pUnit.RoleItem.RegularSkill;
        }

        public float GetGeneralSkillRange()
        {
            return GetSkillRange(m_pUnit.RoleItem.RegularSkill);
        }

        /// <summary>
        /// A skill's AI distance, but never less than the unit's own radius.
        /// </summary>
        public float GetLeastAiDistance(float fAiDistance)
        {
            // For example, an AI distance of 1.5 with a unit radius of 2 gives 2, so a large unit
            // never aims to stand closer than its own edge.
            return Math.Max(fAiDistance, _Radius(m_pUnit));
        }

        public float GetSkillRange(int nSkillID)
        {
            // An unknown skill gives 0, below the own-radius floor that a known skill gets.
            Skill pSkill = Core.SkillManager.Find((ushort)nSkillID);
            if (pSkill == null)
            {
                return 0f;
            }
            return GetLeastAiDistance(pSkill.AiDistance);
        }

        /// <summary>
        /// Distance from this unit's centre to the edge of the target; far away when the target is
        /// not in the scene.
        /// </summary>
        public float GetUnitDistance(uint dwUnitID)
        {
            CUnit pTarget = _GetUnit(dwUnitID);
            if (pTarget == null)
            {
                return 99999f;
            }
            // Only X and Z count; FloatV3ToPoint2 drops the height.
            float fDist = (float)CGeometry2D.Distance(
                CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate),
                CGeometry2D.FloatV3ToPoint2(pTarget.Position.Coordinate));
            // This is the distance from this unit's centre to the target's edge. Centres 5 apart
            // with a target radius of 1.5 give 3.5; overlapping units give 0, never a negative
            // value.
            return Math.Max(0f, fDist - _Radius(pTarget));
        }

        public float GetUnitPosX(uint dwUnitID)
        {
            CUnit pTarget = _GetUnit(dwUnitID);
            // A missing target falls back to this unit's own coordinate; the Z query below does
            // the same.
            return pTarget != null ? pTarget.Position.Coordinate.m_fX : m_pUnit.Position.Coordinate.m_fX;
        }

        public float GetUnitPosZ(uint dwUnitID)
        {
            CUnit pTarget = _GetUnit(dwUnitID);
            return pTarget != null ? pTarget.Position.Coordinate.m_fZ : m_pUnit.Position.Coordinate.m_fZ;
        }

        public float GetHeroPositionX()
        {
            // Returns 0 when there is no account or no current hero.
            if (Core.Account == null || Core.Account.CurHero == null)
            {
                return 0f;
            }
            return Core.Account.CurHero.Position.Coordinate.m_fX;
        }

        public float GetHeroPositionZ()
        {
            if (Core.Account == null || Core.Account.CurHero == null)
            {
                return 0f;
            }
            return Core.Account.CurHero.Position.Coordinate.m_fZ;
        }

        public float GetMoveDestPosX()
        {
            // Charges and bullets compute their own destination. Every other type reads
            // m_oMoveDest, whose y holds the world Z.
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                return m_pSkillChargeAiCtrl.GetMoveDestX();
            }
            if (m_eAiType == EAiType.EAT_BULLET && m_pBulletAiCtrl != null)
            {
                return m_pBulletAiCtrl.GetMoveDestX(m_pBulletAiCtrl.GetRealTarget());
            }
            return (float)m_oMoveDest.x;
        }

        public float GetMoveDestPosZ()
        {
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                return m_pSkillChargeAiCtrl.GetMoveDestZ();
            }
            if (m_eAiType == EAiType.EAT_BULLET && m_pBulletAiCtrl != null)
            {
                return m_pBulletAiCtrl.GetMoveDestZ(m_pBulletAiCtrl.GetRealTarget());
            }
            return (float)m_oMoveDest.y;
        }

        /// <summary>
        /// Picks m_oMoveDest at random within the wander range around the birth point, pulled in
        /// to the farthest walkable point on the way there.
        /// </summary>
        public void CreateRandMoveDest()
        {
            // Picks an angle and then a length up to the wander range. For example, with a range
            // of 4, a length draw of 0.5 and an angle of 0, the point lies 2 along X from the
            // birth point.
            double dAngle = ms_oRand.NextDouble() * 2.0 * Math.PI;
            double dLen = ms_oRand.NextDouble() * GetWanderRange();
            CGeometry2D.CPoint oFrom = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            // The point is centred on the birth point, not the current position, so wandering
            // stays around where the unit was born.
            CGeometry2D.CPoint oDest = new CGeometry2D.CPoint(m_pUnit.BirthPos.m_fX + Math.Cos(dAngle) * dLen,
                                                              m_pUnit.BirthPos.m_fZ + Math.Sin(dAngle) * dLen);
            if (Core.Scene != null && Core.Scene.GetNavigate() != null)
            {
                // The walkable search runs from the current position toward the pick, so an
                // unreachable pick is shortened rather than dropped.
                oDest = Core.Scene.GetNavigate().FindLongestWalkable(oFrom, oDest, true);
            }
            m_oMoveDest = new CGeometry2D.CPoint(oDest.x, oDest.y);
        }

        public float RandMoveDestX()
        {
            // Only the X call makes a new point, and RandMoveDestZ returns the stored one. X must
            // therefore be read before Z, or Z belongs to the previous pair.
            CreateRandMoveDest();
            return (float)m_oMoveDest.x;
        }

        public float RandMoveDestZ()
        {
            return (float)m_oMoveDest.y;
        }

        public bool IsDead()
        {
            return _IsUnitDead(m_pUnit);
        }

        /// <summary>
        /// 1 when the target is dead or gone, else 0.
        /// </summary>
        public int IsTargerUnitDead(uint dwUnitID)
        {
            // The result is an int rather than a bool, and a unit missing from the scene counts as
            // dead.
            CUnit pTarget = _GetUnit(dwUnitID);
            if (pTarget == null || _IsUnitDead(pTarget))
            {
                return 1;
            }
            return 0;
        }

        public bool IsCasting()
        {
            ILearnedSkill oLearnedSkill = _LearnedSkill();
            // An exclusive skill on the learned-skill component means a cast is running. A unit
            // without the component counts as not casting.
            return oLearnedSkill != null && oLearnedSkill.ExclusiveSkill != null;
        }

        public bool IsMoving()
        {
            // A rotating unit is not moving here, yet IsStopMove does not count it as stopped
            // either. Every other state, including unlisted ones, counts as moving.
            switch (m_pUnit.GetMoveState())
            {
                case EMoveState.MOVE_STATE_NULL:
                case EMoveState.MOVE_STATE_IDLE:
                case EMoveState.MOVE_STATE_STAND:
                case EMoveState.MOVE_STATE_ROTATE:
                    return false;
            }
            return true;
        }

        public bool IsStopMove()
        {
            EMoveState eState = m_pUnit.GetMoveState();
            return eState == EMoveState.MOVE_STATE_STAND || eState == EMoveState.MOVE_STATE_IDLE || eState == EMoveState.MOVE_STATE_NULL;
        }

        /// <summary>
        /// Stunned, asleep, rooted or afraid, or run by a skill charge.
        /// </summary>
        public bool IsInSpecialStatus()
        {
            // A skill charge counts as a special status whatever the status flags say.
            if (m_eAiType == EAiType.EAT_SKILLCHARGE)
            {
                return true;
            }
            UnitStatus oStatus = m_pUnit.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (oStatus == null)
            {
                return false;
            }
            return oStatus[EUnitStatus.Stun] || oStatus[EUnitStatus.Sleep] || oStatus[EUnitStatus.Rigid] || oStatus[EUnitStatus.Dread];
        }

        public bool AiCanInterruptible()
        {
            return CanInterruptible;
        }

        public bool CanMoveWithoutSkill()
        {
            // The unit must be allowed to move and must have no running exclusive skill.
            return m_pUnit.CanMove && !IsCasting();
        }

        /// <summary>
        /// Keeps facing the target while the running skill steers and the unit may turn.
        /// </summary>
        public bool AlwaysAim()
        {
            // AutoSteering is set from outside; NeverRotate on the role item overrides it.
            return AutoSteering && !m_pUnit.RoleItem.NeverRotate;
        }

        public bool GetIsCastByAi()
        {
            // For the auto-attack hero, a cast counts as the AI's only while no skill button is
            // held. Every other controller reports true.
            if (m_eAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                return m_pAutoAttackAiCtrl.IsCastByAI && !m_bIsSkillButtonPress;
            }
            return true;
        }

        /// <summary>
        /// True when the target is alive and hostile to this unit (or to its charmer).
        /// </summary>
        public bool CheckTargetFaction(uint dwUnitID)
        {
            CUnit pTarget = _GetUnit(dwUnitID);
            if (pTarget == null || _IsUnitDead(pTarget))
            {
                return false;
            }
            // While charmed, hostility is judged from the charmer's side, so the unit attacks the
            // charmer's enemies.
            CUnit pJudge = (IsMeiHuo && MeiHuoCaster != null) ? MeiHuoCaster : m_pUnit;
            return pJudge.GetRelation(pTarget) == EBattleRelation.BATTLE_RELATION_OPPOSITE;
        }

        /// <summary>
        /// True when the two units touch, allowing half a metre between their edges.
        /// </summary>
        public bool CheckDistance(uint dwUnitID)
        {
            CUnit pTarget = _GetUnit(dwUnitID);
            if (pTarget == null)
            {
                return false;
            }
            // GetUnitDistance already removes the target's radius; removing this unit's radius
            // leaves the gap between edges. Centres 3.0 apart with radii 1.0 (self) and 1.2
            // (target) give 3.0 − 1.2 − 1.0 = 0.8, which is over 0.5 and so false.
            return GetUnitDistance(dwUnitID) - _Radius(m_pUnit) <= 0.5f;
        }

        public bool CheckCastSkillDistance(int nSkillID, uint dwUnitID)
        {
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                // A charge decides range by its own rules.
                return m_pSkillChargeAiCtrl.CheckCastSkillDistance(nSkillID, dwUnitID);
            }
            if (_GetUnit(dwUnitID) == null)
            {
                return false;
            }
            // The edge gap is compared with the skill range, which is itself at least this unit's
            // radius. A skill AI distance of 2, own radius 1, target radius 1 and centres 4 apart
            // give 4 − 1 − 1 = 2 ≤ 2, so the skill is in range.
            return GetUnitDistance(dwUnitID) - _Radius(m_pUnit) <= GetSkillRange(nSkillID);
        }

        public bool CheckTimeLimit()
        {
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                return m_pSkillChargeAiCtrl.CheckTimeLimit();
            }
            // Only a charge has a time limit; every other type answers false.
            return false;
        }

        public bool CheckBullet()
        {
            // Asks the bullet controller whenever one exists, whatever controller is current;
            // AttackNeighbor below does the same.
            return m_pBulletAiCtrl != null && m_pBulletAiCtrl.CheckBullet();
        }

        public bool AttackNeighbor()
        {
            return m_pBulletAiCtrl != null && m_pBulletAiCtrl.AttackNeighbor();
        }

        /// <summary>
        /// A hostile, living battle NPC within fRange of this unit.
        /// </summary>
        public bool HasBattleNpcInArea(float fRange)
        {
            if (Core.Scene == null)
            {
                return false;
            }
            CGeometry2D.CPoint oSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            List<CUnit> oNpcs = Core.Scene.GetAllBattleNpc();
            for (int i = 0; i < oNpcs.Count; i++)
            {
                // Only the relation is checked here, not whether the NPC is dead.
                if (m_pUnit.GetRelation(oNpcs[i]) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                // Measured centre to centre without radii. With fRange 5, an NPC whose centre is
                // 5.2 away does not count, however large it is.
                if (CGeometry2D.Distance(oSelf, CGeometry2D.FloatV3ToPoint2(oNpcs[i].Position.Coordinate)) <= fRange)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A hostile, living hero within fRange of this unit.
        /// </summary>
        public bool HasPlayerInArea(float fRange)
        {
            if (Core.Scene == null)
            {
                return false;
            }
            CGeometry2D.CPoint oSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            foreach (CUnit pUnit in Core.Scene.GetAllUnits())
            {
                // Only living heroes are considered, the player's own included; the relation check
                // then drops allies.
                if (pUnit.UnitType != EUnitType.EUT_HERO || _IsUnitDead(pUnit))
                {
                    continue;
                }
                if (m_pUnit.GetRelation(pUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    continue;
                }
                if (CGeometry2D.Distance(oSelf, CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate)) <= fRange)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 目标与技能
        public uint SelectAttackTarget()
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    return m_pNpcAiCtrl != null ? m_pNpcAiCtrl.SelectAttackTarget() : 0;
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl == null) return 0;
                    // The hero controllers store their pick, and the new TargetUnitID is read
                    // back. The NPC controller returns its pick directly.
                    m_pAutoPlayAiCtrl.SelectNewTarget();
                    return m_pAutoPlayAiCtrl.TargetUnitID;
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl == null) return 0;
                    m_pAutoAttackAiCtrl.SelectNewTarget();
                    return m_pAutoAttackAiCtrl.TargetUnitID;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl == null) return 0;
                    m_pArenaAutoAiCtrl.SelectNewTarget();
                    return m_pArenaAutoAiCtrl.TargetUnitID;
            }
            return 0;
        }

        public uint SelectClosestBattleNpc(bool bNeedDeadUnit)
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    // bNeedDeadUnit reaches only the hero controllers; the NPC and bullet
                    // controllers do not take it.
                    return m_pNpcAiCtrl != null ? m_pNpcAiCtrl.SelectClosestBattleNpc() : 0;
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl != null ? m_pAutoPlayAiCtrl.SelectClosestBattleNpc(bNeedDeadUnit) : 0;
                case EAiType.EAT_AUTOATTACK:
                    return m_pAutoAttackAiCtrl != null ? m_pAutoAttackAiCtrl.SelectClosestBattleNpc(bNeedDeadUnit) : 0;
                case EAiType.EAT_ARENAAUTO:
                    return m_pArenaAutoAiCtrl != null ? m_pArenaAutoAiCtrl.SelectClosestBattleNpc(bNeedDeadUnit) : 0;
                case EAiType.EAT_BULLET:
                    return m_pBulletAiCtrl != null ? m_pBulletAiCtrl.SelectClosestBattleNpc() : 0;
            }
            return 0;
        }

        public uint SelectSkill()
        {
            if (m_eAiType == EAiType.EAT_NPC)
            {
                return m_pNpcAiCtrl != null ? m_pNpcAiCtrl.SelectSkill() : 0;
            }
            // Both -1 and 0 from GetNextSkill become 0 in the unsigned result, so 0 means no
            // skill.
            int nSkill = GetNextSkill();
            return nSkill > 0 ? (uint)nSkill : 0;
        }

        /// <summary>
        /// The skill the hero controllers want next; -1 when none can be cast.
        /// </summary>
        public int GetNextSkill()
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl != null ? m_pAutoPlayAiCtrl.GetNextSkill() : -1;
                case EAiType.EAT_ARENAAUTO:
                    return m_pArenaAutoAiCtrl != null ? m_pArenaAutoAiCtrl.GetNextSkill() : -1;
                case EAiType.EAT_AUTOATTACK:
                    // The auto-attack hero returns the skill it buffered; 0 means none buffered
                    // and becomes -1.
                    return (m_pAutoAttackAiCtrl != null && m_pAutoAttackAiCtrl.NextSkill != 0) ? m_pAutoAttackAiCtrl.NextSkill : -1;
                case EAiType.EAT_NPC:
                    // The NPC's unsigned pick is cast to int, so no skill stays 0 here rather than
                    // -1.
                    return m_pNpcAiCtrl != null ? (int)m_pNpcAiCtrl.SelectSkill() : -1;
            }
            return -1;
        }

        public bool CastSkill(uint dwSkillID, uint dwTargetUnitID)
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    return m_pNpcAiCtrl != null && m_pNpcAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl != null && m_pAutoPlayAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                case EAiType.EAT_AUTOATTACK:
                    return m_pAutoAttackAiCtrl != null && m_pAutoAttackAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                case EAiType.EAT_ARENAAUTO:
                    return m_pArenaAutoAiCtrl != null && m_pArenaAutoAiCtrl.CastSkill(dwSkillID, dwTargetUnitID);
                case EAiType.EAT_BULLET:
                    // Bullets and charges cast their own skill; the IDs passed in are not used for
                    // them.
                    return m_pBulletAiCtrl != null && m_pBulletAiCtrl.CastSkill();
                case EAiType.EAT_SKILLCHARGE:
                    return m_pSkillChargeAiCtrl != null && m_pSkillChargeAiCtrl.CastSkill();
            }
            return false;
        }

        public bool CanCastSkill(ushort wSkillID)
        {
            ILearnedSkill oLearnedSkill = _LearnedSkill();
            switch (m_eAiType)
            {
                case EAiType.EAT_NPC:
                    // The NPC and auto-attack controllers add their own gate to the learned-skill
                    // check. Auto-play, arena and charge controllers decide alone.
                    return m_pNpcAiCtrl != null && m_pNpcAiCtrl.CanCastSkill() && oLearnedSkill != null && oLearnedSkill.CanCast(wSkillID);
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl != null && m_pAutoPlayAiCtrl.CanCastSkill(wSkillID);
                case EAiType.EAT_AUTOATTACK:
                    return m_pAutoAttackAiCtrl != null && m_pAutoAttackAiCtrl.CanCastSkill() && oLearnedSkill != null && oLearnedSkill.CanCast(wSkillID);
                case EAiType.EAT_ARENAAUTO:
                    return m_pArenaAutoAiCtrl != null && m_pArenaAutoAiCtrl.CanCastSkill(wSkillID);
                case EAiType.EAT_SKILLCHARGE:
                    return m_pSkillChargeAiCtrl != null && m_pSkillChargeAiCtrl.CanCastSkill(wSkillID);
            }
            // Point walks and bullets fall through to the learned-skill check alone; a unit
            // without the component cannot cast.
            return oLearnedSkill != null && oLearnedSkill.CanCast(wSkillID);
        }

        /// <summary>
        /// The player pressed a skill: the hero controllers settle their target first. The cast is
        /// always let through.
        /// </summary>
        public bool BeforeRealCastSkill(ushort wSkillID, bool bForce, bool bSync)
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_AUTOATTACK:
                    if (m_pAutoAttackAiCtrl != null)
                    {
                        m_pAutoAttackAiCtrl.CheckSkillBeforeCast();
                        m_pAutoAttackAiCtrl.BeforeRealCastSkill();
                    }
                    break;
                case EAiType.EAT_AUTOPLAY:
                    if (m_pAutoPlayAiCtrl != null)
                    {
                        m_pAutoPlayAiCtrl.CheckSkillBeforeCast();
                        m_pAutoPlayAiCtrl.BeforeRealCastSkill();
                    }
                    break;
                case EAiType.EAT_ARENAAUTO:
                    if (m_pArenaAutoAiCtrl != null)
                    {
                        m_pArenaAutoAiCtrl.CheckSkillBeforeCast();
                        m_pArenaAutoAiCtrl.BeforeRealCastSkill();
                    }
                    break;
            }
            // The target is read after the controller has settled it, so the turn aims at the
            // final choice. The rotation result does not change the return value.
            uint dwTarget = GetAiTarget();
            if (dwTarget != 0)
            {
                RotateBeforeCastSkill(dwTarget, bForce, bSync);
            }
            return true;
        }

        /// <summary>
        /// Turns the unit to its target. False when the target is gone or dead, so callers pick a
        /// new one; bSync also tells the server the new facing.
        /// </summary>
        public bool RotateBeforeCastSkill(uint dwTargetUnitID, bool bForce, bool bSync)
        {
            CUnit pTarget = _GetUnit(dwTargetUnitID);
            if (pTarget == null || _IsUnitDead(pTarget))
            {
                return false;
            }
            if (Core.PathMgr.RequestRotate(m_pUnit, pTarget, bForce) && bSync)
            {
                // The angle sent is that of the vector from this unit to the target. It is
                // computed only when PathMgr accepted the turn and bSync asks for it.
                CGeometry2D.CPoint oVec = CGeometry2D.FloatV3ToPoint2(pTarget.Position.Coordinate) - CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
                m_pUnit.SendNewAngle(CGeometry2D.GetAngleByFaceVec(oVec));
            }
            return true;
        }

        /// <summary>
        /// Called every 100 ms for the auto-attacking hero: while the given skill runs and steers,
        /// keep facing the target.
        /// </summary>
        public void RotateBeforeRealCastSkillTimer(ushort wSkillID)
        {
            // Nothing happens unless the remembered cast is alive and is the given skill, so
            // aiming stops once that skill ends or another cast replaces it.
            if (SkillProcess == null || SkillProcess.IsDead || SkillProcess.Skill == null || SkillProcess.Skill.ID != wSkillID)
            {
                return;
            }
            if (!AutoSteering)
            {
                return;
            }
            // The turn is never synced, and it does nothing when the target is missing or dead.
            RotateBeforeCastSkill(GetAiTarget(), false, false);
        }

        public void SelectPriorityAttack(uint dwUnitID)
        {
            // The ID is kept for later target selection. For auto-attack and auto-play it also
            // becomes the current target at once; other controllers only get the stored value.
            PriorityAttack = dwUnitID;
            if (m_eAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                m_pAutoAttackAiCtrl.TargetUnitID = dwUnitID;
            }
            else if (m_eAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                m_pAutoPlayAiCtrl.TargetUnitID = dwUnitID;
            }
        }

        /// <summary>
        /// Marks the given unit as one that was attacked, which makes it hostile from now on.
        /// </summary>
        public void SetHasAttacked(uint dwUnitID)
        {
            CUnit pTarget = _GetUnit(dwUnitID);
            if (pTarget != null)
            {
                // The flag is set on the target unit, not on this one; a missing target is
                // ignored.
                pTarget.HasBecomeEnemy = true;
            }
        }

        public void SetNpcActivate()
        {
            IsActivate = true;
            // Both flags change together: the manager becomes active, and the unit stops asking
            // for activation.
            m_pUnit.m_bNeedActivate = false;
        }

        public bool SetUnitState(string strState)
        {
            EUnitState eState;
            // Names are matched case-sensitively; a numeric string also parses, as Enum.TryParse
            // allows. An unknown name returns false without touching the unit.
            if (!Enum.TryParse<EUnitState>(strState, out eState))
            {
                return false;
            }
            return m_pUnit.SetUnitState(eState);
        }

        public bool CheckSKillBeforeDoubleClick()
        {
            switch (m_eAiType)
            {
                case EAiType.EAT_AUTOPLAY:
                    return m_pAutoPlayAiCtrl != null && m_pAutoPlayAiCtrl.CheckSKillBeforeDoubleClick();
                case EAiType.EAT_AUTOATTACK:
                    return m_pAutoAttackAiCtrl != null && m_pAutoAttackAiCtrl.CheckSKillBeforeDoubleClick();
                case EAiType.EAT_ARENAAUTO:
                    return m_pArenaAutoAiCtrl != null && m_pArenaAutoAiCtrl.CheckSKillBeforeDoubleClick();
            }
            // Returns false for every controller other than the three hero ones.
            return false;
        }

        public bool StopSkillImmediately()
        {
            ILearnedSkill oLearnedSkill = _LearnedSkill();
            // The remembered cast is dropped even when the unit has no learned-skill component to
            // cancel through.
            SkillProcess = null;
            if (oLearnedSkill == null)
            {
                return false;
            }
            return oLearnedSkill.CancelSkill();
        }

        /// <summary>
        /// Lets the running skill finish its current part but drops what it chains into.
        /// </summary>
        public bool StopSkillAfterThisState()
        {
            ILearnedSkill oLearnedSkill = _LearnedSkill();
            if (oLearnedSkill == null)
            {
                return false;
            }
            // False when there is no learned-skill component; otherwise the component's result is
            // returned.
            return oLearnedSkill.CancelNextSkill();
        }

        public bool MoveBackBeforeCast(uint dwTargetUnitID)
        {
            // Uses the NPC controller whenever one exists, whatever type is current;
            // ChangeUnitSpeed below works the same way.
            return m_pNpcAiCtrl != null && m_pNpcAiCtrl.MoveBackBeforeCast(dwTargetUnitID);
        }

        public bool ChangeUnitSpeed()
        {
            if (m_pNpcAiCtrl == null)
            {
                return false;
            }
            m_pNpcAiCtrl.ChangeUnitSpeed();
            return true;
        }

        /// <summary>
        /// Stun, sleep, root and fear stop the unit's skill and movement as they begin; fear then
        /// sends it running.
        /// </summary>
        public void ChangeSpecialStatus(EUnitStatus eStatus, bool bValue, int nChangerID)
        {
            UnitStatus oStatus = m_pUnit.GetComponent(EUnitComponentType.Status) as UnitStatus;
            if (oStatus == null)
            {
                return;
            }
            // The flag and the changer are stored first, and the changer is stored even when
            // clearing. Clearing then returns at once, so nothing is stopped or started when a
            // status wears off.
            oStatus[eStatus] = bValue;
            oStatus.ChangerID = (uint)nChangerID;
            if (!bValue)
            {
                return;
            }
            if (eStatus == EUnitStatus.Stun || eStatus == EUnitStatus.Sleep || eStatus == EUnitStatus.Rigid || eStatus == EUnitStatus.Dread)
            {
                StopSkillImmediately();
                StopMove();
            }
            if (eStatus == EUnitStatus.Dread)
            {
                // Fear runs after the stop above, so the flee move is not cancelled by StopMove.
                StartAfraid();
            }
        }

        /// <summary>
        /// Picks a free spot around the target at the skill's range (from the target's ring of
        /// attack points) and keeps it in m_oMoveDest until ReleaseLastAttackPoint.
        /// </summary>
        public bool SelectMoveDestBySkill(int nSkillID, uint dwTargetUnitID)
        {
            CUnit pTarget = _GetUnit(dwTargetUnitID);
            if (pTarget == null || Core.Scene.GetNavigate() == null)
            {
                return false;
            }
            // The slot held from the previous choice is given back first, so a unit holds at most
            // one slot in the whole scene at a time.
            ReleaseLastAttackPoint();
            CUnitAiMgr pTargetAi = pTarget.UnitAiMgr;
            // The ring belongs to the target's manager and is built by the first attacker that
            // needs it. Later attackers share it, which is how they spread around the target.
            if (pTargetAi.m_oBeAttackPointPoll == null)
            {
                pTargetAi.m_oBeAttackPointPoll = new CBeAttackPointPoll();
                pTargetAi.m_oBeAttackPointPoll.Init(pTarget);
            }
            // The ring radius is the skill range plus the target's radius. A range of 2 and a
            // target radius of 1 put the slots 3 from the target's centre.
            float fDis = GetSkillRange(nSkillID) + _Radius(pTarget);
            CGeometry2D.CPoint oTarget;
            CGeometry2D.CPoint oDir;
            int nIndex = pTargetAi.m_oBeAttackPointPoll.GetFreePoint(
                CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate),
                CGeometry2D.FloatV3ToPoint2(pTarget.Position.Coordinate), fDis, out oTarget, out oDir);
            // When no slot is free the old slot has already been released, and m_oMoveDest keeps
            // its previous value.
            if (nIndex < 0)
            {
                return false;
            }
            m_pLastAttackPointOwner = pTarget;
            m_nLastAttackPointIndex = nIndex;
            m_oMoveDest = new CGeometry2D.CPoint(oTarget.x, oTarget.y);
            return true;
        }

        public bool ReleaseLastAttackPoint()
        {
            if (m_pLastAttackPointOwner == null || m_nLastAttackPointIndex < 0)
            {
                return false;
            }
            // The owner's ring may have been dropped by its LoadAi since the slot was taken; the
            // slot record is cleared either way.
            if (m_pLastAttackPointOwner.UnitAiMgr.m_oBeAttackPointPoll != null)
            {
                m_pLastAttackPointOwner.UnitAiMgr.m_oBeAttackPointPoll.ReleasePoint(m_nLastAttackPointIndex);
            }
            m_pLastAttackPointOwner = null;
            m_nLastAttackPointIndex = -1;
            return true;
        }

        public bool IsLastPointWalkable(int nSkillID, uint dwTargetUnitID)
        {
            if (Core.Scene == null || Core.Scene.GetNavigate() == null)
            {
                return false;
            }
            // Checks the stored m_oMoveDest against the navigation data; a null index means the
            // point is blocked.
            return Core.Scene.GetNavigate().GetIndexIfNoBlock(m_oMoveDest, true) != null;
        }
        #endregion

        #region 移动
        private FloatVector3 _Dest(double dX, double dZ)
        {
            FloatVector3 oDest = new FloatVector3();
            oDest.m_fX = (float)dX;
            // Keeps the unit's current height; the second coordinate becomes world Z.
            oDest.m_fY = m_pUnit.Position.Coordinate.m_fY;
            oDest.m_fZ = (float)dZ;
            return oDest;
        }

        /// <summary>
        /// Runs to the point. Before the client has bound the unit's view the request waits on a
        /// timer until it can be delivered.
        /// </summary>
        public void MoveTo(float fX, float fZ)
        {
            // In an online scene, a unit whose event handler is not yet bound cannot move, so the
            // request is parked on a timer.
            if (m_pUnit.OnEventHandler == null && Core.Scene != null && Core.Scene.IsOnlineScene)
            {
                if (m_oCheckHandlerTimer != null)
                {
                    Core.TimerMgr.KillTimer(m_oCheckHandlerTimer);
                }
                // Any earlier parked request is killed first, so only the latest destination is
                // pending.
                m_oCheckHandlerTimer = new CCheckHandlerTimer();
                m_oCheckHandlerTimer.Bind(this, fX, fZ);
                Core.TimerMgr.SetTimer(m_oCheckHandlerTimer, "CUnitAiMgr::CCheckHandlerTimer MoveTo", 100, 100, 0);
                return;
            }
            // Movement requested here uses the run state.
            Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, _Dest(fX, fZ), EMoveState.MOVE_STATE_RUN, false);
        }

        /// <summary>
        /// Moves toward (fX, fZ). A skill charge moves at its own speed, a bullet flies through
        /// units and blocks; nothing happens when the target unit is already within reach.
        /// </summary>
        public bool StartMove(float fX, float fZ, uint dwTargetUnitID)
        {
            // Bullets skip the reach check and fly to the point even when touching the target. For
            // others, touching means within the 0.5 gap of CheckDistance.
            if (dwTargetUnitID != 0 && m_eAiType != EAiType.EAT_BULLET && CheckDistance(dwTargetUnitID))
            {
                return false;
            }
            uint dwMoveID;
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                // The charge refreshes its speed before each move request and passes that speed to
                // PathMgr.
                m_pSkillChargeAiCtrl.UpdateSpeed();
                dwMoveID = Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, _Dest(fX, fZ),
                    EMoveState.MOVE_STATE_SKILLCHARGE, false, m_pSkillChargeAiCtrl.Speed);
            }
            else if (m_eAiType == EAiType.EAT_BULLET)
            {
                dwMoveID = Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, _Dest(fX, fZ),
                    EMoveState.MOVE_STATE_RUN, false, 1f, true, false, true);
            }
            else
            {
                dwMoveID = Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, _Dest(fX, fZ),
                    EMoveState.MOVE_STATE_RUN, false);
            }
            // PathMgr returns 0 when it refuses the move.
            return dwMoveID != 0;
        }

        /// <summary>
        /// Walks to a random point within fRange of (fX, fZ).
        /// </summary>
        public void WanderMove(float fX, float fZ, float fRange)
        {
            double dAngle = ms_oRand.NextDouble() * 2.0 * Math.PI;
            double dLen = ms_oRand.NextDouble() * fRange;
            // The random point is taken around the given centre, not around the unit, and the move
            // uses the walk state.
            Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate,
                _Dest(fX + Math.Cos(dAngle) * dLen, fZ + Math.Sin(dAngle) * dLen), EMoveState.MOVE_STATE_WALK, false);
        }

        public void StopMove()
        {
            // PathMgr is asked to stop the unit's current move.
            Core.PathMgr.StopMove(m_pUnit, true);
        }

        public void TryPlayIdle()
        {
            // Only a standing unit is switched to idle; a moving or already idle unit is left
            // alone.
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND)
            {
                Core.PathMgr.RequestIdle(m_pUnit);
            }
        }

        /// <summary>
        /// Stops the script, the skill and the movement.
        /// </summary>
        public void StopAnything()
        {
            // The follow timer and the script stop first, then the skill, then the movement.
            Core.TimerMgr.KillTimer(m_oFollowUnitTimer);
            StopAi();
            StopSkillImmediately();
            StopMove();
        }

        public void StopMe()
        {
            // Charges and bullets end in their own way, and their scripts are not stopped here.
            if (m_eAiType == EAiType.EAT_SKILLCHARGE && m_pSkillChargeAiCtrl != null)
            {
                m_pSkillChargeAiCtrl.StopMe();
                return;
            }
            if (m_eAiType == EAiType.EAT_BULLET && m_pBulletAiCtrl != null)
            {
                m_pBulletAiCtrl.KillBullet();
                return;
            }
            StopAnything();
        }

        /// <summary>
        /// The scene was won: the player's heroes stop and stand idle.
        /// </summary>
        public void OnWin()
        {
            StopAnything();
            // StopAnything has already ended the move, so the idle request starts from a halt.
            Core.PathMgr.RequestIdle(m_pUnit);
        }

        /// <summary>
        /// Cut scenes hide the hero's fighting: its AI waits and it stops where it is.
        /// </summary>
        public void HideInScene(bool bHide)
        {
            if (bHide)
            {
                // Pausing rather than stopping lets ResumeAi continue the same script when the cut
                // scene ends.
                PauseAi();
                StopSkillImmediately();
                StopMove();
            }
            else
            {
                // Unhiding resumes only the script; the skill and movement stopped on hiding are
                // not restarted.
                ResumeAi();
            }
        }

        /// <summary>
        /// Runs a few metres away from the current hero.
        /// </summary>
        public void StartAfraid()
        {
            CGeometry2D.CPoint oSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CGeometry2D.CPoint oAway;
            CUnit pHero = Core.Account != null ? Core.Account.CurHero : null;
            // Flees directly away from the current hero. When there is no hero, the unit is the
            // hero itself, or both stand within 0.01, a random direction is used instead.
            if (pHero != null && pHero != m_pUnit && CGeometry2D.Distance(oSelf, CGeometry2D.FloatV3ToPoint2(pHero.Position.Coordinate)) > 0.01)
            {
                oAway = (oSelf - CGeometry2D.FloatV3ToPoint2(pHero.Position.Coordinate)).Normalized();
            }
            else
            {
                oAway = CGeometry2D.GetFaceVecByAngle((float)(ms_oRand.NextDouble() * 360.0));
            }
            // Runs 3 metres along that direction. Self at (0, 0) with the hero at (0, −2) gives a
            // direction of (0, 1) and a goal of (0, 3).
            StartAfraidByPoint(oSelf, oSelf + oAway * 3.0);
        }

        public void StartAfraidByPoint(CGeometry2D.CPoint oFrom, CGeometry2D.CPoint oTo)
        {
            // The move starts from oFrom as given, not from the unit's stored position.
            Core.PathMgr.RequestMove(m_pUnit, CGeometry2D.Point2ToFloatV3(oFrom), _Dest(oTo.x, oTo.y), EMoveState.MOVE_STATE_RUN, false, 1f, false, true, true);
        }

        /// <summary>
        /// A short jump toward the target, once per permission (CanSmallJump).
        /// </summary>
        public bool StartSmallJump(uint dwTargetUnitID)
        {
            if (!CanSmallJump)
            {
                return false;
            }
            CUnit pTarget = _GetUnit(dwTargetUnitID);
            if (pTarget == null)
            {
                return false;
            }
            CGeometry2D.CPoint oSelf = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CGeometry2D.CPoint oVec = CGeometry2D.FloatV3ToPoint2(pTarget.Position.Coordinate) - oSelf;
            double dLen = oVec.Length();
            if (dLen < 0.1)
            {
                return false;
            }
            // The jump covers the gap to the target's edge, capped at 2. Distance 5 with radius 1
            // gives 2; distance 2.5 gives 1.5; distance 1 with radius 1.2 gives −0.2 and is
            // refused.
            double dJump = Math.Min(dLen - _Radius(pTarget), 2.0);
            if (dJump <= 0)
            {
                return false;
            }
            CGeometry2D.CPoint oDest = oSelf + oVec.Normalized() * dJump;
            // The permission is used up before the request, so it is gone even if PathMgr refuses
            // the move.
            CanSmallJump = false;
            return Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, _Dest(oDest.x, oDest.y), EMoveState.MOVE_STATE_SMALLJUMP, false) != 0;
        }

        /// <summary>
        /// Leaves the current AI for a walk to oDest; the walk's timer hands back (ReturnNpcAi) on
        /// arrival.
        /// </summary>
        public void StartPointWalk(CGeometry2D.CPoint oDest)
        {
            m_oMoveDest = new CGeometry2D.CPoint(oDest.x, oDest.y);
            // The previous type is saved only when entering the walk, so repeated walks still
            // return to the original controller.
            if (m_eAiType != EAiType.EAT_POINTWALK)
            {
                m_ePrevAiType = m_eAiType;
                _StopCtrl();
                _StartCtrl(EAiType.EAT_POINTWALK, false);
            }
            // _StartCtrl created the walk controller if needed, so it exists here. Start runs
            // before the move request.
            m_pPointWalkAiCtrl.Start();
            Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, _Dest(oDest.x, oDest.y), EMoveState.MOVE_STATE_RUN, false);
        }

        /// <summary>
        /// Ends a point walk or a charge and starts again the AI that ran before it.
        /// </summary>
        public void ReturnNpcAi()
        {
            if (m_eAiType != EAiType.EAT_POINTWALK && m_eAiType != EAiType.EAT_SKILLCHARGE)
            {
                return;
            }
            _StopCtrl();
            StopMove();
            // The auto-play general-only mode is read from the kept controller, so returning to
            // auto-play keeps that mode. Other types ignore the flag.
            bool bOnlyGeneral = m_pAutoPlayAiCtrl != null && m_pAutoPlayAiCtrl.OnlyCastGeneralSkill;
            _StartCtrl(m_ePrevAiType, bOnlyGeneral);
        }

        /// <summary>
        /// Follows the current hero: a timer walks the unit to it while no enemy is near.
        /// </summary>
        public bool StartFollow()
        {
            if (Core.Account == null || Core.Account.CurHero == null)
            {
                return false;
            }
            // The flag is set before the timer starts. StopFollow and StopAnything kill the timer.
            m_bIsFollowing = true;
            Core.TimerMgr.SetTimer(m_oFollowUnitTimer, "CUnitAiMgr::CFollowUnitTimer", 500, 268435455, 0);
            return true;
        }

        public bool StartFollowPoint(CGeometry2D.CPoint oPoint)
        {
            // The point is copied rather than referenced, so later changes to the caller's point
            // do not move the target.
            m_oFollowPoint = new CGeometry2D.CPoint(oPoint.x, oPoint.y);
            m_bIsInFollowPoint = true;
            return StartFollow();
        }

        public bool StopFollow()
        {
            Core.TimerMgr.KillTimer(m_oFollowUnitTimer);
            m_bIsFollowing = false;
            m_bIsInFollowPoint = false;
            // Stopping a follow also ends a point walk and returns to the previous controller.
            if (m_eAiType == EAiType.EAT_POINTWALK)
            {
                ReturnNpcAi();
            }
            return true;
        }

        /// <summary>
        /// A new spot to follow to: near the current hero, a metre or two away in a random
        /// direction.
        /// </summary>
        public bool ChangeFollowPoint()
        {
            if (Core.Account == null || Core.Account.CurHero == null)
            {
                return false;
            }
            CGeometry2D.CPoint oHero = CGeometry2D.FloatV3ToPoint2(Core.Account.CurHero.Position.Coordinate);
            CGeometry2D.CPoint oDir = CGeometry2D.GetFaceVecByAngle((float)(ms_oRand.NextDouble() * 360.0));
            // Lands 1 to 2 metres from the hero: a draw of 0.4 gives 1.4 metres in the random
            // direction.
            CGeometry2D.CPoint oDest = oHero + oDir * (1.0 + ms_oRand.NextDouble());
            if (Core.Scene != null && Core.Scene.GetNavigate() != null)
            {
                // The walkable search starts from the hero, so a blocked pick is pulled back
                // toward the hero.
                oDest = Core.Scene.GetNavigate().FindLongestWalkable(oHero, oDest, true);
            }
            m_oMoveDest = new CGeometry2D.CPoint(oDest.x, oDest.y);
            return true;
        }

        /// <summary>
        /// Hands the unit to a skill charge (toward a target, or free along the stick for the
        /// hero); StopSkillCharge returns it to its previous AI.
        /// </summary>
        public void StartSkillCharge(uint dwTargetUnitID, ushort wSkillID, bool bCloseBound, float fParameter, ESkillChargeType eType, float fTimeLimit)
        {
            // The previous type is saved only when entering from another type. A charge started
            // during a charge replaces the old one but returns to the same earlier controller.
            if (m_eAiType != EAiType.EAT_SKILLCHARGE)
            {
                m_ePrevAiType = m_eAiType;
                _StopCtrl();
            }
            else if (m_pSkillChargeAiCtrl != null)
            {
                m_pSkillChargeAiCtrl.UnInit();
            }
            // The type is set before Init so that ReturnNpcAi accepts the state if Init fails.
            m_eAiType = EAiType.EAT_SKILLCHARGE;
            m_bHasCtrl = true;
            // A new controller is built for every charge; the old one is never reused.
            m_pSkillChargeAiCtrl = new CSkillChargeAiCtrl(m_pUnit);
            if (!m_pSkillChargeAiCtrl.Init(eType))
            {
                CLogProcessor.Instance().LOG_WRN("CUnitAiMgr::StartSkillCharge, unit {0} type {1} fail", m_pUnit.UnitID, eType);
                // When Init fails the unit goes straight back to its previous controller, and
                // Start is never called.
                ReturnNpcAi();
                return;
            }
            m_pSkillChargeAiCtrl.Start(dwTargetUnitID, wSkillID, bCloseBound, fParameter, eType, fTimeLimit);
        }

        public void StartFreeCharge(ushort wSkillID, bool bCloseBound, float fSpeed, float fTimeLimit)
        {
            // A free charge has no target. The speed travels in the generic parameter slot.
            StartSkillCharge(0, wSkillID, bCloseBound, fSpeed, ESkillChargeType.ESCT_FREE, fTimeLimit);
        }

        public void StopSkillCharge()
        {
            if (m_eAiType != EAiType.EAT_SKILLCHARGE)
            {
                return;
            }
            ReturnNpcAi();
            // The controller is dropped after the return; the next charge builds a new one anyway.
            m_pSkillChargeAiCtrl = null;
        }
        #endregion

        #region 主角操作
        /// <summary>
        /// The player's hero fights by itself from now on (only with the general skill when
        /// bOnlyGeneral).
        /// </summary>
        public void StartAutoPlay(bool bOnlyGeneral)
        {
            // The controller restarts even when auto-play already runs, so a new bOnlyGeneral
            // takes effect.
            _StopCtrl();
            _StartCtrl(EAiType.EAT_AUTOPLAY, bOnlyGeneral);
        }

        public void StopAutoPlay()
        {
            if (m_eAiType != EAiType.EAT_AUTOPLAY)
            {
                return;
            }
            _StopCtrl();
            // Auto-play always falls back to auto-attack, not to the previous type.
            _StartCtrl(EAiType.EAT_AUTOATTACK, false);
        }

        public void OnSkillButtonPress(bool bPress)
        {
            // GetIsCastByAi reads this flag.
            m_bIsSkillButtonPress = bPress;
        }

        /// <summary>
        /// Remembers a hero change that could not happen during the current skill.
        /// </summary>
        public void BufferChangeHero(uint dwRoleID, bool bIsBySystem)
        {
            // A later request replaces an earlier one; _OnSkillEnd carries it out.
            m_dwBufferChangeHeroID = dwRoleID;
            m_bBufferChangeHeroBySystem = bIsBySystem;
        }

        public void CancelAllBufferAction()
        {
            // Both hero controllers are cleared whichever one is current, so no buffered input
            // survives a switch.
            m_dwBufferChangeHeroID = 0;
            if (m_pAutoAttackAiCtrl != null)
            {
                m_pAutoAttackAiCtrl.NextSkill = 0;
                m_pAutoAttackAiCtrl.HasChargePoint = false;
                m_pAutoAttackAiCtrl.HasStartMovePoint = false;
            }
            if (m_pAutoPlayAiCtrl != null)
            {
                m_pAutoPlayAiCtrl.NextSkill = 0;
                m_pAutoPlayAiCtrl.HasChargePoint = false;
                m_pAutoPlayAiCtrl.HasStartMovePoint = false;
            }
        }

        public void RegisteChargePoint(CGeometry2D.CPoint oPoint)
        {
            if (m_eAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                m_pAutoAttackAiCtrl.ChargePoint = oPoint;
                m_pAutoAttackAiCtrl.HasChargePoint = true;
                // The tick from Environment.TickCount is in milliseconds since start and wraps
                // around. Only the current controller takes the point; the start-move registration
                // below works the same way.
                m_pAutoAttackAiCtrl.LastBufferTick = Environment.TickCount;
            }
            else if (m_eAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                m_pAutoPlayAiCtrl.ChargePoint = oPoint;
                m_pAutoPlayAiCtrl.HasChargePoint = true;
                m_pAutoPlayAiCtrl.LastBufferTick = Environment.TickCount;
            }
        }

        public void RegisteStartMovePoint(CGeometry2D.CPoint oPoint)
        {
            if (m_eAiType == EAiType.EAT_AUTOATTACK && m_pAutoAttackAiCtrl != null)
            {
                m_pAutoAttackAiCtrl.StartMovePoint = oPoint;
                m_pAutoAttackAiCtrl.HasStartMovePoint = true;
                m_pAutoAttackAiCtrl.LastBufferTick = Environment.TickCount;
            }
            else if (m_eAiType == EAiType.EAT_AUTOPLAY && m_pAutoPlayAiCtrl != null)
            {
                m_pAutoPlayAiCtrl.StartMovePoint = oPoint;
                m_pAutoPlayAiCtrl.HasStartMovePoint = true;
                m_pAutoPlayAiCtrl.LastBufferTick = Environment.TickCount;
            }
        }

        /// <summary>
        /// Shows a line of text for this unit on the battle screen.
        /// </summary>
        public void PlayTextOnScreen(string strText)
        {
            // The text is posted through the core's message dispatcher rather than shown directly.
            Core.MessageDispatcher.PostMessage(new core.chat.AiTextMessage(strText));
        }
        #endregion
    }
}
