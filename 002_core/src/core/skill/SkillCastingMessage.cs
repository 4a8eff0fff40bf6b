/*
 * Defines four immutable messages about a unit's skill cast. Each one passes its own MessageType
 * to the base Message, so receivers can tell begin, end, cancellation and interruption apart. All
 * four carry the casting unit, the Skill and the level it is cast at, and only the begin message
 * also carries a UInt32 time. Properties have private setters, so values are fixed once the
 * constructor runs.
 */
using System;
using GameCore;

namespace core.skill
{
    public class SkillCastingBeginMessage : message.Message
    {
        /// <summary>
        /// Unlike the other three constructors, this one also takes a UInt32 time, which is stored
        /// unchanged in Time.
        /// </summary>
        public SkillCastingBeginMessage(CUnit caster, Skill skill, ushort level, UInt32 time)
            : base(message.MessageType.SkillCastingBegin)
        {
            Caster = caster;
            Skill = skill;
            Level = level;
            Time = time;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
        public UInt32 Time { get; private set; }
    }

    public class SkillCastingEndMessage : message.Message
    {
        public SkillCastingEndMessage(CUnit caster, Skill skill, ushort level)
            : base(message.MessageType.SkillCastingEnd)
        {
            Caster = caster;
            Skill = skill;
            Level = level;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
    }

    /// <summary>
    /// Same payload as the end message; only the MessageType passed to base differs.
    /// </summary>
    public class SkillCastingCancelledMessage : message.Message
    {
        public SkillCastingCancelledMessage(CUnit caster, Skill skill, ushort level)
            : base(message.MessageType.SkillCastingCancelled)
        {
            Caster = caster;
            Skill = skill;
            Level = level;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
    }

    public class SkillCastingInterruptedMessage : message.Message
    {
        public SkillCastingInterruptedMessage(CUnit caster, Skill skill, ushort level)
            : base(message.MessageType.SkillCastingInterrupted)
        {
            Caster = caster;
            Skill = skill;
            Level = level;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
    }
}
