/*
 * A single component on the client's object holds the battle view; Instance points at it from
 * Awake until OnDestroy. Start calls Enter, which attaches the battle UI, builds each optional
 * widget only if its node exists, subscribes to core events and makes roles for the units already
 * in the scene. After that, the core's new-unit and leave events keep m_roles, m_npcList and
 * m_heroUIs in step. Unity's Update is forwarded to the explicit IState.Update. OnDestroy runs
 * Exit, which unsubscribes, unlinks each unit from its role and destroys the roles and both UIs.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;
using core.unit;
using core.skill;

namespace BRAVANIA
{
    /// <summary>
    /// The client side of a battle scene. EnterBattle (called from the scene-enter callback for
    /// any map but home) adds it to the client's object; it builds the battle UI
    /// (UI/Battle/UI_Battle), makes a Role for each unit the core puts into the scene and drops it
    /// when the unit leaves, and drives the player's input, the hero bars, the arrows and the
    /// chests every frame. The finish of the battle shows UI/Battle/UI_PveFinish with PveFinishUI.
    /// Leaving the scene (LeaveSceneCallback) removes it again.
    /// </summary>
    public class PVEState : MonoBehaviour, IState
    {
        /// <summary>
        /// OnDestroy clears this only while it still points at the dying component, so a newer
        /// instance is not lost.
        /// </summary>
        public static PVEState Instance = null;
        /// <summary>
        /// Seconds between refreshes of the current-hero panel; Enter reads it once when it builds
        /// the timer.
        /// </summary>
        public static float UI_Refresh_Interval = 0.5f;
        public static string BattleUIName = "UI/Battle/UI_Battle";
        public static string FinishUIName = "UI/Battle/UI_PveFinish";

        public GameObject BattleUI = null;
        public EHeroType CurrentPriorHero = EHeroType.EHERO_TYPE_INVALIDE;
        /// <summary>
        /// Awake stores here a CoreCallBack.LeaveScene delegate bound to OnLeaveScene.
        /// </summary>
        public object LeaveSceneCallback = null;

        /// <summary>
        /// m_npcList is a subset of m_roles. m_heroUIs gets one entry per hero unit that has a
        /// role, each with a null head icon.
        /// </summary>
        private readonly List<Role> m_npcList = new List<Role>();
        private readonly List<Role> m_roles = new List<Role>();
        private readonly List<HeroUI> m_heroUIs = new List<HeroUI>();
        private SkillButton m_skillButton = null;
        private CurHeroUI m_curHeroUI = null;
        private PveArrow m_arrow = null;
        private ChestMgr m_chestMgr = null;
        private GameObject m_finishUI = null;
        private PveUITimer m_refreshTimer = null;
        private bool m_isFinished = false;
        private BossControllerUI m_bossController = null;

        /// <summary>
        /// AddComponent runs Awake at once, so Instance is already set when this returns; Enter
        /// follows later in Start. A second call returns the existing instance and does not enter
        /// again.
        /// </summary>
        public static PVEState EnterBattle()
        {
            if (null == Instance)
            {
                Client.Instance.gameObject.AddComponent<PVEState>();
            }
            return Instance;
        }

        void Awake()
        {
            Instance = this;
            LeaveSceneCallback = new CoreCallBack.LeaveScene(OnLeaveScene);
        }

        void Start()
        {
            // Enter is left to Start, so it runs once, before this component's first Update.
            Enter();
        }

        void Update()
        {
            ((IState)this).Update();
        }

        void FixedUpdate()
        {
            ((IState)this).FixedUpdate();
        }

        /// <summary>
        /// Every destruction path passes through here, including the DestroyImmediate in
        /// OnLeaveScene, so the cleanup in Exit is never skipped.
        /// </summary>
        void OnDestroy()
        {
            Exit();
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public IEnumerable<Role> NPCList
        {
            get { return m_npcList; }
        }

        public List<Role> Roles
        {
            get { return m_roles; }
        }

        public MapCfg CurrentMapCfg
        {
            get
            {
                CCore core = CSingletonCore.Instance().Core;
                return null != core && null != core.Scene ? core.Scene.MapCfg : null;
            }
        }

        public void Enter()
        {
            m_isFinished = false;
            m_refreshTimer = new PveUITimer(UI_Refresh_Interval);
            // Without the battle UI, none of the widgets below are built. Their fields stay null,
            // the per-frame code skips them, and GetSkillButton returns null.
            BattleUI = Client.UIProxy.AttachtUI(BattleUIName, Client.Instance.UIRoot);
            if (null != BattleUI)
            {
                UserControl.Instance.Init(BattleUI.transform);
                Transform skill = BattleUI.transform.Find("Skill");
                m_skillButton = null != skill ? new SkillButton(skill.gameObject) : null;
                Transform info = BattleUI.transform.Find("Player_Info");
                if (null != info)
                {
                    m_curHeroUI = new CurHeroUI();
                    m_curHeroUI.Init(BattleUI.transform);
                }
                if (null != BattleUI.transform.Find("Indicator"))
                {
                    m_arrow = new PveArrow();
                    m_arrow.Initialize(BattleUI.transform);
                }
                if (null != BattleUI.transform.Find("Box"))
                {
                    m_chestMgr = new ChestMgr();
                    m_chestMgr.Initialize(BattleUI.transform);
                }
            }

            // A unit listed by GetAllUnits and also reported by EVENT_NEW_UNIT gets only one role,
            // because CreateRole returns early once ClientRole is set.
            CoreProxy.RegisterEventHandler(OnCoreEvent);
            CCore core = CSingletonCore.Instance().Core;
            // Only Scene is checked here, not the core itself.
            if (null != core.Scene)
            {
                foreach (CUnit unit in core.Scene.GetAllUnits())
                {
                    CreateRole(unit);
                }
            }
            // This runs after the roles exist because the team comes from m_heroUIs, which
            // CreateRole fills; any earlier, the boss controller would get an empty team.
            if (IsGuildBoss() && null != BattleUI)
            {
                List<CUnit> team = new List<CUnit>();
                foreach (HeroUI hero in m_heroUIs)
                {
                    team.Add(hero.Unit);
                }
                m_bossController = new BossControllerUI();
                m_bossController.Initialize(BattleUI.transform, team);
            }
        }

        void IState.Update()
        {
            // UserControl needs the hero it steers.
            if (null != UserControl.Instance.CurrentHero)
            {
                UserControl.Instance.Update();
            }
            if (null != m_bossController)
            {
                m_bossController.Update();
            }
            if (null != m_arrow && null != UserControl.Instance.CurrentHero)
            {
                m_arrow.UpdateArrow();
            }
            // On each tick the panel gets only the HeroUI whose unit is the steered hero's core
            // unit; the other heroes are not refreshed here.
            if (null != m_refreshTimer && m_refreshTimer.Update())
            {
                foreach (HeroUI hero in m_heroUIs)
                {
                    if (null != m_curHeroUI && null != UserControl.Instance.CurrentHero && hero.Unit == UserControl.Instance.CurrentHero.CoreUnit)
                    {
                        m_curHeroUI.Update(hero);
                    }
                }
            }
        }

        void IState.FixedUpdate()
        {
        }

        public void Exit()
        {
            // Exit is called from OnDestroy, so once the component is gone, core events stop
            // reaching it.
            CoreProxy.UnRegisterEventHandler(OnCoreEvent);
            foreach (Role role in m_roles)
            {
                if (null != role)
                {
                    if (null != role.CoreUnit)
                    {
                        // Both links are cut before Destroy, so the core no longer routes messages
                        // or events into a destroyed role. A later CreateRole can then build a
                        // fresh role for the same unit.
                        role.CoreUnit.ClientRole = null;
                        role.CoreUnit.OnEventHandler = null;
                    }
                    role.Destroy();
                }
            }
            m_roles.Clear();
            m_npcList.Clear();
            m_heroUIs.Clear();
            // With no current hero, the guards in IState.Update skip both input and the arrow.
            UserControl.Instance.CurrentHero = null;
            if (null != m_bossController)
            {
                m_bossController.Destroy();
                m_bossController = null;
            }
            if (null != m_arrow)
            {
                m_arrow.Destroy();
                m_arrow = null;
            }
            // The finish screen, if shown, is removed together with the battle UI.
            if (null != m_finishUI)
            {
                Destroy(m_finishUI);
                m_finishUI = null;
            }
            if (null != BattleUI)
            {
                Destroy(BattleUI);
                BattleUI = null;
            }
        }

        /// <summary>
        /// The views go at once: the next scene may be entered in the same frame, and its
        /// EnterBattle must not find this one.
        /// </summary>
        private void OnLeaveScene()
        {
            // DestroyImmediate runs OnDestroy, and so Exit and the Instance reset, before this
            // call returns.
            DestroyImmediate(this);
        }

        private void OnCoreEvent(CEvent poEvent)
        {
            // Only unit arrival and departure matter here; other event types are ignored.
            switch (poEvent.EventType)
            {
                case EEventType.EVENT_NEW_UNIT:
                    CreateRole(poEvent.Entity);
                    break;
                case EEventType.EVENT_UNIT_LEAVE:
                    RemoveRole(poEvent.Entity);
                    break;
            }
        }

        /// <summary>
        /// Loads the unit's role at its position, facing its way, and ties the two together: the
        /// core's messages reach the Role through ClientRole, its events through OnEventHandler.
        /// </summary>
        public Role CreateRole(CUnit unit)
        {
            // A null unit yields null, and an already linked unit yields its existing role. An
            // unlinked unit without RoleItem yields null, because its ClientRole is still null.
            if (null == unit || null != unit.ClientRole || null == unit.RoleItem)
            {
                return unit != null ? unit.ClientRole as Role : null;
            }
            // The core's X and Z become the 2D spawn position, and FaceTo is used as yaw in
            // degrees.
            Vector2 pos = new Vector2(unit.Position.Coordinate.m_fX, unit.Position.Coordinate.m_fZ);
            Role role = RoleLoader.Instance.Load(unit.RoleItem, pos, Quaternion.Euler(0, unit.Position.FaceTo, 0));
            if (null == role)
            {
                return null;
            }
            role.CoreUnit = unit;
            role.RoleAttribute = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            role.UnitID = (int)unit.UnitID;
            unit.ClientRole = role;
            unit.AddHandler(role.HandleEvent);
            m_roles.Add(role);
            // Units that are neither NPCs nor heroes are tracked only in m_roles.
            if (unit.UnitType == EUnitType.EUT_NPC)
            {
                m_npcList.Add(role);
            }
            else if (unit.UnitType == EUnitType.EUT_HERO)
            {
                m_heroUIs.Add(new HeroUI(unit, null));
                // The account's current hero becomes the steered hero as soon as its role exists.
                if (unit == unit.Core.Account.CurHero)
                {
                    UserControl.Instance.CurrentHero = role;
                }
            }
            return role;
        }

        public void RemoveRole(CUnit unit)
        {
            // Units with no role, or a ClientRole that is not a Role, are ignored.
            Role role = null != unit ? unit.ClientRole as Role : null;
            if (null == role)
            {
                return;
            }
            unit.ClientRole = null;
            m_roles.Remove(role);
            m_npcList.Remove(role);
            // Every HeroUI entry for this unit is removed, not just the first one.
            m_heroUIs.RemoveAll((h) => h.Unit == unit);
            if (null != m_arrow)
            {
                m_arrow.RemoveMonsterArrow(role);
            }
            // Destroy receives Role.FlyEndTime for a unit its attributes report dead, and 0
            // otherwise; a role without attributes counts as alive.
            role.Destroy(role.RoleAttribute != null && role.RoleAttribute.IsDead ? Role.FlyEndTime : 0f);
        }

        public SkillButton GetSkillButton()
        {
            return m_skillButton;
        }

        public bool IsPVPMap()
        {
            // With no scene or no map config, the battle counts as neither PVP, operated nor guild
            // boss.
            MapCfg map = CurrentMapCfg;
            if (null == map)
            {
                return false;
            }
            switch (map.MapType)
            {
                case EMapType.EMT_OFFLINE_ARENA:
                case EMapType.EMT_ONLINE_ARENA:
                case EMapType.EMT_REAL_ARENA:
                case EMapType.EMT_ZHENGBA:
                case EMapType.EMT_REAL_ZHENGBA:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps where the player steers the hero; the offline arena fights on its own.
        /// </summary>
        public bool IsOperateMap()
        {
            MapCfg map = CurrentMapCfg;
            return null != map && map.MapType != EMapType.EMT_OFFLINE_ARENA;
        }

        public bool IsGuildBoss()
        {
            MapCfg map = CurrentMapCfg;
            return null != map && map.MapType == EMapType.EMT_GUILD_BOSS;
        }

        public void ShowTip(object text)
        {
            Client.UIProxy.ShowTip(MultiLang.GetText(null != text ? text.ToString() : string.Empty), 2f);
        }

        public void ShowNextGroup(object index)
        {
            // The key is the format string itself; GetTextF looks it up and then fills {0} with
            // index, so any translation must keep {0}.
            Client.UIProxy.ShowTip(MultiLang.GetTextF("第{0}波", index), 2f);
        }

        public void ShowCombo(SkillHitComboMessage msg)
        {
            // The combo counter changes only for hits cast by the steered hero.
            if (null != UserControl.Instance.CurrentHero && msg.Caster == UserControl.Instance.CurrentHero.CoreUnit && null != BattleUI)
            {
                Transform combo = BattleUI.transform.Find("Combo/Number");
                if (null != combo)
                {
                    Client.UIProxy.SetLabelText(combo.gameObject, msg.HitCombo.ToString());
                }
            }
        }

        public void ShowDeadMyselfTip(Role role)
        {
            if (null != role && role == UserControl.Instance.CurrentHero)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("英雄陣亡"), 2f);
            }
        }

        /// <summary>
        /// A boss drops the battle's loot as chests where it fell.
        /// </summary>
        public void ShowDrop(Role role, ENpcType npcType, Vector3 position)
        {
            if (npcType != ENpcType.ENT_BOSS || null == m_chestMgr)
            {
                return;
            }
            CCore core = CSingletonCore.Instance().Core;
            // The drop is looked up by the current map's ID, and each item entry becomes one chest
            // at the boss's position; three items give three chests.
            BattleDropInfo drop = core.GetBattleDrop(core.Scene.MapCfg.ID);
            if (null == drop)
            {
                return;
            }
            foreach (ItemChangeInfo item in drop.m_oItems)
            {
                m_chestMgr.AddChest(position, item.m_dwItemID);
            }
        }

        public void TriggerHealFx(CUnit patient)
        {
            if (null == patient)
            {
                return;
            }
            Role role = patient.ClientRole as Role;
            if (null != role && null != role.HUD)
            {
                role.HUD.PopFx("Fx/Common/Buff/FX_Common_heal");
            }
        }

        /// <summary>
        /// The battle is over: input stops.
        /// </summary>
        public void FinishCampaign(bool isSuccess)
        {
            // After this, IsFinished reports true until Enter resets it.
            m_isFinished = true;
            UserControl.Instance.Enable = false;
        }

        public bool IsFinished
        {
            get { return m_isFinished; }
        }

        public void ShowFinishPresentation(bool isSuccess)
        {
            // On a loss, or with no steered hero, nothing is played.
            if (isSuccess && null != UserControl.Instance.CurrentHero)
            {
                UserControl.Instance.CurrentHero.Win();
            }
        }

        public void ShowFinishUI(bool isSuccess)
        {
            // The screen is kept in m_finishUI so Exit destroys it with the battle.
            m_finishUI = Client.UIProxy.AttachtUI(FinishUIName, Client.Instance.UIRoot);
            if (null == m_finishUI)
            {
                return;
            }
            Logger.Log("Finish screen: {0}", isSuccess ? "won" : "lost");
            PveFinishUI finish = m_finishUI.AddComponent<PveFinishUI>();
            finish.IsSuccessed = isSuccess;
        }

        public void ChangeHero(object newHeroID, object isPlayer, bool isChain)
        {
            // The steered hero follows the core's Account.CurHero and switches only when that unit
            // already has a Role.
            CCore core = CSingletonCore.Instance().Core;
            CUnit hero = core.Account.CurHero;
            if (null != hero && hero.ClientRole is Role)
            {
                UserControl.Instance.CurrentHero = (Role)hero.ClientRole;
            }
        }

        public void NotifyBossControllerUnitDead(UnitDiedMessage msg)
        {
            // Only guild boss battles create m_bossController, so other maps skip this.
            if (null != m_bossController)
            {
                m_bossController.OnUnitDead(msg);
            }
        }
    }
}
