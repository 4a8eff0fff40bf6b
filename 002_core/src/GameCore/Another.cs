/*
 * Plain data holder for one escort entry: its type, owner, display data, fight score, hero roster
 * and reward terms. heroCount is a separate field, and nothing here keeps it in step with
 * heroList.
 */
using System.Security;
using System.Security.Cryptography;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore {
	    public class Another
    {
        public AnotherType etype;

        public string name;
        public ulong ownerID;
        public uint iconID;
        public ushort level;
        public int fightScore;
        public byte carLevel;

        public List<HeroInfo> heroList;
        public int heroCount;
        public bool isGoldReward; /* 是金币还是绑钻 */
        public int numReward;   /* 奖励数目 */
        public uint startTime;  /* 开始运镖时的世界时间 */
        public uint m_dwHeadFrameID;
    }
}
