/*
 * Models one battle unit: its identity, template, faction, position, move state, a state machine
 * with idle, battle and dead states, and an 11-slot component array indexed by EUnitComponentType.
 * Components are stored only through SetComponent and are driven together by PostInit, UnInit and
 * Revive. The lifecycle runs from the constructor, to OnEnterScene (which loads AI and may start a
 * position uploader timer), to death through the static UnitDied handler, then to Revive or
 * OnLeaveScene, which tears AI and timers down. On online arena, online campaign and guild boss
 * maps, only the unit owned by the local account sends position sync protocols. The class also
 * computes restriction coefficients from the configuration tables for damage scaling between
 * units.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core.message;
using core.utility;
using core.common;
using core.buff;
using core.unit;
using core.skill;

namespace GameCore
{
    public class CUnit : IAiUnit
    {
        public delegate void HandleEventDelegate(CEvent poEvent);

        public event LeavingSceneHandler OnLeavingScene;
        public event EnteredSceneHandler OnEnteredScene;
        /// <summary>
        /// Raised by the static OnDead handler before any scene bookkeeping or state change, so
        /// subscribers still see the unit in its pre-death state.
        /// </summary>
        public event DiedHandler OnDied;
        /// <summary>
        /// Consulted at the start of Revive; a false result cancels the revive before any component
        /// is touched. With several subscribers, the delegate invocation returns only the last
        /// handler's result.
        /// </summary>
        public event System.Predicate<CUnit> OnReviving;
        public event System.Action<CUnit> OnRevived;
        /// <summary>
        /// 1.6版本之前，返回m_nHeroType。1.6版本之后，返回策划配置指定的英雄类型。1.6版本之前策划也没配，默认为0；
        /// </summary>
        public EHeroType HeroType
        {
            // The template value wins unless it is EHERO_TYPE_INVALIDE; only then does the field
            // m_nHeroType, which the Owner setter can fill, supply the type.
            get
            {
                //1.6之前策划都没配，为了防止配置表战斗、建模再出问题，做下面判断
                if (m_poUnitTemplate.nHeroType == EHeroType.EHERO_TYPE_INVALIDE)
                {
                    return m_nHeroType;
                }
                else
                {
                    return m_poUnitTemplate.nHeroType;
                }
            }
        }
        public bool HasBecomeEnemy
        {
            get{ return m_bHasBecomeEnemy;}
            set{ m_bHasBecomeEnemy = value;}
        }
        public string AccountName
        {
            get
            {
                // With no account object the name is empty rather than a lookup by m_qwAccountID.
                if (Core.Account == null)
                    return string.Empty;
                return Core.Account.TryGetOtherAccountName(this.m_qwAccountID);
            }
        }
        private uint m_dwUnitID = 0;
        protected EUnitType m_nUnitType = EUnitType.EUT_INVALID;
        protected ENpcType m_nNpcType = ENpcType.ENT_INVALID_NPC;                     //如果是宝箱时，此处填写宝箱类型
        private uint m_dwBulletOwnerID = 0;
        private ulong m_qwAccountID = 0;

        public int LastChangeHeroTick
        {
            get
            {
                return m_nLastChangeHeroTick;
            }
            set
            {
                m_nLastChangeHeroTick = value;
            }
        }

        /// <summary>
        /// Several members dereference this without a null check (ToString, AddInitBuffs,
        /// GetQingYuanRestrictionCoef, Revive), so it is expected to be set from construction on.
        /// </summary>
        private RoleItem m_poUnitTemplate = null;
        /// <summary>
        /// Also written by the Owner setter, which copies the owner's HeroType so that spawned
        /// units inherit it when their template leaves the type invalid.
        /// </summary>
        public EHeroType m_nHeroType = EHeroType.EHERO_TYPE_INVALIDE;           //单位的英雄类型，现在只有主角类型为测试自行赋值（即当一个角色有多个英雄类型时），其余为策划配置

        private HeroInfo m_pHeroInfo = null;
        private CPosition m_poPosition = new CPosition();
        private CMoveState m_poMoveState = new CMoveState();
        private bool m_bCanMove = true;
        private FloatVector3 m_oBirthPos = new FloatVector3();


        /// <summary>
        /// Each slot index is the integer value of an EUnitComponentType; slots may stay null and
        /// every loop over the array skips null entries.
        /// </summary>
        private IUnitComponent[] components = new IUnitComponent[11];

        /// <summary>
        /// Holds a single delegate; AddHandler replaces it instead of chaining.
        /// </summary>
        public CUnit.HandleEventDelegate OnEventHandler = null;     //与LUA相关的函数。

        public object ClientRole = null;

        private EUnitState m_eUnitState = EUnitState.EUS_IDLE;            //状态在 EUS_IDLE,EUS_BATTLE,EUS_DEAD


         private float m_fUnitSpeedXiShu = 1.0f;

        private CUnitAiMgr m_pUnitAiMgr = null;

        //不可操作的状态的积累，主要让其无法释放技能，不可操作,如果位|=，如果是&清0则上下左右没有问题，如果|=， &要把值每次都算一遍。
        private int m_nCanOperate = 0;

        private bool m_bUnityHasInit = false;

        private ushort m_wFactionID = 0;                                //角色的阵营ID
        private ushort m_wOriginalFactionID = 0;                        //角色原始阵营ID

        /// <summary>
        /// 对战区域索引，只有联网对战地图中区分对战npc有效
        /// </summary>
        private int m_nRegionIndex = 0;

        public bool m_bNeedActivate = false;
        public int m_nLockDuration = 0;

        /// <summary>
        /// Set in the constructor; GetCanOperate compares against it to block operation for a short
        /// window after creation.
        /// </summary>
        private int m_nUnitInitTick = 0;
        private bool m_bHasBecomeEnemy = false;
        /// <summary>
        /// Created once in the constructor and reused: started when entering the dead state, killed
        /// on idle, battle and scene leave.
        /// </summary>
        private CDeadTimer m_oDeadTimer = null;
        /// <summary>
        /// Stays null unless OnEnterScene created it for the local account on an online map;
        /// OnRequestMove calls into it under those same conditions.
        /// </summary>
        private CUnitPositionUploaderTimer m_oUploadTimer = null;

        public int RegionIndex
        {
            get { return m_nRegionIndex; }
            set { m_nRegionIndex = value; }
        }

        public ushort FactionID
        {
            get
            {
                // A nonzero override beats the template faction, so a value of 0 means "use the
                // template". For example, an override of 3 returns 3, while 0 with a template
                // faction of 2 returns 2.
                if (m_wFactionID != 0)
                    return m_wFactionID;
                if (m_poUnitTemplate != null)
                    return m_poUnitTemplate.FactionID;
                return m_wFactionID;
            }
            set { m_wFactionID = value; }
        }

        public ushort OriginalFactionID
        {
            get { return m_wOriginalFactionID; }
            set { m_wOriginalFactionID = value; }
        }

        public void ResetFactionID()
        {
            // If the original faction was never set (0), this clears the override and FactionID
            // falls back to the template.
            m_wFactionID = m_wOriginalFactionID;
        }

        /// <summary>
        /// 获取两个单位之间的关系
        /// </summary>
        /// <param name="poUnit"></param>
        /// <returns></returns>
        public EBattleRelation GetRelation(CUnit poUnit)
        {
            // A null other unit is treated as friendly, so callers never get a hostile result for
            // a missing target.
            if (poUnit == null)
                return EBattleRelation.BATTLE_RELATION_AMICABLE;
            return Core.RelationMgr.GetRelation(FactionID, poUnit.FactionID);
        }

        /// <summary>
        /// 是否参与场景中的逻辑，逻辑如碰撞检测
        /// </summary>
        private bool m_bIsInScene = false;

        public CUnitPositionUploaderTimer UploadTimer { get { return m_oUploadTimer; } }

        public uint BulletOwnerID
        {
            get { return m_dwBulletOwnerID; }
        }

        public ulong AccountID
        {
            get { return m_qwAccountID; }
        }

        public EUnitState UnitState
        {
            get { return m_eUnitState; }
        }

        public float UnitSpeedXiShu
        {
            get { return m_fUnitSpeedXiShu; }
            set { m_fUnitSpeedXiShu = value; }
        }
        /// <summary>
        /// 单位使用技能时是否转向对方
        /// </summary>
        public bool RotateOnSkillStateChange
        {
            get { return m_bRotateOnSkillStateChange; }
            set { m_bRotateOnSkillStateChange = value; }
        }

        public ENpcType NpcType { get { return m_nNpcType; } }

        public int CanOperate
        {
            get { return m_nCanOperate; }
            set { m_nCanOperate = value; }
        }

        public FloatVector3 BirthPos { get { return m_oBirthPos; } }

        private bool m_bRotateOnSkillStateChange = true;//技能动作变化时是否旋转

        public int m_nActionMoveEndTime = Environment.TickCount;

        private int m_nLastChangeHeroTick = 999999999;

        /// <summary>
        /// 英雄无法移动tick
        /// </summary>
        public int m_nLockMoveTick = Environment.TickCount;

        //比如撞墙了，出状态进入眩晕等状态
        public int m_nUnityEndRushTick = Environment.TickCount;

        /// <summary>
        ///指定此单位是否可以初始化 SP
        /// </summary>
        public bool canInitSP = true;

        /// <summary>
        /// Timestamp of the last RUN move message sent from OnRequestMove, used to throttle those
        /// messages.
        /// </summary>
        private int m_nLastProtocolTime = Environment.TickCount;
        private int m_nLastChargeTime = Environment.TickCount;


        public CUnit(CCore pCore, EUnitType nType, ENpcType nNpcType, uint dwID, RoleItem poRoleTemplate,
                            HeroInfo pHeroInfo, uint dwBulletOwnerID, ulong qwAccountID)
        {
            m_qwAccountID = qwAccountID;

            // The dead timer is bound to this unit before anything else, so state changes made
            // later can start or kill it.
            m_oDeadTimer = new CDeadTimer(this);

            m_dwUnitID = dwID;
            m_nUnitType = nType;
            m_nNpcType = nNpcType;
            m_poUnitTemplate = poRoleTemplate;
            _InitFromTemplate();

            m_pHeroInfo = pHeroInfo;
            // The AI manager is created per unit here and later loaded with a concrete AI in
            // OnEnterScene.
            m_pUnitAiMgr = new CUnitAiMgr(this);

            // Starts the post-construction window checked by GetCanOperate.
            m_nUnitInitTick = Environment.TickCount;
        }

        private System.Random rd = new System.Random();

        public RoleItem RoleItem { get { return m_poUnitTemplate; } }

        //AI组件
        public CUnitAiMgr UnitAiMgr{ get{ return m_pUnitAiMgr;} }

        public bool SetUnitState(EUnitState eUnitState)
        {
			// Once dead with HP at or below 0, every requested state is ignored and reported as
			// success. A dead unit whose HP was restored can still leave the dead state.
			if (m_eUnitState == EUnitState.EUS_DEAD)
			{
				IAttributes attrs = GetComponent(EUnitComponentType.Attribute) as IAttributes;
				if (attrs[EAttribute.ATTR_HP] <= 0)
				{
					return true;
				}
			}
            // The field is assigned before the switch, so an unhandled state value is stored
            // anyway and the method returns false.
            m_eUnitState = eUnitState;

            switch (m_eUnitState)
            {
                case EUnitState.EUS_IDLE:
                    _InitIdleState();
                    break;
                case EUnitState.EUS_BATTLE:
                    _InitBattleState();
                    break;
                case EUnitState.EUS_DEAD:
                    _InitDeadState();
                    break;
                default:
                    return false;
            }

            return true;
        }

        private void _InitIdleState()
        {
            // Leaving the dead state cancels any pending dead timer so it cannot fire on a living
            // unit.
            Core.TimerMgr.KillTimer(m_oDeadTimer);
        }

        private void _InitBattleState()
        {
            Core.TimerMgr.KillTimer(m_oDeadTimer);
        }

        private void _InitDeadState()
        {
            CLogProcessor.Instance().LOG_DBG("set unit dead timer {0}", UnitID);
            //若死亡单位是主角，则修改计时器剩余时间
            if (UnitType != EUnitType.EUT_HERO)
            {
                // Heroes and non-heroes start the same one-shot dead timer with different third
                // arguments, 1000 for heroes and 50 for everything else.
                Core.TimerMgr.SetTimer(m_oDeadTimer, "m_oDeadTimer", 50, 1, 0);
            }
            else
            {
                Core.TimerMgr.SetTimer(m_oDeadTimer, "m_oDeadTimer", 1000, 1, 0);
            }  
        }
     
        private void _InitFromTemplate()
        {
        }

        public void UnInit()
        {
            // Releases every present component; the array itself is kept so the same objects can
            // be re-initialised.
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != null)
                {
                    components[i].UnInit();
                }
            }
        }

        public void SyncUnitInfo(UnitInfo oUnitInfo)
        {
            m_qwAccountID = oUnitInfo.m_qwAccountID;
            m_dwBulletOwnerID = oUnitInfo.m_dwBulletOwnerID;
            // Local fields and position are overwritten first, so handlers of the posted message
            // read the synced values.
            Position.Coordinate = oUnitInfo.m_oPos;
            Position.FaceTo = oUnitInfo.m_fFaceTo;

            SyncUnitInfoMessage message = new SyncUnitInfoMessage(this);
            Core.MessageDispatcher.PostMessage(message);
        }

        public CCore Core
        {
            get { return CSingletonCore.Instance().Core; }
        }

        public HeroInfo HeroInfo
        {
            get { return m_pHeroInfo; }
        }

        public uint UnitID
        {
            get{return m_dwUnitID;}
        }

        public EUnitType UnitType
        {
            get{return m_nUnitType;}
        }

        public RoleItem UnitTemplate
        {
            get{ return m_poUnitTemplate;}
            set{ m_poUnitTemplate = value;}
        }

       

        public int GetCanOperate()
        {
            // Returns 1 for the first 900 ms after construction regardless of CanOperate. For
            // example, a unit created at tick 5000 and queried at 5500 gets 1; at 6000 it gets
            // CanOperate.
            if(Environment.TickCount - m_nUnitInitTick < 900)
            {
                return 1;
            }

             return CanOperate;
        }

        public CScene Scene
        {
            get
            {
                // The core scene is returned if the flag was set by OnEnterScene or if the scene
                // still lists this unit ID; otherwise null, which every network method treats as
                // "do nothing".
                if (m_bIsInScene || (CSingletonCore.Instance().Core.Scene != null && CSingletonCore.Instance().Core.Scene.IsInScene(this.UnitID)))
                {
                    return CSingletonCore.Instance().Core.Scene;
                }

                return null;
            }
        }

        public CPosition Position
        {
            get { return m_poPosition; }
            set { m_poPosition = value; }
        }

        public CMoveState MoveState
        {
            get { return m_poMoveState; }
            set { m_poMoveState = value; }
        }

        public bool CanMove
        {
            get { return m_bCanMove; }
            set { m_bCanMove = value; }
        }


        public  bool UnityHasInit
        {
            get { return m_bUnityHasInit; }
            set { m_bUnityHasInit = value; }
        }

        /// <summary>
        /// 单位离开场景时被调用。
        /// </summary>
        public void OnLeaveScene()
        {
            // The flag is cleared before the event fires, so Scene passed to handlers is non-null
            // only if the scene still reports this unit as present.
            m_bIsInScene = false;

            if (OnLeavingScene != null)
            {
                OnLeavingScene(this, Scene);//此方法包含两个参数，
            }

            // AI is shut down and removed so no AI logic runs for a unit outside the scene.
            UnitAiMgr.UnInit();
            UnitAiMgr.RemoveAi();

            Core.TimerMgr.KillTimer(m_oDeadTimer);
            if (m_oUploadTimer != null)
            {
                // The uploader timer is stopped but the reference is kept, so a later OnEnterScene
                // on an online map replaces it with a new instance.
                Core.TimerMgr.KillTimer(m_oUploadTimer);
            }
        }

        //-------------------------------------------------------------------------------
        public static void StartAddHandler()
        {
            // Registers the static OnDead handler for all units at once; it must be paired with
            // EndRemoveHandle to avoid duplicate handling.
            CSingletonCore.Instance().Core.MessageDispatcher.AddHandler(MessageType.UnitDied, OnDead);
            CUnitAiMgr.StartAddHandler();
        }
        //-------------------------------------------------------------------------------
        public static void EndRemoveHandle()
        {
            CSingletonCore.Instance().Core.MessageDispatcher.RemoveHandler(MessageType.UnitDied, OnDead);
            CUnitAiMgr.EndRemoveHandle();
        }

        /// <summary>
        /// 当单位进入场景时调用。
        /// </summary>
        public void OnEnterScene()
        {
            // Entering resets per-visit state: the state becomes EUS_INVALID (not idle), movement
            // is re-enabled, move state is stand, and the operate counter is zeroed.
            m_bIsInScene = true;

            m_eUnitState = EUnitState.EUS_INVALID;
            m_bCanMove = true;
            m_poMoveState.m_nState = EMoveState.MOVE_STATE_STAND;
            m_bUnityHasInit = false;
            m_nCanOperate = 0;

            //初始化单位的AI
            UnitAiMgr.LoadAi(UnitType, m_nNpcType, Scene.MapCfg.m_eMapType);

            if (OnEnteredScene != null)
            {
                OnEnteredScene(this, Scene);
            }

            if (Scene == null)
                return;

            // Only these three map types synchronise positions over the network, and only for the
            // unit whose account ID matches the local account.
            if (Scene.MapCfg.MapType == EMapType.EMT_ONLINE_ARENA ||
                Scene.MapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN||
                Scene.MapCfg.MapType == EMapType.EMT_GUILD_BOSS)
            {
                if (m_qwAccountID == Core.Account.GetAccountID())
                {
                    m_oUploadTimer = new CUnitPositionUploaderTimer();
                    m_oUploadTimer.Bind(this);
                    // A repeating timer with UInt32.MaxValue repeats is used, so it effectively
                    // runs until OnLeaveScene kills it.
                    Core.TimerMgr.SetTimer(m_oUploadTimer, "CUnitPositionUploaderTimer", 200, UInt32.MaxValue, 0);
                }
            }
        }

        public override string ToString()
        {
            // Formats the template ID as well as the coordinates, so this throws if the template
            // is null.
            return string.Format("Unit(ID={0}, UnitType={1}, RoleID={2}, Pos({3}, {4}, {5}), MoveState={6})",
                m_dwUnitID, m_nUnitType, m_poUnitTemplate.ID,
                m_poPosition.Coordinate.m_fX, m_poPosition.Coordinate.m_fY, m_poPosition.Coordinate.m_fZ,
                m_poMoveState.m_nState);
        }

        public IUnitComponent GetComponent(EUnitComponentType type)
        {
            // Types whose value is at or above the array length yield null instead of throwing; a
            // valid type with no component also yields null.
            if ((int)type < components.Length)
                return components[(int)type];
            return null;
        }

		private static void OnDead(core.message.Message msg)
		{

		    // Runs for every UnitDied message. The order is: the OnDied event, then scene
		    // bookkeeping (last death position, hero death count, NPC death), then NPC AI, then
		    // the dead state with its timer, then the AI "OnDead" event, then the boss check.
		    CUnit deadUnit = (msg as UnitDiedMessage).Unit;
            CLogProcessor.Instance().LOG_DBG("unit.cs ondead id = {0}",deadUnit.UnitID);
		    if (deadUnit.OnDied != null)
		    {
		        deadUnit.OnDied(deadUnit);
		    }

		    if (deadUnit.Core.Scene != null)
		    {
		        // Stores the 2D projection of the death position on the scene, overwriting the
		        // previous death.
		        deadUnit.Core.Scene.m_oLastDeadPos = CGeometry2D.FloatV3ToPoint2(deadUnit.Position.Coordinate);

		        if (deadUnit.UnitType == EUnitType.EUT_HERO)
		        {
		            deadUnit.Core.Scene.BattleStatisticalData.HeroDeadCount++;
		        }

		        if (deadUnit.UnitType == EUnitType.EUT_NPC)
		        {
		            deadUnit.Core.Scene._OnNpcDie(deadUnit);
		        }
		    }

		    // NPC-specific death logic runs only when the unit's AI type is NPC and a controller
		    // exists.
		    if (deadUnit.UnitAiMgr.AiType == EAiType.EAT_NPC &&
		        deadUnit.UnitAiMgr.NpcAiCtrl != null)
		    {
		        deadUnit.UnitAiMgr.NpcAiCtrl.DoOnDead();
		    }

		    // This starts the dead timer through _InitDeadState unless the unit was already dead
		    // with no HP.
		    deadUnit.SetUnitState(EUnitState.EUS_DEAD);

		    deadUnit.UnitAiMgr.FireEvent("OnDead");

		    // "OnBossDead" fires on the scene controller only when no unit in the scene's battle
		    // NPC list still has boss type. For example, with two bosses the first death finds the
		    // other boss and returns early.
		    if (deadUnit.NpcType == ENpcType.ENT_BOSS)
		    {
		        if (deadUnit.Core.Scene == null || deadUnit.Core.Scene.SceneController == null)
		            return;

				List<CUnit> allUnit = deadUnit.Core.Scene.GetAllBattleNpc();
				for (int i = 0; i < allUnit.Count; ++i)
				{
					if (allUnit[i].m_nNpcType == ENpcType.ENT_BOSS)
						return;
				}
                deadUnit.Core.Scene.SceneController.FireEvent("OnBossDead");
		    }
		}

        public bool SetComponent(EUnitComponentType type, IUnitComponent component)
        {
            // Out-of-range types are rejected with false; a null component is accepted and empties
            // the slot.
            if ((int)type >= components.Length)
                return false;

            components[(int)type] = component;
            return true;
        }

        public void OnRequestMove(FloatVector3 src, FloatVector3 target, EMoveState ems, float fSpeed)
        {
            if (UnitAiMgr != null)
            {
                // Any charge, double-click, small-jump or run request clears CanSmallJump. This
                // happens before the scene and map checks, so it applies on every map type.
                if (ems == EMoveState.MOVE_STATE_CHARGE || ems == EMoveState.MOVE_STATE_DOUBLECLICK || ems == EMoveState.MOVE_STATE_SMALLJUMP || ems == EMoveState.MOVE_STATE_RUN)
                {
                    UnitAiMgr.CanSmallJump = false;
                }
            }

            if (Scene == null)
                return;

            // Everything after this point only sends network updates, so offline maps and units
            // owned by other accounts stop here.
            if (Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA && Scene.MapCfg.MapType != EMapType.EMT_ONLINE_CAMPAIGN && Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
                return;

            if (AccountID != Core.Account.GetAccountID())
                return;

            // RUN requests are throttled to one per 300 ms. For example, with a last send at 1000
            // a request at 1200 is dropped, while one at 1350 is sent and becomes the new last
            // send; other move states are never throttled.
            if (ems == EMoveState.MOVE_STATE_RUN)
            {
                int nowTick = Environment.TickCount;
                if (nowTick - m_nLastProtocolTime < 300)
                    return;
                m_nLastProtocolTime = nowTick;
            }
            // While casting in the skill-charge move state, movement requests are not reported.
            if (UnitAiMgr.IsCasting() && GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
                return;
            // The uploader timer gets the same start, target, speed and state as the protocol. It
            // exists here because OnEnterScene creates it under the same map and account
            // conditions.
            m_oUploadTimer.SetState(CGeometry2D.FloatV3ToPoint2(src), CGeometry2D.FloatV3ToPoint2(target), fSpeed, ems);
            
            // The protocol carries one entry keyed by this unit's ID, with X and Z taken from the
            // request's source and target points.
            PtcC2GNtf_SyncUnitPosition ntf = new PtcC2GNtf_SyncUnitPosition();
            ntf.m_oMapPositionInfo[UnitID] = new PositionInfo();
            ntf.m_oMapPositionInfo[UnitID].m_eMoveState = ems;
            ntf.m_oMapPositionInfo[UnitID].m_fSpeed = fSpeed;
            ntf.m_oMapPositionInfo[UnitID].m_fFaceTo = Position.FaceTo;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fX = src.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fZ = src.m_fZ;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fX = target.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fZ = target.m_fZ;

            if (!Core.SendProtocol(ntf))
                return;
        }

        public void OnStopMove()
        {
            if (Scene == null)
                return;

            if (Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA && Scene.MapCfg.MapType != EMapType.EMT_ONLINE_CAMPAIGN && Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
                return;

            if (AccountID != Core.Account.GetAccountID())
                return;
            if (UnitAiMgr.IsCasting() && GetMoveState() == EMoveState.MOVE_STATE_SKILLCHARGE)
                return;
            // Reports a stop as the stand state with speed 0 and with both position and target set
            // to the current coordinate, so receivers place the unit exactly where it is.
            PtcC2GNtf_SyncUnitPosition ntf = new PtcC2GNtf_SyncUnitPosition();
            ntf.m_oMapPositionInfo[UnitID] = new PositionInfo();
            ntf.m_oMapPositionInfo[UnitID].m_eMoveState = EMoveState.MOVE_STATE_STAND;
            ntf.m_oMapPositionInfo[UnitID].m_fSpeed = 0;
            ntf.m_oMapPositionInfo[UnitID].m_fFaceTo = Position.FaceTo;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fX = Position.Coordinate.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fZ = Position.Coordinate.m_fZ;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fX = Position.Coordinate.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fZ = Position.Coordinate.m_fZ;
            if (!Core.SendProtocol(ntf))
                return;
        }

        public void SendPos()
        {
            if (Scene == null)
                return;

            if (Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA && Scene.MapCfg.MapType != EMapType.EMT_ONLINE_CAMPAIGN && Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
                return;

            if (AccountID != Core.Account.GetAccountID())
                return;
            PtcC2GNtf_SyncUnitPosition ntf = new PtcC2GNtf_SyncUnitPosition();
            ntf.m_oMapPositionInfo[UnitID] = new PositionInfo();
            // Uses the same stand packet as OnStopMove but without the casting check, so it is
            // sent even during a skill charge.
            ntf.m_oMapPositionInfo[UnitID].m_eMoveState = EMoveState.MOVE_STATE_STAND;
            ntf.m_oMapPositionInfo[UnitID].m_fSpeed = 0;
            ntf.m_oMapPositionInfo[UnitID].m_fFaceTo = Position.FaceTo;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fX = Position.Coordinate.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fZ = Position.Coordinate.m_fZ;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fX = Position.Coordinate.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fZ = Position.Coordinate.m_fZ;
            if (!Core.SendProtocol(ntf))
                return;
        }

        public void SendNewAngle(float fNewAngle)
        {
            if (Scene == null)
                return;

            if (Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA && Scene.MapCfg.MapType != EMapType.EMT_ONLINE_CAMPAIGN && Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)
                return;

            if (AccountID != Core.Account.GetAccountID())
                return;
            PtcC2GNtf_SyncUnitPosition ntf = new PtcC2GNtf_SyncUnitPosition();
            ntf.m_oMapPositionInfo[UnitID] = new PositionInfo();
            // Keeps the current move state and reports speed 0, so only the facing changes for
            // receivers.
            ntf.m_oMapPositionInfo[UnitID].m_eMoveState = GetMoveState();
            ntf.m_oMapPositionInfo[UnitID].m_fSpeed = 0;
            ntf.m_oMapPositionInfo[UnitID].m_fFaceTo = fNewAngle;
            // The local facing is updated as well, so later packets built from Position.FaceTo
            // carry the new angle.
            Position.FaceTo = fNewAngle;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fX = Position.Coordinate.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oPos.m_fZ = Position.Coordinate.m_fZ;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fX = Position.Coordinate.m_fX;
            ntf.m_oMapPositionInfo[UnitID].m_oTarget.m_fZ = Position.Coordinate.m_fZ;
            if (!Core.SendProtocol(ntf))
                return;
        }

        public void SetPosition(FloatVector3 roPos, float roFaceTo, uint moveID)
        {
            // A null position leaves the current coordinate unchanged.
            if (roPos != null)
            {
                m_poPosition.Coordinate = roPos;
            }
        }


        public void SetPosition(float roPosX,float roPosZ, float roFaceTo, uint moveID)
        {
            // Only X and Z are written in place; Y keeps its previous value.
            m_poPosition.Coordinate.m_fX = roPosX;
            m_poPosition.Coordinate.m_fZ = roPosZ;
        }

        public void SetMoveState(FloatVector3 endPos, EMoveState rMoveState)
        {
            m_poMoveState.m_nState = rMoveState;
            // The end position is taken from endPos.Clone(), so this throws if endPos is null.
            m_poMoveState.m_oEndpos = (FloatVector3)endPos.Clone();
        }

        public void SetMoveState(EMoveState rMoveState)
        {
            m_poMoveState.m_nState = rMoveState;
        }

        public EMoveState GetMoveState()
        {
            return m_poMoveState.m_nState;
        }

        public void AddHandler(CUnit.HandleEventDelegate oDelegate)
        {
            // Assignment, not +=, so any previously registered handler is dropped.
            OnEventHandler = oDelegate;
        }

        public void Update()
        {
        }

        public uint OwnerID { get; set; }

        public CUnit Owner
        {
            // The owner is looked up through the unit factory on each access, so it becomes null
            // once the factory no longer knows OwnerID.
            get { return Core.UnitFactory.GetUnit(OwnerID); }
            set
            {
                if (value != null)
                {
                    OwnerID = value.UnitID;
                    // Passing null resets OwnerID to 0 but leaves m_nHeroType as it was.
                    m_nHeroType = value.HeroType;
                }
                else
                {
                    OwnerID = 0;
                }
            }
        }

        public bool Own(uint id)
        {
            // Follows the owner chain up to 5 links starting from the unit with the given ID, and
            // returns true as soon as a link names this unit as owner. For example, bullet B owned
            // by trap T owned by hero H: H.Own(B) checks B (owner T), then T (owner H), and
            // returns true.
            CUnit unit = Scene.GetUnit(id);
            for (int i = 0; unit != null && i < 5; unit = Scene.GetUnit(unit.OwnerID), i++)
            {
                if (unit.OwnerID == UnitID)
                    return true;
            }
            return false;
        }

        public void PostInit()
        {
            // Runs after every component has been set, so components can rely on each other's
            // initialisation here.
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != null)
                {
                    components[i].PostInit();
                }
            }
        }

        public float GetRunSpeed()
        {
            IAttributes attrs = GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // Attributes store speeds scaled by 10000; for example, 35000 yields 3.5.
            return (attrs[EAttribute.ATTR_RUN_SPEED]) / 10000f;
        }

        public float GetRollSpeed()
        {
            IAttributes attrs = GetComponent(EUnitComponentType.Attribute) as IAttributes;
            // Uses the same 10000 scaling as GetRunSpeed.
            return (attrs[EAttribute.ATTR_ROLL_SPEED]) / 10000f;
        }

		/// <summary>
		/// 本单位对被指定单位的压制系数
		/// <returns>压制系数</returns>
		/// </summary>
		/// <param name="target">被压制目标</param>
        public float GetRestrictionCoef(CUnit target)
        {
            float fCoef = 1.0f;                                             //压制系数
            if (target == null)
                return fCoef;

#region 策划修改压制系数的作用范围（根据攻击发起方的类型区分)
            // Bullets, followers and traps attack with their owner's hero type when an owner is
            // found, so their coefficient matches the unit that spawned them.
            EHeroType eCasterHeroType = this.HeroType;      //敌我中的我的类型

            if (NpcType == ENpcType.ENT_BULLET || NpcType == ENpcType.ENT_FOLLOW || NpcType == ENpcType.ENT_TRAP)
            {
                if (Owner != null)
                {
                    eCasterHeroType = Owner.HeroType;
                }
            }
#endregion

            // Both the target's NPC type and hero type must match a table row; only the target's
            // unit type chooses which table is searched.
            ENpcType eTargetNpcType = target.NpcType;         //敌我中的敌的种类
            EHeroType eTargetHeroType = target.HeroType;         //敌我中的敌的英雄类型

            if (target != null)
            {
                // Only NPC and hero targets are looked up; any other unit type gets 1.0.
                if (target.UnitType == EUnitType.EUT_NPC) 
                {
                    return ComputeRestrictionCoef(
                        EUnitType.EUT_NPC,
                        eTargetNpcType,
                        eTargetHeroType,
                        eCasterHeroType);
                }
                else if (target.UnitType == EUnitType.EUT_HERO)
                {
                    return ComputeRestrictionCoef(
                        EUnitType.EUT_HERO,
                        eTargetNpcType,
                        eTargetHeroType,
                        eCasterHeroType);
                }    
            }

            return fCoef;
        }

        private float ComputeRestrictionCoef(EUnitType eTargetUnitType, ENpcType eTargetNpcType, EHeroType eTargetHeroType,
                                            EHeroType eCasterHeroType)
        {
            // With no table for the target unit type the result is neutral (1.0). Otherwise the
            // first row matching both target types supplies the column chosen by the caster's hero
            // type.
            if (Core.TableMgr.RestrictionTable.GetRestrictionCfg(eTargetUnitType) == null)
                return 1.0f;
            for (int i = 0; i < Core.TableMgr.RestrictionTable.GetRestrictionCfg(eTargetUnitType).m_oRestrictionDetailVector.Count; i++)
            {
                RestrictionDetail oRestrictionDetail = Core.TableMgr.RestrictionTable.GetRestrictionCfg(eTargetUnitType).m_oRestrictionDetailVector[i];
                if (eTargetNpcType == oRestrictionDetail.m_eNpcType && eTargetHeroType == oRestrictionDetail.m_eHeroType)
                {
                    // A caster type outside these four cases returns nothing from this row, so the
                    // scan moves on and may end at the 1.0 default.
                    switch (eCasterHeroType)                //敌我中的我的类型
                    {
                        case EHeroType.EHERO_TYPE_PHYSICS: return oRestrictionDetail.m_fPhysicsCoef;
                        case EHeroType.EHERO_TYPE_AGILITY: return oRestrictionDetail.m_fAgilityCoef;
                        case EHeroType.EHERO_TYPE_CONTROL: return oRestrictionDetail.m_fControlCoef;
                        case EHeroType.EHERO_TYPE_INVALIDE: return oRestrictionDetail.m_fInvalidCoef;
                    }
                }
            }

            return 1.0f;
        }

        public float GetQingYuanRestrictionCoef(CUnit poTarget)// 获取本关系单位对被指定单位的压制系数
        {
            float fCoef = 1.0f;
            if (poTarget == null)
                return fCoef;
            if (poTarget.UnitType != EUnitType.EUT_HERO)
                return fCoef;

            if (m_pHeroInfo == null)
                return fCoef;

            // The lookup is keyed on this unit's template role ID; the target must appear in that
            // config's restricted role list for any bonus to apply.
            UInt32 dwHeroRoleID = m_poUnitTemplate.ID;

            QingYuanRestrictionCfg poQingYuanRestrictionCfg = Core.TableMgr.QingYuanRestrictionTable.GetQingYuanRestrictionCfg(dwHeroRoleID);
            if (poQingYuanRestrictionCfg == null)
                return fCoef;

            UInt32 dwTargetHeroRoleID = poTarget.UnitTemplate.ID;
            bool bRestrictionGot = false;
            // A linear scan; duplicates in the list make no difference because the first match
            // stops the loop.
            foreach (UInt32 i in poQingYuanRestrictionCfg.m_oRestrictedRoleID)
            {
                if (i == dwTargetHeroRoleID)
                {
                    bRestrictionGot = true;
                    break;
                }
            }

            if (!bRestrictionGot)
                return fCoef;

            GlobalCfg poGlobalCfg = Core.TableMgr.GlobalTable.GetGlobalCfg(1);
            if (poGlobalCfg == null)
                return fCoef;

            // The base bonus comes from the global config with ID 1; without it the coefficient
            // stays 1.0.
            fCoef += poGlobalCfg.m_fQingYuanRestrictionInitCoef;

            UInt16 wYokeSkillCount = 0;
            foreach (KeyValuePair<uint,UInt16> poJieBan in m_pHeroInfo.m_oYokeSkill)
            {
                wYokeSkillCount += poJieBan.Value;
            }
            // Adds the per-count increase times the sum of all yoke skill values. For example,
            // with an initial bonus of 0.1, an increase of 0.05 and values 2 and 1, the result is
            // 1 + 0.1 + 0.15 = 1.25.
            fCoef += poGlobalCfg.m_fQingYuanRestrictionIncreaseCoef * wYokeSkillCount;
            return fCoef;
        }

        public void AddInitBuffs()
        {
            BuffList buffList = GetComponent(EUnitComponentType.BuffList) as BuffList;
            // The template's buffs are added only on map types outside this list, and only when a
            // buff list component and a scene exist; an invalid map type also skips them.
            if (buffList != null && Scene != null
                && Scene.MapCfg.MapType != EMapType.EMT_INVALID &&
                   Scene.MapCfg.MapType != EMapType.EMT_ONLINE_CAMPAIGN &&
                   Scene.MapCfg.MapType != EMapType.EMT_ONLINE_ARENA &&
                   Scene.MapCfg.MapType != EMapType.EMT_REAL_ARENA &&
                   Scene.MapCfg.MapType != EMapType.EMT_REAL_ZHENGBA &&
                   Scene.MapCfg.MapType != EMapType.EMT_REAL_HUNDREDS_TOWERS &&
                   Scene.MapCfg.MapType != EMapType.EMT_GUILD_BOSS)//只针对推图战斗及无尽塔战斗为每个本方单位增加一个buff
            {
                for (int i = 0; i < m_poUnitTemplate.Buff.Count; ++i)
                {

                    UInt16 wBuffID = m_poUnitTemplate.Buff[i];
                    buffList.AddBuff(wBuffID, 1, m_dwUnitID, EBuffSource.Buff, 0);

                }
            }
        }

        private void AddSkillGroupID(ref List<UInt32> kList, UInt32 iID, bool bIsBuf)
        {
            // Null lists, zero IDs and IDs already present are ignored, so the result keeps
            // first-seen order without duplicates.
            if (kList == null || iID <= 0)
                return;
            if (kList.Contains(iID))
                return;

            SkillGroupTable poSkillGroupTable = CSingletonCore.Instance().Core.TableMgr.SkillGroupTable;
            // The ID is narrowed to ushort for the lookup; unknown groups and groups whose buff
            // flag differs from bIsBuf are not added.
            SkillGroupConf poSkillGroupConfOld = poSkillGroupTable.GetSkillGroupConf((ushort)iID);

            if (poSkillGroupConfOld == null || bIsBuf != poSkillGroupConfOld.m_bIsBuff)
            {
                return;
            }
            kList.Add(iID);
        }

        /**
         * 获取当前英雄开启武功的action
         * @param iHeroID(角色ID)
         * @return 技能actionID,跟武功IDs相同，存储的是showID
         */
        public List<UInt32> GetActiveSkillGroupList(UInt32 iHeroID)
        {
            KungfuGrowExtraCfg poCfg = GameCore.CSingletonCore.Instance().Core.TableMgr.KungfuGrowExtraTable.GetKungfuGrowExtraCfg(iHeroID);

            List<UInt32> poActionAttackIDs = new List<uint>();

            // Collects skill groups 1 to 3 of every entry that are not buff groups, in the map's
            // iteration order.
            foreach (KeyValuePair<UInt16, KungfuGrowExtraData> item in poCfg.m_oKungfuGrowExtraMap)
            {
                AddSkillGroupID(ref poActionAttackIDs, item.Value.m_dwSkillGroupID1, false);
                AddSkillGroupID(ref poActionAttackIDs, item.Value.m_dwSkillGroupID2, false);
                AddSkillGroupID(ref poActionAttackIDs, item.Value.m_dwSkillGroupID3, false);
            }

            return poActionAttackIDs;
        }

        public List<uint> GetMainSkill()
        {
            ILearnedSkill poLearnedSkill = (GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill);
            List<uint> poList = GetActiveSkillGroupList(this.RoleItem.ID);
            List<uint> poShowIDList = new List<uint>();
            poShowIDList.Clear();
            // Takes at most three entries, from list indexes 1 to 3, and skips index 0. For
            // example, with [10, 20, 30], k=0 reads 20, k=1 reads 30, and k=2 finds 2 < 2 false,
            // so it gets 0 and is skipped.
            for (int k = 0; k < 3; k++)
            {
                UInt16 wCurrDevelopID = 0;
                // A missing entry leaves the ID at 0, which is skipped like a real zero ID.
                if (k < poList.Count - 1)
                {
                    wCurrDevelopID = (UInt16)poList[k + 1];
                }
                if (wCurrDevelopID == (UInt16)0)
                {
                    continue;
                }
                SkillGroupConf poSkillGroupConf = Core.TableMgr.SkillGroupTable.GetSkillGroupConf(wCurrDevelopID);
                if (poSkillGroupConf == null)
                {
                    continue;
                }
                UInt32 iDevelopID = poSkillGroupConf.m_wShowID;

                poShowIDList.Add(iDevelopID);
            }
            return poShowIDList;
        }

        // 复活单位
        public bool Revive()
        {
            // Revive is vetoable, then rebuilds every component in three passes: UnInit, Init and
            // PostInit. The separate passes mean PostInit sees all components freshly initialised.
            if (OnReviving != null)
            {
                if (!OnReviving(this))
                {
                    return false;
                }
            }
            for (int i = 0; i < components.Length; ++i)
            {
                if (components[i] != null)
                {
                    components[i].UnInit();
                }
            }

            // On the first failed Init the method returns false. Components after it are left
            // un-initialised, and OnRevived and the state change do not happen.
            for (int i = 0; i < components.Length; ++i)
            {
                if(components[i] != null)
                {
                    if (!components[i].Init(this))
                        return false;
                }
            }

            for (int i = 0; i < components.Length; ++i)
            {
                if (components[i] != null)
                {
                    components[i].PostInit();
                }
            }

            if (OnRevived != null)
            {
                OnRevived(this);
            }

            // The state is assigned directly rather than through SetUnitState, so the dead-state
            // guard and _InitIdleState are bypassed here.
            m_eUnitState = EUnitState.EUS_IDLE;

            if (Core.Account.GetAccountID() == this.AccountID)
            {
                // For the local account's unit, each successful revive adds one to the guild boss
                // revive count for this role ID, starting at 1.
                SortedDictionary<uint, UInt16> aa = Core.Account.AccountInfo.m_oAccountMainData.m_oGuildBossHeroList.m_oReviveCount;
                if (aa.ContainsKey(this.RoleItem.ID))
                {
                    aa[this.RoleItem.ID]++;
                }
                else
                {
                    aa[this.RoleItem.ID] = 1;
                }
            }
            return true;
        }
    }
}
