/*
 * Drives an arena unit's automatic combat. The constructor builds a fallback skill pool from the
 * hero's castable skills, and Init starts the "arenaauto" AI and loads its config. After that, the
 * AI asks GetNextSkill for a skill, BeforeRealCastSkill to settle a target, and CastSkill to fire
 * it. Targeting keeps a living hostile target and otherwise scans the scene for the nearest
 * eligible opposing unit. GetNextSkill and CastSkill share the m_bHasCasted flag, so a skill that
 * was picked but not yet cast is offered again on the next call.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using core.process;
namespace GameCore
{
    public class CArenaAutoAiCtrl : CAiCtrlBase
    {
        /// <summary>
        /// Fallback pool for GetNextSkill, holding non-regular skills first and regular ones after;
        /// it is used when the AI config yields nothing castable.
        /// </summary>
        List<int> m_oSKillList = new List<int>();
        UInt32 m_nTargetUnitID;
        /// <summary>
        /// Seeded per unit in the constructor; it chooses among several castable skills from the
        /// fallback pool.
        /// </summary>
        public Random rd;
        /// <summary>
        /// Starts true so the first GetNextSkill call walks the config list instead of repeating a
        /// pick; GetNextSkill clears it on each pick and a successful CastSkill sets it again.
        /// </summary>
        bool m_bHasCasted = true;
        /// <summary>
        /// When true, CanCastSkill rejects every skill except the unit's regular skill.
        /// </summary>
        bool m_bOnlyCastGeneralSkill;
        public bool OnlyCastGeneralSkill
        {
            get { return m_bOnlyCastGeneralSkill; }
            set { m_bOnlyCastGeneralSkill = value; }
        }
        public bool m_bIsFirst;
        public UInt32 TargetUnitID
        {
            get { return m_nTargetUnitID; }
            set { m_nTargetUnitID = value; }
        }

        public CArenaAutoAiCtrl(CUnit pUnit): base(pUnit)
        {
            // The first pass keeps only non-regular skills the skill manager knows; IDs it can't
            // find are dropped in both passes.
            m_oSKillList.Clear();
            List<UInt16> oSkillInfoOfHero = CSingletonCore.Instance().Core.Account.HeroDevelop.GetAllCanCastSkill(m_pUnit.HeroInfo);
            for (int i = 0; i < oSkillInfoOfHero.Count; i++)
            {
                UInt16 nSkillID = oSkillInfoOfHero[i];
                Skill pSkill = Core.SkillManager.Find(nSkillID);
                if (pSkill == null)
                    continue;
                if (pSkill.IsRegular)
                    continue;
                m_oSKillList.Add(nSkillID);
            }

            // The second pass appends the regular skills, so they sit behind the non-regular ones.
            for (int i = 0; i < oSkillInfoOfHero.Count; i++)
            {
                UInt16 nSkillID = oSkillInfoOfHero[i];
                Skill pSkill = Core.SkillManager.Find(nSkillID);
                if (pSkill == null)
                    continue;
                if (!pSkill.IsRegular)
                    continue;
                m_oSKillList.Add(nSkillID);
            }
            // If the hero has no castable skill known to the skill manager, the role item's skill
            // list plus its regular skill is used instead.
            if (m_oSKillList.Count == 0)
            {
                for (int i = 0; i < m_pUnit.RoleItem.Skill.Count; ++i)
                {
                    m_oSKillList.Add(m_pUnit.RoleItem.Skill[i]);
                }

                m_oSKillList.Add(m_pUnit.RoleItem.RegularSkill);
            }
            // Shift binds looser than addition, so the seed is ((UnitID % 100) + RegularSkill) <<
            // 5; for UnitID 1234 and regular skill 7 that is (34 + 7) * 32 = 1312. Units with
            // equal seeds draw the same random sequence.
            rd = new Random((int)((pUnit.UnitID % 100) + pUnit.RoleItem.RegularSkill << 5));
        }

        /// <summary>
        /// Creates and starts the AI, then loads the config named by the role item and resets the
        /// main-list cursor to 0. If either AI step fails, it returns false before the config is
        /// touched.
        /// </summary>
        public bool Init(bool isFirst = false)
        {
            m_bIsFirst = isFirst;

            if (!m_pUnit.UnitAiMgr.CreateAi("arenaauto"))
            {
                return false;
            }

            if (!m_pUnit.UnitAiMgr.StartAi())
            {
                return false;
            }
            m_pAiCfg = m_pUnit.Core.AiCfgMgr.GetAiCfg(m_pUnit.RoleItem.AiCfgID);
            m_nCurSkillIndex = 0;
            return true;
        }
        public void UnInit()
        {
            m_pUnit.UnitAiMgr.RemoveAi();
        }
        /// <summary>
        /// Cancels the running skill through the learned-skill component, and does nothing if the
        /// unit has no such component.
        /// </summary>
        public void CancleSkill()
        {
            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            if (pLearnedSkill != null)
            {
                pLearnedSkill.CancelSkill();
            }
        }

        /// <summary>
        /// Stores whatever SelectClosestBattleNpc returns, including 0 when nothing qualifies, and
        /// turns the unit toward it.
        /// </summary>
        public void SelectNewTarget()
        {
            TargetUnitID = SelectClosestBattleNpc();
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(TargetUnitID, false, false);
        }
        /// <summary>
        /// Reports dead for a zero ID, a missing scene, or a target no longer found in the scene;
        /// otherwise it reports the target's IsDead attribute.
        /// </summary>
        public bool IsTargetDead(UInt32 dwTargetUnitID)
        {
            if (dwTargetUnitID == 0)
            {
                return true;
            }
            if (Core.Scene == null)
            {
                return true;
            }
            CUnit pTargetUnit = Core.Scene.GetUnit(TargetUnitID);
            if (pTargetUnit != null)
            {
                core.unit.IAttributes pAttributes = pTargetUnit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                if (pAttributes.IsDead)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Makes sure there is a live target the unit can face before a cast. A missing or dead
        /// target is replaced, and a failed turn toward a live target also picks a new one. Each
        /// branch returns after picking, so at most one reselection happens per call.
        /// </summary>
        public void BeforeRealCastSkill()
        {
            if (TargetUnitID == 0)
            {
                SelectNewTarget();
                return;
            }

            if (Core.Scene != null && IsTargetDead(TargetUnitID))
            {
                SelectNewTarget();
                return;
            }

            if (m_pUnit.UnitAiMgr.RotateBeforeCastSkill(TargetUnitID, false, false) == false)
            {
                SelectNewTarget();
            }
        }
        /// <summary>
        /// Keeps the current target while it is alive and still hostile, except on EMT_TAOHUA maps,
        /// where it always rescans. Otherwise it returns the nearest opposing unit that passes the
        /// filters below, or 0 when none does.
        /// </summary>
        public UInt32 SelectClosestBattleNpc(bool needDeadUnit = false)
        {
            if (Core.Scene == null)
            {
                return 0;
            }
            bool need = false;
            // A live target that has stopped being hostile sets need, so the scan result is
            // returned but not stored here; SelectNewTarget stores it anyway through TargetUnitID.
            if (!IsTargetDead(m_nTargetUnitID) && Core.Scene.MapCfg.MapType != EMapType.EMT_TAOHUA)
            {
                CUnit targetUnit = Core.Scene.GetUnit(TargetUnitID);
                if (targetUnit == null)
                {
                    return 0;
                }
                if (m_pUnit.GetRelation(targetUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE)
                {
                    return m_nTargetUnitID;
                }
                need = true;
            }

            CGeometry2D.CPoint selfPoint = CGeometry2D.FloatV3ToPoint2(m_pUnit.Position.Coordinate);
            // Starting bound: only units closer than this can be chosen, and on equal distance the
            // unit met first in scene order is kept.
            Single shortDis = 100000000f;
            UInt32 targetID = 0;

            IEnumerable<CUnit> allUnits = Core.Scene.GetAllUnits();
            foreach (CUnit utit in allUnits)
            {
                if (m_pUnit.GetRelation(utit) != EBattleRelation.BATTLE_RELATION_OPPOSITE)
                    continue;
                if (utit.UnitID == m_pUnit.UnitID)
                    continue;
                // Dead units are skipped unless the caller asks for them.
                if (needDeadUnit == false && utit.UnitState == EUnitState.EUS_DEAD)
                    continue;

                // 暂时不允许投掷到守卫npc
                if (utit.UnitAiMgr.AiType == EAiType.EAT_NPC && utit.UnitAiMgr.NpcAiCtrl != null && !utit.UnitAiMgr.IsActivate)
                    continue;
                // Traps, bullets and units whose UnityHasInit is false are never picked.
                if (utit.UnitType == EUnitType.EUT_NPC && utit.NpcType == ENpcType.ENT_TRAP)
                    continue;
                if (utit.UnitType == EUnitType.EUT_NPC && utit.NpcType == ENpcType.ENT_BULLET)
                    continue;
                if (!utit.UnityHasInit)
                    continue;
                CGeometry2D.CPoint npcPoint = CGeometry2D.FloatV3ToPoint2(utit.Position.Coordinate);
                Single tempDis = (Single)CGeometry2D.Distance(selfPoint, npcPoint);
                if (tempDis < shortDis)
                {
                    targetID = utit.UnitID;
                    shortDis = tempDis;
                }
            }

            if (!need)
                m_nTargetUnitID = targetID;
            return targetID;
        }
        /// <summary>
        /// Starts the skill through the learned-skill component, hands the resulting process to the
        /// AI manager, and sets m_bHasCasted so GetNextSkill moves on.
        /// </summary>
        public bool CastSkill(UInt32 dwSkillID, UInt32 dwTargetUnitID)
        {
            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            CastSkillProcess pCastSkillProcess = pLearnedSkill.CastSkill((UInt16)dwSkillID);
            if (pCastSkillProcess == null)
            {
                return false;
            }
            m_pUnit.UnitAiMgr.SkillProcess = pCastSkillProcess;
            m_bHasCasted = true;
            return true;
        }
        /// <summary>
        /// Rejects non-regular skills in regular-only mode, any skill while the unit can't move, a
        /// skill the component refuses, and everything while an exclusive skill is active.
        /// </summary>
        public bool CanCastSkill(UInt16 skillID)
        {
            if (m_bOnlyCastGeneralSkill == true && skillID != m_pUnit.RoleItem.RegularSkill)
                return false;
            if (m_pUnit.CanMove == false)
                return false;

            core.skill.ILearnedSkill pLearnedSkill = m_pUnit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
            bool result = pLearnedSkill.CanCast(skillID);
            if (result == false)
            {
                return false;
            }
            if (pLearnedSkill != null && pLearnedSkill.ExclusiveSkill != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a skill ID or -1. With a config, it first repeats a picked but uncast skill,
        /// then rotates through the first main list from the cursor, trying each entry once. If no
        /// entry is castable, it gathers castable skills from the fallback pool and returns the
        /// only one or a random one.
        /// </summary>
        public int GetNextSkill()
        {
            int index = 0;

            if (m_pAiCfg != null && m_pAiCfg.m_oVecMainSkillList.Count > 0)
            {

                // m_bHasCasted false means the last pick was never cast, so that pick is offered
                // again while it is still castable.
                if (m_bHasCasted == false && CanCastSkill((UInt16)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex]) == true)
                {
                    m_bHasCasted = false;
                    return (int)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex];
                }
                for (index = 0; index < m_pAiCfg.m_oVecMainSkillList[0].Count; ++index)
                {
                    // The entry being tried becomes m_nLastSkillIndex and the cursor advances with
                    // wraparound; with three entries and the cursor at 2, entry 2 is tried and the
                    // cursor returns to 0.
                    m_nLastSkillIndex = m_nCurSkillIndex;
                    m_nCurSkillIndex++;
                    if (m_nCurSkillIndex >= m_pAiCfg.m_oVecMainSkillList[0].Count)
                    {
                        m_nCurSkillIndex = 0;
                    }
                    if (CanCastSkill((UInt16)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex]) == true)
                    {
                        m_bHasCasted = false;
                        return (int)m_pAiCfg.m_oVecMainSkillList[0][m_nLastSkillIndex];
                    }
                }
            }


            List<int> tempSkillList = new List<int>();
            for (index = 0; index < m_oSKillList.Count; ++index)
            {
                if (CanCastSkill((UInt16)m_oSKillList[index]) == true)
                {
                    tempSkillList.Add(m_oSKillList[index]);
                }
            }
            if (tempSkillList.Count == 1)
            {
                return tempSkillList[0];
            }
            if (tempSkillList.Count > 0)
            {
                // rd.Next(0, 100) yields 0 to 99, and the modulo picks an entry; for example, 57 %
                // 3 = 1 picks the second castable skill.
                int rand = rd.Next(0, 100);
                return tempSkillList[rand % tempSkillList.Count];
            }
            // -1 means nothing is castable right now.
            return -1;
        }

        /// <summary>
        /// Fires both the turn and state events to the AI, then faces the AI manager's current
        /// target.
        /// </summary>
        public void OnSkillStateChanged()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillTurns");
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
            m_pUnit.UnitAiMgr.RotateBeforeCastSkill(m_pUnit.UnitAiMgr.GetAiTarget(), false, false);
        }
        public void CheckUnitDead()
        {
            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");
        }
        /// <summary>
        /// The arena AI takes no action on these callbacks.
        /// </summary>
        public void OnCanMove()
        {

        }

        /// <summary>
        /// Stops a unit still in hit-rush movement once its skill ends.
        /// </summary>
        public void OnSkillEnd()
        {

            m_pUnit.UnitAiMgr.FireEvent("OnSkillStatesChangeOrEnd");

            if (m_pUnit.GetMoveState() == EMoveState.MOVE_STATE_HITRUSH)
            {
                Core.PathMgr.StopMove(m_pUnit, true);
            }
        }
        public void OnPlayerOperate(EMoveState ems)
        {

        }
        public void OnSkillHit()
        {

        }

        public void OnSkillStart(bool isRegular)
        {
        }
        /// <summary>
        /// In arena auto mode a running skill is never interrupted before a double-click or a cast.
        /// </summary>
        public bool CheckSKillBeforeDoubleClick()
        {
            return false;
        }

        public bool CheckSkillBeforeCast()
        {
            return false;
        }
        /// <summary>
        /// Cursor into the first main skill list, pointing at the next entry GetNextSkill will try.
        /// </summary>
        private int m_nCurSkillIndex;
        /// <summary>
        /// Index of the entry most recently tried or returned by GetNextSkill.
        /// </summary>
        private int m_nLastSkillIndex;
        /// <summary>
        /// Set by Init; while it is null, GetNextSkill uses only the fallback pool.
        /// </summary>
        private CAiCfg m_pAiCfg;
    }
}
