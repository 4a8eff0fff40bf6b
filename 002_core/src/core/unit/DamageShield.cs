/*
 * Damage-absorbing shields for a unit, kept in three lists indexed by the integer value of
 * EShieldType. AddShield creates a Shield, stores it in its type's list and subscribes to its
 * OnEmpty event. AbsorbDamage sends incoming damage first through the list matching the damage
 * type, then through the Both list. Emptied shields are dropped after each pass. Each Shield
 * tracks its remaining amount and remaining hits. Reaching zero on either one fires OnEmpty, which
 * the manager turns into OnRemovedShield. Fully absorbed hits can post an absorb or invincible
 * message through the owner's message dispatcher.
 */
using core.skill;
using GameCore;
using System;
using System.Collections.Generic;

namespace core.unit
{
    /// <summary>
    /// 伤害防护盾
    /// </summary>
    public class DamageShield : IUnitComponent
    {
        public EUnitComponentType Type
        {
            get { return EUnitComponentType.DamageShield; }
        }

        public CUnit Owner { get; private set; }

        /// <summary>
        /// 护盾初始化
        /// </summary>
        public bool Init(CUnit unit)
        {
            Owner = unit;

            return true;
        }

        public void UnInit()
        {
        }

        /// <summary>
        /// 盾
        /// </summary>
        List<Shield>[] shields;

        #region Event
        /// <summary>
        /// 新增盾
        /// </summary>
        public event Action<Shield> OnAddedShield;
        /// <summary>
        /// 吸盾
        /// </summary>
        public event Action<Shield> OnRemovedShield;
        #endregion

        #region 防护盾
        /// <summary>
        /// 防护盾
        /// </summary>
        public class Shield
        {
            /// <summary>
            /// 盾类型
            /// </summary>
            public EShieldType Type { get; private set; }
            /// <summary>
            /// 最大吸收值
            /// </summary>
            public int MaxAbsorb { get; private set; }
            /// <summary>
            /// 最大吸收次数
            /// </summary>
            public int MaxCount { get; private set; }
            /// <summary>
            /// 吸收伤害百分比
            /// </summary>
            public double AbsorbPercent { get; private set; }
            /// <summary>
            /// 剩余吸收值
            /// </summary>
            public int LeftAbsorb { get; private set; }
            /// <summary>
            /// 剩余吸收次数
            /// </summary>
            public int LeftCount { get; private set; }
            /// <summary>
            /// 是否失效了
            /// </summary>
            public bool Empty { get { return LeftAbsorb == 0 || LeftCount == 0; } }
            /// <summary>
            /// 是否显示吸收提示
            /// </summary>
            public EShowMessage ShowMessage{get; private set;}
            /// <summary>
            /// 防护盾管理器
            /// </summary>
            public DamageShield Manager { get; private set; }
            /// <summary>
            /// 释放此护盾的Buff
            /// </summary>
            public core.buff.IBuffWrapper Buff { get; private set; }

            #region Event
            /// <summary>
            /// 盾值为空
            /// </summary>
            public event Action<Shield> OnEmpty;
            #endregion

