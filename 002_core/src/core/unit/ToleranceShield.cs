/*
 * A shield component that protects the unit's tolerance attribute instead of its health. After
 * PostInit it listens for attribute changes, and any drop in ATTR_TOLERANCE is treated as damage.
 * That damage passes through the shields in the order they were added, and the change is then
 * shrunk by the absorbed amount or cancelled. Shields, their OnEmpty event and the add/remove
 * notifications work like the damage shield: OnEmpty only notifies, and emptied shields leave the
 * list after each pass. UnInit removes the attribute handler that PostInit added.
 */
using core.buff;
using core.skill;
using GameCore;
using System;
using System.Collections.Generic;

namespace core.unit
{
    /// <summary>
    /// 容错盾
    /// </summary>
    public class ToleranceShield : IUnitComponent
    {
        public EUnitComponentType Type
        {
            get { return EUnitComponentType.ToleranceShield; }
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
            // Removes the handler added in PostInit, so the attribute component no longer calls
            // into this shield once the unit is torn down.
            IAttributes attributes = Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attributes != null)
                attributes.OnAttributeChanging -= attributes_OnAttributeChanging;
        }

        /// <summary>
        /// 盾
        /// </summary>
        List<Shield> shields;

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
            /// 容错盾管理器
            /// </summary>
            public ToleranceShield Manager { get; private set; }
            /// <summary>
            /// 释放此护盾的Buff
            /// </summary>
            public IBuffWrapper Buff { get; private set; }

            #region Event
            /// <summary>
            /// 盾值为空
            /// </summary>
            public event Action<Shield> OnEmpty;
            #endregion

            /// <summary>
            /// Remaining amount and remaining hits start at their maximums. A negative value in
            /// either one acts as unlimited, because only exactly zero counts as Empty.
            /// </summary>
            public Shield(int maxAbsorb, int maxCount, double absorbPercent, ToleranceShield mgr, IBuffWrapper buff)
            {
                MaxAbsorb = maxAbsorb;
                MaxCount = maxCount;
                AbsorbPercent = absorbPercent;
                LeftAbsorb = maxAbsorb;
                LeftCount = maxCount;
                Manager = mgr;
                Buff = buff;
            }
            /// <summary>
            /// 吸收伤害
            /// </summary>
            /// <param name="damage"></param>
            /// <returns>剩余伤害</returns>
            public int Absorb(int damage)
            {
                if (Empty)
                    return damage;

                // Example: damage 40 at 0.5 gives 20. With LeftAbsorb 15 the cap makes absorb 15
                // and returns 25.
                int absorb = (int)(damage * AbsorbPercent);

                if (LeftAbsorb > 0)
                {
                    if (LeftAbsorb > absorb)
                        LeftAbsorb -= absorb;
                    else
                    {
                        absorb = LeftAbsorb;
                        LeftAbsorb = 0;
                    }
                }

                // Each call uses one hit, even when the truncated absorb is 0.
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
        /// <param name="absortPercent">吸收百分比</param>
        /// <param name="maxAbsorb">最大吸收值</param>
        /// <param name="maxCount">最大吸收次数</param>
        /// <returns></returns>
        public Shield AddShield(double absortPercent, int maxAbsorb, int maxCount, IBuffWrapper buff)
        {
            // Zero limits or a zero percent create no shield and return null.
            if (maxAbsorb == 0 || maxCount == 0 || absortPercent == 0)
                return null;

            if (shields == null)
                shields = new List<Shield>();

            Shield shield = new Shield(maxAbsorb, maxCount, absortPercent, this, buff);

            shields.Add(shield);

            // Running empty only raises OnRemovedShield. The shield leaves the list in the next
            // RemoveAll inside Absorb.
            shield.OnEmpty += Remove;

            if (OnAddedShield != null)
                OnAddedShield(shield);
            
            return shield;
        }
        /// <summary>
        /// 移除盾
        /// </summary>
        /// <param name="shield"></param>
        /// <returns></returns>
        public bool RemoveShield(Shield shield)
        {
            bool rs = false;

            // Empty shields are skipped because their removal was already reported through
            // OnEmpty.
            if (shield != null && shields != null && !shield.Empty)
            {
                rs = shields.Remove(shield);
                if (rs && OnRemovedShield != null)
                    OnRemovedShield(shield);
            }

            return rs;
        }

        /// <summary>
        /// 删除盾
        /// </summary>
        /// <param name="shield"></param>
        private void Remove(Shield shield)
        {
            // Only notifies. It does not remove the shield from the list.
            if (shield != null && shields != null && OnRemovedShield != null)
                OnRemovedShield(shield);
        }

        /// <summary>
        /// 吸收伤害
        /// </summary>
        /// <param name="damage">伤害</param>
        /// <param name="left">剩余伤害</param>
        /// <returns></returns>
        private bool Absorb(int damage, out int left)
        {
            // left starts equal to damage, so callers get the full amount back when no shields
            // exist.
            left = damage;

            if (shields == null)
                return false;

            bool rs = false;

            int index = 0;
            if (shields != null)
            {
                while (left > 0 && index < shields.Count)
                {
                    Shield it = shields[index++];

                    left = it.Absorb(left);

                    // rs becomes true as soon as any shield is visited, whether or not it took
                    // anything.
                    rs = true;
                }

                // Emptied shields are dropped after the loop, so the loop's indices stay valid.
                shields.RemoveAll(s => { return s.Empty; });
            }

            return rs;
        }

        /// <summary>
        /// 在此方法内完成所有组件之间的依赖初始化
        /// </summary>
        public void PostInit()
        {
            // Must run after Init, because Owner is set there. If the unit has no attribute
            // component, tolerance changes are never routed through these shields.
            IAttributes attributes = Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attributes != null)
                attributes.OnAttributeChanging += attributes_OnAttributeChanging;
        }

        private void attributes_OnAttributeChanging(object sender, AttributeChangingArg e)
        {
            // Other attributes pass through untouched.
            if (e.Attribute == EAttribute.ATTR_TOLERANCE)
            {
                // Only decreases count as damage; increases and unchanged values are ignored.
                if (e.NewValue < e.OldValue)
                {
                    int damage = e.OldValue - e.NewValue;
                    int left = damage;
                    // The return value is ignored, because only the remaining amount decides the
                    // result.
                    Absorb(damage, out left);
                    // Example: old 100, new 60 gives damage 40. A 50% shield leaves 20, so the new
                    // value becomes 80. If everything is absorbed, the change is cancelled and the
                    // value stays at 100.
                    if (left == 0)
                        e.Cancel = true;
                    else
                        e.NewValue = e.OldValue - left;
                }
            }
        }
    }
}
