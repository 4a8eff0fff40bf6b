/*
 * Flat record of one kungfu's settings that KungfuMgr.FindHeroGrowItem fills from the kungfu
 * table. Its compound dictionary, effect list and source list start out empty.
 */
using System.Collections.Generic;

namespace GameCore
{
    public class KungfuItem
    {
        public int nKungfuType;
        public int nCost;
        public ushort wNeedLevel;
        public uint dwNeedExchangeValue;
        public uint dwExchangeValue;
        public Dictionary<uint, uint> KungfuCompoundDict = new Dictionary<uint, uint>();
        public List<EffectItem> oEffectList = new List<EffectItem>();
        public List<uint> oSourceList = new List<uint>();
    }
}
