/*
 * Tracks the live state of one battle map: its units in a dictionary keyed by unit ID, a parallel
 * hero list, snapshots of dead NPCs, and per-ID counters that condition queries read. Init must
 * run first, because it loads the map config, picks the scene controller and starts the keep,
 * add-unit and door timers; SetMapData then builds the block and navigation proxies that CloseDoor
 * and OpenDoor use. AddUnit either places a unit at once or queues it in the add-unit timer, and
 * RemoveUnit takes it out again. UnInit tears all of this down in reverse. Map ID 1 skips almost
 * all setup in both Init and SetMapData.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;
using core;
using core.skill;
using core.unit;
using core.buff;
using core.message;

namespace GameCore
{
    public class CScene
    {
		/// <summary>
		/// Set by Init from Core.MapTableMgr. Until then it is null, and MapID reports 0.
		/// </summary>
		private MapCfg m_pMapCfg;											//地图配置

        private CNavigate m_poNavigateProxy;
        private CDynamicBlockProxy m_poDynamicblockproxy;
        private CBlockInfo m_poBlockInfo;
        private CSceneController m_pSceneController;                        //场景逻辑控制器

        /// <summary>
        /// Loaded by Init from Core.GetMapItem. A null result makes Init fail; nothing else in this
        /// class reads the field.
        /// </summary>
        private MapCfg m_pMapItem;

        private BattleStatisticalData m_oBattleStatisticalData;     // 战斗统计数据
        /// <summary>
        /// Null means the map has no time limit, and GetRemainTime then returns -1.
        /// SetSceneKeepTime always creates a new timer, and UnInit kills the timer and sets the
        /// field back to null.
        /// </summary>
        private CSceneKeepTimer  m_oSceneKeepTimer = null;           // 场景设定的战斗时间.
        private bool m_bIsSceneTimeOut;                             // 场景是否超时

        public ulong m_qwSceneID;
        public bool IsSceneTimeOut
        {
            get { return m_bIsSceneTimeOut;  }
            set { m_bIsSceneTimeOut = value; }
        }

        public ulong SceneID { get { return m_qwSceneID; } }

        public CCore Core { get { return CSingletonCore.Instance().Core;} }
        // 地图中的所有单位
        private SortedDictionary<uint, CUnit> m_oMapID2Unit = new SortedDictionary<uint, CUnit>();
        /// <summary>
        /// Kept in step with m_oMapID2Unit: RealAddUnit appends EUT_HERO units and RemoveUnit
        /// removes them. HasHeroInRange scans only this list.
        /// </summary>
        private List<CUnit> m_oVecHero = new List<CUnit>();				//场景中所有英雄
        /// <summary>
        /// Only _OnNpcDie appends to this list. Nothing in this class removes entries, so the kill
        /// and buff queries see every death recorded in the scene.
        /// </summary>
        private List<DeadNpcData> m_oDeadNpcs = new List<DeadNpcData>();                            // 记录死亡的Npc数据

        /// <summary>
        /// Keyed by NPC template ID, as GetHitByNpcCount shows. This class only reads the map;
        /// writers reach it through the HitByNpcCount property.
        /// </summary>
        private  Dictionary<uint, uint> m_oHitByNpcCount = new Dictionary<uint, uint>();             // 记录玩家被被击打的次数

        /// <summary>
        /// Keyed by unit template ID. RecordFollowPointArrival writes it, and both
        /// GetFollowPointArrivalCount overloads read it.
        /// </summary>
        private  Dictionary<uint, uint> m_oFollowPointArrivalRecord = new Dictionary<uint, uint>();
                                   // 记录追击点召唤Boss次数TID->count

        private int m_nDoorChangeTick = Environment.TickCount;         // 场景开始处理门状态改变的时间

        private int m_nWaitBeforeEndTime;
        /// <summary>
        /// The field initializer gives a usable instance before Init. Init replaces it with a fresh
        /// one, so each Init starts with an empty buffer. GetBufferCount() == 0 means no unit is
        /// waiting to be added.
        /// </summary>
        private CAddUnitTimer m_pAddUnitTimer = new CAddUnitTimer();
        /// <summary>
        /// Holds the CDoorChangeEvent objects queued by CloseDoor and OpenDoor, and is ticked by
        /// TimerMgr once Init registers it.
        /// </summary>
        private CDoorChangeTimer m_pDoorChangeTimer = new CDoorChangeTimer();
        /// <summary>
        /// -1 means the battle clock is running. Any value of 0 or more is returned unchanged by
        /// GetRemainTime in place of the timer's reading.
        /// </summary>
        public int m_nStopSceneTime = -1;               // 战斗时间停止的时刻
        /// <summary>
        /// Keyed by RoleItem.ID, not by unit ID, so every unit sharing a role item adds to the same
        /// counter.
        /// </summary>
        private Dictionary<uint, uint> m_oReachPointCount = new Dictionary<uint,uint>();

		private bool m_bMissionStart = false;
		public bool MissionStart
		{
			get{
				return m_bMissionStart;
			}
			set
			{
				// The protocol is sent only on a false-to-true change in an online scene.
				// Short-circuit evaluation means IsOnlineScene, which throws for unknown map
				// types, is reached only on that change. Setting the flag to false never sends
				// anything.
				if(value == true && m_bMissionStart == false && IsOnlineScene)
				{
					PtcC2GNtf_SetMissionStart proto = new PtcC2GNtf_SetMissionStart();
					Core.SendProtocol(proto);
				}
				m_bMissionStart = value;
			}
		}
		
        public int WaitBeforeEndTime
        {
            get { return m_nWaitBeforeEndTime; }
            set { m_nWaitBeforeEndTime = value; }
        }

        public int DoorChangeTick { get { return m_nDoorChangeTick; } }
        public int m_nFirstAiTick = Environment.TickCount;
        public CGeometry2D.CPoint m_oLastDeadPos = new CGeometry2D.CPoint();

        public CScene(ulong qwSceneID)
        {
            // The battle statistics object is created here, but Init is what calls its Init.
            m_qwSceneID = qwSceneID;
            m_bIsSceneTimeOut = false;
            m_oBattleStatisticalData = new BattleStatisticalData();
        }

        public Dictionary<uint, uint> HitByNpcCount { get { return m_oHitByNpcCount; } }

        public BattleStatisticalData BattleStatisticalData
        {
            get { return m_oBattleStatisticalData; }
        }

        /// <summary>
        /// 场景控制器属性
        /// </summary>
        public CSceneController SceneController
        {
            get { return m_pSceneController; }
        }

        public MapCfg MapCfg
        {
            get { return m_pMapCfg; }
        }

        public void RecordReachPoint(CUnit unit)
        {
            // A null unit is ignored, so callers may pass an unchecked lookup result.
            if (unit == null)
            {
                return;
            }
            // The first call for a role ID stores 1 and each later call adds 1, so three arrivals
            // read back as 3 through GetReachPointCount.
            if( m_oReachPointCount.ContainsKey(unit.RoleItem.ID) )
                m_oReachPointCount[unit.RoleItem.ID] ++;
            else
                m_oReachPointCount[unit.RoleItem.ID] = 1;
        }

        public uint GetReachPointCount(uint roleID)
        {
            // Role IDs never recorded read as 0 rather than throwing.
            if (m_oReachPointCount.ContainsKey(roleID))
                return m_oReachPointCount[roleID];
            return 0;
        }
        
        /// <summary>
        /// 战斗赢了，把所有AI改为赢时的状态
        /// </summary>
        public void ChangeAllAi()
        {
            // Only units with an AI manager are touched; units without one keep their current
            // state.
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                if (kv.Value.UnitAiMgr != null)
                {
                    // Units owned by the local account switch to their win behaviour. Every other
                    // unit, such as enemy units, just stops.
                    if (kv.Value.AccountID == Core.Account.GetAccountID())
                    {
                        kv.Value.UnitAiMgr.OnWin();
                    }
                    else
                    {
                        kv.Value.UnitAiMgr.StopAnything();
                    }
                }
            }
        }

        /// <summary>
        /// 停止场景内所有单位的AI
        /// </summary>
        public void StopAllAi()
        {
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                if (kv.Value.UnitAiMgr != null)
                {
                    kv.Value.UnitAiMgr.StopAnything();
                }
            }

        }

        /// <summary>
        /// 停止所有NPC的移动.
        /// </summary>
        public void StopAllNpcMove()
        {
            // Despite the method name, this covers every unit in the dictionary, heroes included.
            // The skill stop is skipped for units without an AI manager, but every unit's path
            // movement is stopped.
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                // 杀怪了，技能也停止
                if (kv.Value != null && kv.Value.UnitAiMgr != null)
                {
                    kv.Value.UnitAiMgr.StopSkillImmediately();
                }
				
                Core.PathMgr.StopMove(kv.Value, true);
            }
        }
        
        public List<CUnit> GetAllBattleNpc()
        {
            List<CUnit> vec = new List<CUnit>();
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                CUnit poUnit = kv.Value;
                // Dead units are skipped. Only units whose NpcType, cast to int, lies in the
                // inclusive range 1 to 3 count as battle NPCs.
                if (poUnit.UnitState != EUnitState.EUS_DEAD && 1 <= (int)poUnit.NpcType && (int)poUnit.NpcType <= 3)
                {
                    vec.Add(poUnit);
                }
            }
            return vec;
        }
        /// <summary>
        /// 杀掉所有NPC
        /// </summary>
        public void KillAllNpc()
        {
            List<CUnit> npcList = GetAllBattleNpc();
            CUnit hero = Core.Account.CurHero;

            for (int i = 0; i < npcList.Count; i++)
            {
                CUnit npc = npcList[i];
                // With a current hero, only NPCs in an opposite relation to it are killed. With no
                // hero, every living battle NPC is killed.
                if (hero != null && hero.GetRelation(npc) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    continue;

                DamageRecorder recorder = npc.GetComponent(EUnitComponentType.DamageRecorder) as DamageRecorder;
                if (recorder != null)
                {
                    // Clearing the last attacker means the death snapshot taken by
                    // _SaveDeadUnitData records IsKilled as true but does not credit the kill to
                    // the local account.
                    recorder.LastAttackerAccountID = 0;
                }
                IAttributes atts = npc.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                // HP is written directly to 0 with no damage pass. The FlyingBodyMessage posted
                // next, from the current hero to the NPC, is what carries the death on through the
                // message dispatcher.
                atts[EAttribute.ATTR_HP] = 0;
                Message message = new FlyingBodyMessage(Core.Account.CurHero, npc); 
                Core.MessageDispatcher.PostMessage(message);
            }
        }

        /// <summary>
        /// 获取剩余时间：毫秒
        /// -1 提示设置无定时
        ///  0  时间已到，停止倒数
        /// </summary>
        public int GetRemainTime()
        {
            // Once timed out this returns 0; without a keep timer it returns -1, meaning no time
            // limit.
            if(IsSceneTimeOut)
                return 0;
            // Checks run in a fixed order: timed out gives 0, no keep timer gives -1, a frozen
            // stop time is returned as-is, and only then is the live timer read.
            if(m_oSceneKeepTimer == null)
                return -1;
            if (m_nStopSceneTime >= 0)
                return m_nStopSceneTime;
            // While the timer's next trigger time is above the keep time, the reported value is
            // capped. For example, with a 90-second keep time and a next trigger of 95000 ms,
            // 90000 is reported. Guild boss maps are exempt from the cap and report the raw value.
            uint nextTime = Core.TimerMgr.GetNextTriggerTime(m_oSceneKeepTimer);
            if (this.MapCfg.MapType != EMapType.EMT_GUILD_BOSS &&
                nextTime > m_pMapCfg.m_dwKeepTime * 1000)
                return (int)m_pMapCfg.m_dwKeepTime * 1000;
            return (int)nextTime;
        }
        
        public void StopSceneKeepPost()
        {
            // Calls StopPost on the keep timer without killing it, and does nothing when the map
            // has no time limit.
            if (m_oSceneKeepTimer != null)
            {
                m_oSceneKeepTimer.StopPost();
            }
        }

        public bool Init(ushort wMapID)
        {
			//初始化场景
			m_pMapCfg = Core.MapTableMgr.GetMap(wMapID);
			// An unknown map ID fails before any shared state changes.
			if(m_pMapCfg == null)
			{
				return false;
			}
			// Map 1 returns success after only loading its config. No path manager, block info,
			// controller or timers are set up for it, and SetMapData also returns early for it.
			if (wMapID == 1)
			{
				return true;
			}
			
			Core.PathMgr.Init();

			m_poBlockInfo = new CBlockInfo();

			// Resetting through the property sends no protocol, because the value is false.
			MissionStart = false;

			m_pMapItem = Core.GetMapItem(wMapID);
			// This failure comes after PathMgr.Init and after block info has been created, so that
			// state has already changed when false is returned.
			if (m_pMapItem == null)
			{
				return false;
			}

			// 初始化 BattleManager
			if (m_pMapCfg.MapType == EMapType.EMT_CAMPAIGN ||
				m_pMapCfg.MapType == EMapType.EMT_WUSHUANG ||
				m_pMapCfg.MapType == EMapType.EMT_ENCHOU ||
				m_pMapCfg.MapType == EMapType.EMT_DEFEND_KAIFENG ||
				m_pMapCfg.MapType == EMapType.EMT_HUNDREDS_TOWERS ||
				m_pMapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN
				)
			{
				// Room-style maps get a controller driven by the config's NPC waves and its
				// win-on-timeout flag.
				m_pSceneController = new CRoomSceneController(Core, this, m_pMapCfg.NpcWaves,m_pMapCfg.m_bWinOnTimeout);
			}
			else if (m_pMapCfg.m_eMapType == EMapType.EMT_OFFLINE_ARENA ||
				m_pMapCfg.m_eMapType == EMapType.EMT_ZHENGBA ||
				m_pMapCfg.MapType == EMapType.EMT_TAOHUA ||
				m_pMapCfg.MapType == EMapType.EMT_ONLINE_ARENA ||
				m_pMapCfg.MapType == EMapType.EMT_REAL_ARENA ||
				m_pMapCfg.MapType == EMapType.EMT_REAL_ZHENGBA ||
				m_pMapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS ||
				m_pMapCfg.MapType == EMapType.EMT_GUILD_BOSS
				)
			{
				// Arena-style maps and guild boss maps share the arena controller. Every other map
				// type leaves m_pSceneController null.
				m_pSceneController = new CArenaSceneController(Core, this);
			}
			if (m_pMapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN)
			{
				// Online campaign maps switch the auto-play state to EAPS_NOAI.
				Core.SetCurAiState(EAutoPlayState.EAPS_NOAI);
				
			}

            m_oBattleStatisticalData.Init();
            
            // The keep timer is created only when the map has a keep time; otherwise GetRemainTime
            // returns -1.
            if (m_pMapCfg.m_dwKeepTime > 0)
            {
                // The last argument adds the fight start time to the keep time. For example, a
                // 5-second start and a 90-second keep time give 95000, while the interval is 90000
                // and the count is 1.
                m_oSceneKeepTimer = new CSceneKeepTimer();
                //客户端进入战斗(准备界面结束之后计时)
                Core.TimerMgr.SetTimer(
                    m_oSceneKeepTimer,
                    "m_oSceneKeepTimer",
                    m_pMapCfg.m_dwKeepTime * 1000,
                    1,
                    this.MapCfg.m_wFightStartTime * 1000u + m_pMapCfg.m_dwKeepTime * 1000u
                    );
            }

            m_pAddUnitTimer = new CAddUnitTimer();
            // Units queued through AddUnit are released by this timer every 200 ms, and door
            // events by the door timer every 100 ms. Both are given a very large repeat count and
            // run until UnInit kills them.
            Core.TimerMgr.SetTimer(m_pAddUnitTimer, "m_pAddUnitTimer", 200, 268435455u, 0u);

            m_pDoorChangeTimer = new CDoorChangeTimer();
            Core.TimerMgr.SetTimer(m_pDoorChangeTimer, "m_pDoorChangeTimer", 100, 268435455u, 0u);

			return true;	
        }

        public void UnInit()
        {
            // Teardown runs in order: skills are unloaded, the per-tick timers are killed, the
            // controller is shut down, and the path manager is released, all before the units are
            // removed.
            Core.SkillManager.UnloadAllSkills();
            if (m_pAddUnitTimer != null)
            {
                Core.TimerMgr.KillTimer(m_pAddUnitTimer);
            }

            if (m_pDoorChangeTimer != null)
            {
                Core.TimerMgr.KillTimer(m_pDoorChangeTimer);
            }

            if (m_pSceneController != null)
            {
                m_pSceneController.UnInit();
            }
            
            Core.PathMgr.UnInit();

            // The IDs are copied first because RemoveUnit deletes from m_oMapID2Unit. Removing
            // entries while enumerating the dictionary directly would throw.
            List<uint> idList = new List<uint>();
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                idList.Add(kv.Key);
            }
            for (int i = 0; i < idList.Count; i++)
            {
                RemoveUnit(idList[i],-500);
            }

            if (m_oSceneKeepTimer != null)
            {
                // Killed last and set back to null, so after UnInit GetRemainTime reports -1
                // unless IsSceneTimeOut is still set.
                Core.TimerMgr.KillTimer(m_oSceneKeepTimer);
                m_oSceneKeepTimer = null;
            }
        }

        public void LoadSkills()
        {
            // Loads the combined skill set from GetAllSkillID, which includes enemy skills. Each
            // ID is narrowed to ushort for LoadSkill.
            List<uint> skills = GetAllSkillID();
            for (int i = 0; i < skills.Count; ++i)
            {
                OBBENOR.CLogProcessor.Instance().LOG_DBG("Loading skill {0}", skills[i]);
                Core.SkillManager.LoadSkill((ushort)skills[i]);
            }
        }

        public ushort MapID
        {
            // Reads 0 before Init has loaded a config.
            get { return m_pMapCfg == null ? (ushort)0 : m_pMapCfg.ID; }
        }

        public CUnit GetUnit(uint dwUnitID)
        {
            CUnit poUnit = null;
            // Unknown IDs give null; callers such as IsExist rely on this.
            if (!m_oMapID2Unit.TryGetValue(dwUnitID, out poUnit))
            {
                return null;
            }
            return poUnit;
        }

        public bool IsNpcAllCreate()
        {
            // False before any add-unit timer exists. True once the timer's buffer of delayed
            // units is empty.
            if (m_pAddUnitTimer == null) return false;
            return m_pAddUnitTimer.GetBufferCount() == 0;
        }
        
        public bool RealAddUnit(CUnit oUnit, FloatVector3 oVector3, float fFaceTo)
        {         
            // Null units and IDs already present are rejected with false, and the scene is left
            // unchanged.
            if (oUnit == null)
            {
                return false;
            }
            if (m_oMapID2Unit.ContainsKey(oUnit.UnitID))
            {
                return false;
            }
            // The unit is registered before OnEnterScene and before the new-unit event, so code
            // reacting to either can already find it with GetUnit.
            m_oMapID2Unit[oUnit.UnitID] = oUnit;
            if (oUnit.UnitType == EUnitType.EUT_HERO)
            {
                m_oVecHero.Add(oUnit);
            }
            // Birth position and current position start out equal. Later movement changes only
            // Position, so BirthPos keeps the spawn point.
            oUnit.BirthPos.m_fX = oVector3.m_fX;
            oUnit.BirthPos.m_fY = oVector3.m_fY;
            oUnit.BirthPos.m_fZ = oVector3.m_fZ;
            oUnit.Position.Coordinate.m_fX = oVector3.m_fX;
            oUnit.Position.Coordinate.m_fY = oVector3.m_fY;
            oUnit.Position.Coordinate.m_fZ = oVector3.m_fZ;
            oUnit.Position.FaceTo = fFaceTo;
            oUnit.OnEnterScene();
            CNewUnitEvent oNewUnitEvent = new CNewUnitEvent(oUnit);
            Core.EventHandler.PostEvent(oNewUnitEvent);
            if (oUnit.UnitType == EUnitType.EUT_NPC)
            {
                Attributes atts = oUnit.GetComponent(EUnitComponentType.Attribute) as Attributes;
            }
            return true;
        }

        /// <summary>
        /// 增加一个单位到当前场景中
        /// </summary>
		public bool AddUnit(CUnit oUnit, FloatVector3 oVector3, float fFaceTo, bool immediately = false)
        {
            // Once the buffer has drained, every add is forced to be immediate. Deferral only
            // happens while earlier units are still queued, so a new unit cannot get ahead of
            // them.
            if (m_pAddUnitTimer.GetBufferCount() == 0)
            {
                immediately = true;
            }
            if (immediately)
            {
                return RealAddUnit(oUnit, oVector3, fFaceTo);
                
            }
            // 将新的NPC暂时放入延迟加入的表
            m_pAddUnitTimer.AddUnit(oUnit, oVector3, fFaceTo);
            // A queued unit is reported as added even though the null and duplicate checks run
            // later, when the timer calls RealAddUnit.
            return true;
        }



        public void SetSceneKeepTime(uint keepTime)
        {
            // Any existing timer is killed first, so only one keep timer is active.
            if (m_oSceneKeepTimer != null)
            {
                Core.TimerMgr.KillTimer(m_oSceneKeepTimer);
            }
            // Unlike Init, the delay here has no fight start offset. For example, keepTime 60
            // gives both an interval and a delay of 60000.
            m_oSceneKeepTimer = new CSceneKeepTimer();
            //客户端进入战斗(准备界面结束之后计时)
            Core.TimerMgr.SetTimer(
                m_oSceneKeepTimer,
                "m_oSceneKeepTimer",
                keepTime * 1000,
                1,
                keepTime * 1000
                );
        }

        public void ActivateUnit(uint unitID)
        {
            // Passes the unit ID to the add-unit timer's ActivateUnAddedNpc, which acts on units
            // it is still holding in its buffer.
            m_pAddUnitTimer.ActivateUnAddedNpc(unitID);
        }

        public void _OnNpcDie(CUnit unit)
        {
            // Takes a snapshot now, so the queries still work after RemoveUnit has taken the unit
            // out of the dictionary.
            m_oDeadNpcs.Add(_SaveDeadUnitData(unit));  
        }

        private DeadNpcData _SaveDeadUnitData(CUnit unit)
        {
            DeadNpcData data;
            data.Unit = unit;
            data.TemplateID = unit.UnitTemplate.ID;
            data.Buffs = new List<DeadNpcBuffData>();
            DamageRecorder recorder = unit.GetComponent(EUnitComponentType.DamageRecorder) as DamageRecorder;
            // A kill is credited to the player only when the damage recorder's last attacker is
            // the local account.
            if (recorder != null && 
                recorder.LastAttackerAccountID == Core.Account.GetAccountID())
            {
                data.KilledByPlayer = true;
            }
            else
            {
                data.KilledByPlayer = false;
            }
            // IsKilled depends only on whether a damage recorder exists, not on who attacked, so
            // it is at least as broad as KilledByPlayer.
            if (recorder != null)
            {
                data.IsKilled = true;
            }
            else
            {
                data.IsKilled = false;
            }
            BuffList list = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (list != null)
            {
                // Each buff's ID and level are copied at the moment of death, for
                // CheckNpcBuffWhenDie.
                foreach (core.buff.IBuffWrapper wrapper in list)
                {
                    DeadNpcBuffData buffData;
                    buffData.ID = wrapper.Buff.ID;
                    buffData.Level = wrapper.Level;
                    data.Buffs.Add(buffData);
                }
            }
            return data;
        }

        public bool RecordFollowPointArrival(CUnit unit)
        {
            // The first arrival of a template stores 0 and each later arrival adds 1, so three
            // arrivals read back as 2.
            if (m_oFollowPointArrivalRecord.ContainsKey(unit.UnitTemplate.ID))
            {
                m_oFollowPointArrivalRecord[unit.UnitTemplate.ID] += 1;
            }
            else
            {
                m_oFollowPointArrivalRecord.Add(unit.UnitTemplate.ID, 0);
            }
            return true;
        }

        public uint GetFollowPointArrivalCount(uint npcTID)
        {
            if (m_oFollowPointArrivalRecord.ContainsKey(npcTID))
            {
                return m_oFollowPointArrivalRecord[npcTID];
            }
            return 0;
        }

        public uint GetFollowPointArrivalCount()
        {
            uint count = 0;
            // Sums the counters of all templates, so it gives 0 when none has been recorded.
            foreach (var elem in m_oFollowPointArrivalRecord.Values)
            {
                count += elem;
            }
            return count;
        }

        public uint GetHitByNpcCount(uint npcTID)
        {
            if (m_oHitByNpcCount.ContainsKey(npcTID))
            {
                return m_oHitByNpcCount[npcTID];
            }
            return 0;
        }

        public bool CheckNpcBuffWhenDie(uint npcTID, ushort buffID, ushort buffLevel)
        {
            // Only the first dead record with a matching template is examined. If that one lacks
            // the buff and level, the result is false even if a later death had it.
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                if (npcTID == data.TemplateID)
                {
                    for (int j = 0; j < data.Buffs.Count; ++j)
                    {
                        DeadNpcBuffData buffData = data.Buffs[j];
                        if (buffID == buffData.ID && buffLevel == buffData.Level)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return false;
        }

        public bool CheckNpcHP(uint npcTID, int hpThreshold)
        {
            var values = m_oMapID2Unit.Values;
            foreach (var npc in values)
            {
                // Only the first unit with the template, in ascending unit ID order, is tested.
                if (npc.UnitTemplate.ID == npcTID)
                {
                    IAttributes atts = npc.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                    // The percentage is computed as an integer. For example, 450 HP of 1000 gives
                    // 45, so a threshold of 50 returns false and a threshold of 45 returns true.
                    uint hpPercent = (uint)(atts[EAttribute.ATTR_HP] * 100 / atts[EAttribute.ATTR_MAX_HP]);
                    if (hpPercent >= hpThreshold)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取npcTID所代表的NPC的死亡计数
        /// </summary>
        /// <param name="npcTID"></param>
        /// <param name="isByPlayer">是否算上敌方NPC会自己死(被玩家方的NPC弄死)的情况</param>
        /// <returns></returns>
        public uint GetKilledNpcCount(uint npcTID, bool isByPlayer = true)
        {
            // With isByPlayer true, only deaths credited to the local account count. With false,
            // any death with a damage recorder counts, such as an enemy killed by an allied NPC.
            uint count = 0;
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                if (isByPlayer)
                {
                    if (data.TemplateID == npcTID && data.KilledByPlayer)
                    {
                        count++;
                    }
                }
                else
                {
                    if (data.TemplateID == npcTID && data.IsKilled)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Same rule as the template overload, applied across every recorded death.
        /// </summary>
        public uint GetKilledNpcCount(bool isByPlayer = true)
        {
            uint count = 0;
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                if (isByPlayer)
                {
                    if (data.KilledByPlayer)
                    {
                        count++;
                    }
                }
                else
                {
                    if (data.IsKilled)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        public bool IsUnitKilledByPlayer(uint unitID)
        {
            uint count = 0;
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                // Matches on unit ID, so it answers for one specific unit rather than for a
                // template.
                if (data.Unit.UnitID == unitID && data.KilledByPlayer)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckNpcKilledByPlayer(uint npcTID)
        {
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                // The earliest recorded death of the template alone decides the answer.
                if (data.TemplateID == npcTID)
                {
                    return data.KilledByPlayer;
                }
            }
            return false;
        }

        public bool CheckNpcSurvival(uint npcTID)
        {
            var values = m_oMapID2Unit.Values;
            foreach (var npc in values)
            {
                // Presence in the dictionary counts as survival whatever UnitState says, so a dead
                // unit still counts until RemoveUnit takes it out.
                if (npc.UnitTemplate.ID == npcTID)
                {
                    return true;
                }
            }
            return false;
        }

        public bool RemoveUnit(uint dwUnitID, int aniID = -500)
        {
            CUnit poUnit = null;
            // Unknown IDs are logged and give false, so a second removal of the same unit is
            // harmless.
            if (!m_oMapID2Unit.TryGetValue(dwUnitID, out poUnit))
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("scene.cs removeunit {0} null", dwUnitID);
                return false;
            }
            poUnit.Core.PathMgr.StopMove(poUnit, true);

            // 如果死亡，则停止其AI
            IAttributes atts = (IAttributes)poUnit.GetComponent(EUnitComponentType.Attribute);
            // A unit with 0 HP or less has all of its AI stopped. Every removed unit also has its
            // current skill cut off on the next step.
            if (atts[EAttribute.ATTR_HP] <= 0)
            {
                poUnit.UnitAiMgr.StopAnything();
            }

            // 杀怪了，技能也被停止
            poUnit.UnitAiMgr.StopSkillImmediately();

            OBBENOR.CLogProcessor.Instance().LOG_DBG("scene.cs removeunit {0} {1}", dwUnitID, poUnit.UnitType);
            // OnLeaveScene runs while the unit is still registered. The leave event is posted only
            // after removal and carries aniID and the role's DisappearSoon flag.
            poUnit.OnLeaveScene();
            m_oVecHero.Remove(poUnit);
            m_oMapID2Unit.Remove(dwUnitID);
            
            CUnitLeaveEvent oEvent1 = new CUnitLeaveEvent(poUnit, aniID, poUnit.RoleItem.DisappearSoon);
            Core.EventHandler.PostEvent(oEvent1);
            return true;
        }

        //检查一个圆之内有没有英雄
        public bool HasHeroInRange(CGeometry2D.CPoint sc, float r)
        {
            for (int i = 0; i < m_oVecHero.Count; ++i)
            {
                CUnit unit = m_oVecHero[i];
                // Uses a 2D distance from the hero's coordinate, and a hero exactly at radius r
                // counts as inside.
                double dist = CGeometry2D.Distance(sc, CGeometry2D.FloatV3ToPoint2(m_oVecHero[i].Position.Coordinate));
                float fDist = (float)dist;
                if (fDist <= r)
                {
                    return true;
                }
            }

            return false;
        }

        //---------------------- 关门 ------------------//
        public uint CloseDoor(double dPosX, double dPosY, double dWidth, double dHeight, double dAngle)
        {
            // The angle is flipped twice, so the event keeps the caller's angle while the block
            // uses 360 minus it. For example, an input of 30 gives an event angle of 30 and a
            // block angle of 330 degrees, converted to radians just below.
            dAngle = 360 - dAngle;
            CDoorChangeEvent oEvent = new CDoorChangeEvent(0, null, (float)dWidth, (float)dHeight);
            oEvent.X = (float)dPosX;
            oEvent.Y = (float)dPosY;
            oEvent.Angle = (float)(360 - dAngle);
            oEvent.IsClose = true;
            dAngle = dAngle * CGeometry2D.PI / 180;

            // Converts world coordinates into block space using the ground start values that
            // SetMapData passed to the block info, so SetMapData must have run first.
            dPosX -= m_poBlockInfo.m_fGroundStartX;
            dPosY -= m_poBlockInfo.m_fGroundStartZ;
            CMouldBlock mouldBlock = m_poDynamicblockproxy.CreateBoundBoxMouldBlock(dPosX, dPosY, dWidth, dHeight, dAngle);
            // The grid index is the local position times CoordXiShu, cast to short. For example,
            // world (12.5, 8) with ground start (10, 5) becomes local (2.5, 3), and with
            // CoordXiShu 2 that gives index (5, 6).
            uint nID = m_poDynamicblockproxy.AddMouldBlock(mouldBlock, 4,
                    4,
                    new CIndex((short)((dPosX) * m_poBlockInfo.CoordXiShu), (short)((dPosY) * m_poBlockInfo.CoordXiShu)));
            // The returned block ID is also the door ID, so the caller can later pass it to
            // OpenDoor.
            oEvent.DoorID = nID;
            m_pDoorChangeTimer.AddEvent(oEvent);
            return nID;
        }

        //---------------------- 开门 ------------------//
        public bool OpenDoor(uint dwBlockID)
        {
            bool rv = m_poDynamicblockproxy.ReleaseDynamicMouldBlock(dwBlockID);
            OBBENOR.CLogProcessor.Instance().LOG_DBG("reason {0}", rv.ToString());
            // The tick and the open event change only when the proxy actually released the block;
            // an unknown ID leaves both as they were.
            if (rv)
            {
                m_nDoorChangeTick = Environment.TickCount;
                CDoorChangeEvent oEvent = new CDoorChangeEvent(0, null, 0, 0);
                oEvent.IsClose = false;
                oEvent.DoorID = dwBlockID;
                m_pDoorChangeTimer.AddEvent(oEvent);
            }
            return rv;
        }

        // 检查场景中有没有这个单位
        public bool IsExist(CUnit poUnit)
        {
            // Matches on UnitID alone, so a different object with the same ID also reports true.
            CUnit poCheck = GetUnit(poUnit.UnitID);
            return (poCheck == null ? false : true);
        }

		public void SetMapData(bool[,] mapData, int gridNumPerMeter, float groundStartX, float groundLevelY, float groundStartZ)
        {            
            // Map 1 has no block info or controller, because Init stopped early for it.
            if (m_pMapCfg.ID == 1)
            {
                return;
            }

            // Fills the dynamic block proxy and the navigate proxy through out parameters. The
            // getters and door methods read those proxies afterwards.
            m_poBlockInfo.Init(Core, out m_poDynamicblockproxy, out m_poNavigateProxy, mapData, gridNumPerMeter, groundStartX, groundLevelY, groundStartZ);
            // The controller's Init runs only after the map data exists; its failure result
            // changes nothing here.
            if (!m_pSceneController.Init())
            {
                return;
            }
        }

        // 检查场景中有没有这个ID的单位
        public bool IsInScene(uint uID)
        {
            return m_oMapID2Unit.ContainsKey(uID);
        }

        // 更新所有单位的数据
        public void Update()
        {
            // SortedDictionary enumerates in ascending unit ID order, so units update in a fixed
            // order each tick.
            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                kv.Value.Update();
            }
        }

        public CNavigate GetNavigate()
        {
            return m_poNavigateProxy;
        }

        public CDynamicBlockProxy GetDynamicblockproxy()
        {
            return m_poDynamicblockproxy;
        }

        public CBlockInfo GetBlockInfo()
        {
            return m_poBlockInfo;
        }

        public ICollection<CUnit> GetAllUnits()
        {
            // Returns the dictionary's live value collection, not a copy, so it reflects later
            // adds and removals.
            return m_oMapID2Unit.Values;
        }


        public void PrintAllNpc()
        {

            foreach (KeyValuePair<uint, CUnit> kv in m_oMapID2Unit)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("unit {0} state {1}", kv.Key, kv.Value.UnitState);
            }
        }

        public void PrintAllDeadNpc()
        {
            for (int i = 0; i < m_oDeadNpcs.Count; ++i)
            {
                DeadNpcData data = m_oDeadNpcs[i];
                // Logs every recorded death, including units already removed from the scene.
                OBBENOR.CLogProcessor.Instance().LOG_INF("deadunit {0} ", data.Unit.UnitID);
			}
		}

        /// <summary>
        /// 检测所有怪物的配置文件的技能表,返回包含技能ID的List
        /// </summary>
        public List<uint> GetAllSkillID(bool skipEnemy = false)
        {
            // Returns null when the core has no scene. Lists are read from Core.Scene, not from
            // this instance.
            if (Core.Scene == null) return null;
            List<uint> skillIDList = new List<uint>();
            //不能在skipEnemy情况下直接访问SkillList，避免在镜像中运行时需访问不存在的资源。
            if (!skipEnemy)
            {
                // Map enemy skills are added first and without duplicate checks. Every later
                // source checks Contains before adding, so the cost grows with the square of the
                // list size.
                foreach (var kv in Core.Scene.MapCfg.EnemySkillList)
                {
                    skillIDList.Add(kv);
                }
            }
            
            //英雄的AI配置
            foreach (var mode in Core.Account.BattleHeros)
            {
                uint aiId = mode.RoleItem.AiCfgID;
                CAiCfg aiCfg = Core.AiCfgMgr.GetAiCfg(aiId);
                // Heroes whose AI config ID is 0, or whose config is missing, add no AI skills but
                // still add their castable, regular, normal and extra skills.
                if (aiId != 0 && aiCfg != null)
                {
                    //普通攻击，主动技能，一定要放到list里面
                    for (int i = 0; i < aiCfg.m_oVecMainSkillList.Count; i++)
                    {
                        for (int j = 0; j < aiCfg.m_oVecMainSkillList[i].Count; j ++)
                        {
                            if (!skillIDList.Contains(aiCfg.m_oVecMainSkillList[i][j]))
                            {
                                skillIDList.Add(aiCfg.m_oVecMainSkillList[i][j]);
                            }
                        }
                    }
                }
				//根据主将信息添加所有可释放技能
				List<ushort> heroSkillList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(mode.HeroInfo);
				foreach (ushort skillId in heroSkillList)
				{
					if (!skillIDList.Contains(skillId))
					{
						skillIDList.Add(skillId);
					}
				}
                //兼容老的roletable_client
                if (!skillIDList.Contains((uint)mode.RoleItem.RegularSkill))
                {
                    skillIDList.Add((uint)mode.RoleItem.RegularSkill);
                }
                foreach (var skill in mode.RoleItem.Skill)
                {
                    if (!skillIDList.Contains((uint)skill))
                    {
                        skillIDList.Add((uint)skill);
                    }
                }

                //兼容老的roletable_client
                foreach (var skill in mode.RoleItem.ExtraSkill)
                {
                    if (!skillIDList.Contains((uint)skill))
                    {
                        skillIDList.Add((uint)skill);
                    }
                }
            }

            // Without a controller, or when the controller is not an arena controller, only the
            // map list and the player's own heroes are included.
            if (SceneController == null) return skillIDList;
            //对于竞技场而言，需要考虑敌人技能
            CArenaSceneController arenaCtrl = SceneController as CArenaSceneController;
            // skipEnemy also suppresses both arena enemy sources below, not just the map enemy
            // list.
            if (arenaCtrl == null || skipEnemy) return skillIDList;
            //对方英雄的AI配置
            foreach (var npc in arenaCtrl.BattleHeros)
            {
                //普通攻击，主动技能，一定要放到list里面
                uint aiId = npc.RoleItem.AiCfgID;
                CAiCfg aiCfg = Core.AiCfgMgr.GetAiCfg(aiId);
                if (aiId != 0 && aiCfg != null)
                {
                    for (int i = 0; i < aiCfg.m_oVecMainSkillList.Count; i++)
                    {
                        for (int j = 0; j < aiCfg.m_oVecMainSkillList[i].Count; j++)
                        {
                            if (!skillIDList.Contains(aiCfg.m_oVecMainSkillList[i][j]))
                            {
                                skillIDList.Add(aiCfg.m_oVecMainSkillList[i][j]);
                            }
                        }
                    }
                }
				//根据主将信息添加所有可释放技能
				List<ushort> heroSkillList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(npc.HeroInfo);
				foreach (ushort skillId in heroSkillList)
				{
					if (!skillIDList.Contains(skillId))
					{
						skillIDList.Add(skillId);
					}
				}
                //兼容老的roletable_client
                if (!skillIDList.Contains((uint)npc.RoleItem.RegularSkill))
                {
                    skillIDList.Add((uint)npc.RoleItem.RegularSkill);
                }
                foreach (var skill in npc.RoleItem.Skill)
                {
                    if (!skillIDList.Contains((uint)skill))
                    {
                        skillIDList.Add((uint)skill);
                    }
                }

                //兼容老的roletable_client
                foreach (var skill in npc.RoleItem.ExtraSkill)
                {
                    if (!skillIDList.Contains((uint)skill))
                    {
                        skillIDList.Add((uint)skill);
                    }
                }
            }

            //敌方的2.5OnlineArena的设计
            foreach (var modeInfo in arenaCtrl.GetHeroTeamInfo())
            {
                // Team entries carry only a template ID, so the enemy's AI config and skills come
                // from the role table instead of a unit's RoleItem.
                RoleTableCfg enemy = Core.TableMgr.RoleTable.GetRoleTableCfg(modeInfo.m_dwTemplateID);

                //普通攻击，主动技能，一定要放到list里面
                uint aiId = enemy.m_dwAiCfgID;
                CAiCfg aiCfg = Core.AiCfgMgr.GetAiCfg(aiId);
                if (aiId != 0 && aiCfg != null)
                {
                    for (int i = 0; i < aiCfg.m_oVecMainSkillList.Count; i++)
                    {
                        for (int j = 0; j < aiCfg.m_oVecMainSkillList[i].Count; j++)
                        {
                            if (!skillIDList.Contains(aiCfg.m_oVecMainSkillList[i][j]))
                            {
                                skillIDList.Add(aiCfg.m_oVecMainSkillList[i][j]);
                            }
                        }
                    }
                }
				
				//根据主将信息添加所有可释放技能
				List<ushort> heroSkillList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(modeInfo);
				foreach (ushort skillId in heroSkillList)
				{
					if (!skillIDList.Contains(skillId))
					{
						skillIDList.Add(skillId);
					}
				}

                //兼容老的roletable_client
                if (!skillIDList.Contains((uint)enemy.m_nRegularSkill))
                {
                    skillIDList.Add((uint)enemy.m_nRegularSkill);
                }
                foreach (var skill in enemy.m_oSkill)
                {
                    if (!skillIDList.Contains((uint)skill))
                    {
                        skillIDList.Add((uint)skill);
                    }
                }

                //兼容老的roletable_client
                foreach (var skill in enemy.m_oExtraSkill)
                {
                    if (!skillIDList.Contains((uint)skill))
                    {
                        skillIDList.Add((uint)skill);
                    }
                }
            }

            return skillIDList;
        }

        public bool IsOnlineScene
        {
            get{
                // Online map types return true and offline ones false. EMT_COUNT and any unlisted
                // type throw, which also affects the MissionStart setter and IsOfflineScene.
                switch (m_pMapCfg.MapType)
                {
                    case EMapType.EMT_MAP_COPY: //副本
                    case EMapType.EMT_ONLINE_ARENA: //竞技场
					case EMapType.EMT_REAL_ARENA: //真的竞技场
					case EMapType.EMT_REAL_ZHENGBA: //真的争霸
                    case EMapType.EMT_ONLINE_CAMPAIGN: //世界争霸
                    case EMapType.EMT_GUILD_BOSS: //军团boss
					case EMapType.EMT_REAL_HUNDREDS_TOWERS: //真的百战千军
                        return true;
                    case EMapType.EMT_HOME:
                    case EMapType.EMT_CAMPAIGN: //战役
					case EMapType.EMT_OFFLINE_ARENA: //虚拟竞技场
                    case EMapType.EMT_WUSHUANG:
					case EMapType.EMT_WUSHUANG1:
					case EMapType.EMT_WUSHUANG2:
					case EMapType.EMT_ZHENGBA:
					case EMapType.EMT_ENCHOU:
					case EMapType.EMT_ENCHOU1:
					case EMapType.EMT_ENCHOU2:
					case EMapType.EMT_ENCHOU3:
					case EMapType.EMT_ENCHOU4:
					case EMapType.EMT_ENCHOU5:
					case EMapType.EMT_ENCHOU6:
					case EMapType.EMT_TAOHUA:
					case EMapType.EMT_HUNDREDS_TOWERS:
					case EMapType.EMT_DEFEND_KAIFENG:
                        return false;
                    case EMapType.EMT_COUNT:
                    default:
                        throw new Exception(string.Format("Unknown map type {0}", m_pMapCfg.MapType));
                }
            }
        }

        public bool IsOfflineScene
        {
            get{
                // Always the negation of IsOnlineScene, so it throws for the same unknown map
                // types.
                return !IsOnlineScene;
            }
        }
    }


}
