/*
 * Drives the small panel of a hero the player is not controlling: HP bar, up to three skill-point
 * bars and the hero-switch cooldown. Init decides which parts exist. The skill arrays stay null
 * when hidden or on a battlefield map, and the cooldown, go effect, tip and cure effect exist only
 * when hideCD is false. Update and ShowHealFx check these for null before using them. Update runs
 * with the owning HeroUI, greys or fades its portrait, and shows a go effect when this hero is the
 * one prioritized for switching.
 */
using UnityEngine;
using core.unit;
using core.skill;
using GameCore;
using BRAVANIA;

namespace BRAVANIA
{
    /// <summary>
    /// 控制非当前操作英雄 UI
    /// </summary>
    public class OtherHeroUI
    {
        #region Attribubte
        /// <summary>
        /// While false, Update never toggles the change-hero tip.
        /// </summary>
        public static bool ShowChangeHeroTip = false;
        public static int ShowChangeHeroTipChapter = 3;
        GameObject m_UIHP;

        GameObject[] m_UISP;
        GameObject[] m_UISPFull;

        GameObject m_CD;
        GameObject m_CDNum;

        GameObject m_goFx;
        GameObject m_cureFx;

        GameObject m_goTip;

        #endregion

        #region public API
        public void Init(Transform root, bool hideCD, bool hideSP)
        {
            m_UIHP = root.Find("Hero_HP/PR/pr_f").gameObject;

            if (!hideSP && !PVEState.Instance.IsBattleField())
            {
                m_UISP = new GameObject[3];
                m_UISP[0] = root.Find("Skill_PR/Skill_pr01/pr_f").gameObject;
                m_UISP[1] = root.Find("Skill_PR/Skill_pr02/pr_f").gameObject;
                m_UISP[2] = root.Find("Skill_PR/Skill_pr03/pr_f").gameObject;

                m_UISPFull = new GameObject[3];
                m_UISPFull[0] = root.Find("Skill_PR/Skill_pr01/pr_HL").gameObject;
                m_UISPFull[1] = root.Find("Skill_PR/Skill_pr02/pr_HL").gameObject;
                m_UISPFull[2] = root.Find("Skill_PR/Skill_pr03/pr_HL").gameObject;
            }
            else
            {
                Transform trans = root.Find("Skill_PR");
                if (trans != null)
                {
                    trans.gameObject.SetActive(false);
                }
                m_UISP = null;
                m_UISPFull = null;
            }
            // On battlefield maps Skill_PR is hidden here as well, whichever branch ran above.
            if(PVEState.Instance.IsBattleField())
            {
                root.Find("Skill_PR").gameObject.SetActive(false);
            }


            if (!hideCD)
            {
                m_CD = root.Find("CD").gameObject;  
                // The cooldown number is written to the CD object itself.
                m_CDNum = m_CD;

                m_goFx = root.Find("Hero_Go").gameObject;
                m_goFx.SetActive(false);

                m_goTip = root.Find("Tip").gameObject;
                m_goTip.SetActive(false);

                m_cureFx = root.Find("Hero_Cure").gameObject;
                m_cureFx.SetActive(false);
            }
        }

