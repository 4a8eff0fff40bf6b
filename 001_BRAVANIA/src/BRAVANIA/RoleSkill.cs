/*
 * Turns core skill and buff events for one Role into client presentation: animations, effects,
 * camera spirals and darkening, floating text, screen shake and a ground area indicator. Outside
 * callers pass messages to SkillBegin, SkillEnd, SkillHit, SkillHeal and the Buff methods, while
 * casting requests are forwarded to the core LearnedSkill or to the unit's AI controllers. Buff
 * effects are tracked in m_buffFx by buff ID: the key is reserved with a null value before
 * FxManager loads the effect, and OnBufferStart either stores the loaded object or destroys it
 * when the key has gone. The indicator is configured by ShowSkillIndicator, ticked in Update and
 * cleared by HideSkillIndicator.
 */
using GameCore;
using core.process;
using BRAVANIA.Data;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using core.buff;
using core.skill;
using core.unit;

namespace BRAVANIA
{
    /// <summary>
    /// 技能组件。
    /// </summary>
    public class RoleSkill : MonoBehaviour
    {
        #region 属性

        /// <summary>
        /// Checked in SkillBegin before any camera spiral or scene darkening is started.
        /// </summary>
        public static bool EnableCameraFx = true;

        // 显示伤害应显示的过滤器
        public static bool EnableShowDamageFilter = false;

        private Role m_owner;
        private AnimationPlayer m_player;
        private LearnedSkill m_learnedSkill;
        /// <summary>
        /// Set true by SkillBegin and false by SkillEnd, only for exclusive skills.
        /// </summary>
        private bool m_isCastingSkill = false;
        /// <summary>
        /// Prevents a second camera effect from starting while one is active; it is cleared at the
        /// end of an exclusive skill or in OnDestroy, and both places also undarken the scene.
        /// </summary>
        private bool m_isInCameraFx = false;

        // Indicator管理，不需要一直实例化指示器
        private SkillIndicator m_skillIndicator = new SkillIndicator();

        // Buff Fx
        private Dictionary<ushort, GameObject> m_buffFx;

        #endregion

        #region Unity方法

        private void Awake()
        {
            m_owner = this.GetComponent<Role>();
            m_player = this.GetComponent<AnimationPlayer>();
            // The dictionary is created here rather than in Start so BuffStart and OnDisable can
            // use it from the first frame.
            m_buffFx = new Dictionary<ushort, GameObject>();
        }

        private void Start()
        {
            // LearnedSkill and BuffList are read from the owner's CoreUnit; until this runs,
            // IsCastingSkill reports false.
            m_learnedSkill = m_owner.CoreUnit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;

            // 将战斗者已有的Buff特效加入列表
            var buffList = m_owner.CoreUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
            // Replays only the effect creation for buffs already on the unit; the dead check,
            // clip, audio and image steps of BuffStart are not repeated here.
            if (buffList != null)
            {
                foreach (var buff in buffList)
                {
                    // A buff with FxID 0 has no effect and gets no dictionary entry.
                    if (buff.Buff.FxID == 0)
                    {
                        continue;
                    }
                    // The key must exist before the effect loads, because OnBufferStart destroys
                    // any loaded effect whose buff ID is not in the dictionary.
                    if (!m_buffFx.ContainsKey(buff.Buff.ID))
                    {
                        m_buffFx.Add(buff.Buff.ID, null);
                    }

                    var effects = AnimationEffectTable.Instance.GetAnimationEffect(buff.Buff.FxID);
                    // Only the first row of the effect table entry is used.
                    var effect = effects[0];

                    CreateBuffFx(buff.Buff.ID, effect);
                }
            }
        }

        private void Update()
        {
            // 刷新指示器
            UpdateSkillIndicator();
        }

        private void OnDestroy()
        {
            if (m_isInCameraFx)
            {
                m_isInCameraFx = false;
                // Without this, destroying the role mid-effect would leave the scene darkened by
                // SkillBegin.
                CameraManager.Instance.DarkScene(false, Color.black);
            }
            HideSkillIndicator();
        }

