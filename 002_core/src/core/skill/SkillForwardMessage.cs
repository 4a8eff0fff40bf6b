/*
 * Describes a forced move of a unit toward a destination during a charge, with a duration and a
 * flag for whether the move passes through the other unit. It can be built from a unit or from a
 * unit ID, and Source records which.
 */
using GameCore;

namespace core.skill
{
    /// <summary>
    /// 冲锋过程中，目标击中单位的冲锋强制位移技能消息
    /// </summary>
    public class SkillForwardMessage : message.Message
    {
        /// <summary>
        /// 把单位用强制位移技能移动到目标
        /// </summary>
        /// <param name="target">目标单位</param>
        /// <param name="destination">强制位移的终点</param>
        /// <param name="duration">技能的持续时间</param>
        /// <param name="forwardThrough">冲锋实施强制位移时，是否穿过对方</param>
        public SkillForwardMessage(GameCore.CUnit target, FloatVector3 destination, float duration,
            bool forwardThrough) : base(message.MessageType.SkillForward)
        {
            // The unit passed in as target is stored in Caster; this message has no separate
            // Target property, so handlers read the moved unit from Caster.
            Caster = target;
            Destination = destination;
            Duration = duration;
            ForwardThrough = forwardThrough;
            Source = SkillSource.Client;
        }

        public SkillForwardMessage(uint targetID, FloatVector3 destination, float duration,
            bool forwardThrough)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID), destination,
            duration, forwardThrough)
        {
            // Overrides the Client value set by the chained constructor, which has already run.
            Source = SkillSource.Server;
        }

        /// <summary>
        /// 起始技能的单位
        /// </summary>
        public GameCore.CUnit Caster { get; private set; }

        /// <summary>
        /// 技能的终结位置
        /// </summary>
        public FloatVector3 Destination { get; private set; }

        /// <summary>
        /// 技能的持续时间
        /// </summary>
        public float Duration { get; private set; }

        /// <summary>
        /// 冲锋实施强制位移时，是否穿过对方
        /// </summary>
        public bool ForwardThrough { get; private set; }

        /// <summary>
        /// 技能的来源，客户端还是服务器
        /// </summary>
        public SkillSource Source { get; private set; }
    }
}
