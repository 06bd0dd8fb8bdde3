/*
 * Draws the current hero's health bar and a three-segment tolerance gauge each frame from the
 * hero's attributes. Init caches the widgets under root and must run before Update. PR01 shows the
 * lower segments, PR02 the top one, and PR03 marks the boundary between the first two fence spans.
 * When the lower part drains to zero, PR01 shows a grey recovery fill for m_recoveryMPTime seconds
 * instead.
 */
using UnityEngine;
using BRAVANIA;
using core.unit;
using OBBENOR;

namespace BRAVANIA {
    public class CurHeroUI {
        GameObject m_UIHP;
		GameObject m_UIHPText;
        GameObject m_UIMP1;
        GameObject m_UIMPFg1;
        GameObject m_UIMPFx1;
        GameObject m_UIMPNode2;
        GameObject m_UIMP2;
        GameObject m_UIMPFx2;
        GameObject m_UIMP3;

        /// <summary>
        /// Time.time at which the grey recovery fill ends; 0 or any past time means no recovery
        /// display.
        /// </summary>
        float m_recoveryMP;
        /// <summary>
        /// Recovery length in seconds. It starts from RecoveryMP and is replaced by the hero's own
        /// recovery time when that is positive.
        /// </summary>
        float m_recoveryMPTime = RecoveryMP;

        public static float RecoveryMP = 3f;
        public static int MaxMPSeg = 3;
        /// <summary>
        /// Fill colours for PR01: index 0 for the lowest segments, 1 for the middle one, 2 for
        /// recovery.
        /// </summary>
        public static Color[] MPColors = new Color[] { new Color(0.8980392f, 0.06666667f, 0.06666667f, 1),
                                                       new Color(0, 0.7921569f, 1, 1),
                                                       new Color(0.75686276f, 0.75686276f, 0.75686276f, 1) };  

        public void Init(Transform root) {
            m_UIHP = root.Find("Player_Info/Player_HP/PR/pr_f").gameObject;
			m_UIHPText = root.Find("Player_Info/Player_HP/Number").gameObject;
            m_UIMP1 = root.Find("Player_Info/Player_DP/PR01/pr_bg").gameObject;
            m_UIMPFg1 = root.Find("Player_Info/Player_DP/PR01/pr_f").gameObject;
            m_UIMPFx1 = root.Find("Player_Info/Player_DP/PR01/FX").gameObject;
            m_UIMPNode2 = root.Find("Player_Info/Player_DP/PR02").gameObject;
            m_UIMP2 = root.Find("Player_Info/Player_DP/PR02/pr_bg").gameObject;
            m_UIMPFx2 = root.Find("Player_Info/Player_DP/PR02/FX").gameObject;
            m_UIMP3 = root.Find("Player_Info/Player_DP/PR03/pr_bg").gameObject;
        }

        /// <summary>
        /// 格式化数字(美化显示界面)
        /// </summary>
        /// <param name="number">原始数字</param>
        /// <returns>格式化结果</returns>
        public static string NumberToString(float number)
        {
            // Values of a million or more are shortened. From 1e8 up they are divided by 1e8 and
            // get the hundred-million suffix; otherwise they are divided by 1e4 and get the
            // ten-thousand suffix, usually with two decimals. Example: 2500000 gives 250.00 with
            // the ten-thousand suffix.
            if (number >= 1000000.0f)
            {
                if (number >= 100000000.0f)
                {
                    return MultiLang.GetTextF("{0:F}亿", number / 100000000.0f);
                }
                return MultiLang.GetTextF("{0:F}万", number / 10000.0f);
            }
            return number.ToString();
        }