        private void OnDisable()
        {
            // 销毁BUFF特效
            foreach (GameObject obj in m_buffFx.Values)
            {
                Destroy(obj);
            }
            // Clearing the keys also means effects still loading are destroyed by OnBufferStart
            // when they arrive.
            m_buffFx.Clear();
        }

        #endregion

        #region Public 属性

        public bool IsCastingSkill
        {
            get
            {
                if (m_learnedSkill == null)
                {
                    return false;
                }

                // True while the core has an exclusive skill in progress.
                return m_learnedSkill.ExclusiveSkill != null;
            }
        }

        /// <summary>
        /// Returns how ready a skill is, where 1 means ready. With a shown cooldown, 4 left of a
        /// total of 10 gives 1 - 0.4 = 0.6. Otherwise it is current SP over required SP, unclamped,
        /// so 30 of 50 gives 0.6. An unknown skill, a zero total or zero SP gives 1.
        /// </summary>
        public float CurrentPercentSP(int id)
        {
            var realSkill = m_learnedSkill.GetRealSkill((ushort)id);
            if (realSkill == null)
            {
                return 1f;
            }

            if (realSkill.ShowCD)
            {
                int CDTotle = m_learnedSkill.GetCDTotalTime((ushort)realSkill.ID);
                if (CDTotle == 0) return 1f;
                float percentCDLeft = m_learnedSkill.GetCDLeftTime((ushort)realSkill.ID) * 1f / CDTotle;
                percentCDLeft = Mathf.Clamp01(percentCDLeft);
                return 1f - percentCDLeft;
            }
            else
            {
                uint spValue = realSkill.SP;
                if (spValue == 0)
                {
                    return 1f;
                }
                return (m_learnedSkill.CurrentSP((ushort)realSkill.ID)) * 1f / spValue;
            }

        }

        #endregion

        #region Public 方法

        public bool HandleEvent(CEvent poEvent)
        {
            // do nothing
            return false;
        }

        /// <summary>
        /// 显示/隐藏技能蓝光指示器。
        /// </summary>
        /// <param name="id">技能ID</param>
        /// <param name="state">true：显示 false：隐藏</param>
        /// <param name="duration">持续时间</param>
        public void ShowSkillArea(ushort id, bool state, float duration)
        {
            // The id is resolved through GetRealSkill before the area is shown or hidden.
            Skill skill = m_learnedSkill.GetRealSkill(id);
            ShowSkillArea(skill, state, duration);
        }

        public void ShowSkillArea(Skill skill, bool state, float duration)
        {
            if (state)
            {
                // An empty AreaType means the skill has no area, so nothing is shown.
                if (skill.AreaType == string.Empty)
                {
                    return;
                }
                bool isRed = false;
                // The area is drawn red whenever the owner is not the hero the user controls.
                if (UserControl.Instance.CurrentHero != m_owner)
                {
                    isRed = true;
                }
                // AreaParam1 and AreaParam2 become the length and width scales of the indicator.
                ShowSkillIndicator(skill.AreaType, isRed, skill.AreaParam1, skill.AreaParam2, duration);
            }
            else
            {
                if (skill.AreaType == string.Empty)
                {
                    // Ending a skill without an area leaves any indicator from another skill in
                    // place.
                    return;
                }
                HideSkillIndicator();
            }
        }

        /// <summary>
        /// 释放技能。如果可以则直接释放，如果不能则过一会尝试
        /// </summary>
        public void CastNextSkill()
        {
            // The core decides whether to cast now or retry later.
            this.m_learnedSkill.CastNextSkill();
        }

        /// <summary>
        /// 取消将要释放的技能。
        /// </summary>
        public void CancelNextSkill()
        {
            this.m_learnedSkill.CancelNextSkill();
        }

