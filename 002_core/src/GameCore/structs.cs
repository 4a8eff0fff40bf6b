/*
 * Plain data holders for campaign missions, chapters and the current chapter position. They have
 * public fields and no behavior beyond CCurChapterInfo's defaults.
 */
using System;
using System.Collections.Generic;


namespace GameCore
{
    public class RewardStarState
    {
        public String RewardStarCondition;
        public bool Success;
    };


    public class CampaignMissionBriefInfo
    {
        public uint MissionID;
        public String MissionName;
        public ECampaignMissionType MissionType;
        public int IndexInChapter;
        public bool Accomplished;
        public uint Grade;
        public String Desc;
        public List<DropItemConf> MaybeDropItemList;
        public List<RoomEnemyRoleInfo> EnemeyRoleIDList;
        public ushort DailyLimitCount;          // 每日可打的次数
        public ushort HasEnterCount;            // 已经打的次数
    };


    public class CampaignChapterBriefInfo
    {
        public String ChapterName;
        public uint TotalRewardCount;
    };


    class CCurChapterInfo
    {
        public CCurChapterInfo()
        {
            // A new position starts at chapter ID 1 but index 0 within that chapter. The chapter
            // count therefore starts at one while the in-chapter index starts at zero.
            m_wCurChapterID = 1;
            m_wCurrentIndexInChapter = 0;
        }

        public ushort m_wCurChapterID;      // 当前所在的章节索引
        public ushort m_wCurrentIndexInChapter;        // 当前在章节内的索引
    };
}
