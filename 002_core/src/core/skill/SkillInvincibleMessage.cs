using GameCore;

namespace core.skill
{
    /// <summary>
    /// 无敌
    /// </summary>
    public class SkillInvincibleMessage : message.Message
    {
        /// <summary>
        /// 无敌的单位
        /// </summary>
        public SkillInvincibleMessage(CUnit target)
            : base(message.MessageType.SkillInvincible)
        {
            // Only the invincible unit is carried; no duration is included.
            Target = target;
        }

        /// <summary>
        /// 无敌的单位
        /// </summary>
        public CUnit Target { get; private set; }
    }
}
