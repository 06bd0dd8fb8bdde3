/*
 * Runs a unit's auto-battle: it builds the list of skills the unit may cast, picks targets among
 * opposing units in the scene, chooses the next skill by cycling a configured combo with that list
 * as fallback, and replays player input buffered during a skill once the skill ends or becomes
 * interruptible. The constructor or InitAsCreate fills the skill list; Init creates and starts the
 * "autoplay" AI, binds the stand-check timer and loads the AI config, and UnInit undoes the timer
 * and the AI. The skill callbacks share the buffer fields and LastBufferTick, and any buffered
 * action older than 500 ticks is ignored.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
/// <summary>
/// 自动战斗AI属性
/// </summary>
public class CAutoPlayAiCtrl : CAiCtrlBase
{
    /// <summary>
    /// When true, the skill list built at construction skips non-regular skills, so only regular
    /// skills are added unless the fallback path runs.
    /// </summary>
    private bool m_bOnlyCastGeneralSkill;
    /// <summary>
    /// 仅仅只释放通用技能
    /// </summary>
    public bool OnlyCastGeneralSkill
    {
        get { return m_bOnlyCastGeneralSkill; }
        set { m_bOnlyCastGeneralSkill = value; }
    }
	
    /// <summary>
    /// Filled with non-regular skills first, then regular ones; the fallback scan in GetNextSkill
    /// walks it in this order, so any castable non-regular skill is picked before a regular attack.
    /// </summary>
    private List<int> m_oSKillList = new List<int>(); //当前战斗技能列表

    private CAiCfg m_pAiCfg;          //AI配置
    /// <summary>
    /// Slot of the first combo row that GetNextSkill will try next; it wraps to 0 after the last
    /// slot.
    /// </summary>
    private int m_nCurSkillIndex;     //当前连招索引
    /// <summary>
    /// Slot of the skill GetNextSkill last returned; it is offered again while that skill has not
    /// been cast.
    /// </summary>
    private int m_nLastSkillIndex;    //上次连招索引

    /// <summary>
    /// 0 means no target; IsTargetDead treats 0 as dead, which makes the target pickers search
    /// again.
    /// </summary>
    private uint m_nTargetUnitID;   //长按目标
    /// <summary>
    /// Gets or sets the target unit ID.
    /// </summary>
    /// <value>The target unit ID.</value>
    public uint TargetUnitID
    {
        get { return m_nTargetUnitID; }
        set { m_nTargetUnitID = value; }
    }

    /// <summary>
    /// 0 means nothing is buffered; CastBufferSkill clears it after casting, and ChangeNextSkill
    /// sets it while dropping the other two buffers.
    /// </summary>
    private ushort m_wNextSkill;    //技能缓冲
    /// <summary>
    /// Gets or sets the next skill.
    /// </summary>
    /// <value>The next skill.</value>
    public ushort NextSkill
    {
        get { return m_wNextSkill; }
        set { m_wNextSkill = value; }
    }


    private CGeometry2D.CPoint m_oChargePoint = new CGeometry2D.CPoint(); //双击最后点击的坐标
    
    /// <summary>
    /// DoBufferCharge clears this before issuing the charge, so a buffered charge runs at most
    /// once.
    /// </summary>
    private bool m_bHasChargePoint;  //是否由双击缓冲蓄力
    /// <summary>
    /// 是否有蓄力位置
    /// <para/>取蓄力位置后，清除双击缓冲状态
    /// </summary>
    /// <value><c>true</c> if this instance has charge point; otherwise, <c>false</c>.</value>
    public bool HasChargePoint
    {
        get { return m_bHasChargePoint; }
        set { m_bHasChargePoint = value; }
    }

    /// <summary>
    /// 双击蓄力坐标
    /// </summary>
    /// <value>The charge point.</value>
    public CGeometry2D.CPoint ChargePoint
    {
        get { return m_oChargePoint; }
        set { m_oChargePoint = value; }
    }

    private CGeometry2D.CPoint m_oStartMovePoint = new CGeometry2D.CPoint();   //最后点击的坐标

    /// <summary>
    /// 是否有按住移动的位置
    /// <para/>取按住移动位置后，清除按住移动缓冲状态
    /// </summary>
    /// <value><c>true</c> if this instance has start move point; otherwise, <c>false</c>.</value>
    public bool HasStartMovePoint
    {
        get { return m_bHasStartMovePoint; }
        set { m_bHasStartMovePoint = value; }
    }

    private bool m_bHasStartMovePoint;  //是否由按住缓冲移动

    /// <summary>
    /// 按住移动坐标
    /// </summary>
    /// <value>The start move point.</value>
    public CGeometry2D.CPoint StartMovePoint
    {
        get { return m_oStartMovePoint; }
        set { m_oStartMovePoint = value; }
    }

    /// <summary>
    /// Each buffer replay compares Environment.TickCount minus this value against 500; an older
    /// buffer is skipped but left in place.
    /// </summary>
    private int m_nLastBufferTick;   //上次缓冲的Tick

    /// <summary>
    /// 上一次的缓冲时间
    /// <para/>当前时间 - 上次缓冲时间 将用于检查是否过时
    /// </summary>
    /// <value>The last buffer tick.</value>
    public int LastBufferTick
    {
        get { return m_nLastBufferTick; }
        set { m_nLastBufferTick = value; }
    }

    private bool m_bIsRegularSkill;    //记录是否是普通攻击
    /// <summary>
    /// 记录是否正在放普通攻击
    /// </summary>
    /// <value><c>true</c> if this instance is regular skill; otherwise, <c>false</c>.</value>
    public bool IsRegularSkill
    {
        get { return m_bIsRegularSkill; }
        set { m_bIsRegularSkill = value; }
    }

    /// <summary>
    /// Started by DoBufferStartMove, bound to this controller in Init and killed in UnInit.
    /// </summary>
    private CAutoPlayCheckStandTimer m_pCheckTimer = new CAutoPlayCheckStandTimer();

    /// <summary>
    /// Example: castable skills [regular 1, 5, 7] give [5, 7, 1], or [1] when bOnlyGeneral is true.
    /// If no ID resolves through SkillManager, the list falls back to RoleItem.Skill plus
    /// RoleItem.RegularSkill, or just RegularSkill when only general skills are allowed.
    /// </summary>
    public CAutoPlayAiCtrl(CUnit pUnit, bool bOnlyGeneral)
        : base(pUnit)
    {
        m_bOnlyCastGeneralSkill = bOnlyGeneral;

        m_oSKillList.Clear();
		
		List<ushort> skillList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(m_pUnit.HeroInfo);
		if ( !bOnlyGeneral )
		{
			for (int i = 0; i < skillList.Count; ++i)
			{
			    ushort nSkillID = skillList[i];
				// IDs that SkillManager cannot find are skipped in both passes.
				Skill sk = Core.SkillManager.Find(nSkillID);
		        if (sk != null)
			    {
				    if (sk.IsRegular)
					{
					    continue;
					}
					m_oSKillList.Add(nSkillID);
				}
			}
		}
		
		// This second pass runs whatever bOnlyGeneral is, appending regular skills after the
		// non-regular ones.
		for (int i = 0; i < skillList.Count; ++i)
		{
			ushort nSkillID = skillList[i];
			Skill sk = Core.SkillManager.Find(nSkillID);
			if ( sk != null )
			{
				if ( !sk.IsRegular )
				{
					continue;
				}
				m_oSKillList.Add(nSkillID);
			}
		}

        // Reached only when neither pass added anything, so the list is never left empty.
        if (m_oSKillList.Count == 0)
        {
            ////加载技能
            if (!bOnlyGeneral)
            {
                for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; ++i)
                {
                    m_oSKillList.Add(m_pUnit.RoleItem.Skill[i]);
                }
            }

            m_oSKillList.Add(m_pUnit.RoleItem.RegularSkill);
        }
    }

    /// <summary>
    /// Rebuilds the skill list exactly as the constructor does, reading the unit from m_pUnit.
    /// </summary>
    public void InitAsCreate(CUnit pUnit,bool bOnlyGeneral)
    {
        m_bOnlyCastGeneralSkill = bOnlyGeneral;

        m_oSKillList.Clear();
		
		List<ushort> skillList = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(m_pUnit.HeroInfo);
		if ( !bOnlyGeneral )
		{
			for (int i = 0; i < skillList.Count; ++i)
			{
			    ushort nSkillID = skillList[i];
				Skill sk = Core.SkillManager.Find(nSkillID);
		        if (sk != null)
			    {
				    if (sk.IsRegular)
					{
					    continue;
					}
					m_oSKillList.Add(nSkillID);
				}
			}
		}
		
		for (int i = 0; i < skillList.Count; ++i)
		{
			ushort nSkillID = skillList[i];
			Skill sk = Core.SkillManager.Find(nSkillID);
			if ( sk != null )
			{
				if ( !sk.IsRegular )
				{
					continue;
				}
				m_oSKillList.Add(nSkillID);
			}
		}

        if (m_oSKillList.Count == 0)
        {
            ////加载技能
            if (!bOnlyGeneral)
            {
                for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; ++i)
                {
                    m_oSKillList.Add(m_pUnit.RoleItem.Skill[i]);
                }
            }

            m_oSKillList.Add(m_pUnit.RoleItem.RegularSkill);
        }
    }

    /// <summary>
    /// 初始化AI控制器
    /// </summary>
    /// <returns></returns>
    public bool Init()
    {
        // The AI must be created before it can be started; on either failure Init returns false
        // before the timer is bound or the config loaded.
        if (!m_pUnit.UnitAiMgr.CreateAi("autoplay"))
        {
            return false;
        }

        if (!m_pUnit.UnitAiMgr.StartAi())
        {
            return false;
        }


        m_pCheckTimer.Bind(this);

        // The config may come back null, in which case GetNextSkill uses only the skill list.
        m_pAiCfg = m_pUnit.Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
        m_nCurSkillIndex = 0;
        return true;
    }

    /// <summary>
    /// 反初始化AI控制器
    /// </summary>
    public void UnInit()
    {
        // Kills the stand-check timer before removing the AI.
        Core.TimerMgr.KillTimer(m_pCheckTimer);
        m_pUnit.UnitAiMgr.RemoveAi();
    }

    /// <summary>
    /// 停止技能
    /// </summary>
    public void CancleSkill()
    {
        // Does nothing if the unit has no learned-skill component.
        core.skill.ILearnedSkill skillComponent = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;

        if (skillComponent != null)
        {
            skillComponent.CancelSkill();
        }
    }

    /// <summary>
    /// 选择新目标
    /// </summary>
    public void SelectNewTarget()
    {
        //重新索敌
        TargetUnitID = SelectClosestBattleNpc(false);
        // SelectClosestBattleNpc keeps the current target while it is alive, so this only changes
        // target when the old one is gone, then faces whatever was chosen.
        m_pUnit.UnitAiMgr.RotateBeforeCastSkill(TargetUnitID, false, false);
    }

    /// <summary>
    /// 目标已经死亡
    /// </summary>
    /// <param name="dwTargetUnitID">选中的目标ID</param>
    /// <returns>目标是否已死</returns>
    public bool IsTargetDead(uint dwTargetUnitID)
    {
        //目标无效
        if(dwTargetUnitID ==0)
        {
            // A target counts as dead when its ID is 0, there is no scene, or the scene has no
            // such unit; false is returned only for an existing unit whose attributes report it
            // alive.
            return true;
        }

        if(Core.Scene == null)
        {

            return true;
        }

        CUnit pTarget = Core.Scene.GetUnit(TargetUnitID);
        if(pTarget!=null)
        {
            core.unit.IAttributes pAttr = pTarget.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            //目标存在但是死了
            if (pAttr.IsDead)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 使用技能之前
    /// </summary>
    public void BeforeRealCastSkill()
    {
        //是否有目标
        if (TargetUnitID == 0)
        {
            //重新索敌
            SelectNewTarget();
            return;
        }
        //目标已经死亡
        if(Core.Scene != null && IsTargetDead(TargetUnitID))
        {
            SelectNewTarget();
            return;
        }
        if(!m_pUnit.UnitAiMgr.RotateBeforeCastSkill(TargetUnitID, false, false))
        {
            SelectNewTarget();
        }
    }

    /// <summary>
    /// 进行缓冲战斗技能
    /// <para/>缓冲技能都是长按预选的技能
    /// </summary>
    public void CastBufferSkill()
    {
        //是否有 技能
        if (NextSkill == 0)
        {
            return;
        }

        //获取当前时间
        int nCurTick = System.Environment.TickCount;
        //是否过时
        if (nCurTick - LastBufferTick > 500)
        {
            //技能过时，没有执行
            return;
        }

        //停下
        Core.PathMgr.StopMove(m_pUnit, true);

        //取消技能
        CancleSkill();

        //转向目标
        BeforeRealCastSkill();

        //释放技能
        CastSkill(NextSkill, TargetUnitID);

        //清除技能缓存
        NextSkill = 0;
    }


    /// <summary>
    /// 缓冲蓄力
    /// </summary>
    public void DoBufferCharge()
    {
        if (!HasChargePoint)
        {
            return;
        }

        //获取当前时间
        int nCurTick = System.Environment.TickCount;
        //是否过时
        if (nCurTick - LastBufferTick > 500)
        {
            //技能过时，没有执行
            return;
        }

        //停下
        Core.PathMgr.StopMove(m_pUnit, true);

        //取消技能
        CancleSkill();

        // Cleared before the request so a later callback in the same chain does not charge again.
        HasChargePoint = false;

        //执行蓄力
        Core.PathMgr.RequestDoubleClickCharge(m_pUnit, CGeometry2D.Point2ToFloatV3(ChargePoint));
        // Reports the double-click to AI listeners and posts a player-operate message.
        OnPlayerOperate(EMoveState.MOVE_STATE_DOUBLECLICK);
    }

    /// <summary>
    /// 缓冲按住
    /// </summary>
    public void DoBufferStartMove()
    {
        if (!HasStartMovePoint)
        {
            return;
        }

        //获取当前时间
        int nCurTick = System.Environment.TickCount;
        //是否过时
        if (nCurTick - LastBufferTick > 500)
        {
            //操作超时了
            return;
        }

        //停止技能
        CancleSkill();

        //停下
        Core.PathMgr.StopMove(m_pUnit, true);

        // The timer is only scheduled here; the move itself is left to the bound check timer.
        HasStartMovePoint = false;

        //检查是否站立
        Core.TimerMgr.SetTimer(m_pCheckTimer, "CAutoAttackAiCtrl::DoBufferStartMove, CheckStartMove timer", 10, 25, 0);
    }

    /// <summary>
    /// 选择最近的战斗单位
    /// </summary>
    /// <param name="needDeadUnit">是否需要死亡的单位</param>
    /// <returns>最近的战斗单位</returns>
    public uint SelectClosestBattleNpc(bool needDeadUnit = false)
    {
        // With no scene the target is reset to 0 and returned.
        if (Core.Scene == null)
        {
            m_nTargetUnitID = 0;
            return m_nTargetUnitID;
        }

        //检查原定目标
        if (!IsTargetDead(m_nTargetUnitID))
        {
            return m_nTargetUnitID;
        }

        CGeometry2D.CPoint curPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);

        // Holds the best distance found so far, despite its name; starting at 1e8 lets any real
        // distance replace it.
        float fBestAngle = 1e8f;
        uint nUnitID = 0;
        foreach (CUnit pUnit in Core.Scene.GetAllUnits())
        {
            //敌对关系
            if (m_pUnit.GetRelation(pUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
            {
                continue;
            }

            //死亡
            if (!needDeadUnit && pUnit.UnitState == EUnitState.EUS_DEAD)
            {
                continue;
            }

            //Ai没激活(不用打修门石)
            if (pUnit.UnitAiMgr.AiType == EAiType.EAT_NPC && pUnit.UnitAiMgr.NpcAiCtrl != null && !pUnit.UnitAiMgr.IsActivate)
            {
                continue;
            }

            //不攻击陷阱
            if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_TRAP)
            {
                continue;
            }

            //箭
            if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_BULLET)
            {
                continue;
            }

            // Units whose engine-side object is not yet initialised cannot be chosen.
            if (!pUnit.UnityHasInit)
            {
                continue;
            }

            CGeometry2D.CPoint point = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);
            float dis = (float)CGeometry2D.Distance(curPoint, point);
            //最近的怪物且不是优先攻击目标就是攻击的目标
            if(pUnit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
            {
                // The priority unit gets distance -1, which beats any real distance. Example:
                // enemies at 3 and 5 with the priority unit at 5 yield the priority unit.
                dis = -1;
            }

            if (dis < fBestAngle)
            {
                nUnitID = pUnit.UnitID;
                fBestAngle = dis;
            }
        }

        // Stays 0 when no unit passed the filters.
        m_nTargetUnitID = nUnitID;
        return nUnitID;
    }

    /// <summary>
    /// 选中特定范围内和当前朝向最近的目标
    /// </summary>
    /// <param name="fRange">range</param>
    /// <returns>select unit id</returns>
    public uint SelectClosestDirBattleNpcInRange(float fRange)
    {
        // Unlike SelectClosestBattleNpc, it always rescans, ignores NPC AI activation, and ranks
        // by angle rather than distance.
        if (Core.Scene == null)
        {
            m_nTargetUnitID = 0;
            return m_nTargetUnitID;
        }

        // Facing vector from the joystick angle; the line from the unit through curPoint + lineDis
        // is the reference for each candidate's angle.
        CGeometry2D.CPoint lineDis = CGeometry2D.GetFaceVecByAngle(m_pUnit.UnitAiMgr.JoyStickAngle);
        CGeometry2D.CPoint curPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);

        float fBestAngle = 1e8f;
        uint nUnitID = 0;
        foreach (CUnit pUnit in Core.Scene.GetAllUnits())
        {
            //敌对关系
            if (m_pUnit.GetRelation(pUnit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
            {
                continue;
            }

            //死亡
            if (pUnit.UnitState == EUnitState.EUS_DEAD)
            {
                continue;
            }

            //不攻击陷阱
            if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_TRAP)
            {
                continue;
            }

            //箭
            if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.NpcType == ENpcType.ENT_BULLET)
            {
                continue;
            }

            if (!pUnit.UnityHasInit)
            {
                continue;
            }

            CGeometry2D.CPoint pos = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);
            float angle = CGeometry2D.GetAngle(new CGeometry2D.CLine(curPoint, curPoint + lineDis), pos);
            float dis = (float)CGeometry2D.Distance(curPoint, pos);
            // The range test runs before the priority override, so a priority unit beyond fRange
            // is never picked.
            if(dis > fRange)
            {
                continue;
            }
            //要找最近的和人物朝向夹角最小的
            //最近的怪物
            if (pUnit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
            {
                // -1 beats any angle, so an in-range priority unit always wins.
                angle = -1;
            }

            if (angle < fBestAngle)
            {
                nUnitID = pUnit.UnitID;
                fBestAngle = angle;
            }
        }

        m_nTargetUnitID = nUnitID;
        return nUnitID;
    }

    /// <summary>
    /// 改变下一个技能
    /// </summary>
    /// <param name="skillID">skillID</param>
    public void ChangeNextSkill(ushort skillID)
    {
        // A new skill replaces any buffered charge or held-move; LastBufferTick is left for the
        // caller to set.
        NextSkill = skillID;

        if (HasChargePoint)
        {
            HasChargePoint = false;
        }

        if (HasStartMovePoint)
        {
            HasStartMovePoint = false;
        }
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    /// <param name="dwSkillID">技能唯一ID</param>
    /// <param name="dwTargetUnitID">选中单位</param>
    /// <returns>是否正确释放</returns>
    public bool CastSkill(UInt32 dwSkillID, UInt32 dwTargetUnitID)
    {
        core.skill.ILearnedSkill comp = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
        // Returns false without touching the AI state when the component refuses to start the
        // skill.
        core.process.CastSkillProcess process = comp.CastSkill((ushort)dwSkillID);
        if (process == null)
        {
            return false;
        }

        m_pUnit.UnitAiMgr.SkillProcess = process;
        // Marks the last combo slot as used so GetNextSkill moves on instead of offering it again.
        m_bHasCasted = true;

        return true;
    }

    /// <summary>
    /// Starts true so the first GetNextSkill call skips the retry and enters the combo loop.
    /// </summary>
    private bool m_bHasCasted = true;

    /// <summary>
    /// 判断某技能是否能施法
    /// </summary>
    /// <param name="skillID">skill id</param>
    /// <returns>是否可以施法</returns>
    public bool CanCastSkill(ushort skillID)
    {
        //通用技能? 连招?
        if (!m_oSKillList.Contains(skillID))
        {
            return false;
        }

        //不能移动
        if (!m_pUnit.CanMove)
        {
            return false;
        }

        core.skill.ILearnedSkill comp = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
        //CD中 or LVL<=0
        if (!comp.CanCast(skillID))
        {
            return false;
        }

        //专属技能
        if (comp != null && comp.ExclusiveSkill != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 找到下一个到技能
    /// </summary>
    /// <returns>找到下一个有效技能ID</returns>
    public int GetNextSkill()
    {
        //处理连招技能
        int i = 0;
		// Only the first row of the main skill list is used as the combo. Example with combo [A,
		// B, C] and slot 0: the loop sets last to 0, moves current to 1 and returns A if castable;
		// if A is not cast before the next call and is still castable, A is returned again,
		// otherwise B is tried.
		if (m_pAiCfg != null && m_pAiCfg.m_oVecMainSkillList.Count > 0)
		{
            if (!m_bHasCasted && CanCastSkill((ushort)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex]))
            {
                m_bHasCasted = false;
                return (int)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex];
            }
            // Each slot is tried at most once per call; a slot whose skill cannot be cast is
            // passed over, leaving current one step further on.
            for (i = 0; i < m_pAiCfg.m_oVecMainSkillList[0].Count; i++)
            {
                m_nLastSkillIndex = m_nCurSkillIndex;
                m_nCurSkillIndex++;
                if (m_nCurSkillIndex >= m_pAiCfg.m_oVecMainSkillList[0].Count)
                {
                    m_nCurSkillIndex = 0;
                }

                if (CanCastSkill((ushort)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex]))
                {
                    m_bHasCasted = false;
                    return (int)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex];
                }
            }
           
		}

        // The fallback returns the first castable listed skill without changing combo indexes or
        // m_bHasCasted; -1 means nothing can be cast.
        for (i = 0; i < m_oSKillList.Count; i++)
        {
            if (CanCastSkill((ushort)m_oSKillList[i]))
            {
                return m_oSKillList[i];
            }
        }

        return -1;
    }

    /// <summary>
    /// 有操作后停止战斗
    /// </summary>
    public void StopSKillAfterOperator()
    {
        //没有直接摇杆操作,什么都不干
        if (!m_pUnit.UnitAiMgr.HasJoyStick)
        {
            return;
        }

        //停下
        Core.PathMgr.StopMove(m_pUnit, true);

        //cancle
        CancleSkill();
    }

    /// <summary>
    /// 技能状态改变
    /// </summary>
    /// <param name="autoSteering">autoSteering</param>
    public void OnSkillStateChanged(bool autoSteering)
    {
        // Updates steering and fires both events before re-facing the AI target.
        m_pUnit.UnitAiMgr.AutoSteering = autoSteering;
        m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");

        m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");

        //朝向
        m_pUnit.UnitAiMgr.RotateBeforeCastSkill(m_pUnit.UnitAiMgr.GetAiTarget(), false, false);

        //缓冲技能

        if (m_pUnit.UnitAiMgr.CanInterruptible)
        {
            CastBufferSkill();
            DoBufferCharge();
            DoBufferStartMove();
            StopSKillAfterOperator();
        }
    }

    /// <summary>
    /// 检查单位是否死亡
    /// </summary>
    public void CheckUnitDead()
    {
        // Only fires the shared state-change event.
        m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
    }

    /// <summary>
    /// 可以移动
    /// </summary>
    public void OnCanMove()
    {
        core.skill.ILearnedSkill comp = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
        // While an exclusive skill is active, buffers replay only if it can be interrupted;
        // otherwise they always replay.
        if (comp != null && comp.ExclusiveSkill != null)
        {
            if (m_pUnit.UnitAiMgr.CanInterruptible)
            {
                CastBufferSkill();
                DoBufferCharge();
                DoBufferStartMove();
            }
            return;
        }
        else
        {
            CastBufferSkill();
            DoBufferCharge();
            DoBufferStartMove();
        }
    }

    /// <summary>
    /// 技能结束
    /// </summary>
    public void OnSkillEnd()
    {
        m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
        //冲锋类型技能结束停下来
        if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
        {
            Core.PathMgr.StopMove(m_pUnit, true);
        }

        CastBufferSkill();
        DoBufferCharge();
        DoBufferStartMove();
        // Reset after the buffers replay, ready for OnSkillStart of the next skill.
        IsRegularSkill = false;
    }

    /// <summary>
    /// 玩家操作
    /// </summary>
    /// <param name="ems">MoveState</param>
    public void OnPlayerOperate(EMoveState ems)
    {
        // The event always fires; the message is posted for every move state except standing.
        m_pUnit.UnitAiMgr.FireEvent("OnUserOperator");
        if (ems != EMoveState.MOVE_STATE_STAND)
        {
            core.message.Message msg = new core.unit.PlayerOperateMessage(m_pUnit, ems);

            m_pUnit.Core.MessageDispatcher.PostMessage(msg);
        }
    }

    /// <summary>
    /// 技能击中
    /// </summary>
    public void OnSkillHit()
    {
    }

    /// <summary>
    /// 技能开始
    /// </summary>
    /// <param name="isRegular">isRegular</param>
    public void OnSkillStart(bool isRegular)
    {
        // Read by the two check methods to decide whether the current skill may be stopped.
        m_bIsRegularSkill = isRegular;
    }

    /// <summary>
    /// check过程之前
    /// </summary>
    /// <returns></returns>
    public bool CheckSKillBeforeDoubleClick()
    {
        // Returns true only if the running skill was stopped: a regular attack that can be
        // interrupted is stopped at once, any other skill only while CastTimeLeft is nonzero.
        if (m_pUnit.UnitAiMgr.SkillProcess == null)
        {
            return false;
        }
		
		//收回攻击不能打断
		if(m_bIsRegularSkill && m_pUnit.UnitAiMgr.CanInterruptible)
		{
            return m_pUnit.UnitAiMgr.StopSkillImmediately();
		}
		

        if (m_pUnit.UnitAiMgr.SkillProcess.CastTimeLeft != 0)
        {
            if (m_pUnit.UnitAiMgr.StopSkillImmediately())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// check过程之前
    /// </summary>
    /// <returns>是否停止了自动战斗</returns>
    public bool CheckSkillBeforeCast()
    {
        // Unlike the double-click check, only an interruptible regular attack is stopped here; any
        // other skill keeps running and false is returned.
        if (m_pUnit.UnitAiMgr.SkillProcess == null)
        {
            return false;
        }
        if (m_bIsRegularSkill && m_pUnit.UnitAiMgr.CanInterruptible)
        {
            if (m_pUnit.UnitAiMgr.StopSkillImmediately())
            {
                return true;
            }
        }
        return false;
    }

}
}
