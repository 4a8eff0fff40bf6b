/*
 * Defines a pair of messages for remapping a unit's skill IDs. One announces that OldID now maps
 * to NewID, and the other that this mapping is removed. Both carry the same three values and
 * differ only in the MessageType given to the base Message.
 */
using GameCore;

namespace core.skill
{
    /// <summary>
    /// 映射技能的消息
    /// </summary>
    public class MapSkillMessage : message.Message
    {
        /// <summary>
        /// 映射技能的消息
        /// </summary>
        /// <param name="caster">起始映射的单位</param>
        /// <param name="oldID">旧的技能ID</param>
        /// <param name="newID">映射后的新的ID</param>
        public MapSkillMessage(CUnit caster, ushort oldID, ushort newID)
            : base(message.MessageType.MapSkill)
        {
            Caster = caster;
            OldID = oldID;
            NewID = newID;
        }

        public CUnit Caster { get; private set; }
        public ushort OldID { get; private set; }
        public ushort NewID { get; private set; }
    }

    /// <summary>
    /// 取消映射技能的消息
    /// </summary>
    public class UnmapSkillMessage : message.Message
    {
        /// <summary>
        /// 取消映射技能的消息
        /// </summary>
        /// <param name="caster">起始取消映射的单位</param>
        /// <param name="oldID">原始的技能ID</param>
        /// <param name="newID">要取消的映射后的ID</param>
        public UnmapSkillMessage(CUnit caster, ushort oldID, ushort newID)
            : base(message.MessageType.UnmapSkill)
        {
            // Carries OldID and NewID in the same order as MapSkillMessage, so the two messages
            // can be paired field by field.
            Caster = caster;
            OldID = oldID;
            NewID = newID;
        }

        public CUnit Caster { get; private set; }
        public ushort OldID { get; private set; }
        public ushort NewID { get; private set; }
    }
}
