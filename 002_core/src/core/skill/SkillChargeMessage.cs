/*
 * Builds a charge message: a caster rushing at a target with a given skill, an optional
 * bounding-box check, a speed-or-time value, a charge type and a cap on duration. One constructor
 * takes unit objects and the other takes unit IDs resolved through the core's UnitFactory. Source
 * records which constructor built the message.
 */
using GameCore;

namespace core.skill
{
    public class SkillChargeMessage : message.Message
    {
        public SkillChargeMessage(GameCore.CUnit caster, GameCore.CUnit target, ushort targetSkillID,
            bool checkBBox, float param, ESkillChargeType chargeType, float maxTime)
            : base(message.MessageType.SkillCharge)
        {
            Caster = caster;
            Target = target;
            TargetSkillID = targetSkillID;
            CheckBoundingBox = checkBBox;
            SpeedOrTime = param;
            ChargeType = chargeType;
            MaxTime = maxTime;
            Source = SkillSource.Client;
        }

        /// <summary>
        /// Resolves both IDs with UnitFactory.GetUnit and chains to the object constructor, which
        /// runs first and sets Source to Client. This body then overwrites it with Server, so the
        /// assignment must stay here rather than in the chained call.
        /// </summary>
        public SkillChargeMessage(uint casterID, uint targetID, ushort targetSkillID,
            bool checkBBox, float param, ESkillChargeType chargeType, float maxTime)
            : this(GameCore.CSingletonCore.Instance().Core.UnitFactory.GetUnit(casterID),
            GameCore.CSingletonCore.Instance().Core.UnitFactory.GetUnit(targetID), targetSkillID,
            checkBBox, param, chargeType, maxTime)
        {
            Source = SkillSource.Server;
        }

        /// <summary>
        /// 施加冲锋效果的单位
        /// </summary>
        public GameCore.CUnit Caster { get; private set; }

        /// <summary>
        /// 冲锋技能的攻击目标
        /// </summary>
        public GameCore.CUnit Target { get; private set; }

        /// <summary>
        /// 冲锋技能的ID
        /// </summary>
        public ushort TargetSkillID { get; private set; }

        /// <summary>
        /// 冲锋是否检测包围盒
        /// </summary>
        public bool CheckBoundingBox { get; private set; }

        /// <summary>
        /// 技能的冲锋速度/冲锋时间
        /// </summary>
        public float SpeedOrTime { get; private set; }

        /// <summary>
        /// 冲锋的类型
        /// </summary>
        public ESkillChargeType ChargeType { get; private set; }

        /// <summary>
        /// 冲锋的最大时间
        /// </summary>
        public float MaxTime { get; private set; }

        /// <summary>
        /// 技能的来源，客户端还是服务器
        /// </summary>
        public SkillSource Source { get; private set; }
    }

}
