/*
 * Loads a tab-separated table of per-day VIP growth multipliers. Init reads the file through the
 * core, and tries a name carrying the table suffix when the plain name yields nothing. Each row
 * adds to VipGrowthMap a 16-slot list indexed by VIP level, filled from header columns whose names
 * parse as numbers. DayParam is recorded along the way.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

namespace core.ativity
{
    public sealed class VipGrowthTable
    {
        /// <summary>
        /// [天数,[vip等级,倍数]]
        /// </summary>
        public SortedDictionary<uint,List<ushort>> VipGrowthMap { get; private set; }

        /// <summary>
        /// Takes its value from the last row that has a DaysParam value. It is set to 1 after an
        /// error-free load in which no row set it, or in which it was set to 0.
        /// </summary>
        public uint DayParam { get; private set; }

        public VipGrowthTable()
        {
            VipGrowthMap = new SortedDictionary<uint, List<ushort> >();
        }

        public bool Init(string filename)
        {
            string content = CSingletonCore.Instance().Core.ReadFile(filename);
            if (content == null || content == "")
            {
                string filenameSuffix = "";
                int lastDot = filename.LastIndexOf('.');
                if (lastDot >= 0)
                {
                    // The suffix goes before the extension, so "vip.txt" with suffix "x" becomes
                    // "vip_x.txt". A name with no dot gets "_x" appended.
                    filenameSuffix = filename.Substring(0, lastDot) + "_" + CSingletonCore.Instance().Core.TableMgr.m_strTableFileNameSuffix + filename.Substring(lastDot);
                }
                else
                {
                    filenameSuffix = filename + "_" + CSingletonCore.Instance().Core.TableMgr.m_strTableFileNameSuffix;
                }

                content = CSingletonCore.Instance().Core.ReadFile(filenameSuffix);
                if (content == null || content == "")
                {
                    CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                    return false;
                }
            }
            TxtTabFile tabFile = new TxtTabFile(false);
            if (!tabFile.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }
            
            int errCount = 0;
            uint days;
            uint daysParam = 15;
            List<ushort> vipLevelList;
            for (int rowIndex = 0; rowIndex < tabFile.GetRowCount(); ++rowIndex)
            {
                days = 0;
                // A row with Days 0 is counted as an error but still processed, under key 0.
                tabFile.GetValue(rowIndex, "Days", (uint)0, out days);
                if (days == 0)
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid Days {0} at line {1}", days, rowIndex + 3);
                    ++errCount;
                }

                // The previous row's value is passed as the default, so the starting 15 only
                // applies until a value is read.
                if (tabFile.GetValue(rowIndex, "DaysParam", daysParam, out daysParam))
                {
                    DayParam = daysParam;
                }

                // A repeated Days value reuses the existing list, and later rows overwrite
                // matching levels.
                if (!VipGrowthMap.TryGetValue(days, out vipLevelList))
                {
                    vipLevelList = new List<ushort>();
                    VipGrowthMap[days] = vipLevelList;
                    // The 16 zero slots let VIP levels 0 to 15 be indexed directly. Levels missing
                    // from the header stay 0, and any header level must fall within 0 to 15.
                    vipLevelList.AddRange(Enumerable.Repeat((ushort)0, 16));
                }

                ushort vipLevel;
                foreach (var pair in tabFile.Header)
                {
                    vipLevel = 0;
                    // Only numeric header names are treated as VIP levels; columns such as Days
                    // are skipped.
                    if (ushort.TryParse(pair.Key, out vipLevel))
                    {
                        ushort vipMul = 0;
                        tabFile.FastGetValue(rowIndex, pair.Value, vipMul, out vipMul);
                        vipLevelList[vipLevel] = vipMul;
                    }
                }
            }

            // The map stays filled even when errors occurred, but Init returns false.
            if (errCount > 0)
            {
                CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errCount);
            }
            else if (DayParam == 0)
            {
                DayParam = 1;
            }

            return errCount == 0;
        }
    }
}
