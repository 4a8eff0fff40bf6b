/*
 * Marks the end of one section of a multi-part skill, carrying the caster, the Skill, its level,
 * the ID of the next section's skill and a start time.
 */
using System;
using GameCore;

namespace core.skill
{
    public class SkillSectionEndMessage : message.Message
    {
        public SkillSectionEndMessage(CUnit caster, Skill skill, ushort level, ushort nextSkillID, UInt32 time)
            : base(message.MessageType.SkillSectionEnd)
        {
            Caster = caster;
            Skill = skill;
            Level = level;
            NextSkillID = nextSkillID;
            // The constructor's time goes into BeginTime. Unlike every other property here, its
            // setter is public, so a receiver may change it after construction.
            BeginTime = time;
        }

        /// <summary>
        /// 施加技能的单位
        /// </summary>
        public CUnit Caster { get; private set; }

        /// <summary>
        /// 技能信息
        /// </summary>
        public Skill Skill { get; private set; }

        /// <summary>
        /// 技能的等级
        /// </summary>
        public ushort Level { get; private set; }

        /// <summary>
        /// 下一段技能的ID
        /// </summary>
        public ushort NextSkillID { get; private set; }

        /// <summary>
        /// 开始的时间
        /// </summary>
        public UInt32 BeginTime { get;  set; }
    }
}