            /// <summary>
            /// Remaining amount and remaining hits start at their maximums.
            /// </summary>
            public Shield(EShieldType type, int maxAbsorb, int maxCount, double absorbPercent, EShowMessage showMessage, DamageShield mgr, core.buff.IBuffWrapper buff)
            {
                Type = type;
                MaxAbsorb = maxAbsorb;
                MaxCount = maxCount;
                AbsorbPercent = absorbPercent;
                LeftAbsorb = maxAbsorb;
                LeftCount = maxCount;
                Manager = mgr;
                Buff = buff;
                ShowMessage = showMessage;
            }
            /// <summary>
            /// 吸收伤害
            /// </summary>
            /// <param name="damage"></param>
            /// <returns>剩余伤害</returns>
            public int Absorb(int damage)
            {
                // A spent shield lets all damage through and does not touch its counters, so
                // OnEmpty fires at most once per shield.
                if (Empty)
                    return damage;

                // The share is truncated toward zero. For example, damage 7 at 0.5 gives absorb 3
                // and leaves 4.
                int absorb = (int)(damage * AbsorbPercent);

                // A negative LeftAbsorb skips the cap and never changes. Empty tests for exactly
                // zero, so such a shield runs out only by hit count.
                if (LeftAbsorb > 0)
                {
                    // Example: damage 100 at 0.5 wants 50, but LeftAbsorb 30 caps it. Absorb
                    // becomes 30, LeftAbsorb becomes 0 and 70 is returned.
                    if (LeftAbsorb > absorb)
                        LeftAbsorb -= absorb;
                    else
                    {
                        absorb = LeftAbsorb;
                        LeftAbsorb = 0;
                    }
                }

                // A hit uses one count even when the truncated absorb is 0. A negative count never
                // decreases, so such a shield has no hit limit.
                if (LeftCount > 0)
                    --LeftCount;

                int left = damage - absorb;

                if (Empty && OnEmpty != null)
                    OnEmpty(this);

                return left;
            }
        }
        #endregion

        /// <summary>
        /// 增加一个盾
        /// </summary>
        /// <param name="type"></param>
        /// <param name="absortPercent">吸收百分比</param>
        /// <param name="maxAbsorb">最大吸收值</param>
        /// <param name="maxCount">最大吸收次数</param>
        /// <returns></returns>
        public Shield AddShield(EShieldType type, double absortPercent, int maxAbsorb, int maxCount, EShowMessage showMessage, core.buff.IBuffWrapper buff)
        {
            // A zero in any limit or in the percent would make the shield useless or empty at
            // once, so none is created and null is returned.
            if (maxAbsorb == 0 || maxCount == 0 || absortPercent == 0)
                return null;

            // The array has three slots and is indexed by the shield type's integer value, so only
            // types whose value is 0 to 2 fit.
            if (shields == null)
                shields = new List<Shield>[3];

            if (shields[(int)type] == null)
                shields[(int)type] = new List<Shield>();

            Shield shield = new Shield(type, maxAbsorb, maxCount, absortPercent, showMessage, this, buff);

            shields[(int)type].Add(shield);

            // Emptying only triggers a notification. The shield leaves its list in the RemoveAll
            // after an absorb pass.
            shield.OnEmpty += RemoveShield;

            if (OnAddedShield != null)
                OnAddedShield(shield);

            return shield;
        }
        /// <summary>
        /// 移除盾
        /// </summary>
        /// <param name="shield"></param>
        /// <returns></returns>
        public bool RemoveShield(EShieldType type, Shield shield)
        {
            bool rs = false;

            // Only non-empty shields are removed here. Empty ones were already reported through
            // OnEmpty, so they are not reported twice. The shield must be passed with the type it
            // was added under, or Remove finds nothing.
            if (shield != null && shields != null && shields[(int)type] != null && !shield.Empty)
            {
                rs = shields[(int)type].Remove(shield);
                if (rs && OnRemovedShield != null)
                    OnRemovedShield(shield);
            }

            return rs;
        }

        /// <summary>
        /// 删除盾
        /// </summary>
        /// <param name="shield"></param>
        private void RemoveShield(Shield shield)
        {
            // Raises OnRemovedShield but leaves the shield in its list; RealAbsorbDamage removes
            // it afterwards.
            if (shield != null && shields != null && shields[(int)shield.Type] != null && OnRemovedShield != null)
                OnRemovedShield(shield);
        }

