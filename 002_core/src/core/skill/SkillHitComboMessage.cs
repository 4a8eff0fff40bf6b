/*
 * Reports a caster's current hit combo count. Unlike the other skill messages it has no Source, so
 * a message built from a unit and one built from a unit ID look the same to a receiver.
 */
using System;
using GameCore;

namespace core.skill
{
    public class SkillHitComboMessage : message.Message
    {
        public SkillHitComboMessage(CUnit caster, UInt32 combo)
            : base(message.MessageType.SkillHitCombo)
        {
            Caster = caster;
            HitCombo = combo;
        }

        public SkillHitComboMessage(uint casterID,  UInt32 combo)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            combo)
        {
        }

        /// <summary>
        /// 施加技能的单位
        /// </summary>
        public CUnit Caster { get; private set; }

        /// <summary>
        /// 技能的combo
        /// </summary>
        public UInt32 HitCombo { get; private set; }
    }
}