        /// <summary>
        /// 是否学会该技能。
        /// </summary>
        /// <param name="id">技能ID</param>
        public bool IsLearned(ushort id)
        {
            return m_learnedSkill.HasLearnedSkill(id);
        }

        public int CastLimitesLeft(ushort id)
        {
            return m_learnedSkill.CastLimitsLeft(id);
        }

        public bool CanCast(ushort id)
        {
            return m_learnedSkill.CanCast(id);
        }
        /// <summary>
        /// 释放技能。
        /// </summary>
        /// <param name="id">技能ID</param>
        public bool Cast(ushort id)
        {
            // While the unit is still entering, nothing is cast or queued and false is returned.
            if(m_owner.CoreUnit.GetIsEntering())
            {
                return false;
            }
            if(m_learnedSkill.CanCast(id) && m_owner.CoreUnit.CanMove)
            {
                // The result of the AI check is ignored on this path; only its side effects run
                // before the real cast.
                m_owner.CoreUnit.UnitAiMgr.CheckSkillBeforeCast();
                return RealCastSkill(id);
            }
            else
            {
                // A skill that fails CanCast or a unit that cannot move may still be cast when the
                // AI check allows it.
                if (m_owner.CoreUnit.UnitAiMgr.CheckSkillBeforeCast())
                {
                    return RealCastSkill(id);
                }
                else
                {
                    // Otherwise the request becomes the next skill of the auto-attack or auto-play
                    // controller, whichever matches the AI type.
                    if (m_owner.CoreUnit.UnitAiMgr.AiType == GameCore.EAiType.EAT_AUTOATTACK
                        && m_owner.CoreUnit.UnitAiMgr.AutoAttackAiCtrl != null)
                    {
                        m_owner.CoreUnit.UnitAiMgr.AutoAttackAiCtrl.ChangeNextSkill(id);
                    }
                    else if (m_owner.CoreUnit.UnitAiMgr.AiType == GameCore.EAiType.EAT_AUTOPLAY && m_owner.CoreUnit.UnitAiMgr.AutoPlayAiCtrl != null)
                    {
                        m_owner.CoreUnit.UnitAiMgr.AutoPlayAiCtrl.ChangeNextSkill(id);
                    }
                }
            }
            // True here also covers a queued request and the case where no AI controller matched,
            // so it does not mean the skill went out.
            return true;
        }

        public bool RealCastSkill(ushort id)
        {
            // A veto from BeforeRealCastSkill returns true without casting anything.
            if(!CoreProxy.BeforeRealCastSkill((uint)m_owner.UnitID,id))
            {
                return true;
            }
            // Marks the operation, flags the cast as AI-made and stops movement before the core
            // cast starts.
            CoreProxy.OnPlayerOperate(m_owner.UnitID,EMoveState.CastSkill, false);
            CoreProxy.SetIsCastByAi((uint)m_owner.UnitID);
            CoreProxy.StopUnitMove(m_owner.CoreUnit, true);
            var process = m_learnedSkill.CastSkill(id);
            if (process == null)
            {
                return false;
            }
            // The running process is kept on the AI manager; a null process means the core refused
            // and false is returned.
            m_owner.CoreUnit.UnitAiMgr.SkillProcess = process;
            return true;
        }

        /// <summary>
        /// 取消技能。
        /// </summary>
        /// <param name="id">技能ID</param>
        public bool Cancel(ushort id)
        {
            return m_learnedSkill.CancelSkill(id);
        }

        /// <summary>
        /// 获取等级。
        /// </summary>
        public ushort GetLevel(ushort id)
        {
            return m_learnedSkill.GetSkillLevel(id);
        }

