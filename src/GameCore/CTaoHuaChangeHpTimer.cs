/*
 * Applies stored HP ratios and skill SP values to units, then stops. It first uses the processor's
 * hero HP and SP maps on the account's battle heroes. It then uses the map pair of the enemy entry
 * at the processor's current played index on the arena controller's battle heroes, but only when
 * the scene controller is an arena controller and that entry exists. The timer kills itself at the
 * end, so each start runs the restore one time. Bind must be called before the timer fires,
 * because every step goes through the bound processor.
 */
using System;
using OBBENOR;
using System.Collections.Generic;

namespace GameCore
{
    internal class CTaoHuaChangeHpTimer : CTimer
    {
        /// <summary>
        /// Source of the HP and SP maps and of the core, account, scene and timer manager. It is
        /// null until Bind is called.
        /// </summary>
        private TaoHuaProcessor m_pTaoHuaPro;

        public CTaoHuaChangeHpTimer()
        {
            m_pTaoHuaPro = null;
        }

        public void Bind(TaoHuaProcessor pTaoHuaPro)
        {
            m_pTaoHuaPro = pTaoHuaPro;
        }

        public override void OnTimer()
        {
            SortedDictionary<uint, float> heroHp = m_pTaoHuaPro.GetHpInfo();
            SortedDictionary<uint, float> heroSp = m_pTaoHuaPro.GetSpInfo();

            for ( int i = 0; i < m_pTaoHuaPro.Core.Account.BattleHeros.Count; i++ )
            {
                CUnit pBattleHero = m_pTaoHuaPro.Core.Account.BattleHeros[i];

                if (heroHp.ContainsKey(pBattleHero.RoleItem.ID))
                {
                    core.unit.IAttributes oEnemyAttr = pBattleHero.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                    // Stored HP values are fractions of max HP, and the int cast truncates the
                    // product. For example, max HP 1000 × 0.3337 = 333.7, which sets HP to 333.
                    oEnemyAttr[EAttribute.ATTR_HP] = (int)((float)oEnemyAttr[EAttribute.ATTR_MAX_HP] * heroHp[pBattleHero.RoleItem.ID]);
                }
                List<uint> mainSkills = pBattleHero.GetMainSkill();
                core.skill.ILearnedSkill oLearnedSkill = pBattleHero.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
                for (int j = 0; j < mainSkills.Count; j++)
                {
                    // Only main skills with an SP entry are changed; all other skills keep their
                    // current SP.
                    if (!heroSp.ContainsKey(mainSkills[j]))
                        continue;
                    // ConsumeSP runs for the skill before AddSP. The added amount is read through
                    // the GetSpInfo overload for that skill ID and truncated to UInt32.
                    oLearnedSkill.ConsumeSP((UInt16)mainSkills[j]);
                    oLearnedSkill.AddSP((UInt16)mainSkills[j], (UInt32)m_pTaoHuaPro.GetSpInfo(mainSkills[j]));
                }
            }

            CArenaSceneController pArenaSceneController = m_pTaoHuaPro.Core.Scene.SceneController as CArenaSceneController;
            TaoHuaEnemyInfo pTaoHuaEnemyInfo = m_pTaoHuaPro.GetEnemyByIndex(m_pTaoHuaPro.CurPlayedIndex);
            // The enemy side is skipped entirely when the scene is not an arena or no enemy entry
            // exists at the current index.
            if (pArenaSceneController != null && pTaoHuaEnemyInfo != null)
            {
                for (int i = 0; i < pArenaSceneController.BattleHeros.Count; i++)
                {
                    CUnit pBattleHero = pArenaSceneController.BattleHeros[i];
                    if (pTaoHuaEnemyInfo.m_oHpInfo.ContainsKey(pBattleHero.RoleItem.ID))
                    {
                        core.unit.IAttributes oEnemyAttr = pBattleHero.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                        oEnemyAttr[EAttribute.ATTR_HP] = (int)((float)oEnemyAttr[EAttribute.ATTR_MAX_HP] * pTaoHuaEnemyInfo.m_oHpInfo[pBattleHero.RoleItem.ID]);
                    }
                    List<uint> mainSkills = pBattleHero.GetMainSkill();
                    core.skill.ILearnedSkill oLearnedSkill = pBattleHero.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
                    for (int j = 0; j < mainSkills.Count; j++)
                    {
                        if (!pTaoHuaEnemyInfo.m_oSpInfo.ContainsKey(mainSkills[j]))
                            continue;
                        oLearnedSkill.ConsumeSP((UInt16)mainSkills[j]);
                        oLearnedSkill.AddSP((UInt16)mainSkills[j], (UInt32)pTaoHuaEnemyInfo.m_oSpInfo[mainSkills[j]]);
                    }
                }
            }

            // Removing itself makes the timer one-shot; both the hero and the enemy updates above
            // finish before this call.
            m_pTaoHuaPro.Core.TimerMgr.KillTimer(this);
        }
    }
}
