/*
 * Event arguments for a heal that has already happened. The constructor sets every property, and
 * the private setters keep them fixed from outside after construction.
 */
using System;
using core.script.function;
using GameCore;

namespace core.unit
{
    /// <summary>
    /// 角色HP已经产生变化的事件参数
    /// </summary>
    public class HealedArg : EventArgs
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

        public int Value
        {
            get;
            private set;
        }

        public HealedArg(CUnit healer, EHealSource sourceType, ushort sourceID, int value)
        {
            this.Healer = healer;
            this.SourceType = sourceType;
            this.SourceID = sourceID;
            this.Value = value;
        }
    }

}