        /// <summary>
        /// 技能开始。
        /// </summary>
        /// <param name="msg">技能开始消息</param>
        public void SkillBegin(SkillBeginMessage msg)
        {
            var skill = msg.Skill;
            // Only exclusive skills mark the role as casting.
            if (skill.Exclusive)
            {
                m_isCastingSkill = true;
            }

            // The area is shown only outside PVP maps, for the user's own hero or for opposing
            // casters when not in online arena or champion modes.
            if (!PVEState.Instance.IsPVPMap())
            {
                CUnit cUnit = CoreProxy.GetGameCore().Account.CurHero;
                if (cUnit == msg.Caster || (msg.Caster.GetRelation(cUnit) == EBattleRelation.BATTLE_RELATION_OPPOSITE && !PVEState.Instance.IsOnlineArena()
                  && !PVEState.Instance.IsChampion()))
                {
                    // AreaParam3 divided by Client.AnimationFrame becomes the indicator's
                    // duration; a result of zero or less hides the indicator instead of showing
                    // it.
                    ShowSkillArea(skill, true, skill.AreaParam3 / Client.AnimationFrame);
                }
            }

            if (msg.Skill.Exclusive) // 只有续发技能采用表现动作，连接普通攻击也是续发技能
            {
                // Effects left over from a previous exclusive skill are cleared before the new
                // presentation plays.
                m_player.ClearDurationFx();

                // 穿着觉醒时装时使用另一套施放表现
                int presentation = skill.PresentationID;
                // The awakening config is looked up by the hero's template ID, and it switches
                // presentation only when the worn fashion equals the config's fashion and the
                // skill has a PresentationID2 above 0.
                HeroAwakeCfg heroAwakeCfg = null;
                if (m_owner.CoreUnit.HeroInfo != null)
                {
                    heroAwakeCfg = CSingletonCore.Instance().Core.TableMgr.HeroAwakeTable.GetHeroAwakeCfg(m_owner.CoreUnit.HeroInfo.m_dwTemplateID);  
                }

                if (m_owner.CoreUnit.HeroInfo != null
                    && heroAwakeCfg != null
                    && m_owner.CoreUnit.HeroInfo.m_dwFashionID == heroAwakeCfg.m_dwFashionID
                    && skill.PresentationID2 > 0)
                {
                    presentation = skill.PresentationID2;
                }

                // 播放技能动作(施放动作)
                m_player.Play(presentation, false, msg.Acceleration, 1, PlayMode.StopSameLayer);

                // 镜头特效
                if (EnableCameraFx && skill.CameraFx > 0 && !m_isInCameraFx &&
                    UserControl.Instance.CurrentHero == m_owner && !PVEState.Instance.IsPVPMap())
                {
                    // Set before the camera calls so another exclusive skill cannot stack a second
                    // effect.
                    m_isInCameraFx = true;
                    // 旋转到反向
                    float angle = transform.rotation.eulerAngles.y;
                    // Euler Y lies in 0 to 360, so 90 becomes -90 and 0 becomes 180, pointing the
                    // spiral at the role's back.
                    angle = angle > 0 ? angle - 180 : angle + 180;
                    CameraManager.Instance.Spiral(angle, 6f, .4f, .6f, .3f);
                    CameraManager.Instance.HideMonster(1.3f);
                    // A value of 1 means black; otherwise the low 24 bits are read as red, green
                    // and blue bytes, so 0xFF8000 gives r = 1, g ≈ 0.5 and b = 0.
                    if (skill.CameraFx == 1)
                    {
                        CameraManager.Instance.DarkScene(true, Color.black);
                    }
                    else
                    {
                        float r = ((skill.CameraFx & 0x00FF0000) >> 16) /
                            255f;
                        float g = ((skill.CameraFx & 0x0000FF00) >> 8) /
                            255f;
                        float b = ((skill.CameraFx & 0x000000FF) >> 0) /
                            255f;
                        CameraManager.Instance.DarkScene(true, new Color(r, g, b));
                    }
                }
            }
            else
            {
                // Non-exclusive skills only play their effect, not a body animation.
                m_player.PlayFx(skill.PresentationID);
            }
        }

