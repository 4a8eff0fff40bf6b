/*
 * Reads a tab-separated level table through the core file reader and groups its rows by the Index
 * column into lists of upgrade costs, where the entry for level n sits at list position n-1. Init
 * fills the dictionary and must run before any lookup. Every getter reads that dictionary and
 * returns null, or 0 for the top level, when an index or level is absent. Rows are checked as they
 * are read, but a row that fails a check is only logged and counted. Init then reports false if
 * any check failed, while keeping whatever was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;
using core;

namespace GameCore
{
    /// <summary>
    /// 穴位配置表，同装备或引导时的按钮配置，穴位ID在不断扩充拓展，不适合静态类
    /// </summary>
    public class AcupointLevelTable
    {
        /// <summary>
        /// 升级配置
        /// </summary>
        public class LevelUpCfg
        {
            /// <summary>
            /// Stays 0 in padding entries created for levels that no row supplied, so a 0 here
            /// marks a gap rather than a real level.
            /// </summary>
            public ushort level = 0;            // 升级到此级
            public int gold = 0;                // 所需金币
            public int yuanbao = 0;             // 所需元宝
            /// <summary>
            /// Each row adds at most one item, and only when both its ID and delta are nonzero; a
            /// repeated row for the same index and level appends another item to the same entry.
            /// </summary>
            public List<ItemChangeInfo> compoundItems = new List<ItemChangeInfo>();     // 所需合成物品
        }

        // 存放所有穴位配置的哈希表
        private Dictionary<int, List<LevelUpCfg>> acupointMap = new Dictionary<int, List<LevelUpCfg>>();

        /// <summary>
        /// 初始化穴位等级配置表
        /// </summary>
        /// <param name="filename">数据表的文件名</param>
        public bool Init(string filename)
        {
            // 读取文本
            string content = CSingletonCore.Instance().Core.ReadFile(filename);
            // A missing or empty file fails without the log line that a parse failure below
            // produces.
            if (content == null || content == "")
            {
                return false;
            }


            // 根据文本生成TXT表
            TxtTabFile tabFile = new TxtTabFile(false);
            if (!tabFile.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[] { filename });
                return false;
            }

            // 进行数据读取
            int errorCount = 0;             // 记录数据读取的错误数
            // These locals live across rows: each row is compared with the previous one, and the
            // previous value is what GetValue receives as its third argument.
            int index = 0;                  // 穴位编号
            ushort level = 0;               // 等级
            int gold = 0;                   // 所需银两
            int yuanbao = 0;                // 所需元宝
            for (int i = 0; i < tabFile.GetRowCount(); i++)
            {
                int lastIndex = index;
                tabFile.GetValue(i, "Index", index, out index);
                // The index may repeat or rise by exactly one: after 3, a 3 or 4 passes while 5 or
                // 2 is counted as an error. The first row is compared with 0. A row that fails
                // here is still stored below.
                if (index != lastIndex && index - lastIndex != 1)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid Index {0} at line {1}", new object[] { index, i + 3 });
                    errorCount++;
                }

                // 放入表容器
                List<LevelUpCfg> acupointCfg;
                if (!acupointMap.TryGetValue(index, out acupointCfg))
                {
                    acupointCfg = new List<LevelUpCfg>();
                    // The list is created before the level is checked, so an index whose rows all
                    // have level 0 still gets an empty list.
                    acupointMap.Add(index, acupointCfg);
                }

                // 取各级配置
                ushort lastLevel = level;
                tabFile.GetValue(i, "Level", level, out level);
                if (level == 0)                                // 级数为零则是错误配置
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid Level {0} at line {1}", new object[] { level, i + 3 });
                    errorCount++;
                }
                else
                {
                    LevelUpCfg curLevelCfg = null;
                    // Within one index a level may repeat or rise by one, so 1, 2, 4 fails at 4
                    // and 3 after 5 fails too; when the index changes, any starting level is
                    // accepted.
                    if (level != lastLevel && level - lastLevel != 1 && index == lastIndex)
                    {
                        CLogProcessor.Instance().LOG_CRI("Invalid Level {0} at line {1}", new object[] { level, i + 3 });
                        errorCount++;
                    }
                    else
                    {
                        // 构建等级配置
                        while (acupointCfg.Count < level)
                        {
                            // The list only grows, so a repeated level reuses its existing entry
                            // instead of adding a new one.
                            acupointCfg.Add(new LevelUpCfg());
                        }
                        // If the first level of an index is above 1, the lower slots are filled
                        // with blank entries first.
                        curLevelCfg = acupointCfg[level - 1];
                        curLevelCfg.level = level;
                        // For a repeated level, the gold and yuanbao of the last such row win.
                        tabFile.GetValue(i, "Gold", gold, out gold);
                        curLevelCfg.gold = gold;
                        tabFile.GetValue(i, "Yuanbao", yuanbao, out yuanbao);
                        curLevelCfg.yuanbao = yuanbao;
                        ItemChangeInfo info = new ItemChangeInfo();
                        tabFile.GetValue(i, "CompoundItemID", info.m_dwItemID, out info.m_dwItemID);
                        tabFile.GetValue(i, "CompoundItemDelta", info.m_wItemDelta, out info.m_wItemDelta);
                        // 存在有效的配置时才添加
                        if (info.m_dwItemID != 0 && info.m_wItemDelta != 0)
                        {
                            curLevelCfg.compoundItems.Add(info);
                        }
                    }
                }
            }
            if (errorCount > 0)
            {
                CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", new object[] { filename, errorCount });
            }
            // Entries read before and after an error stay in the map, and the map is never
            // cleared, so calling Init again adds to what is already there.
            return errorCount == 0;
        }

        /// <summary>
        /// 获取指定穴位编号和等级的配置
        /// </summary>
        public LevelUpCfg GetLevelCfg(int index, ushort level)
        {
            List<LevelUpCfg> acupointList;
            if (acupointMap.TryGetValue(index, out acupointList))
            {
                // Level n maps to slot n-1; level 0 or a level above the count gives null. The
                // slot may be a padding entry whose level is 0.
                if (level > 0 && acupointList.Count >= level)
                {
                    return acupointList[level - 1];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定穴位编号和当前等级的下一等级配置
        /// </summary>
        /// <param name="index">穴位编号</param>
        /// <param name="level">当前等级</param>
        /// <returns>下一等级配置，失败为空</returns>
        public LevelUpCfg GetNextLevelCfg(int index, ushort level)
        {
            List<LevelUpCfg> acupointList;
            if (acupointMap.TryGetValue(index, out acupointList))
            {
                // The current level doubles as the position of the next one: level 2 reads slot 2,
                // the level 3 entry, and level 0 reads the level 1 entry. At or past the top it
                // returns null.
                if (acupointList.Count > level)
                {
                    return acupointList[level];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定穴位编号的所有等级配置
        /// </summary>
        /// <param name="index">穴位编号</param>
        /// <returns>失败为空</returns>
        public List<LevelUpCfg> GetAllLevelCfg(int index)
        {
            List<LevelUpCfg> acupointList;
            if (acupointMap.TryGetValue(index, out acupointList))
            {
                // The stored list itself is returned, so changes made by the caller alter the
                // table.
                return acupointList;
            }
            return null;
        }

        /// <summary>
        /// 获取指定穴位编号的等级上限
        /// </summary>
        public ushort GetTopLevel(int index)
        {
            List<LevelUpCfg> acupointList = GetAllLevelCfg(index);
            if (acupointList != null)
            {
                // Padding keeps the list as long as the highest level seen, so the last entry
                // carries that level.
                return acupointList[acupointList.Count - 1].level;
            }
            return 0;
        }
    }
}
