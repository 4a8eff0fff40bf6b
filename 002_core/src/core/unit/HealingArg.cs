/*
 * Event arguments for a heal in progress. Healer, source type and source ID are fixed at
 * construction; only Value and Cancel can be changed from outside.
 */
using System;
using core.script.function;
using GameCore;

namespace core.unit
{
    /// <summary>
    /// 角色HP正在发生变化的事件参数
    /// </summary>
    public class HealingArg : EventArgs
    {
        public CUnit Healer
        {
            get;
            private set;
        }

        public EHealSource SourceType
        {
            get;
            private set;
        }

        public ushort SourceID
        {
            get;
            private set;
        }

        /// <summary>
        /// Publicly settable, so a handler can change the heal amount carried by this instance.
        /// </summary>
        public int Value
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置此治疗事件是否要被取消
        /// </summary>
        public bool Cancel
        {
            // Set to false by the constructor; a handler that sets it to true marks this heal as
            // cancelled.
            get;
            set;
        }
        public HealingArg(CUnit healer, EHealSource sourceType, ushort sourceID, int value)
        {
            this.Healer = healer;
            this.SourceType = sourceType;
            this.SourceID = sourceID;
            this.Value = value;
            this.Cancel = false;
        }
    }

}
