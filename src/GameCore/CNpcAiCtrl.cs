/*
 * Drives an NPC's AI and a set of timers for the player's hero. Init looks up the unit's AI
 * configuration and creates a named AI script through UnitAiMgr, chosen by map type and NPC type.
 * It then builds and starts one poll controller for each timed entry in the configuration, and
 * finally starts the AI. At run time SelectAttackTarget caches the nearest opposing unit, and
 * HpCheck and DistanceCheck read that cached unit. SelectSkill reads a priority queue before the
 * current main skill list, and CastSkill advances that state through _OnCastSkill while arming a
 * 2000 ms cooldown. CPlayerAiTimer owns the hero timers: the rotate, joystick and jump-recovery
 * timers repeat, and the cast-buffer timer casts once the hero is in range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using CPoint = GameCore.CGeometry2D.CPoint;

namespace GameCore
{
    public class CNpcAiCtrl: CAiCtrlBase
    {

        /// <summary>
        /// Starts with the cooldown flag off and no cached target. The cooldown timer is given this
        /// controller when it is built.
        /// </summary>
        public CNpcAiCtrl(CUnit pUnit): base(pUnit)
        {
            m_bIsAiSkillCoolDown = false;
            m_pNextAttackTarget = null;
            m_oAiSkillCoolDownTimer = new CAiSkillCoolDownTimer(this);
        }

        /// <summary>
        /// 是否ai释放技能cd状态
        /// </summary>
        public bool IsAiSkillCoolDown
        {
            get { return m_bIsAiSkillCoolDown; }
            set { m_bIsAiSkillCoolDown = value; }
        }

        public uint TargetUnitID
        {
            get { return m_nTargetUnitID; }
            set { m_nTargetUnitID = value; }
        }

        /// <summary>
        /// Ai配置
        /// </summary>
        public CAiCfg AiCfg
        {
            get { return m_pAiCfg; }
        }

        /// <summary>
        /// Stops every poll controller before clearing the list, because clearing first would drop
        /// them while they still run. Then it removes the AI script from UnitAiMgr.
        /// </summary>
        public void UnInit()
        {
            var i =0; for (i=0; i<m_oVecAiPollCtrl.Count; ++i)
            {
                StopPoll(i);
            }
            m_oVecAiPollCtrl.Clear();

            m_pUnit.UnitAiMgr.RemoveAi();
        }

        public bool Init()
        {
            // An AiCfgID of 0 means no AI is configured, and Init reports success without creating
            // anything. The poll list then stays empty, so UnInit and DoOnDead have nothing to do.
            if (m_pUnit.RoleItem.AiCfgID == 0)
            {
                return true;
            }

            // A manager already flagged IsUnInit also counts as success, with nothing created.
            if (m_pUnit.UnitAiMgr != null && m_pUnit.UnitAiMgr.IsUnInit)
            {
                return true;
            }

            // The skill methods later read m_pAiCfg, so they need Init to have got past this
            // lookup. A missing config returns false and leaves m_pAiCfg null.
            m_pAiCfg = m_pUnit.Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
            if (m_pAiCfg == null)
            {
                return false;
            }

            // On these six map types every NPC gets the "npcnoaction" script, whatever its NPC
            // type. On other maps traps get "npctrapai" and all other NPCs get "npccommonai".
            if (Core.Scene != null && (Core.Scene.MapCfg.MapType == EMapType.EMT_ONLINE_CAMPAIGN || Core.Scene.MapCfg.MapType == EMapType.EMT_ONLINE_ARENA || Core.Scene.MapCfg.MapType == EMapType.EMT_REAL_ARENA || Core.Scene.MapCfg.MapType == EMapType.EMT_REAL_ZHENGBA || Core.Scene.MapCfg.MapType == EMapType.EMT_REAL_HUNDREDS_TOWERS || Core.Scene.MapCfg.MapType == EMapType.EMT_GUILD_BOSS))
            {
                if (!m_pUnit.UnitAiMgr.CreateAi("npcnoaction"))
                {
                    return false;
                }
            }
            else
            {
                if (m_pUnit.NpcType == ENpcType.ENT_TRAP)
                {
                    if (!m_pUnit.UnitAiMgr.CreateAi("npctrapai"))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!m_pUnit.UnitAiMgr.CreateAi("npccommonai"))
                    {
                        return false;
                    }
                }
            }
            // Selects main skill list 0 with the cursor at 0. If the config has no main lists,
            // this returns false, the result is ignored, and SelectSkill can only answer from the
            // priority queue.
            ChangeMainSkillList(0);

            var i = 0;
            // All poll controllers are built before any is started, so poll index i always matches
            // timed entry i. The first StartPoll failure makes Init return false before StartAi
            // runs.
            for (i = 0; i < m_pAiCfg.m_oVecAiTimeInfo.Count; ++i)
            {
                m_oVecAiPollCtrl.Add(new CAiPollCtrl(m_pAiCfg.m_oVecAiTimeInfo[i], this));
            }

            for (i = 0; i < m_pAiCfg.m_oVecAiTimeInfo.Count; ++i)
            {
                if (!StartPoll(i))
                {
                    return false;
                }
            }

            if (!m_pUnit.UnitAiMgr.StartAi())
                return false;

            return true;
        }

        /// <summary>
        /// Loops over a ToArray copy, so an OnDead handler that changes m_oVecAiPollCtrl cannot
        /// break the enumeration. Null entries are skipped.
        /// </summary>
        public void DoOnDead()
        {
            if (m_oVecAiPollCtrl == null || m_oVecAiPollCtrl.Count == 0)
            {
                return;
            }

            foreach(CAiPollCtrl c in m_oVecAiPollCtrl.ToArray())
            {
                if(c == null)
                {
                    continue;
                }
                else
                {
                    c.OnDead();
                }
            }
        }

        /// <summary>
        /// Only the upper bound is tested. A negative index goes to the List indexer, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool StartPoll(int nIndex)
        {
            if (nIndex >= m_oVecAiPollCtrl.Count)
            {
                return false;
            }
            return m_oVecAiPollCtrl[nIndex].StartPoll();
        }

        public bool StopPoll(int nIndex)
        {
            if(nIndex >= m_oVecAiPollCtrl.Count)
            {
                return false;
            }
            return m_oVecAiPollCtrl[nIndex].StopPoll();
        }

        /// <summary>
        /// The result of StopPoll is ignored. The result comes only from StartPoll, so resetting a
        /// poll that was not running still works.
        /// </summary>
        public bool ResetPoll(int nIndex)
        {
            StopPoll(nIndex);
            return StartPoll(nIndex);
        }

        /// <summary>
        /// 选择敌对阵营距离最近的单位
        /// </summary>
        public uint SelectAttackTarget()
        {
            // Caches both the ID and the unit object. HpCheck and DistanceCheck use
            // m_pNextAttackTarget, so they see whatever this call stored. When no candidate is
            // found, the ID is 0 and the stored unit is whatever GetUnit(0) returns.
            if (Core.Scene == null)
            {
                return 0;
            }
            m_nTargetUnitID = SelectClosestBattleNpc();
            m_pNextAttackTarget = Core.Scene.GetUnit(m_nTargetUnitID);
            return m_nTargetUnitID;
        }

        /// <summary>
        /// Writes m_nTargetUnitID only when there is no scene. Otherwise it just returns the
        /// winning ID, or 0 when no unit passes the filters.
        /// </summary>
        public uint SelectClosestBattleNpc()
        {
            if (Core.Scene == null)
            {
                m_nTargetUnitID = 0;
                return m_nTargetUnitID;
            }

            CPoint thisPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            float dist = 1e+08f;
            uint unitID = 0;

            foreach (CUnit unit in Core.Scene.GetAllUnits())
            {
                // While IsMeiHuo is set, hostility is judged from MeiHuoCaster's relations instead
                // of this unit's own, so the NPC picks from the caster's enemies.
                if (m_pUnit.UnitAiMgr.IsMeiHuo)
                {
                    if (m_pUnit.UnitAiMgr.MeiHuoCaster.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    {
                        continue;
                    }
                }
                else
                {
                    if (m_pUnit.GetRelation(unit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    {
                        continue;
                    }
                }

                // 如果是自己则跳过
                if (m_pUnit.UnitID == unit.UnitID)
                {
                    continue;
                }

                if (unit.UnitState == EUnitState.EUS_DEAD)
                {
                    continue;
                }

                // 如果是敌人开启的陷阱则跳过
                if (unit.UnitType == EUnitType.EUT_NPC && unit.NpcType == ENpcType.ENT_TRAP)
                {
                    continue;
                }

                //追踪跳过子弹单位的计算
                // 如果是敌人开启的子弹陷阱则跳过
                if (unit.UnitType == EUnitType.EUT_NPC && unit.NpcType == ENpcType.ENT_BULLET)
                {
                    continue;
                }
                //如果unity还没创建成功跳过
                if (!unit.UnityHasInit)
                {
                    continue;
                }

                // Distance is measured in the 2D plane, from points projected out of the 3D
                // coordinates.
                CPoint unitPos = CGeometry2D.FloatV3ToPoint2(unit.Position.Coordinate);
                float curDist = (float)CGeometry2D.Distance(thisPoint, unitPos);
                // The PriorityAttack unit gets -1, which is below any real distance. For example,
                // with enemies at 3.0 and 5.0 where the 5.0 one is PriorityAttack, the 5.0 one is
                // picked.
                if (unit.UnitID == m_pUnit.UnitAiMgr.PriorityAttack)
                {
                    curDist = -1; //被控制的怪物优先攻击控制者
                }
                // The comparison is strict, so on equal distances the unit met first in
                // GetAllUnits order is kept.
                if (curDist < dist)
                {
                    unitID = unit.UnitID;
                    dist = curDist;
                }
            }
            return unitID;
        }

        /// <summary>
        /// 选择技能（循环选择）
        /// </summary>
        public uint SelectSkill()
        {
            // Only the head of the priority queue is looked at. If it cannot be cast, it is
            // dropped for good, and the same call falls through to the main list.
            var skillCtrl = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            //第一个技能是否在优先队列中
            if (m_oVecPrioritySkillID.Count > 0)
            {
                if (skillCtrl.CanCast((ushort)m_oVecPrioritySkillID[0]))
                {
                    return m_oVecPrioritySkillID[0];
                }
                else
                {
                    m_oVecPrioritySkillID.RemoveAt(0);
                }
            }

            // Returns 0 for no skill when the current list number or the cursor is out of range.
            if (m_nCurMainSkillListSeq >= m_pAiCfg.m_oVecMainSkillList.Count)
            {
                return 0;
            }
            List<uint> oMainSkillList = m_pAiCfg.m_oVecMainSkillList[m_nCurMainSkillListSeq];

            if (m_nNextMainSkillIndex >= oMainSkillList.Count)
            {
                return 0;
            }

            // Prefers the skill at the cursor, and otherwise takes the first castable skill in
            // list order. The cursor moves only in _OnCastSkill, and only when the cast skill is
            // the one at the cursor. Example: list [11,12,13], cursor 1, 12 not castable and 11
            // castable; this returns 11, and casting 11 leaves the cursor at 1.
            if (skillCtrl.CanCast((ushort)oMainSkillList[m_nNextMainSkillIndex]))
            {
                return oMainSkillList[m_nNextMainSkillIndex];
            }

            int nSkillIndex = -1;
            var i = 0;
            for (i = 0; i < oMainSkillList.Count; ++i)
            {
                if (!skillCtrl.CanCast((ushort)oMainSkillList[i]))
                {
                    continue;
                }

                nSkillIndex = i;
                break;
            }

            // No castable skill in the list gives 0, the same value as "nothing to cast".
            if (nSkillIndex == -1)
            {
                return 0;
            }
            return oMainSkillList[nSkillIndex];
        }

        /// <summary>
        /// 切换技能列表
        /// </summary>
        public bool ChangeMainSkillList(int nMainSkillListSeq)
        {
            // An out-of-range number returns false and leaves the list and cursor unchanged.
            // Success always restarts the cursor at the first skill. Negative values are not
            // tested.
            if (nMainSkillListSeq >= m_pAiCfg.m_oVecMainSkillList.Count)
            {
                return false;
            }
            m_nCurMainSkillListSeq = nMainSkillListSeq;
            m_nNextMainSkillIndex = 0;
            return true;
        }

        /// <summary>
        /// Forwards skill-state changes to the AI script as the "OnSkillTurns" event.
        /// </summary>
        public void OnSkillStateChanged()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
        }

        /// <summary>
        /// 随机检查
        /// </summary>

        public bool RandCheck(int rate)
        {
            // Next(101) gives 0 to 100 inclusive, and the test is <=. So rate 30 passes on 31 of
            // 101 values, rate 0 still passes when r is 0, and rate 100 always passes.
            int r = m_oRdSeed.Next(101);
            return r <= rate;
        }

        /// <summary>
        /// 对自己或目标的血量检查
        /// </summary>
        /// <param name="selfOrTarget"></param>
        /// <param name="greateOrLess"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        public bool HpCheck(bool selfOrTarget, bool greateOrLess, float rate)
        {
            // true checks this NPC, and false checks the target cached by SelectAttackTarget. With
            // no cached target the check fails.
            CUnit unit = selfOrTarget ? m_pUnit : m_pNextAttackTarget;
            if (unit == null)
            {
                return false;
            }

            var attributeCtrl = unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            // HP is turned into a percentage of max HP, and both comparisons are strict. Example:
            // HP 250 of 1000 gives 25, so rate 30 passes with greateOrLess false and fails with
            // true.
            float fCurHPRate = attributeCtrl[EAttribute.ATTR_HP] * 100 / attributeCtrl[EAttribute.ATTR_MAX_HP];
            if(greateOrLess)
            {
                return fCurHPRate > rate;
            }
            else
            {
                return fCurHPRate < rate;
            }
        }

        /// <summary>
        /// 目标和当前的距离检测
        /// </summary>
        /// <returns></returns>
        public bool DistanceCheck(bool greateOrLess, float rate)
        {
            if (m_pNextAttackTarget == null)
            {
                return false;
            }

            // Here rate is a distance threshold, not a percentage. Both comparisons are strict,
            // and there is no cached target the check fails.
            float fCurDist = (float)CGeometry2D.Distance(m_pUnit.Position.Coordinate, m_pNextAttackTarget.Position.Coordinate);
            if(greateOrLess)
            {
                return fCurDist > rate;
            }
            else
            {
                return fCurDist < rate;
            }
        }

        /// <summary>
        /// One flag blocks every skill, not just dwSkillID. CanCastSkill refuses while the flag is
        /// set, and the timer is armed for 2000 ms with a repeat count of 1.
        /// </summary>
        void _SetAiSkillCoolDown(uint dwSkillID)
        {
            //设置该技能cd
            IsAiSkillCoolDown = true;
            Core.TimerMgr.SetTimer(m_oAiSkillCoolDownTimer, "m_oAiSkillCoolDownTimer", 2000, 1, 0);
        }

        /// <summary>
        /// Arms the cooldown first, so it is in force even when this returns false. When the cast
        /// skill heads the priority queue, the head is popped and the main cursor stays put.
        /// Otherwise the cursor advances only if it points at the cast skill, wrapping around: in a
        /// 3-skill list, cursor 2 becomes 0.
        /// </summary>
        bool _OnCastSkill(UInt32 dwSkillID, uint dwTargetUnitID)
        {
            //设置该技能cd
            _SetAiSkillCoolDown(dwSkillID);

            //检查是否为优先队列中,是否需要左移队列
            if (m_oVecPrioritySkillID.Count > 0 && m_oVecPrioritySkillID[0] == dwSkillID)
            {
                m_oVecPrioritySkillID.RemoveAt(0);
                return true;
            }

            if (m_nCurMainSkillListSeq >= m_pAiCfg.m_oVecMainSkillList.Count)
            {
                return false;
            }
            List<uint> oMainSkillList = m_pAiCfg.m_oVecMainSkillList[m_nCurMainSkillListSeq];

            if (m_nNextMainSkillIndex >= oMainSkillList.Count)
            {
                return false;
            }

            if (oMainSkillList[m_nNextMainSkillIndex] == dwSkillID)
            {
                m_nNextMainSkillIndex = (m_nNextMainSkillIndex + 1) % oMainSkillList.Count;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 插入优先技能
        /// </summary>
        public bool InsertPrioritySkillID(uint dwSkillID)
        {
            // Only IDs that SkillManager knows are queued. Duplicates are allowed, and each new ID
            // goes to the back, so the queue is first in, first out.
            Skill pSkill = Core.SkillManager.Find((ushort)dwSkillID);
            if (pSkill == null)
            {
                return false;
            }

            m_oVecPrioritySkillID.Add(dwSkillID);

            return true;
        }

        public bool OpenBranch(string strBranch)
        {
            // Names are trimmed and lower-cased on open, check and close. So " Phase2 " and
            // "phase2" are the same branch, and opening it twice keeps one entry.
            m_oSetOpenBranch.Add(strBranch.Trim().ToLower());
            return true;
        }

        public bool HasBranch(string strBranch)
        {
            strBranch = strBranch.Trim().ToLower();

            if (!m_oSetOpenBranch.Contains(strBranch))
            {
                return false;
            }

            return true;
        }

        public bool CloseBranch(string strBranch)
        {
            // Returns false when the branch was not open, so closing twice returns true only once.
            strBranch = strBranch.Trim().ToLower();
            if (!m_oSetOpenBranch.Contains(strBranch))
            {
                return false;
            }
            
            m_oSetOpenBranch.Remove(strBranch);
            return true;
        }
        //释放技能
        public bool CastSkill(UInt32 dwSkillID, uint dwTargetUnitID)
        {
            // Turns toward UnitAiMgr's current AI target, not toward dwTargetUnitID. The turn
            // happens even when the cast below fails.
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(m_pUnit.UnitAiMgr.GetAiTarget(), true, false);

            var skillCtrl = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            // A null process means the cast did not start. The method returns false without arming
            // the cooldown or touching the queue or cursor.
            core.process.CastSkillProcess pProcess= skillCtrl.CastSkill((UInt16)dwSkillID);
            if (pProcess == null)
            {
                CLogProcessor.Instance().LOG_INF("mei fang {0}", dwSkillID);
                return false;
            }
            // The process is stored on UnitAiMgr before the skill state advances. The result of
            // _OnCastSkill does not affect the return value.
            m_pUnit.UnitAiMgr.SkillProcess = pProcess;
            _OnCastSkill(dwSkillID, dwTargetUnitID);

            return true;
        }

        /// <summary>
        /// Both the AI cooldown flag and the unit's CanMove must allow it.
        /// </summary>
        public bool CanCastSkill()
        {
            if (IsAiSkillCoolDown)
            {
                return false;
            }

            if (!m_pUnit.CanMove)
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// Acts only when the target is closer than 1.0. It aims at the target's mirror image
        /// through this unit, 2*this - target, and limits the path to 1.25 minus the current
        /// distance. Example: self (0,0) and target (0.4,0.3) give distance 0.5, aim (-0.4,-0.3)
        /// and limit 0.75.
        /// </summary>
        public bool MoveBackBeforeCast(uint targetID)
        {
            if (Core.Scene == null)
            {
                return false;
            }

            CUnit pUnit = Core.Scene.GetUnit(targetID);
            if (pUnit == null)
            {
                return false;
            }

            CPoint thisPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            CPoint targetPoint = CGeometry2D.FloatV3ToPoint2(pUnit.Position.Coordinate);
            if (CGeometry2D.Distance(thisPoint, targetPoint) >= 1.0)
            {
                return false;
            }

            // When the two points nearly coincide, the direction is undefined, so this unit's x is
            // nudged by 0.1. The distance used for the limit below is then recomputed as 0.1.
            if (CGeometry2D.Distance(thisPoint, targetPoint) <= 0.001f)
            {
                thisPoint.x += 0.1;
            }

            List<CPoint> path;
            Core.Scene.GetNavigate().FindDirectPath(thisPoint, thisPoint - (targetPoint - thisPoint), out path, 1.25f - (float)CGeometry2D.Distance(thisPoint, targetPoint), true);
            if (path == null || path.Count == 0)
            {
                return false;
            }

            // A first waypoint closer than 0.2 counts as no room to back off, and nothing moves.
            if (CGeometry2D.Distance(thisPoint, path[0]) < 0.2f)
            {
                return false;
            }

            // Walks only to the first waypoint of the path.
            Core.PathMgr.RequestMove(m_pUnit, m_pUnit.Position.Coordinate, CGeometry2D.Point2ToFloatV3(path[0]), EMoveState.MOVE_STATE_WALK, true, 1f, false, true, false);
            return true;
        }

        public void ChangeUnitSpeed()
        {
            // Next(100) gives 0 to 99. The bands are 0-8 → 1.2 (9%), 9-35 → 1.15 (27%), 36-45 →
            // 1.1 (10%), 46-55 → 1.0 (10%), 56-65 → 0.9 (10%), 66-92 → 0.85 (27%) and 93-99 → 0.8
            // (7%).
            int seed = m_oRdSeed.Next(100);
            if (seed <= 8)
                m_pUnit.UnitSpeedXiShu = 1.2f;
            else if (seed <= 35)
                m_pUnit.UnitSpeedXiShu = 1.15f;
            else if (seed <= 45)
                m_pUnit.UnitSpeedXiShu = 1.1f;
            else if (seed <= 55)
                m_pUnit.UnitSpeedXiShu = 1.0f;
            else if (seed <= 65)
                m_pUnit.UnitSpeedXiShu = 0.9f;
            else if (seed <= 92)
                m_pUnit.UnitSpeedXiShu = 0.85f;
            else
                m_pUnit.UnitSpeedXiShu = 0.8f;
        }

        /// <summary>
        /// Stops movement only when the unit is in the HITRUSH move state. Any other movement keeps
        /// going after the skill ends.
        /// </summary>
        public void OnSkillEnd()
        {
            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH )
            {
                Core.PathMgr.StopMove(m_pUnit, true);
            }
        }

        /// <summary>
        /// AI当前目标的UNITID
        /// </summary>
        uint m_nTargetUnitID;

        /// <summary>
        /// The unit object cached at selection time. It is read by HpCheck and DistanceCheck.
        /// </summary>
        CUnit m_pNextAttackTarget;

        /// <summary>
        /// ai配置
        /// </summary>
        CAiCfg m_pAiCfg;

        /// <summary>
        /// One entry per timed entry of the config, in the same order, so poll indexes line up with
        /// config indexes.
        /// </summary>
        List<CAiPollCtrl> m_oVecAiPollCtrl = new List<CAiPollCtrl>();

        /// <summary>
        /// 当前主战斗技能列表序号
        /// </summary>
        int m_nCurMainSkillListSeq = 0;
        /// <summary>
        /// 下一个新战斗技能索引
        /// </summary>
        int m_nNextMainSkillIndex = 0;

        /// <summary>
        /// Skills queued to be cast ahead of the main list. Only the head is ever checked or
        /// removed.
        /// </summary>
        List<uint> m_oVecPrioritySkillID = new List<uint>();

        /// <summary>
        /// Holds branch names after trimming and lower-casing.
        /// </summary>
        OBBENOR.SortedSet<string> m_oSetOpenBranch = new OBBENOR.SortedSet<string>();

        /// <summary>
        /// 随机数种子
        /// </summary>
        Random m_oRdSeed = new Random();

        /// <summary>
        /// 是否ai释放技能cd状态
        /// </summary>
        bool m_bIsAiSkillCoolDown;

        /// <summary>
        /// 技能cd计时器
        /// </summary>
        CAiSkillCoolDownTimer m_oAiSkillCoolDownTimer;
    }

    /// <summary>
    /// Each tick it runs RotateBeforeRealCastSkillTimer for the stored skill, but only when the
    /// skill ID is non-zero, a valid scene is loaded, and the current hero has an auto-attack AI
    /// with its controller. Bind resets the skill to 0, so SetSkill must come after Bind. The ID is
    /// not cleared after use, so the call repeats every tick.
    /// </summary>
    public class CRotateUnitTimer : OBBENOR.CTimer
    {
        private CCore m_pCore;//控制层用法
        private ushort m_wSkillID;

        public CRotateUnitTimer()
        {
            m_pCore = null;
        }

        public void Bind(CCore pCore)
        {
            m_pCore = pCore;
            m_wSkillID = 0;
        }

        public void SetSkill(ushort skillID)
        {
            m_wSkillID = skillID;
        }

        public override void OnTimer()
        {
            if (m_wSkillID == 0)
            {
                return;
            }


            if (m_pCore.Scene == null)
            {
                return;
            }

            if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_INVALID)
            {
                return;
            }

            if (m_pCore.Account == null)
            {
                return;
            }
            if (m_pCore.Account.CurHero == null)
            {
                return;
            }
            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr.AiType != EAiType.EAT_AUTOATTACK)
            {
                return;
            }

            if (m_pCore.Account.CurHero.UnitAiMgr.AutoAttackAiCtrl == null)
            {
                return;
            }

            m_pCore.Account.CurHero.UnitAiMgr.RotateBeforeRealCastSkillTimer(m_wSkillID);

        }
    }
    /// <summary>
    /// Each tick it clears IsJoyStickNow on the current hero's AI manager whenever a valid scene
    /// and a hero with an AI manager exist. A true value therefore lasts only until the next tick.
    /// </summary>
    public class CSetJoyStickTimer : OBBENOR.CTimer
    {
        private CCore m_pCore;//控制层用法

        public CSetJoyStickTimer()
        {
            m_pCore = null;
        }

        public void Bind(CCore pCore)
        {
            m_pCore = pCore;
        }

        public override void OnTimer()
        {
            if (m_pCore.Scene == null)
            {
                return;
            }

            if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_INVALID)
            {
                return;
            }

            if (m_pCore.Account == null)
            {
                return;
            }
            if (m_pCore.Account.CurHero == null)
            {
                return;
            }
            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }

            m_pCore.Account.CurHero.UnitAiMgr.IsJoyStickNow = false;

        }
    }
    /// <summary>
    /// Bind stores the skill and target and resets the tick count. SetCastBufferTimer arms this
    /// timer at 10 ms for up to 50 ticks.
    /// </summary>
    public class CCastBufferAttackTimer : OBBENOR.CTimer
    {
        private CCore m_pCore;
        private uint m_dwSkillID;
        private uint m_dwTarget;
        private uint m_dwCount;
        public CCastBufferAttackTimer()
        {
            m_pCore = null;
        }

        public void Bind(CCore pCore, uint a, uint b)
        {
            m_pCore = pCore;
            m_dwSkillID = a;
            m_dwTarget = b;
            m_dwCount = 0;
        }

        public override void OnTimer()
        {
            // The count is checked at 10 in every early exit, so while the scene, account or skill
            // is missing the timer ends only on that tick; while the account, hero or skill is
            // missing other ticks return early.
            m_dwCount++;

            if (m_pCore.Scene == null && m_dwCount == 10)
            {
                LastTimer();
                return;
            }
            if (m_pCore.Scene != null)
            {
                if (m_pCore.Scene.MapCfg != null)
                {
                    if (m_pCore.Scene.MapCfg.MapType == EMapType.EMT_INVALID && m_dwCount == 10)
                    {
                        LastTimer();
                        return;
                    }
                }
            }
            if (m_pCore.Account == null)
            {
                if (m_dwCount == 10)
                    LastTimer();
                return;
            }
            if (m_pCore.Account.CurHero == null)
            {
                if (m_dwCount == 10)
                    LastTimer();
                return;
            }
            if (m_pCore.Account.CurHero.UnitAiMgr == null && m_dwCount == 10)
            {
                LastTimer();
                return;
            }


            Skill pSkill = m_pCore.SkillManager.Find((ushort)m_dwSkillID);
            if (pSkill == null)
            {
                if (m_dwCount == 10)
                    LastTimer();
                return;
            }

            // When the current hero is no longer the one recorded by SetCastBufferTimer, the
            // request is dropped without casting.
            if (m_pCore.Account.CurHero.UnitID != m_pCore.PlayerAiTimer.m_dwPreCastHeroUnitID)
            {
                m_pCore.TimerMgr.KillTimer(this);
                return;
            }

            var ComBoundBox = m_pCore.Account.CurHero.GetComponent(core.unit.EUnitComponentType.BoundingBox) as core.unit.BoundingBox;
            // In range means the distance to the target minus the hero's bounding radius is below
            // the least AI distance. Example: distance 3.0, radius 0.5 and least distance 3.0 give
            // 2.5 < 3.0, so it casts. Once in range the timer is killed even when the AI is not
            // auto-attack and nothing was cast. Out of range, it keeps polling.
            if (m_pCore.Account.CurHero.UnitAiMgr.GetUnitDistance(m_dwTarget) - ComBoundBox.Radius < m_pCore.Account.CurHero.UnitAiMgr.GetLeastAiDistance(pSkill.AiDistance))
            {
                if (m_pCore.Account.CurHero.UnitAiMgr.AiType == EAiType.EAT_AUTOATTACK)
                {
                    if (m_pCore.Account.CurHero.UnitAiMgr.AutoAttackAiCtrl != null)
                    {
                        m_pCore.PathMgr.StopMove(m_pCore.Account.CurHero, true);
                        m_pCore.Account.CurHero.UnitAiMgr.AutoAttackAiCtrl.CastSkill(m_dwSkillID, m_dwTarget);
                    }
                }
                m_pCore.TimerMgr.KillTimer(this);
            }
        }

        /// <summary>
        /// Kills the timer only when the account, hero and AI manager all exist. Otherwise the
        /// timer runs on until its repeat count ends.
        /// </summary>
        public void LastTimer()
        {
            if (m_pCore.Account == null)
            {
                return;
            }
            if (m_pCore.Account.CurHero == null)
            {
                return;
            }
            if (m_pCore.Account.CurHero.UnitAiMgr == null)
            {
                return;
            }

            m_pCore.TimerMgr.KillTimer(this);
        }
    }
    /// <summary>
    /// SetTick records the scene's remaining time as a mark. While JumpedTimes is above 0, each
    /// tick restores one jump once the remaining time has dropped more than 10000 below the mark,
    /// and lowers the mark by 10000. Example: mark 60000 and now 49000 give a gap of 11000, so
    /// JumpedTimes goes down by 1 and the mark becomes 50000; the next restore waits until the
    /// remaining time is below 40000. At most one jump is restored per tick.
    /// </summary>
    public class CJumpTimeRecoverTimer : OBBENOR.CTimer
    {
        private CPathmgr m_pPathMgr;
        private int m_nSetTick;
        public CJumpTimeRecoverTimer()
        {
            m_pPathMgr = null;
        }

        public void Bind(CPathmgr pPathMgr)
        {
            m_pPathMgr = pPathMgr;
        }

        /// <summary>
        /// With the mark at 0, the gap 0 - remaining time is not positive for any positive
        /// remaining time. So no jump is restored until SetTick sets a new mark.
        /// </summary>
        public void OnEnterScene()
        {
            m_nSetTick = 0;
        }

        public void SetTick()
        {
            if (m_pPathMgr.Core.Scene == null)
            {
                m_nSetTick = 0;
                return;
            }
            else
            {
                m_nSetTick = m_pPathMgr.Core.Scene.GetRemainTime();
             }
        }

        public int GetTick()
        {
            return m_nSetTick;
        }

        public override void OnTimer()
        {
            if (m_pPathMgr.Core.Scene == null)
            {
                return;
            }
            int curTick = m_pPathMgr.Core.Scene.GetRemainTime();
            if (m_pPathMgr.JumpedTimes == 0)
            {
                return;
            }
            //10秒冷却
            if (m_nSetTick - curTick > 10000)
            {
                m_pPathMgr.JumpedTimes--;
                m_nSetTick -= 10000;
            }
        }
    }

    /// <summary>
    /// Owns the player's hero timers. m_bIsStart guards Init and UnInit, so a repeated Init does
    /// not re-arm the repeating timers, and UnInit without Init does nothing.
    /// </summary>
    public class CPlayerAiTimer
    {
        /// <summary>
        /// The hero ID recorded when a buffered cast is requested. CCastBufferAttackTimer drops the
        /// cast if the current hero has changed since then.
        /// </summary>
        public uint m_dwPreCastHeroUnitID;

        private CCore m_pCore;
        public CRotateUnitTimer m_pRotateUnitTimer = new CRotateUnitTimer();
        public CSetJoyStickTimer m_pSetJoyStickTimer = new CSetJoyStickTimer();
        public CCastBufferAttackTimer m_pCastTimer = new CCastBufferAttackTimer();
        public CJumpTimeRecoverTimer m_pJumpTimeRecoverTimer = new CJumpTimeRecoverTimer();

        public bool m_bIsCastbufferRunning;
        public bool m_bIsStart;
        public CPlayerAiTimer(CCore pCore)
        {
            m_pCore = pCore;
        }

        public CCore Core
        {
            get { return m_pCore; }
        }

        public void Init()
        {
            if (m_bIsStart)
            {
                return;
            }

            m_pRotateUnitTimer.Bind(m_pCore);
            // The rotate and jump timers tick every 100 ms and the joystick timer every 50 ms, all
            // with the same large repeat count.
            m_pCore.TimerMgr.SetTimer(m_pRotateUnitTimer, "CPlayerAiTimer::CRotateUnitTimer Init", 100, 268435455, 0);

            m_pSetJoyStickTimer.Bind(m_pCore);
            m_pCore.TimerMgr.SetTimer(m_pSetJoyStickTimer, "CUnitAiMgr::CSetJotStickTimer Init", 50, 268435455, 0);

            m_pJumpTimeRecoverTimer.Bind(m_pCore.PathMgr);
            m_pCore.TimerMgr.SetTimer(m_pJumpTimeRecoverTimer, "CPathMgr::CJumpTimeRecoverTimer Init", 100, 268435455, 0);

            m_bIsStart = true;
        }

        /// <summary>
        /// Kills the three timers that Init armed, and marks the set as stopped so that Init can
        /// arm them again.
        /// </summary>
        public void UnInit()
        {
            if (!m_bIsStart)
            {
                return;
            }

            m_pCore.TimerMgr.KillTimer(m_pRotateUnitTimer);
            m_pCore.TimerMgr.KillTimer(m_pSetJoyStickTimer);
            m_pCore.TimerMgr.KillTimer(m_pJumpTimeRecoverTimer);
            m_bIsStart = false;
        }

        /// <summary>
        /// Rebinds the single shared m_pCastTimer, so a new request replaces the skill and target
        /// of any pending one and resets its tick count. It then arms the timer for 10 ms with up
        /// to 50 repeats.
        /// </summary>
        public void SetCastBufferTimer(uint curUnitID, UInt16 skillID, uint targetID)
        {
            m_dwPreCastHeroUnitID = curUnitID;
            m_pCore.PlayerAiTimer.m_pCastTimer.Bind(m_pCore, skillID, targetID);
            m_pCore.TimerMgr.SetTimer(m_pCore.PlayerAiTimer.m_pCastTimer,
                "CPlayerAiTimer::CCastBufferAttackTimer SetCastBufferTimer ", 10, 50, 0);
        }
    }
}
