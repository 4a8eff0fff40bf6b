/*
 * Loads a tab-separated table of attribute bundles keyed by ID and serves them by lookup. Init
 * first sorts the header columns into base and growth lists, storing each column's index where a
 * value would go. It then reads those columns from every row as ints and appends typed pairs to
 * that row's AttrCfg.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class AttributePackage
    {
        /// <summary>
        /// During header parsing, value holds a column index; in the loaded bundles it holds the
        /// cell value.
        /// </summary>
        public class SAttrPair
        {
            public EAttribute type;
            public int value;
        }
        
        public class AttrCfg
        {
            public List<SAttrPair> baseAttrs = new List<SAttrPair>();
            public List<SAttrPair> growthAttrs = new List<SAttrPair>();
        }

        /// <summary>
        /// Returns false when the file is empty or can't be parsed, or when any row had errors.
        /// Rows parsed so far stay in the map either way, and the map is not cleared first, so a
        /// second call appends to existing entries.
        /// </summary>
        public bool Init(string filename)
        {
            string text = CSingletonCore.Instance().Core.ReadFile(filename);
            if (text == null || text == "")
                return false;

            OBBENOR.TxtTabFile table = new OBBENOR.TxtTabFile(false);
            if (!table.LoadContent(text))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }

            AttrCfg headerData = new AttrCfg();
            string headerPrefix = "EATTRIBUTE::";
            foreach (KeyValuePair<string, int> pair in table.Header)
            {
                string headerName = pair.Key;
                EAttribute attrType;
                List<SAttrPair> attrValueList = headerData.baseAttrs;
                // Columns that start with "EATTRIBUTE::" in any letter case go to the growth list
                // with the 12-character prefix removed. For example, "eattribute::<Name>" at
                // column 5 becomes the growth pair (<Name>, 5).
                if (headerName.ToUpper().StartsWith(headerPrefix))
                {
                    headerName = headerName.Substring(headerName.ToUpper().IndexOf(headerPrefix) + headerPrefix.Length);
                    attrValueList = headerData.growthAttrs;
                }
                
                try
                {
                    attrType = (EAttribute)Enum.Parse(typeof(EAttribute), headerName, true);
                    SAttrPair attrPair = new SAttrPair();
                    attrPair.type = attrType;
                    attrPair.value = pair.Value;
                    attrValueList.Add(attrPair);
                }
                catch (ArgumentException)//无法解析的属性名可能是其他的数值，不一定是属性
                {
                }
            }

            //解释行数据
            int errorCount = 0;
            uint id = 0;
            for (int i = 0; i < table.GetRowCount(); i++)
            {
                //读取ID
                table.GetValue<uint>(i, "ID", id, out id);
                // An ID of 0 is counted as an error, but the row is still stored under key 0; the
                // log reports row i as line i + 3.
                if( id == 0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid ID {0} at line {1}", id, i + 3);
                    errorCount++;
                }

                AttrCfg data;
                // Rows with a repeated ID share one AttrCfg, so the later row's pairs are appended
                // rather than replacing the earlier ones.
                if (!attributePackageMap.TryGetValue(id, out data))
                {
                    data = new AttrCfg();
                    attributePackageMap.Add(id, data);
                }

                // The delegate captures i and errorCount, so it reads the current row and its
                // error increments reach the method's total.
                Action<List<SAttrPair>, List<SAttrPair>> process = delegate(List<SAttrPair> cfg, List<SAttrPair> container)
                {
                    for (int j = 0; j < cfg.Count; j++)
                    {
                        int valueTmp = 0;
                        // A cell that fails to parse is logged and counted, but a pair is still
                        // added with whatever valueTmp holds.
                        if (!table.FastGetValue<int>(i, cfg[j].value, valueTmp, out valueTmp))
                        {
                            OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid attribute value {0} at line {1}, column {2}", valueTmp, i + 3, cfg[j].value);
                            errorCount++;
                        }

                        SAttrPair attrPair = new SAttrPair();
                        attrPair.type = cfg[j].type;
                        attrPair.value = valueTmp;
                        container.Add(attrPair);
                    }
                };
                process(headerData.baseAttrs, data.baseAttrs);
                process(headerData.growthAttrs, data.growthAttrs);
            }

            if (errorCount > 0)
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errorCount);

            return errorCount == 0;
        }

        public AttrCfg GetAttributePackage(uint id)
        {
            AttrCfg data;
            if (attributePackageMap.TryGetValue(id, out data))
                return data;
            return null;
        }

        private Dictionary<uint, AttrCfg> attributePackageMap = new Dictionary<uint, AttrCfg>();
    }
}
