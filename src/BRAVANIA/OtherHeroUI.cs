/*
 * Drives the status widgets for a hero that is not being controlled: an HP bar, up to three skill
 * SP bars with full-charge highlights, a switch-cooldown ring with a countdown, a ready effect, an
 * optional tip and a heal effect. Init must run first to find the child objects under a root
 * transform. When hideSP is set the skill arrays stay null, and when hideCD is set the cooldown,
 * ready, tip and cure objects stay null; Update and ShowHealFx check these nulls to skip those
 * parts. Update re-reads the hero's attributes, learned skills and switch-cooldown state on each
 * call, and both static fields are shared by every instance.
 */
using System;
using GameCore;
using core;
using core.unit;
using core.skill;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// 非操作英雄UI
    /// </summary>
    public class OtherHeroUI
    {
        /// <summary>
        /// 是否提示英雄到时间离场
        /// </summary>
        public static bool ShowChangeHeroTip = false;

        /// <summary>
        /// 提示切换英雄的起始值
        /// </summary>
        public static int ShowChangeHeroTipChapter = 3;
        
        /// <summary>
        /// 英雄血量
        /// </summary>
        private GameObject m_UIHP;

        /// <summary>
        /// 英雄技能
        /// </summary>
        private GameObject[] m_UISP;

        /// <summary>
        /// 英雄技能满值
        /// </summary>
        private GameObject[] m_UISPFull;

        /// <summary>
        /// CD
        /// </summary>
        private GameObject m_CD;

        /// <summary>
        /// CD 数字
        /// </summary>
        private GameObject m_CDNum;

        /// <summary>
        /// CD快结束
        /// </summary>
        private GameObject m_goFx;

        /// <summary>
        /// 治疗特效
        /// </summary>
        private GameObject m_cureFx;

        /// <summary>
        /// 切换英雄提示文字
        /// </summary>
        private GameObject m_goTip;


        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(Transform root, bool hideCD, bool hideSP)
        {
            // The HP fill is looked up whatever the flags are, because Update always writes to it.
            m_UIHP = root.Find("Hero_HP/PR/pr_f").gameObject;

            if (!hideSP)
            {
                // Three fixed slots, and m_UISP and m_UISPFull are index-aligned, so slot i's bar
                // and its highlight are always switched together.
                m_UISP = new GameObject[3];
                m_UISP[0] = root.Find("Skill_PR/Skill_pr01/pr_f").gameObject;
                m_UISP[1] = root.Find("Skill_PR/Skill_pr02/pr_f").gameObject;
                m_UISP[2] = root.Find("Skill_PR/Skill_pr03/pr_f").gameObject;

                m_UISPFull = new GameObject[3];
                m_UISPFull[0] = root.Find("Skill_PR/Skill_pr01/pr_HL").gameObject;
                m_UISPFull[1] = root.Find("Skill_PR/Skill_pr02/pr_HL").gameObject;
                m_UISPFull[2] = root.Find("Skill_PR/Skill_pr03/pr_HL").gameObject;
            }

            if (!hideCD)
            {
                m_CD = root.Find("CD").gameObject;
                // The cooldown ring starts visible, while the ready effect and the tip start
                // hidden until Update decides.
                m_CD.SetActive(true);
                m_CDNum = m_CD.transform.Find("Number").gameObject;
                m_goFx = root.Find("Hero_Go").gameObject;
                m_goFx.SetActive(false);

                m_goTip = root.Find("Tip").gameObject;
                m_goTip.SetActive(false);

                m_cureFx = root.Find("Hero_Cure").gameObject;
                m_cureFx.SetActive(false);
            }
        }


        /// <summary>
        /// 更新
        /// </summary>
        public void Update(HeroUI hero)
        {
            // Returns before touching any widget, so the previous display is left as it was.
            if (hero.Unit == null)
            {
                return;
            }
            //更新Hp
            core.unit.IAttributes attr = hero.Attr;
            if (attr.IsDead)
            {
                Client.UIProxy.SetFillAmount(m_UIHP, 0);
            }
            else
            {
                // The fill is current HP over max HP; for example, 300 of 1200 gives 0.25.
                float ShowHp = attr[EAttribute.ATTR_HP];
                float MaxHp = attr[EAttribute.ATTR_MAX_HP];
                Client.UIProxy.SetFillAmount(m_UIHP, ShowHp / MaxHp);
            }

            //更新技能
            if (m_UISP != null)
            {
                for (int i = 0; i < m_UISP.Length; i++)
                {
                    // Slot i shows skill-level entry i+1, and entry 0 is never displayed. With
                    // three entries, slots 0 and 1 show entries 1 and 2, and slot 2 is hidden
                    // because 3 >= 3.
                    if (i + 1 >= hero.Unit.HeroInfo.m_oSkillLevel.Count)
                    {
                        m_UISP[i].SetActive(false);
                        m_UISPFull[i].SetActive(false);
                        continue;
                    }

                    ushort skillGroupID = hero.Unit.HeroInfo.m_oSkillLevel[i + 1].m_wSkillGroupID;
                    SkillGroupConf conf = GameCore.CSingletonCore.Instance().Core.TableMgr.SkillGroupTable.GetSkillGroupConf(skillGroupID);
                    // Only the first skill ID of the group decides whether the slot is learned and
                    // what it shows.
                    ushort skillID = conf.m_oSkillIDs[0];

                    ILearnedSkill skill = hero.Unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
                    if (!skill.HasLearnedSkill(skillID))
                    {
                        m_UISP[i].SetActive(false);
                        m_UISPFull[i].SetActive(false);
                        continue;
                    }

                    m_UISP[i].SetActive(true);
                    float curSP = skill.CurrentSP(skillID);
                    float totalSP = skill.TotalSP(skillID);
                    // A total of zero counts as full, so the highlight turns on. For example, 40
                    // of 80 gives 0.5 with no highlight, and the highlight shows only when the
                    // rate is exactly 1.0.
                    float rate = totalSP == 0 ? 1.0f : curSP / totalSP;
                    Client.UIProxy.SetFillAmount(m_UISP[i], rate);
                    m_UISPFull[i].SetActive(rate == 1.0f);
                }
            }

            //更新头像颜色
            hero.GreyHead(attr.IsDead);

            if (m_CD != null)
            {
                hero.GreyHead(attr.IsDead);
                if (attr.IsDead)
                {
                    m_CD.SetActive(false);
                    m_goFx.SetActive(false);
                    // The tip is touched only while ShowChangeHeroTip is set; otherwise it keeps
                    // the hidden state Init gave it.
                    if(ShowChangeHeroTip)
                    {
                        m_goTip.SetActive(false);
                    }
                }
                else
                {
                    // Integer division truncates, so 7500 becomes 7.
                    int checkCD = CoreProxy.GetChangeHeroCD(hero.Unit) / 1000;
                    float cdRate = 0;
                    if (hero.Unit != null)
                    {
                        cdRate = CoreProxy.GetChangeHeroRemainRate(hero.Unit.RoleItem.ID);
                    }

                    // A rate of 1 or more means the switch cooldown is over, so the ring is hidden
                    // and the head is made opaque again.
                    if (cdRate >= 1.0f)
                    {
                        //隐藏CD圈
                        hero.TransparentHead(false);
                        m_CD.SetActive(false);
                        // The ready effect needs a valid prior hero type that matches this hero,
                        // outside the operate-map state.
                        bool showChangeFx = PVEState.Instance.CurrentPriorHero != EHeroType.EHERO_TYPE_INVALIDE
                            && PVEState.Instance.CurrentPriorHero == hero.Unit.HeroType
                            && !PVEState.Instance.IsOperateMap();
                        if (showChangeFx && UserControl.Instance.CurrentHero != null)
                        {
                            GameCore.CUnit u = UserControl.Instance.CurrentHero.CoreUnit;
                            // The effect is suppressed when the controlled hero is already the
                            // prior hero type.
                            if (u != null && u.HeroType == PVEState.Instance.CurrentPriorHero)
                            {
                                showChangeFx = false;
                            }
                        }

                        m_goFx.SetActive(showChangeFx);
                        if (ShowChangeHeroTip)
                        {
                            m_goTip.SetActive(showChangeFx);
                        }
                    }
                    else
                    {
                        hero.TransparentHead(true);
                        m_CD.SetActive(true);
                        // The remaining time rounds up, so a partial unit counts as whole. For
                        // example, rate 0.25 with checkCD 7 gives 5.25, which shows as 6.
                        int showTime = Mathf.CeilToInt((1.0f - cdRate) * checkCD);
                        Client.UIProxy.SetLabelText(m_CDNum, showTime.ToString());
                        m_goFx.SetActive(false);
                        if (ShowChangeHeroTip)
                        {
                            m_goTip.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 展示治疗效果
        /// </summary>
        public void ShowHealFx()
        {
            if (m_cureFx != null)
            {
                // Turning the effect off and then on re-enables it even if it was still active
                // from an earlier heal.
                m_cureFx.SetActive(false);
                m_cureFx.SetActive(true);
            }
        }
    }
}
