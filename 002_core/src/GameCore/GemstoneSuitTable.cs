/*
 * Loads a tab-separated table of gemstone suit bonuses into memory and answers lookups by suit and
 * piece count. Init must run first. It groups rows by SuitID and, within a suit, into one
 * attribute list per piece count, so the list at index n-1 holds the bonuses for n pieces.
 * GetAllAttr and GetAttr then read that map without changing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

namespace GameCore
{
    public class GemstoneSuitTable
    {
        public class SGemstoneSuitCfg
        {
            public int suitID;
            public List<List<AttributeData>> attrMap = new List<List<AttributeData>>();
        }
        
        /// <summary>
        /// Keyed by SuitID and filled only by Init, which never clears it, so calling Init twice
        /// adds to the existing entries.
        /// </summary>
        private Dictionary<int, SGemstoneSuitCfg> suitAttrMap = new Dictionary<int, SGemstoneSuitCfg>();
        public Boolean Init(string filename)
        {
            string content = CSingletonCore.Instance().Core.ReadFile(filename);
            if(content == null || "" == content)
            {
                return false;
            }
            OBBENOR.TxtTabFile table = new OBBENOR.TxtTabFile(false);
            if(!table.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }

            SGemstoneSuitCfg cfg = null;
            int errorCount = 0;
            int suitID = 0;
            int count = 0;
            for(int i=0; i<table.GetRowCount(); ++i)
            {
                table.GetValue(i, "SuitID", suitID, out suitID);
                if (!suitAttrMap.TryGetValue(suitID, out cfg))
                {
                    cfg = new SGemstoneSuitCfg();
                    suitAttrMap.Add(suitID, cfg);
                    // count holds the last accepted Count of the current suit; resetting it to 0
                    // makes the first row of a new suit require Count 1.
                    count = 0;
                }

                int cnt = 0;
                table.GetValue(i, "Count", count, out cnt);
                // Counts must start at 1 and then either repeat or rise by one, so 1,1,2,3 is
                // accepted while 1,3 or 2,1 is rejected. A rejected row is skipped without
                // updating count.
                if( (count==0 &&cnt!=1) ||  (cnt - count)>1 ||  (cnt - count)<0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid Count at line {0}", i+3);
                    errorCount++;
                    continue;
                }

                // cnt is at most one above the last accepted count, so appending a single list is
                // enough for index cnt-1 to exist.
                if (cfg.attrMap.Count < cnt)
                {
                    cfg.attrMap.Add(new List<AttributeData>());
                }

                var attrList = cfg.attrMap[cnt-1];

                AttributeData attr = new AttributeData();
                // A row whose Attribute cell cannot be read adds nothing but still advances count,
                // so it can open a new piece level with an empty list.
                if(table.GetValue(i, "Attribute", EAttribute.ATTR_END, out attr.m_eAttrType))
                {
                    // A missing or zero Value is counted as an error, yet the attribute is still
                    // added below.
                    if(!table.GetValue(i, "Value", 0, out attr.m_nValue) || attr.m_nValue==0)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid Value at line {0}", i+3);
                        errorCount++;
                    }

                    attrList.Add(attr);
                }

                count = cnt;
            }

            if(errorCount > 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errorCount);
            }

            // The map keeps every row loaded even when errors are found; only the return value
            // reports failure.
            return errorCount == 0;
        }

        public List<List<AttributeData>> GetAllAttr(int suitID)
        {
            SGemstoneSuitCfg cfg = null;
            if(suitAttrMap.TryGetValue(suitID, out cfg))
            {
                // Returns the stored list itself, so a caller that modifies it changes the table.
                return cfg.attrMap;
            }
            
            return null;
        }

        public List<AttributeData> GetAttr(int suitID, int count)
        {
            SGemstoneSuitCfg cfg = null;
            // count is a number of pieces: a value outside 1..attrMap.Count, or an unknown suit,
            // yields null.
            if(suitAttrMap.TryGetValue(suitID, out cfg) && count>0 && cfg.attrMap.Count>=count)
            {
                return cfg.attrMap[count-1];
            }
            
            return null;
        }
    }
}