        /// <summary>
        /// 技能结束。
        /// </summary>
        /// <param name="msg">技能结束消息</param>
        public void SkillEnd(SkillEndMessage msg)
        {
            if (msg.Skill.Exclusive)
            {
                m_isCastingSkill = false;
                // Exclusive skills stop the animation that SkillBegin played; others stop only the
                // effect.
                m_player.Stop(msg.Skill.PresentationID);
            }
            else
            {
                m_player.StopFx(msg.Skill.PresentationID);
            }

            if (!PVEState.Instance.IsPVPMap())
            {
                // The hide mirrors SkillBegin, which shows areas only outside PVP maps.
                ShowSkillArea(msg.Skill, false, 0);
            }

            // 结束镜头特效
            if (m_isInCameraFx && msg.Skill.Exclusive)
            {
                // Only an exclusive skill ends the camera effect, matching SkillBegin, which
                // starts it only for exclusive skills.
                m_isInCameraFx = false;
                CameraManager.Instance.DarkScene(false, Color.black);
            }
        }

        public void SkillStateChanged(SkillStateChangedMessage msg)
        {
            if (msg.NewState == ProcessState.Succeeded || msg.NewState == ProcessState.Aborted)
            {
                // Duration effects are destroyed once the skill process has either succeeded or
                // been aborted.
                m_player.DestroyDurationFx();
            }
        }

        public void SkillFreeze(float factor, float duration)
        {
            // Forwards the slow-down factor and its duration to the global time manager.
            TimeManager.Instance.TimeScale(factor, duration);
        }