        public void Update(HeroUI hero)
        {
            if (hero.Unit == null)
            {
                return;
            }
            
            IAttributes attr = hero.Attr;
            // Same death test as CurHeroUI: a hero that left and has no scene is greyed but keeps
            // its last HP fill.
            bool dead = attr.IsDead || (hero.LeaveFlag && hero.Unit.Scene == null);
            hero.GreyHead(dead);
            if (attr.IsDead)
            {
                Client.UIProxy.SetFillAmount(m_UIHP, 0);
                return;
            }
            if (dead)
            {
                return;
            }


            float hp = attr[EAttribute.ATTR_HP];
            float hpMax = attr[EAttribute.ATTR_MAX_HP];
            Client.UIProxy.SetFillAmount(m_UIHP, hp / hpMax);

            if (m_UISP != null)
            {
                for (int i = 0; i < m_UISP.Length; ++i)
                {
                    // Slot i shows skill level entry i + 1, so entry 0 never gets a bar. With 3
                    // entries, slots 0 and 1 are used and slot 2 is hidden.
                    if (i + 1 >= hero.Unit.HeroInfo.m_oSkillLevel.Count)
                    {
                        m_UISP[i].SetActive(false);
                        m_UISPFull[i].SetActive(false);
                        continue;
                    }

                    // enabled if HeroInfo learned.
                    ushort skillGroupID = hero.Unit.HeroInfo.m_oSkillLevel[i+1].m_wSkillGroupID;
                    SkillGroupConf conf = CSingletonCore.Instance().Core.TableMgr.SkillGroupTable.GetSkillGroupConf(skillGroupID);
                    // The group's first skill identifies it; an empty group leaves ID 0, which
                    // then goes through the learned check below.
                    ushort skillID = 0;
                    if (conf.m_oSkillIDs.Count > 0)
                    {
                        skillID = conf.m_oSkillIDs[0];
                    }

                    LearnedSkill learnedSkill = hero.Unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                    if (learnedSkill.HasLearnedSkill(skillID) == false)
                    {
                        m_UISP[i].SetActive(false);
                        m_UISPFull[i].SetActive(false);
                        continue;
                    }

                    m_UISP[i].SetActive(true);

                    // SP is read for the replacement skill if one exists, otherwise for the
                    // group's first skill.
                    Skill realSkill = learnedSkill.GetRealSkill(skillID);
                    if (realSkill != null)
                    {
                        skillID = realSkill.ID;
                    }

                    float cur = learnedSkill.CurrentSP(skillID);
                    float total = learnedSkill.TotalSP(skillID);
                    // A total of 0 counts as full, so no division happens; the highlight shows
                    // only at exactly 1.0.
                    float percent = total == 0 ? 1.0f : cur / total;
                    Client.UIProxy.SetFillAmount(m_UISP[i], percent);
                    m_UISPFull[i].SetActive(percent == 1.0f);
                }
            }

            if (m_CD != null)
            {                
                if (attr.IsDead)
                {
                    m_CD.SetActive(false);

                    m_goFx.SetActive(false);
                    if (ShowChangeHeroTip)
                    {
                        m_goTip.SetActive(false);
                    }
                }
                else
                {
                    int maxCd = CoreProxy.GetChangeHeroCD(hero.Unit);
                    // Milliseconds become whole seconds by truncation: 4500 becomes 4.
                    maxCd = maxCd / 1000;

                    float remainRate = 0;
                    if(hero.Unit != null)
                    {
                        remainRate = CoreProxy.GetChangeHeroRemainRate(hero.Unit.RoleItem.ID);
                    }

                    // A rate of 1 or more means switching is ready: the portrait is opaque and the
                    // number is hidden.
                    if (remainRate >= 1.0f)                    
                    {
                        hero.TransparentHead(false);
                        m_CD.SetActive(false);
                        // The go effect shows only when all of these hold: a prior hero type is
                        // set, it is this hero's type, the map is not an operate map, and the hero
                        // under control is not already of that type.
                        bool useFx = PVEState.Instance.CurrentPriorHero != EHeroType.EHERO_TYPE_INVALIDE
                                    && PVEState.Instance.CurrentPriorHero == hero.Unit.HeroType
                                    && !PVEState.Instance.IsOperateMap();
                        if (useFx && UserControl.Instance.CurrentHero != null)
                        {
                            CUnit coreUnit = UserControl.Instance.CurrentHero.CoreUnit;
                            if (coreUnit != null && coreUnit.HeroType == PVEState.Instance.CurrentPriorHero)
                            {
                                useFx = false;
                            }
                        }
                        m_goFx.SetActive(useFx);
                        if (ShowChangeHeroTip)
                        {
                            m_goTip.SetActive(useFx);
                        }
                    }
                    else
                    {
                        hero.TransparentHead(true);
                        m_CD.SetActive(true);
                                      
                        int curCd;
                        // Seconds left, rounded up: a rate of 0.3 with a 10 s cooldown shows 7,
                        // and a rate of 0.95 shows 1 rather than 0.
                        curCd = Mathf.CeilToInt((1 - remainRate) * maxCd);
                        Client.UIProxy.SetLabelText(m_CDNum, curCd.ToString());
                        m_goFx.SetActive(false);
                        if (ShowChangeHeroTip)
                        {
                            m_goTip.SetActive(false);
                        }
                    }
                }
            }
        }

        public void ShowHealFx()
        {
            if (m_cureFx != null)
            {
                // Turning the effect off before on re-enables it on each call, even when it is
                // already active.
                m_cureFx.SetActive(false);
                m_cureFx.SetActive(true);
            }
        }
        #endregion
    }
}
