using GameCore;

namespace core.skill
{
    /// <summary>
    /// 吸收伤害
    /// </summary>
    public class SkillAbsorbMessage : message.Message
    {
        /// <summary>
        /// 吸收伤害的单位
        /// </summary>
        public SkillAbsorbMessage(CUnit target)
            : base(message.MessageType.SkillAbsort)
        {
            // Only the absorbing unit is carried; no amount is included.
            Target = target;
        }

        /// <summary>
        /// 吸收伤害的单位
        /// </summary>
        public CUnit Target { get; private set; }
    }
}
