/*
 * Drives the HP bar and the segmented tolerance (MP) bars of the hero the player is controlling,
 * through one Update call per frame. Init caches the widget objects from a fixed path layout.
 * Update reads the hero's attributes and pushes fill values, tints and effect toggles through
 * Client.UIProxy. Fences split the tolerance attribute into segments: the top segment fills a
 * second bar node, while the two lower segments share the first bar, scaled by their widths. When
 * that first bar empties, a timer kept in m_recoveryMP drives a recovery animation over the
 * following Update calls.
 */
using UnityEngine;
using core.unit;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// 控制当前操作英雄 UI
    /// </summary>
    public class CurHeroUI
    {
        #region Attribubte

        /// <summary>
        /// Default recovery duration in seconds; each instance copies it when constructed, and a
        /// positive ToleranceRecoveryTime on the hero replaces the copy.
        /// </summary>
        static public float RecoveryMP = 3.0f;
        /// <summary>
        /// Index of the top tolerance segment; segment MaxMPSeg - 1 and the segments below it are
        /// drawn on the first bar.
        /// </summary>
        static public int MaxMPSeg = 3;
        /// <summary>
        /// Tints for the first bar's foreground: index 0 in the lowest segments, index 1 in segment
        /// MaxMPSeg - 1, index 2 during the recovery animation.
        /// </summary>
        static public Color[] MPColors = new Color[] {
            new Color(229.0f / 255, 17.0f / 255, 17.0f / 255),
            new Color(0.0f / 255, 202.0f / 255, 1.0f),
            new Color(193.0f / 255, 193.0f / 255, 193.0f / 255)
        };

        GameObject m_UIHP;
        GameObject m_UIHPText;

        GameObject m_UIMP1;
        GameObject m_UIMPFg1;
        GameObject m_UIMPFx1;

        GameObject m_UIMPNode2;
        GameObject m_UIMP2;
        GameObject m_UIMPFx2;

        GameObject m_UIMP3;
        float m_recoveryMPTime = RecoveryMP;
        /// <summary>
        /// Time.time at which the current recovery animation ends; 0 or any past time means no
        /// recovery is running.
        /// </summary>
        float m_recoveryMP = 0;

        #endregion
       
        #region public API
        /// <summary>
        /// Every lookup except the HP number label dereferences the Find result directly, so a root
        /// missing any of these paths throws here.
        /// </summary>
        public void Init(Transform root)
        {
            m_UIHP = root.Find("Player_Info/Player_HP/PR/pr_f").gameObject;
            Transform label = root.Find("Player_Info/Player_HP/Number");
            // The numeric HP label is optional; Update checks it for null before writing to it.
            m_UIHPText = label != null ? label.gameObject : null;

            m_UIMP1 = root.Find("Player_Info/Player_DP/PR01/pr_bg").gameObject;
            m_UIMPFg1 = root.Find("Player_Info/Player_DP/PR01/pr_f").gameObject;
            m_UIMPFx1 = root.Find("Player_Info/Player_DP/PR01/FX").gameObject;

            m_UIMPNode2 = root.Find("Player_Info/Player_DP/PR02").gameObject;
            m_UIMP2 = root.Find("Player_Info/Player_DP/PR02/pr_bg").gameObject;
            m_UIMPFx2 = root.Find("Player_Info/Player_DP/PR02/FX").gameObject;

            m_UIMP3 = root.Find("Player_Info/Player_DP/PR03/pr_bg").gameObject;


        }

        /// <summary>
        /// Usage 将长度大于六位的数字用“万”、”亿”缩写表示
        /// </summary>
        public static string NumberToString(float number)
        {
            // Below 1,000,000 the number is printed in full, so 999999 stays as it is. From
            // 1,000,000 it is divided by 10000, so 2,500,000 gives 250 in 万. From 100,000,000 it
            // is divided by 100000000, so 150,000,000 gives 1.5 in 亿.
            if (number >= 1000000)
            {
                if (number >= 100000000)
                {
                    // 最高以亿为可视化单位
                    return MultiLang.GetTextF("{0:F}亿", (number / 100000000));
                }
                else
                {
                    return MultiLang.GetTextF("{0:F}万", (number / 10000));
                }
            }
            return number.ToString();
        }

        public void Update(HeroUI hero)
        {
            if (hero.Unit == null)
            {
                return;
            }
            
            IAttributes attr = hero.Attr;
            // Death for display means truly dead, or flagged as left with no scene. Only true
            // death zeroes the HP bar and clears its text, so a hero that left keeps its last
            // values.
            bool dead = attr.IsDead || (hero.LeaveFlag && hero.Unit.Scene == null);
            hero.GreyHead(dead);
            if (attr.IsDead)
            {
                Client.UIProxy.SetFillAmount(m_UIHP, 0);
                if (m_UIHPText != null)
                {
                    Client.UIProxy.SetLabelText(m_UIHPText, string.Empty);
                }
            }
            if (dead)
            {
                return;
            }

            if (hero.Unit.RoleItem.ToleranceRecoveryTime > 0)
            {
                // ToleranceRecoveryTime is in milliseconds; 2500 becomes 2.5 seconds.
                m_recoveryMPTime = hero.Unit.RoleItem.ToleranceRecoveryTime / 1000.0f;
            }

            float hp = attr[EAttribute.ATTR_HP];
            float hpMax = attr[EAttribute.ATTR_MAX_HP];
            Client.UIProxy.SetFillAmount(m_UIHP, hp / hpMax);
            if (m_UIHPText != null)
            {
                // The text clamps negative HP to 0, while the fill above uses the raw ratio.
                Client.UIProxy.SetLabelText(m_UIHPText, string.Format("{0}/{1}", NumberToString(Mathf.Max(0, hp)), NumberToString(hpMax)));
            }

            int currentSeg = attr.GetCurrentSegment(EAttribute.ATTR_TOLERANCE);
            // On the first frame in the top segment, the second node is turned on with both bars
            // full and the recovery timer cleared. Later frames take the next branch and track the
            // segment percent on the second bar.
            if (currentSeg == MaxMPSeg && !m_UIMPNode2.activeInHierarchy)
            {
                m_UIMPNode2.SetActive(true);
                Client.UIProxy.SetProgressValue(m_UIMP2, 1.0f);
                m_UIMPFx2.SetActive(false);
                Client.UIProxy.SetProgressValue(m_UIMP1, 1.0f);
                m_UIMPFx1.SetActive(false);
                m_recoveryMP = 0;
            }
            else if (currentSeg == MaxMPSeg)
            {
                float per = attr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                m_UIMPFx2.SetActive(per > 0 && per < 1);
                Client.UIProxy.SetProgressValue(m_UIMP2, per);
                m_recoveryMP = 0;
            }
            else if (currentSeg < MaxMPSeg)
            {
                // The node is hidden below the top segment, so the next entry into the top segment
                // takes the first branch again.
                m_UIMPNode2.SetActive(false);
            }

            SegmentalAttribute attribute = attr.GetSegmentalAttribute(EAttribute.ATTR_TOLERANCE);
            // Fences holds the segment boundaries; at least three are needed to measure the two
            // lower segments.
            if (attribute.Fences.Count > 2)
            {
                if (m_recoveryMP > Time.time)
                {
                    // The fill grows from 0 to 1 over the recovery time: with 3 s of recovery and
                    // 1.5 s left, per = 1 - 1.5/3 = 0.5.
                    float per = 1 - (m_recoveryMP - Time.time) / m_recoveryMPTime;
                    per = Mathf.Max(0, per);
                    m_UIMPFx1.SetActive(per > 0 && per < 1);
                    Client.UIProxy.SetSpriteColor(m_UIMPFg1, MPColors[2]);
                    Client.UIProxy.SetProgressValue(m_UIMP1, per);
                }
                else
                {
                    // temp2 is the width of the lowest segment and temp1 the width of the next
                    // one; m_UIMP3 marks where the lowest segment ends on the shared bar. Fences
                    // 0, 30, 100 give temp2 = 30, temp1 = 70 and a mark at 0.3.
                    float temp1 = attribute.Fences[2] - attribute.Fences[1];
                    float temp2 = attribute.Fences[1] - attribute.Fences[0];
                    Client.UIProxy.SetProgressValue(m_UIMP3, temp2 / (temp2 + temp1));
                    if (currentSeg == MaxMPSeg - 1)
                    {
                        float per = attr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                        // In the second segment the fill starts past the lowest segment: with the
                        // fences above and 50% progress, per = (0.5*70 + 30)/100 = 0.65.
                        per = (per * temp1 + temp2) / (temp2 + temp1);
                        m_UIMPFx1.SetActive(per > 0 && per < 1);
                        Client.UIProxy.SetSpriteColor(m_UIMPFg1, MPColors[1]);
                        Client.UIProxy.SetProgressValue(m_UIMP1,per);
                    }
                    else if (currentSeg < MaxMPSeg - 1)
                    {
                        float per = attr.GetCurrentSegmentPercent(EAttribute.ATTR_TOLERANCE);
                        // In the lowest segment only its own share is filled: 50% progress gives
                        // 0.5*30/100 = 0.15.
                        per = per * temp2 / (temp2 + temp1);
                        m_UIMPFx1.SetActive(per > 0 && per < 1);
                        Client.UIProxy.SetSpriteColor(m_UIMPFg1, MPColors[0]);
                        Client.UIProxy.SetProgressValue(m_UIMP1,per);
                        // An empty bar starts the recovery timer. The recovery branch above then
                        // draws it, without restarting the timer, until the timer expires.
                        if (per == 0)
                        {
                            //Naturally recovery mp
                            m_recoveryMP = m_recoveryMPTime + Time.time;
                        }
                    }
                }
            }
            else
            {
                // With fewer than three fences the first bar is shown empty and its effect is
                // hidden.
                m_UIMPFx1.SetActive(false);
                Client.UIProxy.SetProgressValue(m_UIMP1, 0);
            }
        }
        #endregion
    }
}