        /// <summary>
        /// 技能命中某目标。
        /// </summary>
        /// <param name="msg">技能命中消息</param>
        public void SkillHit(SkillHitMessage msg)
        {
            // Targets without a client Role get no presentation.
            Role target = msg.Target.ClientRole as Role;
            if (target == null)
            {
                return;
            }
            switch (msg.Result)
            {
                case ESkillResult.Dodge:
                    // Dodge and Miss show the same localized text, in different colors.
                    target.ShowText(MultiLang.GetText("闪避"), new Color(90f / 255f, 214f / 255f, 1f, 1f));
                    break;
                case ESkillResult.Miss:
                    target.ShowText(MultiLang.GetText("闪避"), new Color(1f, 88f / 255f, 243f / 255f, 1f));
                    break;
                case ESkillResult.Mortal:
                // A mortal hit falls through to the normal hit path and differs only in the crit
                // label on the damage number.
                case ESkillResult.Success:
                    target.ShowHitEffect(msg.PresentID, (transform.position - target.transform.position).normalized);
                 
                    // 不论技能/被击者伤害颜色一致。没必要非得是受击者敌我双方的不同颜色
                    target.ShowHurtEffect();
                    // Zero damage shows no number, though hit and hurt effects still play.
                    if (msg.Damage != 0)
                    {
                        bool showDmg = true;
                        // With the filter on, a number is shown only when the target is the
                        // reference hero, the caster is that hero, or the caster's owner or the
                        // owner's owner has the hero's unit ID.
                        if (EnableShowDamageFilter)
                        {
                            showDmg = false;
                            Role curHero = UserControl.Instance.CurrentHero;
                            //战魂岛特殊处理
                            if (PVEState.Instance.IsJYZ() && PVEState.Instance.IsSpectator && SpectatorUI.Instance != null && SpectatorUI.Instance.CurrentUnit != null)
                            {
                                // A spectator in this mode uses the watched unit as the reference
                                // hero.
                                curHero = SpectatorUI.Instance.CurrentUnit.ClientRole as Role;
                            }
                            if (target == curHero)
                            {
                                showDmg = true;
                            }
                            else if (msg.Caster != null)
                            {
                                if ((Role)msg.Caster.ClientRole == curHero)
                                {
                                    showDmg = true;
                                }
                                else if (curHero != null)
                                {
                                    if (msg.Caster.OwnerID == curHero.UnitID)
                                    {
                                        showDmg = true;
                                    }
                                    else if (msg.Caster.Owner != null && msg.Caster.Owner.OwnerID == curHero.UnitID)
                                    {
                                        showDmg = true;
                                    }
                                }
                            }
                        }
                        if (showDmg)
                        {
                            // Damage is shown negated, with the crit label only for mortal hits.
                            if (msg.Result == ESkillResult.Mortal)
                                target.ShowDamage(-msg.Damage, MultiLang.GetText("暴击"));
                            else
                                target.ShowDamage(-msg.Damage, string.Empty);
                        }
                    }
                    // Screen shake needs positive damage and a caster with a Role; it pushes the
                    // target away from the caster.
                    if (msg.Damage > 0 && msg.Caster != null)
                    {
                        // 技能震屏
                        Role caster = msg.Caster.ClientRole as Role;
                        if (caster != null)
                        {
                            target.ShowShakeEffect((target.transform.position - caster.transform.position).normalized, .1f, .1f);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 技能治疗某目标。
        /// </summary>
        /// <param name="m">技能治疗消息</param>
        public void SkillHeal(SkillHealMessage m)
        {
            Role target = m.Patient.ClientRole as Role;
            // Heals are shown as positive numbers through the same damage text as hits.
            target.ShowDamage(m.HealValue, string.Empty);
        }

        public void BuffStart(IBuffWrapper buffWrapper)
        {
            // Buffs without an effect ID get no presentation at all.
            if (buffWrapper.Buff.FxID == 0)
            {
                return;
            }

            // A dead role starts no buff presentation.
            if (this.m_owner.RoleAttribute != null && this.m_owner.RoleAttribute.IsDead)
            {
                return;
            }

            if (!m_buffFx.ContainsKey(buffWrapper.Buff.ID))
            {
                // The key is reserved before the asynchronous load so OnBufferStart keeps the
                // effect.
                m_buffFx.Add(buffWrapper.Buff.ID, null);
            }

            var effects = AnimationEffectTable.Instance.GetAnimationEffect(buffWrapper.Buff.FxID);
            var effect = effects[0];

            // An empty clip name skips the body animation for the buff.
            if (effect.Clip != string.Empty)
            {
                m_owner.BeginBuffPresent(buffWrapper.Buff.FxID, effect.Clip, effect.BlendTime);
            }

            // The adding unit is passed on so effect type 3 can draw a chain back to it.
            CreateBuffFx(buffWrapper.Buff.ID, effect, buffWrapper.AddByUnit);

            if (effect.Audio != string.Empty)
            {
                // Audio plays only while sound is enabled.
                if (AudioManager.Instance.Sound)
                {
                    AudioManager.Instance.Play(effect.Audio, effect.AudioCount, gameObject.transform.audio, 1f);
                }
            }
            // BuffReset shows the same image, computed the same way.
            m_owner.ShowImage((int)(buffWrapper.Buff.Type) + 4000);
        }

        public void BuffStop(IBuffWrapper buffWrapper)
        {
            if (m_buffFx.ContainsKey(buffWrapper.Buff.ID))
            {
                // Removing the key also makes an effect that is still loading get destroyed on
                // arrival.
                Destroy(m_buffFx[buffWrapper.Buff.ID]);
                m_buffFx.Remove(buffWrapper.Buff.ID);
            }

            // The buff presentation is ended even when no effect entry existed.
            m_owner.EndBuffPresent(buffWrapper.Buff.FxID);
        }

        public void BuffReset(IBuffWrapper buffWrapper)
        {
            //重置表示kill头像图标。
            m_owner.ShowImage((int)(buffWrapper.Buff.Type) + 4000);
        }

        public void ScaleUnit(float scale)
        {
            CUnit unit = this.m_owner.CoreUnit;
            // The target is the role's base scale times the factor, so a base of 1.2 and a factor
            // of 1.5 gives 1.8.
            float finalScale = unit.RoleItem.Scale * scale;
            this.StopCoroutine("DoScale");
            // Starting by name lets StopCoroutine("DoScale") end an earlier run, so only one scale
            // animation moves the transform.
            this.StartCoroutine("DoScale", finalScale);
        }

        #endregion

        #region Private 方法

        /// <summary>
        /// 创建Buff特效。
        /// </summary>
        /// <param name="fxId">BuffID</param>
        /// <param name="effect">特效数据</param>
        /// <param name="addByUnit">影响自己的战斗者</param>
        private void CreateBuffFx(ushort fxId, AnimationEffectItem effect, CUnit addByUnit = null)
        {
            // An empty Fx name creates nothing.
            if (effect.Fx != string.Empty)
            {
                // 获取Fx的挂载点
                Transform attachPoint = null;
                if (effect.FxAttachPoint != string.Empty)
                {
                    // Inactive children are searched too, and the first transform whose name
                    // matches wins.
                    Transform[] transforms = base.transform.GetComponentsInChildren<Transform>(true);
                    foreach (Transform t in transforms)
                    {
                        if (t.name == effect.FxAttachPoint)
                        {
                            attachPoint = t;
                            break;
                        }
                    }
                }
                // 如果没有挂载点,挂载到自身的transform
                if (attachPoint == null)
                {
                    attachPoint = base.transform;
                }

                // Type 0 attaches at the point with the offset; type 1 uses the offset turned into
                // a world position relative to the role and the point's rotation; type 3 attaches
                // like type 0 but also passes the adding unit. Any other type creates nothing.
                if (effect.FxType == 0)
                {
                    FxManager.Instance.Play(effect.Fx, attachPoint, effect.FxAttachPointOffset, 0f, delegate(UnityEngine.Object obj)
                        {
                            OnBufferStart(fxId, (GameObject)obj);
                        });
                }
                else if (effect.FxType == 1) // 位置前方
                {
                    FxManager.Instance.Play(effect.Fx,
                        base.transform.TransformPoint(effect.FxAttachPointOffset),
                        attachPoint.rotation,
                        Vector3.one,
                        0f,
                        delegate(UnityEngine.Object obj)
                        {
                            OnBufferStart(fxId, (GameObject)obj);
                        });
                }
                else if (effect.FxType == 3) // 黑鹰对角色的光柱
                {
                    FxManager.Instance.Play(effect.Fx, attachPoint, effect.FxAttachPointOffset, 0f, delegate(UnityEngine.Object obj)
                    {
                        OnBufferStart(fxId, (GameObject)obj, addByUnit);
                    });
                }
            }
        }

        /// <summary>
        /// The buffId argument is the buff ID that CreateBuffFx received as fxId.
        /// </summary>
        private void OnBufferStart(ushort buffId, GameObject fx, CUnit addByUnit = null)
        {
            if (m_buffFx.ContainsKey(buffId))
            {
                // A buff restarted while its old effect exists has the old effect destroyed before
                // the new one is stored.
                if (m_buffFx[buffId] != null)
                {
                    Destroy(m_buffFx[buffId]);
                }
                m_buffFx[buffId] = fx;

                if ((addByUnit != null) && (transform != null))
                {
                    Role addByRole = addByUnit.ClientRole as Role;
                    if (addByRole != null)
                    {
                        // The chain ends at the adding role's spine bone, or at its root when that
                        // path is missing.
                        Transform attachTransform = addByRole.Model.transform.Find("Reference/Hips/Spine");
                        if (attachTransform == null)
                        {
                            attachTransform = addByRole.transform;
                        }

                        FxChain chainCtrl = fx.AddComponent<FxChain>();
                        // The chain starts at the effect's parent, which for type 3 is the attach
                        // point on this role.
                        chainCtrl.Source = fx.transform.parent;
                        chainCtrl.Target = attachTransform;
                    }
                }
                if (!AudioManager.Instance.Sound)
                {
                    // Effects loaded while sound is off are muted to match.
                    AudioManager.Instance.MuteSound(fx);
                }

            }
            else
            {
                // The buff ended, or the component was disabled, before the effect finished
                // loading.
                Destroy(fx);
            }
        }

        private IEnumerator DoScale(float finalScale)
        {
            float duration = 0.5f;
            float origScale = base.transform.localScale.x;
            // Interpolates linearly over 0.5 s from the current x scale, so going from 1 to 1.8
            // gives 1.4 at t = 0.25.
            for (float t = Time.deltaTime; t < duration; t += Time.deltaTime)
            {
                float factor = t / duration;
                float scale = origScale * (1f - factor) + finalScale * factor;
                base.transform.localScale = new Vector3(scale, scale, scale);
                yield return null;
            }
            // The final assignment lands exactly on the target whatever the last frame's time was.
            base.transform.localScale = new Vector3(finalScale, finalScale, finalScale);
        }

        #endregion

        #region 技能显示

        private void ShowSkillIndicator(string areaType, bool isRed, float scaleL, float scaleP, float duration)
        {
            // A zero or negative duration hides instead of showing.
            if (duration <= 0f)
            {
                HideSkillIndicator();
                return;
            }

            if (m_skillIndicator.Indicator != null)
            {
                // An existing indicator is kept only when type and color match; otherwise it is
                // destroyed so the next update fetches a fresh one from the pool.
                if (m_skillIndicator.AreaType != areaType ||
                    m_skillIndicator.IsRed != isRed)
                {
                    Destroy(m_skillIndicator.Indicator);
                    m_skillIndicator.Indicator = null;
                }
            }

            // Parameters are divided by ScaleBase, so a parameter of twice ScaleBase gives a scale
            // of 2; zero or negative results fall back to 1.
            var valueL = scaleL / SkillIndicator.ScaleBase;
            var valueP = scaleP / SkillIndicator.ScaleBase;

            m_skillIndicator.AreaType = areaType;
            m_skillIndicator.IsRed = isRed;
            m_skillIndicator.ScaleL = valueL > 0f ? valueL : 1f;
            m_skillIndicator.ScaleP = valueP > 0f ? valueP : 1f;
            m_skillIndicator.Duration = duration;

            // Updating at once makes the indicator appear in the same frame rather than the next.
            UpdateSkillIndicator();
        }

        private void UpdateSkillIndicator()
        {
            // An empty AreaType marks the indicator as inactive.
            if (m_skillIndicator.AreaType == string.Empty)
            {
                return;
            }

            if (m_skillIndicator.Duration <= 0f)
            {
                HideSkillIndicator();
            }
            else
            {
                // The duration shrinks by frame time, and the indicator is hidden on the first
                // update after it reaches zero.
                m_skillIndicator.Duration -= Time.deltaTime;

                if (m_skillIndicator.Indicator == null)
                {
                    // The indicator object is fetched from the pool lazily, only when none is
                    // held.
                    m_skillIndicator.Indicator = SkillIndicatorPool.Instance.GetIndicator(
                        m_skillIndicator.AreaType, m_skillIndicator.IsRed);

                    if (m_skillIndicator.Indicator != null)
                    {
                        m_skillIndicator.Indicator.SetActive(true);
                    }
                }

                if (m_skillIndicator.Indicator != null)
                {
                    // It follows the owner's position and this transform's rotation, scaled by
                    // length along x and width along z.
                    m_skillIndicator.Indicator.transform.position = m_owner.GetPosition();
                    m_skillIndicator.Indicator.transform.rotation = transform.rotation;
                    m_skillIndicator.Indicator.transform.localScale =
                        new Vector3(m_skillIndicator.ScaleL, 1f, m_skillIndicator.ScaleP);
                }
            }
        }

        private void HideSkillIndicator()
        {
            // Clearing the type stops UpdateSkillIndicator from doing anything until the next
            // show.
            m_skillIndicator.AreaType = string.Empty;

            if (m_skillIndicator.Indicator != null)
            {
                Destroy(m_skillIndicator.Indicator);
                m_skillIndicator.Indicator = null;
            }
        }

        #endregion
    }
}
