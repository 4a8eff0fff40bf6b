/*
 * Plain data holder with public fields and no behavior of its own. Other code fills and reads
 * every field; the four list fields have no initializer, so they stay null until something assigns
 * them.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// 遇仇副本描述
    /// </summary>
    public class EnChouMapInfo
    {
        public UInt16 mapID;
        public String MapName;          // 遇仇副本名，用于显示
        public String MapDesc;          // 遇仇副本描述，用于显示
        public String MissionName;         // 遇仇副本关卡配置名，用于加载卡关，加载失败则不显示
        public EEnChouType enChouType;     // 遇仇类型，用于分类显示
        public int playedTimes;     // 已经完成（播放）的次数，用于显示
        public int maxCanPlay;      // 最大可以播放次数，用于显示
        public int level;           // 遇仇等级，用于显示与排序
        public UInt32 TiLiCost;     // 体力消耗

        public List<UInt32> MaybeDropItemIDList;
        public List<RoomEnemyRoleInfo> EnemeyRoleIDList;
        public List<UInt32> HighBuffHero;
        public List<UInt32> LowBuffHero;
        public UInt32 BossID;
    }
}
