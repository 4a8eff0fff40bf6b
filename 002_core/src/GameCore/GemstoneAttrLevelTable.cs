/*
 * Loads a tab-separated table that gives a value per attribute for each gemstone level, and
 * answers lookups by level. Init first maps each header column whose name parses as an EAttribute
 * to its column index. It then reads each row's level and those columns into a per-level list kept
 * in a dictionary. GetAllAttr and GetAttr only read that dictionary, so they find nothing until
 * Init has run.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    public class GemstoneAttrLevelTable
    {
        public class SAttrPair
        {
            public EAttribute type;
            public int value;
        }

        public class AttrCfg
        {
            public List<SAttrPair> baseAttrs = new List<SAttrPair>();
        }

        /// <summary>
        /// Keyed by level and filled only by Init; a row that fails the level check never gets an
        /// entry.
        /// </summary>
        private Dictionary<uint, AttrCfg> attributePackageMap = new Dictionary<uint, AttrCfg>();

        public bool Init(string filename)
        {
            string fileContent = CSingletonCore.Instance().Core.ReadFile(filename);
            if (fileContent == null || fileContent == "")
            {
                return false;
            }
            TxtTabFile table = new TxtTabFile(false);
            if (!table.LoadContent(fileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }
            // The template's pairs hold column indexes, not values: the header's int is the column
            // position, later passed to FastGetValue for each row. Names that don't parse
            // (case-insensitive) throw ArgumentException and that column is left out.
            AttrCfg template = new AttrCfg();
            foreach (KeyValuePair<string, int> pair in table.Header)
            {
                string name = pair.Key;
                List<SAttrPair> baseAttrs = template.baseAttrs;
                try
                {
                    EAttribute type = (EAttribute)Enum.Parse(typeof(EAttribute), name, true);
                    SAttrPair pa = new SAttrPair();
                    pa.type = type;
                    pa.value = pair.Value;
                    baseAttrs.Add(pa);
                }
                catch (ArgumentException)
                {

                }
            }

            int errorCount = 0;
            ushort lastLevel = 0;
            // Levels must start at 1 and rise by exactly 1 per row. lastLevel takes the row's
            // level even on failure, so for levels 1, 2, 4, 5 the row with 4 fails (4 - 2 = 2) but
            // 5 then passes (5 - 4 = 1).
            for (int i = 0; i < table.GetRowCount(); ++i)
            {
                ushort level = 0;
                if (!table.GetValue<ushort>(i, "Level", 0, out level) || level - lastLevel != 1 || attributePackageMap.ContainsKey(level))
                {
                    CLogProcessor.Instance().LOG_CRI("Invalid Level {0} at line {1}", level, i + 3);
                    errorCount++;
                    lastLevel = level;
                    continue;
                }
                AttrCfg src = new AttrCfg();
                // Add throws on a duplicate level; the check above rules that out for rows
                // that pass it.
                attributePackageMap.Add(level, src);
                // The delegate captures the loop's i and errorCount, so it reads the current row
                // and adds to the same count; a value that fails to read is still added with
                // whatever val holds.
                Action<List<SAttrPair>, List<SAttrPair>> action = delegate(List<SAttrPair> cfg, List<SAttrPair> container)
                {
                    for (int j = 0; j < cfg.Count; ++j)
                    {
                        int val = 0;
                        if (!table.FastGetValue<int>(i, cfg[j].value, 0, out val))
                        {
                            CLogProcessor.Instance().LOG_CRI("Invalid attribute value {0} at line {1}, column {2}", val, i + 3, cfg[j].value);
                            errorCount++;
                        }
                        SAttrPair newPa = new SAttrPair();
                        newPa.type = cfg[j].type;
                        newPa.value = val;
                        container.Add(newPa);
                    }
                };
                action(template.baseAttrs, attributePackageMap[level].baseAttrs);
                lastLevel = level;
            }

            if (errorCount > 0)
            {
                CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errorCount);
            }
            // Rows read before an error stay in the map even when false is returned.
            return errorCount == 0;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the table; null when
        /// the level has no entry.
        /// </summary>
        public List<SAttrPair> GetAllAttr(ushort level)
        {
            AttrCfg cfg;
            if (attributePackageMap.TryGetValue(level,out cfg))
            {
                return cfg.baseAttrs;
            }
            return null;
        }

        /// <summary>
        /// Gives the first pair of that type, or 0 when the level or attribute is missing, which a
        /// caller can't tell apart from a stored 0.
        /// </summary>
        public int GetAttr(ushort level, EAttribute type)
        {
            List<SAttrPair> list = GetAllAttr(level);
            if (list != null)
            {
                foreach (SAttrPair pair in list)
                {
                    if (pair.type == type)
                    {
                        return pair.value;
                    }
                }
            }
            return 0;
        }
    }
}