        public void Update(HeroUI hero) {
            if (hero.Unit == null) {
                return;
            }
            IAttributes iAttr = hero.Attr;
            if (hero.Unit.RoleItem.ToleranceRecoveryTime > 0)
            {
                // The role's time is divided by 1000, so 3000 becomes 3 on the Time.time scale.
                m_recoveryMPTime = hero.Unit.RoleItem.ToleranceRecoveryTime / 1000f;
            }

        {
            float cur = iAttr[EAttribute.ATTR_HP];
            float max = iAttr[EAttribute.ATTR_MAX_HP];
            // Fill fraction is current over max HP; the label clamps a negative current to 0.
            Client.UIProxy.SetFillAmount(m_UIHP, cur / max);
			Client.UIProxy.SetLabelText(m_UIHPText, string.Format("{0}/{1}", NumberToString(Mathf.Max(0, cur)), NumberToString(max)));
        }


        {
            int seg = iAttr.GetCurrentSegment(EAttribute.ATTR_TOLERANCE);
            // On the first frame at the top segment, the second bar is shown, both bars are set
            // full and any recovery display is cancelled.
            if (seg == MaxMPSeg && !m_UIMPNode2.activeInHierarchy) {
                m_UIMPNode2.SetActive(true);
                Client.UIProxy.SetProgressValue(m_UIMP2, 1f);
                m_UIMPFx2.SetActive(false);
                Client.UIProxy.SetProgressValue(m_UIMP1, 1f);
                m_UIMPFx1.SetActive(false);
                m_recoveryMP = 0f;
            } else if (seg == MaxMPSeg) {
                // While still at the top segment, PR02 follows that segment's fill, and its effect
                // shows only while the bar is partly filled.
                float percent = iAttr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                m_UIMPFx2.SetActive(percent > 0 && percent < 1);
                Client.UIProxy.SetProgressValue(m_UIMP2, percent);
                m_recoveryMP = 0f;
            } else if (seg < MaxMPSeg) {
                m_UIMPNode2.SetActive(false);
            }


            core.unit.SegmentalAttribute segAttr = iAttr.GetSegmentalAttribute(EAttribute.ATTR_TOLERANCE);

            // With fewer than three fences there are no spans to split, so the lower bar is
            // emptied.
            if (segAttr.Fences.Count > 2) {

                if (m_recoveryMP > Time.time){
                    // The recovery fill rises from 0 to 1 as the end time nears. Example: a 3
                    // second recovery with 2 seconds left gives 1 - 2/3 = 0.33.
                    float r = 1f - (m_recoveryMP - Time.time) / m_recoveryMPTime;
                    r = Mathf.Max(0, r);
                    m_UIMPFx1.SetActive(r > 0 && r < 1);
                    Client.UIProxy.SetSpriteColor(m_UIMPFg1, MPColors[2]);
                    Client.UIProxy.SetProgressValue(m_UIMP1, r);
                } else {
                    // Span lengths of the first two fence segments. For example, fences 0, 40, 100
                    // give fenceMin 40 and fenceMax 60, so PR03 marks 0.4.
                    float fenceMax = (float)segAttr.Fences[2] - (float)segAttr.Fences[1];
                    float fenceMin = (float)segAttr.Fences[1] - (float)segAttr.Fences[0];
                    Client.UIProxy.SetProgressValue(m_UIMP3, fenceMin / (fenceMin + fenceMax));
                    if (seg == MaxMPSeg - 1) {
                        float percent = iAttr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                        // The middle segment fills the part above the marker. With the example
                        // spans, half full gives (0.5*60+40)/100 = 0.7.
                        percent = (percent * fenceMax + fenceMin) / (fenceMin + fenceMax);
                        m_UIMPFx1.SetActive(percent > 0 && percent < 1);
                        Client.UIProxy.SetSpriteColor(m_UIMPFg1, MPColors[1]);
                        Client.UIProxy.SetProgressValue(m_UIMP1, percent);
                    } else if (seg < MaxMPSeg - 1) {
                        float percent = iAttr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                        // Lower segments map into the part below the marker; half full gives
                        // 0.5*40/100 = 0.2.
                        percent =  percent * fenceMin / (fenceMin + fenceMax);
                        m_UIMPFx1.SetActive(percent > 0 && percent < 1);
                        Client.UIProxy.SetSpriteColor(m_UIMPFg1, MPColors[0]);
                        Client.UIProxy.SetProgressValue(m_UIMP1, percent); 
                        // Once the lower bar is empty the recovery timer starts, and the next
                        // frames show the grey fill instead.
                        if (percent == 0) {
                            m_recoveryMP = m_recoveryMPTime + Time.time;
                        }
                    }
                }
            } else {
                m_UIMPFx1.SetActive(false);
                Client.UIProxy.SetProgressValue(m_UIMP1, 0);
            }
        }

            // The head icon greys out while the hero is dead.
            hero.GreyHead(iAttr.IsDead);
        }
    } 
}
// End of file.
