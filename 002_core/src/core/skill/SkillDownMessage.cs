/*
 * Carries a knock-down effect from a caster onto a target for a float duration. It is built either
 * from units (Source Client) or from IDs looked up in UnitFactory (Source Server).
 */
using GameCore;

namespace core.skill
{
    public class SkillDownMessage : message.Message
    {
        public SkillDownMessage(GameCore.CUnit caster, GameCore.CUnit target, float duration)
            : base(message.MessageType.SkillDown)
        {
            Caster = caster;
            Target = target;
            Duration = duration;
            Source = SkillSource.Client;
        }

        /// <summary>
        /// The chained constructor runs first and sets Source to Client; this body then replaces it
        /// with Server.
        /// </summary>
        public SkillDownMessage(uint casterID, uint targetID, float duration)
            : this(GameCore.CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            GameCore.CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID), duration)
        {
            Source = SkillSource.Server;
        }

        /// <summary>
        /// 起始技能的单位
        /// </summary>
        public GameCore.CUnit Caster { get; private set; }

        /// <summary>
        /// 起始技能影响的单位
        /// </summary>
        public GameCore.CUnit Target { get; private set; }

        /// <summary>
        /// 击落的时间
        /// </summary>
        public float Duration { get; private set; }

        /// <summary>
        /// 技能的来源，客户端还是服务器
        /// </summary>
        public SkillSource Source { get; private set; }
    }

}