        /// <summary>
        /// 吸收伤害
        /// </summary>
        /// <param name="type"></param>
        /// <param name="damage">伤害</param>
        /// <param name="left">剩余伤害</param>
        /// <returns></returns>
        public bool AbsorbDamage(EDamageType type, int damage, out int left)
        {
            bool rs = false;
            left = damage;
            // Only Mixture damage is split; any other type goes straight through its matching list
            // and then the Both list.
            if(type != EDamageType.Mixture)
                rs = RealAbsorbDamage(type, damage, out left);
            else
            {
                int physicsLeft = 0;
                // Each half uses integer division, so odd damage loses one point. For example, 101
                // becomes 50 + 50, and the remaining damage is at most 100. Passing true holds
                // back the per-shield messages.
                rs = RealAbsorbDamage(EDamageType.Physical, damage / 2, out physicsLeft, true);
                int magicalLeft = 0;
                rs = RealAbsorbDamage(EDamageType.Magical, damage / 2, out magicalLeft, true) ? true: rs;
                left = physicsLeft + magicalLeft;
                // One absorb message covers the whole mixed hit, and only when both halves were
                // absorbed completely.
                if (left == 0)
                {
                    SkillAbsorbMessage msg = new SkillAbsorbMessage(Owner);
                    Owner.Core.MessageDispatcher.PostMessage(msg);
                }
            }

            return rs;
        }

        /// <summary>
        /// Indexes the shield array with the damage type's integer value, so a damage type reaches
        /// the list whose shield type has the same number. left starts equal to damage, so it is
        /// returned unchanged when no shields exist.
        /// </summary>
        private bool RealAbsorbDamage(EDamageType type, int damage, out int left,bool bMixture = false)
        {
            left = damage;
            if (shields == null)
                return false;

            bool rs = false;
            int index = 0;
            if (shields[(int)type] != null)
            {
                // Shields are used in the order they were added. The loop stops as soon as nothing
                // is left.
                while (left > 0 && index < shields[(int)type].Count)
                {
                    Shield it = shields[(int)type][index++];

                    left = it.Absorb(left);

                    // A message is posted only for a shield that brings the damage to zero, has
                    // ShowMessage Yes, and only outside a mixed hit. rs becomes true only together
                    // with such a message.
                    if (left == 0 && !bMixture && it.ShowMessage == EShowMessage.Yes)
                    {
                        // A non-negative remaining amount counts as an absorb; a negative one,
                        // which the amount cap never touches, counts as invincibility.
                        if (it.LeftAbsorb >= 0)
                        {
                            SkillAbsorbMessage msg = new SkillAbsorbMessage(Owner);
                            Owner.Core.MessageDispatcher.PostMessage(msg);
                        }
                        else
                        {
                            SkillInvincibleMessage msg = new SkillInvincibleMessage(Owner);
                            Owner.Core.MessageDispatcher.PostMessage(msg);
                        }

                        rs = true;
                    }
                }

                // Emptied shields are removed after the loop, so removing them cannot shift the
                // indices the loop walks.
                shields[(int)type].RemoveAll(s => { return s.Empty; });
            }

            index = 0;
            // Damage that the typed list did not take then goes through the Both shields, which
            // cover any damage type.
            if (shields[(int)EShieldType.Both] != null)
            {
                while (left > 0 && index < shields[(int)EShieldType.Both].Count)
                {
                    Shield it = shields[(int)EShieldType.Both][index++];

                    left = it.Absorb(left);

                    if (left == 0 && !bMixture && it.ShowMessage == EShowMessage.Yes)
                    {
                        if (it.LeftAbsorb >= 0)
                        {
                            SkillAbsorbMessage msg = new SkillAbsorbMessage(Owner);
                            Owner.Core.MessageDispatcher.PostMessage(msg);
                        }
                        else
                        {
                            SkillInvincibleMessage msg = new SkillInvincibleMessage(Owner);
                            Owner.Core.MessageDispatcher.PostMessage(msg);
                        }

                        rs = true;
                    }
                }

                // Both shields are cleaned up the same way once the loop ends.
                shields[(int)EShieldType.Both].RemoveAll(s => { return s.Empty; });
            }

            return rs;
        }

        /// <summary>
        /// 在此方法内完成所有组件之间的依赖初始化
        /// </summary>
        public void PostInit()
        {

        }
    }
}
