/*
 * Loads per-weapon attribute values for each hero type from a table whose attribute columns are
 * found by header name. Init first scans the header to build a template of columns. A name
 * matching an EAttribute value is a base attribute, and the same name prefixed with EATTRIBUTE::
 * is a growth attribute. Each row then reads those columns and appends the values to the slot for
 * its WeaponID and HeroType, which GetWeaponAttr returns.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class WeaponAttrTable
    {
        public class SAttrPair
        {
            public EAttribute type;
            public int value;
        }
        public class AttrCfg
        {
            /// <summary>
            /// In the template built by Init, value holds a column position rather than an
            /// attribute amount; in stored entries it holds the amount.
            /// </summary>
            public List<SAttrPair> baseAttrs = new List<SAttrPair>();
            public List<SAttrPair> growthAttrs = new List<SAttrPair>();
        }
        
        /// <summary>
        /// Each weapon maps to a list of four AttrCfg slots, indexed by the integer value of
        /// EHeroType.
        /// </summary>
        private Dictionary<uint, List<AttrCfg>> weaponMap = new Dictionary<uint, List<AttrCfg>>();

        public Boolean Init(string filename)
        {
            string content = CSingletonCore.Instance().Core.ReadFile(filename);
            if(content == null || "" == content)
            {
                return false;
            }
            var table = new OBBENOR.TxtTabFile(false);
            if(!table.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", filename);
                return false;
            }

            var tmpAttrCfg = new AttrCfg();

            string PrefixStr = "EATTRIBUTE::";
            foreach(var it in table.Header)
            {
                string attrName = it.Key;
                Boolean isBase = true;
                // The name is upper-cased only for this test. The original text after the prefix
                // is then parsed, also ignoring case.
                if(attrName.ToUpper().StartsWith(PrefixStr))
                {
                    attrName = attrName.Substring(PrefixStr.Length);
                    isBase = false;
                }
                try
                {
                    // Enum.Parse throws ArgumentException for a name that is not an EAttribute
                    // member, which is how columns that are not attributes are skipped.
                    var attrType = (EAttribute)Enum.Parse(typeof(EAttribute), attrName, true);
                    SAttrPair p = new SAttrPair();
                    p.type = attrType;
                    // The header value is kept as the column position that FastGetValue reads
                    // below.
                    p.value = it.Value;
                    if(isBase)
                    {
                        tmpAttrCfg.baseAttrs.Add(p);
                    }
                    else
                    {
                        tmpAttrCfg.growthAttrs.Add(p);
                    }
                }
                catch(ArgumentException)
                {
                    continue;
                }
            }

            uint weaponID = 0;
            int errorCount = 0;
            for(int i=0; i<table.GetRowCount(); ++i)
            {
                // The previous row's WeaponID is the default; a zero ID is logged, but the row is
                // still stored under key 0.
                table.GetValue(i, "WeaponID", weaponID, out weaponID);
                if(weaponID == 0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid WeaponID {0} at line {1}", weaponID, i+3);
                    errorCount++;
                }

                List<AttrCfg> list;
                if(!weaponMap.TryGetValue(weaponID, out list))
                {
                    list = new List<AttrCfg>();
                    // Four slots are created up front, so any hero type whose integer value is 0
                    // to 3 can be indexed directly.
                    for(int j=0; j<4; ++j)
                    {
                        list.Add(new AttrCfg());
                    }
                    weaponMap.Add(weaponID, list);
                }

                EHeroType heroType = EHeroType.EHERO_TYPE_INVALIDE;
                string heroTypeStr = "EHERO_TYPE_INVALIDE";
                if(!table.GetValue(i, "HeroType", heroTypeStr, out heroTypeStr))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid HeroType {0} at line {1}", heroTypeStr, i+3);
                    errorCount++;
                }
                // The string is converted case-insensitively to EHeroType, whose integer value
                // picks the slot.
                heroType = (EHeroType)Enum.Parse(typeof(EHeroType), heroTypeStr, true);


                // The lambda captures i and errorCount, so errors it finds add to the same count
                // Init returns.
                Action<List<SAttrPair>, List<SAttrPair>> setAttr = (cfg, container)=>{
                    for(int j=0; j<cfg.Count; ++j)
                    {
                        int attrValue = 0;
                        // Cells are read by position through the template. An unreadable cell is
                        // logged and still added, with the value left in attrValue.
                        if(!table.FastGetValue(i, cfg[j].value, attrValue, out attrValue))
                        {
                            OBBENOR.CLogProcessor.Instance().LOG_CRI("Invalid attribute value {0} at line {1}, column {2}", attrValue, i+3, cfg[j].value);
                            errorCount++;
                        }

                        SAttrPair p = new SAttrPair();
                        p.type = cfg[j].type;
                        p.value = attrValue;
                        container.Add(p);
                    }
                };
                
                // Rows that repeat a weapon and hero type append further pairs to the same slot
                // rather than replacing it.
                setAttr(tmpAttrCfg.baseAttrs, list[(int)heroType].baseAttrs);
                setAttr(tmpAttrCfg.growthAttrs, list[(int)heroType].growthAttrs);
            }

            if(errorCount > 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Loading file '{0}' fail, {1} errors", filename, errorCount);
            }

            return errorCount == 0;
        }

        
        public AttrCfg GetWeaponAttr(uint weaponID, EHeroType heroType)
        {
            List<AttrCfg> cfg;
            if(weaponMap.TryGetValue(weaponID, out cfg))
            {
                // heroType indexes the four slots directly; an unknown weapon gives null.
                return cfg[(int)heroType];
            }
            return null;
        }
    }
}
