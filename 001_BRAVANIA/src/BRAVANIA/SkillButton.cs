/*
 * Drives a battle control panel: the attack-mode toggle, four skill slots, the regular-attack
 * button, the dodge button and the cast-progress slider. Initialize must run first, because it
 * finds every child object by path, registers the click and press handlers and subscribes to skill
 * map and unmap messages, which UnInit removes again. ResetSkill fills the slots for a unit and
 * records each slot's shown skill id in m_skillIdList; the message handlers, the per-frame
 * UpdateSkillUI and the cast handlers all read that list by slot index. UpdateSkillUI refreshes
 * slot visuals on a timer, and each call also drives held regular attacks, long-press tips and the
 * dodge counter.
 */
using System;
using System.Collections.Generic;
using core;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// Holds per-panel state: one instance owns one set of UI objects, and only the static fields
    /// are shared across instances.
    /// </summary>
    public class SkillButton
    {
        /// <summary>
        /// Badge text and badge color for one skill type. Entries are looked up by the skill type's
        /// integer value minus one.
        /// </summary>
        public struct SkillCfg
        {
            public ESkillType SType;
            public UnityEngine.Color Color;
            public string     Desc;
        }
        
        /// <summary>
        /// Cast slider tints. Index 0 is applied when a cast starts, 1 when it ends normally and 2
        /// when it is interrupted. Components are byte values divided by 255 because Unity colors
        /// take floats from 0 to 1.
        /// </summary>
        public static UnityEngine.Color[] Colors = {new UnityEngine.Color(176.0f / 255, 253.0f / 255, 30.0f / 255, 1),
            new UnityEngine.Color(51.0f / 255, 221.0f / 255, 1, 1),
            new UnityEngine.Color(206.0f / 255, 20.0f / 255, 20.0f / 255, 1)};

        /// <summary>
        /// Order matters: ReplaceSkillUI and ResetSkill read SkillCfgs[f - 1] only for a type value
        /// f from 1 to 8, so a skill whose type casts to 3 uses the third entry. Each Desc is
        /// looked up once, when the class is first initialized, with the enum member's name as the
        /// text key.
        /// </summary>
        public static SkillCfg[] SkillCfgs = {
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_XU, Color = new UnityEngine.Color(0, 172.0f / 255, 197.0f / 255, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_XU)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_PO, Color = new UnityEngine.Color(1, 174.0f / 255, 0, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_PO)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_ZHI, Color = new UnityEngine.Color(138.0f / 255, 225.0f / 255, 0, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_ZHI)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_JUE, Color = new UnityEngine.Color(1, 1, 1, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_JUE)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_KONG, Color = new UnityEngine.Color(174.0f / 255, 48.0f / 255, 253.0f / 255, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_KONG)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_JX, Color = new UnityEngine.Color(174.0f / 255, 48.0f / 255, 253.0f / 255, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_JX)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_CHAIN, Color = new UnityEngine.Color(174.0f / 255, 48.0f / 255, 253.0f / 255, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_CHAIN)) },
            new SkillCfg() { SType = ESkillType.ESKILL_TYPE_FENG, Color = new UnityEngine.Color(0, 1, 202.0f / 255, 1), Desc = MultiLang.GetText(Enum.GetName(typeof(ESkillType), ESkillType.ESKILL_TYPE_FENG)) },
        };

        /// <summary>
        /// When false, skill presses, skill casts and regular attacks are ignored, and AutoAttack
        /// only works on the map types it lists.
        /// </summary>
        public bool Enable = true;

        /// <summary>
        /// Static, so it applies to every instance. When false, UpdateAttackMode plays no panel
        /// animation and leaves m_preAttackMode unchanged.
        /// </summary>
        public static bool EnableButtonAni = true;

        /// <summary>
        /// The toggle button. Its first three children are the manual, assist and auto icons, and
        /// UpdateAttackMode shows one of them per mode.
        /// </summary>
        private UnityEngine.GameObject m_attackMode;
        private UnityEngine.GameObject m_attackManual;
        private UnityEngine.GameObject m_attackAssist;
        private UnityEngine.GameObject m_attackAuto;
        /// <summary>
        /// Captured once in Initialize from the account's feature check and not refreshed
        /// afterwards; AutoAttack reads them to decide which modes it can switch to.
        /// </summary>
        private bool m_isAutoOpened;
        private bool m_isAssistOpened;

        /// <summary>
        /// Hint texts returned with the feature checks, shown as tips by AutoAttack when a mode is
        /// still locked.
        /// </summary>
        private string m_assistOpenDesc = string.Empty;
        private string m_autoOpenDesc = string.Empty;

        /// <summary>
        /// m_preAttackMode is the state the panel animation last ran for and starts at the enum's
        /// default value; m_curAttackMode is the mode the toggle currently shows.
        /// </summary>
        private EAutoPlayState m_preAttackMode;
        private EAutoPlayState m_curAttackMode;

        private UnityEngine.GameObject m_controlRoot;
        private List<SkillUI> m_skillUI;
        private UnityEngine.GameObject m_regularSkill;
        private DodgeUI m_dodgeUI;
        private CasterSliderUI m_casterSlider;

        /// <summary>
        /// Seconds between repeated regular attacks while the attack button is held. m_hitInterval
        /// accumulates frame time towards it, and m_pressDuration measures the whole hold.
        /// </summary>
        static public float HitInterval = 0.2f;
        private float m_hitInterval;
        static public float PressInterval = 0.5f;
        private float m_pressDuration;
        /// <summary>
        /// Set on attack press and cleared on release; UpdateRegularAttack only casts while it is
        /// true.
        /// </summary>
        private bool m_continueHit;

        /// <summary>
        /// Countdown in seconds before the cast slider is hidden. A positive value counts down each
        /// frame, a negative value hides the slider on the next call, and 0 means no hide is
        /// pending.
        /// </summary>
        private float m_delayHideCasterSlider = 0f;
        /// <summary>
        /// One entry per slot holding the shown skill id, or 0 for a hidden slot. It is empty until
        /// ResetSkill runs, and every reader treats a missing index as 0.
        /// </summary>
        private List<uint> m_skillIdList = new List<uint>();
        /// <summary>
        /// Last remaining-cast count written to the last slot's label. -1 makes the next
        /// non-negative count be written even if it equals the old one.
        /// </summary>
        private int m_skillLimitsLeft = -1;
        /// <summary>
        /// Long-press tracking for the skill tips. An index of -1 means no slot is held, and a
        /// duration of -1 means idle, either after a tip was shown or after all tips were cleared.
        /// </summary>
        private float m_skillPressDuration = -1;
        private int m_skillPressIndex      = -1;
        static public  float SkillPressInterval = 0.8f;

        /// <summary>
        /// Limits the slot refresh in UpdateSkillUI to PVEState.UI_Refresh_Interval; the slot loop
        /// runs only on calls where Update() returns true.
        /// </summary>
        private PveUITimer m_refreshTimer;

        public void Initialize(UnityEngine.Transform transform)
        {
            m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval);

            // Feature availability is read here only, so a feature that opens while the panel is
            // alive stays locked until Initialize runs again.
            CAccount.FeatureResult result = CoreProxy.GetGameCore().Account.IsFeatureOpened(EOpenFeature.FEATURE_OPERATION_AUTO);
            m_isAutoOpened = result.isOpened;
            m_autoOpenDesc = result.hintTip;

            result = CoreProxy.GetGameCore().Account.IsFeatureOpened(EOpenFeature.FEATURE_OPERATION_ASSIST);
            m_isAssistOpened = result.isOpened;
            m_assistOpenDesc = result.hintTip;

            // Every lookup assumes the path exists under the given transform; a missing child
            // makes the .gameObject access throw.
            m_attackMode = transform.Find("Auto_bn01").gameObject;
            m_attackMode.SetActive(true);
            // Child order is the contract: index 0 is the manual icon, 1 the assist icon and 2 the
            // auto icon.
            m_attackManual = m_attackMode.transform.GetChild(0).gameObject;            
            m_attackAssist = m_attackMode.transform.GetChild(1).gameObject;
            m_attackAuto = m_attackMode.transform.GetChild(2).gameObject;

            var grid = transform.Find("AP_Control").gameObject;
            grid.SetActive(true);
                        
            m_controlRoot = transform.Find("AP_Control/Control").gameObject;

            // Starts from the core's current AI state so the toggle matches a mode that was
            // already running. At this point m_preAttackMode still holds its default value.
            m_curAttackMode = GameCore.CSingletonCore.Instance().Core.GetCurAiState();
            UpdateAttackMode(m_curAttackMode);
            Client.UIProxy.RegisterClickEvent(m_attackMode, AutoAttack);
            m_skillUI = new List<SkillUI>();
            // Object names are numbered from 1 (Skill_bn01 to Skill_bn04), while the list index
            // runs from 0 to 3, so slot index k uses name digit k + 1.
            for(var i = 1; i < 5; ++i)
            {
                var attack = new SkillUI();
                attack.SkillButton = transform.Find(string.Format("AP_Control/Control/Skill/Skill_bn0{0}", i)).gameObject;
                attack.SkillIcon = attack.SkillButton.transform.Find("Icon").gameObject;
                attack.SkillPlus = attack.SkillButton.transform.Find("Skill_P").gameObject;
                attack.SkillPower = attack.SkillButton.transform.Find("Skill_pr").gameObject;
                attack.SkillMask = attack.SkillButton.transform.Find("Mask").gameObject;
                attack.SkillFx = attack.SkillButton.transform.Find("FX").gameObject;
                attack.SkillType = attack.SkillButton.transform.Find("SS").gameObject;
                attack.SkillDesc = attack.SkillButton.transform.Find("SS/Text").gameObject;
                attack.SkillInfo = attack.SkillButton.transform.Find("Skill_Info").gameObject;
                attack.SkillReady = attack.SkillButton.transform.Find("Skill_Ready").gameObject;
                attack.SkillTips = transform.Find(string.Format("AP_Control/Control/Skill/Skill_Tip0{0}", i)).gameObject;
                m_skillUI.Add(attack);
            }
            m_regularSkill = transform.Find("AP_Control/Control/Attack_bn/Attack").gameObject;
            // The press handler receives true on press down and false on release, which
            // CastRegularSkill uses to start and stop repeated attacks.
            Client.UIProxy.RegistePressEvent(m_regularSkill, CastRegularSkill);
            
            m_dodgeUI = new DodgeUI();
            var dodge = transform.Find("AP_Control/Control/Dodge_bn").gameObject;
            m_dodgeUI.Dodgen = dodge.transform.Find("Control").gameObject;
            m_dodgeUI.Number = dodge.transform.Find("Time").gameObject;
            m_dodgeUI.CD = dodge.transform.Find("CD/PR/pr_f").gameObject;
            m_dodgeUI.Mask = dodge.transform.Find("Mask").gameObject;
            // A click only triggers the movement's dodge; the remaining count and cooldown are
            // drawn by UpdateDodge.
            Client.UIProxy.RegisterClickEvent(m_dodgeUI.Dodgen, Dodge);

            m_casterSlider = new CasterSliderUI();
            m_casterSlider.Root = transform.Find("Skill_Loding").gameObject;
            m_casterSlider.PR = m_casterSlider.Root.transform.Find("PR01/pr_f").gameObject;

            // Removing before adding means that calling Initialize again on the same instance does
            // not register a second copy of each handler.
            CoreProxy.GetGameCore().MessageDispatcher.RemoveHandler(core.message.MessageType.MapSkill, OnMapSkill );
            CoreProxy.GetGameCore().MessageDispatcher.RemoveHandler(core.message.MessageType.UnmapSkill, OnUnmapSkill);

            CoreProxy.GetGameCore().MessageDispatcher.AddHandler(core.message.MessageType.MapSkill, OnMapSkill);
            CoreProxy.GetGameCore().MessageDispatcher.AddHandler(core.message.MessageType.UnmapSkill, OnUnmapSkill);
        }

        /// <summary>
        /// Must be called when the panel goes away; otherwise the dispatcher keeps calling
        /// OnMapSkill and OnUnmapSkill on this instance.
        /// </summary>
        public void UnInit()
        {
            CoreProxy.GetGameCore().MessageDispatcher.RemoveHandler(core.message.MessageType.MapSkill, OnMapSkill);
            CoreProxy.GetGameCore().MessageDispatcher.RemoveHandler(core.message.MessageType.UnmapSkill, OnUnmapSkill);
        }
        
        /// <summary>
        /// Handles a remap of one of the current hero's skills from OldID to NewID. It repaints the
        /// slot showing OldID with the new skill, but only when the icon differs. m_skillIdList
        /// keeps OldID, so casts and cooldown reads for that slot still use the original id.
        /// </summary>
        private void OnMapSkill(core.message.Message msg)
        {
            if (UserControl.Instance.CurrentHero == null)
            {
                return;
            }

            GameCore.CUnit curHero = UserControl.Instance.CurrentHero.CoreUnit;
            if (null == curHero)
            {
                return;
            }

            // Relies on MapSkill messages being MapSkillMessage objects; any other type leaves
            // skillMsg null.
            core.skill.MapSkillMessage skillMsg = msg as core.skill.MapSkillMessage;
            if (skillMsg.Caster != curHero)
            {
                return;
            }
            
            ushort oldSkillID = skillMsg.OldID;
            ushort newSkillID = skillMsg.NewID;

            // Stops at the first slot whose recorded id equals OldID, so at most one slot is
            // repainted per message.
            for (int i = 0; i < m_skillUI.Count; ++i)
            {
                SkillUI skillUI = m_skillUI[i];
            
                ushort skillID = 0;
                if (i < m_skillIdList.Count)
                {
                    skillID = (ushort)m_skillIdList[i];
                }
                if (skillID == 0)
                {
                    continue;
                }
                
                if (skillID != oldSkillID)
                {
                    continue;
                }

                Skill oldSkill = CoreProxy.GetGameCore().SkillManager.Find(oldSkillID);
                Skill skill = CoreProxy.GetGameCore().SkillManager.Find(newSkillID);
                // When both skills share an icon nothing is repainted; in either case the loop
                // ends here.
                if (oldSkill.IconID != skill.IconID)
                {
                    ReplaceSkillUI(skillUI, skill);
                }
                break;
            }
        }

        /// <summary>
        /// Reverses a remap. The slot is still matched by its recorded id against OldID and
        /// repainted with the old skill's icon, badge and tip, so it shows the original skill
        /// again.
        /// </summary>
        private void OnUnmapSkill(core.message.Message msg)
        {
            if (UserControl.Instance.CurrentHero == null)
            {
                return;
            }

            GameCore.CUnit curHero = UserControl.Instance.CurrentHero.CoreUnit;
            if (null == curHero)
            {
                return;
            }

            core.skill.UnmapSkillMessage skillMsg = msg as core.skill.UnmapSkillMessage;
            if (skillMsg.Caster != curHero)
            {
                return;
            }
            
            ushort oldSkillID = skillMsg.OldID;
            ushort newSkillID = skillMsg.NewID;

            for (int i = 0; i < m_skillUI.Count; ++i)
            {
                SkillUI skillUI = m_skillUI[i];
            
                ushort skillID = 0;
                if (i < m_skillIdList.Count)
                {
                    skillID = (ushort)m_skillIdList[i];
                }
                if (skillID == 0)
                {
                    continue;
                }
                
                if (skillID != oldSkillID)
                {
                    continue;
                }

                Skill oldSkill = CoreProxy.GetGameCore().SkillManager.Find(oldSkillID);
                Skill skill = CoreProxy.GetGameCore().SkillManager.Find(newSkillID);
                if (oldSkill.IconID != skill.IconID)
                {
                    ReplaceSkillUI(skillUI, oldSkill);
                }
                break;
            }
        }

        /// <summary>
        /// On the last slot, the SkillDesc label also shows the remaining-cast count (see
        /// UpdateSkillUI). Writing the type text here would hide that count, so resetting the cache
        /// to -1 makes the next refresh write the count again.
        /// </summary>
        private void ReplaceSkillUI(SkillUI skillUI, Skill skill)
        {
            m_skillLimitsLeft = -1;
            var itemIcon = Data.IconTable.Instance.GetIcon(skill.IconID);
            if (itemIcon != null)
            {
                Client.UIProxy.SetTexture(skillUI.SkillIcon, itemIcon.Name);
            }

            // Types 1 to 8 index SkillCfgs; for example type 5 uses SkillCfgs[4]. Type 0 or
            // anything from 9 up hides the badge.
            int f = (int)skill.SkillType;
            if (f > 0 && f < 9)
            {
                skillUI.SkillType.SetActive(true);
                SkillCfg f_cfg = SkillCfgs[f - 1];
                Client.UIProxy.SetLabelText(skillUI.SkillDesc, f_cfg.Desc);
                Client.UIProxy.SetSpriteColor(skillUI.SkillType, f_cfg.Color);
            }
            else
            {
                skillUI.SkillType.SetActive(false);
            }
            // Only the tip text changes; whether the tip is visible is left as it was.
            Client.UIProxy.SetLabelText(skillUI.SkillTips, skill.Desc0);

            // Flashes a copy of the ready effect for 1.5 seconds. The copy gets the original's
            // parent and local position, and the original object is not changed.
            UnityEngine.GameObject ready = UnityEngine.Object.Instantiate(skillUI.SkillReady) as UnityEngine.GameObject;
            ready.transform.parent = skillUI.SkillReady.transform.parent;
            ready.transform.localPosition = skillUI.SkillReady.transform.localPosition;
            UnityEngine.Object.Destroy(ready, 1.5f);
        }

        /// <summary>
        /// Both accessors return the same button object. skillIndex must be 0 to 3, or the list
        /// indexer throws.
        /// </summary>
        public UnityEngine.GameObject GetSkillButtonUI(int skillIndex)
        {
            return m_skillUI[skillIndex].SkillButton;
        }

        public UnityEngine.GameObject GetSkillClickUI(int skillIndex)
        {
            return m_skillUI[skillIndex].SkillButton;
        }

        public UnityEngine.GameObject GetAttackButtonUI()
        {
            return m_regularSkill;
        }

        public UnityEngine.GameObject GetAttackClickUI() 
        {
            return m_regularSkill;
        }

        /// <summary>
        /// True for either AI mode (assist or auto) and false for manual control.
        /// </summary>
        public bool IsAutoPlay()
        {
            return m_curAttackMode == EAutoPlayState.EAPS_NOSKILL || m_curAttackMode == EAutoPlayState.EAPS_WITHSKILL;
        }

        /// <summary>
        /// Rebuilds all four slots for the unit. It stops held attacks, clears the count cache and
        /// refills m_skillIdList, one entry per slot. Element 0 of the active skill group list is
        /// skipped, and slot i reads element i + 1: a list [a, b, c, d, e] gives slots b, c, d, e,
        /// and a three-element list fills slots 0 and 1 and hides slots 2 and 3.
        /// </summary>
        public void ResetSkill(CUnit unit)
        {
            m_continueHit = false;
            m_skillLimitsLeft = -1;
            core.skill.LearnedSkill learnedSkill = unit.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.LearnedSkill;
            RoleItem roleTemplate = unit.UnitTemplate;

            // 获取SkillGroup列表
            List<UInt32> skillIDList = Player.Instance.GetActiveSkillGroupList(roleTemplate.ID, true);

            m_skillIdList.Clear();

            for (int i = 0; i < m_skillUI.Count; ++i)
            {
                SkillUI skillUI = m_skillUI[i];

                ushort skillID = 0;
                // An empty list gives Count - 1 = -1, so every slot is hidden.
                if (i < skillIDList.Count - 1)
                {
                    skillID = (ushort)skillIDList[i + 1];
                }
                if (skillID == 0)
                {
                    m_skillIdList.Add(0);
                    skillUI.SkillButton.SetActive(false);
                    continue;
                }
                // 在Skillgroup中查找到当前等级的没有强化的技能信息
                SkillGroupConf pSkillGroupConf = GameCore.CSingletonCore.Instance().Core.TableMgr.SkillGroupTable.GetSkillGroupConf(skillID);

                if (pSkillGroupConf == null)
                {
                    m_skillIdList.Add(0);
                    skillUI.SkillButton.SetActive(false);
                    continue;
                }

                // This check uses the group's show id and only applies to the last slot; other
                // unlearned slots stay visible with a mask.
                if (!learnedSkill.HasLearnedSkill(pSkillGroupConf.m_wShowID) && i == m_skillUI.Count - 1)
                {
                    // 未解锁技能则不显示该位置
                    m_skillIdList.Add(0);
                    skillUI.SkillButton.SetActive(false);
                    continue;
                }

                skillUI.SkillButton.SetActive(true);

                ushort unShowItemID = pSkillGroupConf.m_wShowID;
                // Shown slots add their id here. Hidden slots add zero above, so indices stay aligned.
                m_skillIdList.Add(unShowItemID);

                //技能下方显示“+”的按钮，当技能存在强化等级的时候显示
                skillUI.SkillPlus.SetActive(pSkillGroupConf.m_oStrengthenID.Count > 0);
                // 根据技能ID获取技能UI信息
                var pSkillConf = GameCore.CSingletonCore.Instance().Core.SkillManager.Find(unShowItemID);
                // The icon, badge and tip come from the skill record of the show id, not from the
                // group entry.
                var itemIcon = Data.IconTable.Instance.GetIcon(pSkillConf.IconID);
                if (itemIcon != null)
                {
                    Client.UIProxy.SetTexture(m_skillUI[i].SkillIcon, itemIcon.Name);
                }

                int f = (int)pSkillConf.SkillType;
                if (f > 0 && f < 9)
                {
                    skillUI.SkillType.SetActive(true);
                    SkillCfg f_cfg = SkillCfgs[f - 1];
                    Client.UIProxy.SetLabelText(skillUI.SkillDesc, f_cfg.Desc);                    
                    Client.UIProxy.SetSpriteColor(skillUI.SkillType, f_cfg.Color);
                }
                else
                {
                    skillUI.SkillType.SetActive(false);
                }

                // The tip text is prepared now but stays hidden until a long press shows it in
                // UpdateSkillButton.
                skillUI.SkillTips.SetActive(false);
                Client.UIProxy.SetLabelText(skillUI.SkillTips, pSkillConf.Desc0);
                
                // Clears every charge indicator; for learned skills UpdateSkillUI sets them again
                // on its next timed refresh.
                skillUI.SkillFx.SetActive(false);                
                skillUI.SkillPower.SetActive(false);
                skillUI.SkillPlus.SetActive(false);
                skillUI.SkillReady.SetActive(false);

                // 添加UI事件
                if (!learnedSkill.HasLearnedSkill(unShowItemID))
                {
                    // Unlearned slots only get the long-press tip, and their click handler is set
                    // to null, so they cannot be cast; the mask and lock info stay visible.
                    Client.UIProxy.RegistePressEvent(skillUI.SkillButton, ShowSkillTips);
                    Client.UIProxy.RegisterClickEvent(skillUI.SkillButton, null);
                    skillUI.SkillMask.SetActive(true);
                    skillUI.SkillInfo.SetActive(true);
                    if (i == m_skillUI.Count - 1)
                    {
                        // 根据绿卡状态显示未解锁技能按钮信息
                        if (roleTemplate.ID == 7) //伊妹儿特殊处理
                        {
                            UnityEngine.GameObject label = skillUI.SkillInfo.transform.Find("Text02").gameObject;
                            Client.UIProxy.SetLabelGradientColor(label, MultiLang.GetText("绿色"), new UnityEngine.Color(228/255.0f, 1, 233/255.0f), new UnityEngine.Color(209/255.0f, 1, 49/255.0f));
                        }
                        else
                        {
                            UnityEngine.GameObject label = skillUI.SkillInfo.transform.Find("Text02").gameObject;
                            Client.UIProxy.SetLabelGradientColor(label, MultiLang.GetText("绿+1"), new UnityEngine.Color(228/255.0f, 1, 233/255.0f), new UnityEngine.Color(209/255.0f, 1, 49/255.0f));
                        }
                    }
                }
                else
                {
                    // Learned slots get the area preview on press and a cast on click. CastSkill
                    // still checks the indicators before it casts.
                    Client.UIProxy.RegistePressEvent(skillUI.SkillButton, ShowSkillArea);
                    Client.UIProxy.RegisterClickEvent(skillUI.SkillButton, CastSkill);
                    skillUI.SkillMask.SetActive(false);
                    skillUI.SkillInfo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Meant to run once per frame. The slider hide countdown runs first, before the hero
        /// checks, so a pending hide still happens when no hero is present.
        /// </summary>
        public void UpdateSkillUI()
        {
            if (m_delayHideCasterSlider > 0f)
            {
                m_delayHideCasterSlider -= UnityEngine.Time.deltaTime;
            }
            else if (m_delayHideCasterSlider < 0f)
            {
                m_casterSlider.Root.SetActive(false);
                m_delayHideCasterSlider = 0f;
            }

            if (null == UserControl.Instance.CurrentHero)
            {
                return;
            }
            CUnit curHero = UserControl.Instance.CurrentHero.CoreUnit;
            if (null == curHero)
            {
                return;
            }

            // The per-slot cooldown visuals refresh only on timer ticks; the calls at the end of
            // the method run on every call.
            if (m_refreshTimer.Update())
            {
                for (int i = 0; i < m_skillUI.Count; ++i)
                {
                    SkillUI skillUI = m_skillUI[i];

                    ushort skillID = 0;
                    if (i < m_skillIdList.Count)
                    {
                        skillID = (ushort)m_skillIdList[i];
                    }
                    if (skillID == 0)
                    {
                        continue;
                    }
                    
                    if (UserControl.Instance.CurrentHero.RoleSkillCaster.IsLearned(skillID))
                    {
                        // 更新技能UI信息
                        float percent = UserControl.Instance.CurrentHero.RoleSkillCaster.CurrentPercentSP(skillID);
                          
                        if (percent <= 0f)                        
                        {
                            skillUI.SkillMask.SetActive(true);
                            skillUI.SkillFx.SetActive(false);
                            skillUI.SkillPower.SetActive(false);
                            skillUI.SkillReady.SetActive(false);
                        }
                        else if (percent >= 1.0f)
                        {
                            skillUI.SkillMask.SetActive(false);
                            skillUI.SkillFx.SetActive(false);
                            skillUI.SkillPower.SetActive(true);
                            skillUI.SkillReady.SetActive(true);
                            Client.UIProxy.SetFillAmount(skillUI.SkillPower, 1);
                        }
                        else
                        {
                            skillUI.SkillMask.SetActive(true);
                            skillUI.SkillFx.SetActive(true);
                            skillUI.SkillFx.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, -360 * percent);
                            skillUI.SkillPower.SetActive(true);
                            skillUI.SkillReady.SetActive(false);
                            Client.UIProxy.SetFillAmount(skillUI.SkillPower, percent);
                        }

                        // The last slot's SkillDesc shows the remaining-cast count. It is written
                        // only when the count is non-negative and has changed, so a negative count
                        // leaves the type text in place.
                        if (i == m_skillUI.Count - 1)
                        {
                            int limitsLeft = UserControl.Instance.CurrentHero.RoleSkillCaster.CastLimitesLeft(skillID);
                            if (limitsLeft >= 0 && m_skillLimitsLeft != limitsLeft)
                            {
                                m_skillLimitsLeft = limitsLeft;
                                Client.UIProxy.SetLabelText(skillUI.SkillDesc, limitsLeft.ToString());
                            }
                        }

                        // Masks the slot even when fully charged if the caster refuses the cast
                        // now. CastSkill ignores masked slots, so this blocks the click too.
                        if (!UserControl.Instance.CurrentHero.RoleSkillCaster.CanCast(skillID))
                        {
                            skillUI.SkillMask.SetActive(true);
                        }
                    }
                }
            }

            // UpdateRegularAttack reads CurrentHero.CoreUnit, which the early returns above
            // guarantee to be non-null.
            UpdateRegularAttack();
            UpdateSkillButton();
            UpdateDodge();
        }

        /// <summary>
        /// Press handler for unlearned slots. Any failed check, or a release, sets the index to -1
        /// and the duration to 0, which makes UpdateSkillButton hide all tips on its next run. A
        /// press on a known slot records it and restarts the hold timer.
        /// </summary>
        private void ShowSkillTips(UnityEngine.GameObject button, bool state)
        {
            if (!this.Enable)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            if (UserControl.Instance.CurrentHero == null)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            GameCore.CUnit curHero = CoreProxy.GetGameCore().Account.CurHero;
            if (null == curHero)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            if (!state)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            // A button not found among the slots leaves the press state unchanged.
            for (ushort i = 0; i < m_skillUI.Count; ++i)
            {
                if (m_skillUI[i].SkillButton == button)
                {
                    m_skillPressDuration = 0;
                    m_skillPressIndex    = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Press handler for learned slots. On press it shows the skill's area if the skill can be
        /// cast now and starts the hold timer, so a long hold also shows the tip. On release the
        /// state is reset but the loop still runs, so the area is hidden and the release is
        /// reported too.
        /// </summary>
        public void ShowSkillArea(UnityEngine.GameObject button, bool state)
        {
            if (!this.Enable)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            if (UserControl.Instance.CurrentHero == null)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            CUnit curHero = CoreProxy.GetGameCore().Account.CurHero;
            if (null == curHero)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex    = -1;
                return;
            }

            if (!state)
            {
                m_skillPressDuration = 0;
                m_skillPressIndex = -1;
            }

            for (ushort i = 0; i < m_skillUI.Count; ++i)
            {
                if (m_skillUI[i].SkillButton == button)
                {
                    // Relies on ResetSkill having filled m_skillIdList with one entry per slot.
                    ushort skillID = (ushort)m_skillIdList[i];
                    if (state)
                    {
                        if (UserControl.Instance.CurrentHero.RoleSkillCaster.CanCast(skillID))
                        {
                            UserControl.Instance.CurrentHero.RoleSkillCaster.ShowSkillArea(skillID, true, 60.0f);
                        }
                    }
                    else
                    {
                        UserControl.Instance.CurrentHero.RoleSkillCaster.ShowSkillArea(skillID, false, 0.01f);
                    }

                    // Reports both press and release with the slot's skill id, whether or not the
                    // area was shown.
                    CoreProxy.OnSkillButtonPress(state, skillID);

                    if (state)
                    {
                        m_skillPressDuration = 0;
                        m_skillPressIndex    = i;
                    }
                }
            }
        }

        /// <summary>
        /// A press starts repeated regular attacks. Setting m_hitInterval to HitInterval makes the
        /// next UpdateRegularAttack cast at once. A release stops them, and if the button was held
        /// longer than 0.5 seconds the queued next skill is cancelled; a 0.2 second tap cancels
        /// nothing. While disabled, presses and releases are both ignored.
        /// </summary>
        public void CastRegularSkill(UnityEngine.GameObject button, bool state)
        {
            if (!this.Enable)
            {
                return;
            }

            if (state)
            {
                // 点一下就启动连击施法模式
                m_continueHit = true;
                m_hitInterval = HitInterval;
                m_pressDuration = 0;
            }
            else
            {
                // 这里是断掉连击施法过程
                m_continueHit = false;

                if (m_pressDuration > 0.5f &&
                    UserControl.Instance.CurrentHero != null)
                {
                    UserControl.Instance.CurrentHero.RoleSkillCaster.CancelNextSkill();
                }
            }
        }

        /// <summary>
        /// Uses the movement's double-click move as the dodge; the remaining count is not checked
        /// here.
        /// </summary>
        public void Dodge(UnityEngine.GameObject button)
        {
            if (null == UserControl.Instance.CurrentHero)
            {
                return;
            }

            UserControl.Instance.CurrentHero.Move.DoubleClickButtonMove();
        }

        /// <summary>
        /// With no jumps left, the count is hidden and the cooldown overlay is filled to 1 minus
        /// the recover rate: a rate of 0.3 gives 0.7, so the overlay shrinks as recovery goes on.
        /// With jumps left, the count is shown and the overlay is empty.
        /// </summary>
        private void UpdateDodge()
        {
            int times = CoreProxy.GetRemainJumpTimes();
            if (times <= 0)
            {
                m_dodgeUI.Number.SetActive(false);
                float rate = CoreProxy.GetJumpRecoverRate();
                Client.UIProxy.SetFillAmount(m_dodgeUI.CD, 1f - rate);
            }
            else
            {
                m_dodgeUI.Number.SetActive(true);
                Client.UIProxy.SetLabelText(m_dodgeUI.Number, times.ToString());
                Client.UIProxy.SetFillAmount(m_dodgeUI.CD, 0f);
            }
        }

        /// <summary>
        /// Long-press state machine for the tips. While a slot is held, frame time accumulates, and
        /// at SkillPressInterval (0.8 s) its tip is shown once and the duration set to -1 so it is
        /// not shown again. After a release sets the index to -1, the next run hides every tip and
        /// goes idle.
        /// </summary>
        private void UpdateSkillButton()
        {
            if (m_skillPressDuration <= -1f)
            {
                return;
            }

            if (m_skillPressIndex >= 0)
            {
                m_skillPressDuration += UnityEngine.Time.deltaTime;
                if (m_skillPressDuration >= SkillPressInterval && m_skillPressIndex < m_skillUI.Count)
                {
                    SkillUI skillUI = m_skillUI[m_skillPressIndex];
                    if (!skillUI.SkillTips.activeInHierarchy)
                    {
                        skillUI.SkillTips.SetActive(true);
                    }
                    m_skillPressDuration = -1;
                }
            }
            else
            {
                m_skillPressDuration = -1;
                for (int i = 0; i < m_skillUI.Count; ++i)
                {
                    SkillUI skillUI = m_skillUI[i];
                    if (skillUI.SkillTips.activeInHierarchy)
                    {
                        skillUI.SkillTips.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// The hold timing works as follows: when m_hitInterval reaches HitInterval a cast is
        /// issued and the counter goes back to 0, and on the frames in between it grows by
        /// deltaTime. The casting frame adds no time, so the gap between casts is about HitInterval
        /// plus one frame.
        /// </summary>
        private void UpdateRegularAttack()
        {
            UInt16 skill_id = (UInt16)UserControl.Instance.CurrentHero.CoreUnit.UnitTemplate.RegularSkill;
            if (!this.Enable || !m_continueHit)
            {
                return;
            }
            m_pressDuration += UnityEngine.Time.deltaTime;
            if (m_hitInterval >= HitInterval)
            {

                m_hitInterval = 0.0f;

                // While a skill is being cast, the next step is queued instead of starting a new
                // regular attack.
                if (UserControl.Instance.CurrentHero.RoleSkillCaster.IsCastingSkill)
                {
                    UserControl.Instance.CurrentHero.RoleSkillCaster.CastNextSkill();
                }
                else
                {
					UserControl.Instance.CurrentHero.RoleSkillCaster.Cast(skill_id);
                }                
            }
            else
            {
                m_hitInterval += UnityEngine.Time.deltaTime;
            }
        }

        /// <summary>
        /// Plays a panel animation only when switching between manual control and either AI mode:
        /// UI_Battle_Control01 when leaving manual and UI_Battle_Control02 when returning to it.
        /// Switching between the two AI modes plays nothing. The toggle icons are then set for the
        /// three known states; any other state leaves them as they were.
        /// </summary>
        private void UpdateAttackMode(EAutoPlayState state)
        {
            if (EnableButtonAni)
            {
                if (m_preAttackMode == EAutoPlayState.EAPS_NOAI)
                {
                    if (state == EAutoPlayState.EAPS_NOSKILL || state == EAutoPlayState.EAPS_WITHSKILL)
                    {
                        m_controlRoot.animation.CrossFade("UI_Battle_Control01", 0.0f, UnityEngine.PlayMode.StopAll);
                    }
                }
                else if (m_preAttackMode == EAutoPlayState.EAPS_NOSKILL || m_preAttackMode == EAutoPlayState.EAPS_WITHSKILL)
                {
                    if (state == EAutoPlayState.EAPS_NOAI)
                    {
                        m_controlRoot.animation.CrossFade("UI_Battle_Control02", 0.0f, UnityEngine.PlayMode.StopAll);
                    }
                }
                m_preAttackMode = state;
            }
            
            switch(state)
            {
                case EAutoPlayState.EAPS_NOAI:
                    {
                        m_attackManual.SetActive(true);
                        m_attackAssist.SetActive(false);
                        m_attackAuto.SetActive(false);
                    }
                    break;
                case EAutoPlayState.EAPS_NOSKILL:
                    {
                        m_attackManual.SetActive(false);
                        m_attackAssist.SetActive(true);
                        m_attackAuto.SetActive(false);
                    }
                    break;
                case EAutoPlayState.EAPS_WITHSKILL:
                    {
                        m_attackManual.SetActive(false);
                        m_attackAssist.SetActive(false);
                        m_attackAuto.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// A click casts only when the power ring is visible and the mask is hidden. UpdateSkillUI
        /// sets that combination only at full charge with CanCast true, so clicks on a partly
        /// charged or blocked slot do nothing.
        /// </summary>
        public void CastSkill(UnityEngine.GameObject button)
        {
            if (!this.Enable)
            {
                return;
            }
            
            if (UserControl.Instance.CurrentHero == null)
            {
                return;
            }

            for (ushort i = 0; i < m_skillUI.Count; ++i)
            {
                if (m_skillUI[i].SkillButton == button)
                {
                    if (m_skillUI[i].SkillPower.activeInHierarchy)
                    {
                        if (!m_skillUI[i].SkillMask.activeInHierarchy)
                        {
                            ushort skillID = (ushort)m_skillIdList[i];
                            UserControl.Instance.CurrentHero.RoleSkillCaster.Cast(skillID);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Cycles the mode on each click: manual to assist (if assist is open), assist to auto (if
        /// auto is open), and anything else back to manual. For example, with only assist open,
        /// manual goes to assist and the next click shows the auto hint and returns to manual. With
        /// only auto open, the mode stays manual.
        /// </summary>
        public void AutoAttack(UnityEngine.GameObject button)
        {           
            if (!this.Enable)
            {                
                // While disabled, the toggle still works on the five listed map types only;
                // without a scene the click is ignored.
                if (GameCore.CSingletonCore.Instance().Core.Scene == null)
                {
                    return;
                }

                int mapType = (int)GameCore.CSingletonCore.Instance().Core.Scene.MapCfg.MapType;

                if (mapType != (int)EMapType.MTSlave2 &&
                    mapType != (int)EMapType.MTUnion1 &&
                    mapType != (int)EMapType.MTDemolishTower &&
                    mapType != (int)EMapType.MTArena &&
                    mapType != (int)EMapType.MTNightMare)
                {
                    return;
                }
            }
            
            // With neither feature open, only the assist hint is shown and the mode does not
            // change.
            if (!m_isAssistOpened && !m_isAutoOpened)
            {
                Client.UIProxy.ShowTip(m_assistOpenDesc, 2f);
                return;
            }

            if (m_curAttackMode == EAutoPlayState.EAPS_NOAI && m_isAssistOpened)
            {
                m_curAttackMode = EAutoPlayState.EAPS_NOSKILL;
            }
            else if (m_curAttackMode == EAutoPlayState.EAPS_NOSKILL && m_isAutoOpened)
            {
                m_curAttackMode = EAutoPlayState.EAPS_WITHSKILL;
            }
            else
            {
                if (!m_isAutoOpened)
                {
                    Client.UIProxy.ShowTip(m_autoOpenDesc, 2f);
                }
                m_curAttackMode = EAutoPlayState.EAPS_NOAI;
            }

            // The icons are updated before the new state is sent to the core.
            UpdateAttackMode(m_curAttackMode);
            CoreProxy.ChangeAiStates(m_curAttackMode);
        }

        /// <summary>
        /// Shows the slider empty with the first tint. UpdateCastingProgress then sets fills from 0
        /// to 1 until one of the end methods runs.
        /// </summary>
        public void SkillCastingBegin()
        {
            m_casterSlider.Root.SetActive(true);
            Client.UIProxy.SetFillAmount(m_casterSlider.PR, 0);
            Client.UIProxy.SetSpriteColor(m_casterSlider.PR, Colors[0]);
        }

        public void UpdateCastingProgress(float progress)
        {
            Client.UIProxy.SetFillAmount(m_casterSlider.PR, progress);
        }

        /// <summary>
        /// Fills the slider, applies the second tint and schedules a hide after 0.2 seconds, which
        /// UpdateSkillUI carries out.
        /// </summary>
        public void SkillCastingEnd()
        {
            Client.UIProxy.SetFillAmount(m_casterSlider.PR, 1);
            Client.UIProxy.SetSpriteColor(m_casterSlider.PR, Colors[1]);
            m_delayHideCasterSlider = 0.2f;
        }

        /// <summary>
        /// Hides the slider at once, without the delay used by the end and interrupt paths.
        /// </summary>
        public void SkillCastingCancelled()
        {
            m_casterSlider.Root.SetActive(false);
        }

        /// <summary>
        /// Keeps the current fill, applies the third tint and schedules the same 0.2 second hide as
        /// a normal end.
        /// </summary>
        public void SkillCastingInterrupted()
        {
            Client.UIProxy.SetSpriteColor(m_casterSlider.PR, Colors[2]);
            m_delayHideCasterSlider = 0.2f;
        }

        /// <summary>
        /// activeInHierarchy is true only when the dodge button and all its parents are active.
        /// </summary>
        public bool IsDodgenVisible()
        {
            return m_dodgeUI.Dodgen != null && m_dodgeUI.Dodgen.activeInHierarchy;
        }
    }
}
