/*
 * Counts a unit's consecutive hits and restarts the streak when too much time passes between them.
 * It posts a SkillHitComboMessage with the new count on the owner's dispatcher on every AddCombo
 * or SetCombo call.
 */
using System;
using core.unit;
using GameCore;
using core.message;

namespace core.skill
{
    public class HitComboRecorder : IUnitComponent
    {
        #region IUnitComponent Members

        /// <summary>
        /// The longest gap, in the units of Core.FrameBeginTime, that still continues a combo.
        /// </summary>
        public const uint MaxComboDuration = 5000u;

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.HitComboRecorder; }
        }

        public CUnit Owner
        {
            get;
            private set;
        }

        public uint HitCombo
        {
            get;
            private set;
        }

        /// <summary>
        /// FrameBeginTime of the previous AddCombo call; zero after UnInit.
        /// </summary>
        private uint lastHitTime;

        public bool Init(CUnit unit)
        {
            Owner = unit;
            return true;
        }

        public void UnInit()
        {
            Owner = null;
            HitCombo = 0;
            lastHitTime = 0;
        }

        #endregion

        /// <summary>
        /// Example: with the last hit at 12000 and now at 16000, the gap is 4000, so the combo
        /// grows. At 18000 the gap is 6000, above 5000, so the combo restarts at 1. Requires Init
        /// to have set Owner.
        /// </summary>
        public void AddCombo()
        {
            uint curTime = Owner.Core.FrameBeginTime;
            // 判断时间，如果超过最大时限，从1开始
            if (curTime - lastHitTime > MaxComboDuration)
                HitCombo = 1u;
            else
                HitCombo += 1u;
            lastHitTime = curTime;
            SkillHitComboMessage msg = new SkillHitComboMessage(Owner, HitCombo);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// Overrides the count without touching lastHitTime, so the next AddCombo still measures
        /// from the last real hit.
        /// </summary>
        public void SetCombo(uint combo)
        {
            HitCombo = combo;
            SkillHitComboMessage msg = new SkillHitComboMessage(Owner, HitCombo);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        public void PostInit()
        {
        }
    }
}
