/*
 * Event arguments for damage that is about to be applied. Every property has a public setter, so
 * any code holding the instance can change the attacker, amount, type, present ID or skill result.
 */
using System;
using GameCore;

namespace core.unit
{
    /// <summary>
    /// 角色HP正在发生变化的事件参数
    /// </summary>
    public class DamagingArg : EventArgs
    {
        public uint AttackerID
        {
            get;
            set;
        }

        public int Value
        {
            get;
            set;
        }

        public EDamageType Type
        {
            get;
            set;
        }

        public double PresentID
        {
            get;
            set;
        }

        public ESkillResult SkillResult
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves every property at its type's default value, so callers set the values afterward.
        /// </summary>
        public DamagingArg()
        { }

        /// <summary>
        /// 创建角色血量正在发生变化的事件参数的新实例
        /// </summary>
        public DamagingArg(uint attackerID, int value, EDamageType type, double presentID, ESkillResult skillResult)
        {
            this.AttackerID = attackerID;
            this.Value = value;
            this.Type = type;
            this.PresentID = presentID;
            this.SkillResult = skillResult;
        }
    }

}
