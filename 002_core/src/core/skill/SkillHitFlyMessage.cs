/*
 * Carries a knock-up-and-away effect: the target is moved to Destination over MoveDuration, while
 * TotalDuration covers the whole effect. Built from units it is marked Client; built from IDs it
 * resolves both through UnitFactory and is marked Server.
 */
using GameCore;

namespace core.skill
{
    public class SkillHitFlyMessage : message.Message
    {
        /// <summary>
        /// The two durations are stored separately and not checked against each other here, so a
        /// TotalDuration shorter than MoveDuration passes through unchanged.
        /// </summary>
        public SkillHitFlyMessage(CUnit caster, CUnit target, FloatVector3 destination,
            float moveDuration, float totalDuration)
            : base(message.MessageType.SkillHitFly)
        {
            Caster = caster;
            Target = target;
            Destination = destination;
            MoveDuration = moveDuration;
            TotalDuration = totalDuration;
            Source = SkillSource.Client;
        }

        public SkillHitFlyMessage(uint casterID, uint targetID, FloatVector3 destination,
            float moveDuration, float totalDuration)
            : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID),
            destination, moveDuration, totalDuration)
        {
            // Set after the chained constructor has written Client, so the later value wins.
            Source = SkillSource.Server;
        }

        /// <summary>
        /// 施加击飞效果的单位
        /// </summary>
        public CUnit Caster { get; private set; }

        /// <summary>
        /// 受击飞效果影响的单位
        /// </summary>
        public CUnit Target { get; private set; }

        /// <summary>
        /// 击飞的目的地
        /// </summary>
        public FloatVector3 Destination { get; private set; }

        /// <summary>
        /// 击飞运动的持续时间
        /// </summary>
        public float MoveDuration { get; private set; }

        /// <summary>
        /// 击飞效果的总持续时间
        /// </summary>
        public float TotalDuration { get; private set; }

        /// <summary>
        /// 技能的来源，客户端还是服务器
        /// </summary>
        public SkillSource Source { get; private set; }
    }
}
