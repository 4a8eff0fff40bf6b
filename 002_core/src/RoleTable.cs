/*
 * Loads role configuration records keyed by a uint ID, either from a tab-separated text table or
 * from a binary octets file, and keeps a small summary record per role beside the full records.
 * Load only stores the manager, reader and name, so the getters load on demand. In text mode, or
 * when HasTableAbstract is false, they read everything through RealLoad. In indexed binary mode
 * they read just the header (summaries plus a key-to-offset index) and then fetch single records
 * from the open stream. CreateOctetsFile writes the layout that _RealLoadTableAbstract parses, so
 * the two must agree.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


public class RoleTable
{
    /// <summary>
    /// Static switch shared by every RoleTable. When true, binary files are written and read in the
    /// indexed layout (summaries, offset index, then records). When false, a binary file is one
    /// marshaled map of all records, so the value must match between writing and reading a file.
    /// </summary>
    public static bool HasTableAbstract = true;
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Full records loaded so far, keyed by ID. In indexed mode this fills one key at a time
    /// through _ReadLoadByKey until a full load adds the rest.
    /// </summary>
    private SortedDictionary<uint, RoleTableCfg> m_oMapCfg = new SortedDictionary<uint, RoleTableCfg>();
    /// <summary>
    /// Per-role summary holding the ID, unit type and hide-with-uncall flag. It is built from
    /// m_oMapCfg after a full load, or read straight from the indexed file header without loading
    /// any full record.
    /// </summary>
    private SortedDictionary<uint, RoleAbstractCfg> m_oMapAbstractCfg = new SortedDictionary<uint, RoleAbstractCfg>();
    /// <summary>
    /// Name passed to Load. m_strRealFileName is whichever of this name or its suffixed variant
    /// actually loaded, and it is the base of the .bytes file CreateOctetsFile writes.
    /// </summary>
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once every record is in m_oMapCfg. _RealLoad returns early while it is true, so a
    /// successful full load is never repeated.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Selects the text parser over the binary reader. CreateOctetsFile works only when this is
    /// true.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    //这次文件流是通过OpenFile出来的，读取完之后需要CloseFile来关闭
    private System.IO.FileStream m_oFileStream;
    /// <summary>
    /// Index read from the header of an indexed binary file. m_dwBeginDataOffset is the absolute
    /// file position where the record section starts, and each offset in the map is relative to
    /// that position.
    /// </summary>
    public class RoleTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>(); //查询表||key1
    }
    /// <summary>
    /// Null until the header is parsed. _RealLoadTableAbstract treats a non-null value as already
    /// loaded, and ProfileLoaded reports nothing while it is null.
    /// </summary>
    private RoleTableAbstract m_oTableAbstract=null;
    /// <summary>
    /// Tries the header under the given name first, then under the name with the manager's suffix
    /// inserted. It records the name that worked in m_strRealFileName so later per-key reads and
    /// CreateOctetsFile use it.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nPosIndex = m_strFileName.LastIndexOf('.');
        if (nPosIndex >= 0)
        {
            // For a double extension such as Role.txt.bytes the dot before bytes is skipped, so
            // with suffix X the name becomes Role_X.txt.bytes. Role.bytes has no earlier dot and
            // becomes Role_X.bytes.
            if (m_strFileName.Substring(nPosIndex + 1) == "bytes")
            {
                int nPosIndex1 = m_strFileName.Substring(0, nPosIndex).LastIndexOf('.');
                if (nPosIndex1 >= 0)
                {
                    nPosIndex = nPosIndex1;
                }
            }
            strFileName = m_strFileName.Substring(0, nPosIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosIndex);
        }
        else
        {
            // A name with no dot simply gets the suffix appended, so Role becomes Role_X.
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }
   /// <summary>
   /// Same two-name fallback as _LoadTableAbstract, but for a full load of every record. Both paths
   /// build the same suffixed name, so they resolve to the same file.
   /// </summary>
   public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName="";
        int nPosIndex = m_strFileName.LastIndexOf('.');
        if (nPosIndex >= 0)
        {
            if (m_strFileName.Substring(nPosIndex + 1) == "bytes")
            {
                int nPosIndex1 = m_strFileName.Substring(0, nPosIndex).LastIndexOf('.');
                if (nPosIndex1 >= 0)
                {
                    nPosIndex = nPosIndex1;
                }
            }
            strFileName = m_strFileName.Substring(0, nPosIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        // Reports only once an indexed header exists.
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            // Total is the number of keys in the header index and Loaded is how many full records
            // are cached. For example, Total=200 Loaded=3 after three single-key lookups.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Loads every record from one file name and fills the summaries. It handles three cases: the
    /// plain binary map, the indexed binary file and the text table.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        // An empty name fails without touching the reader.
        if (strFileName == "")
        {
            return false;
        }
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The manager's stream is reused for every read, so it is cleared first; otherwise
                // bytes left from an earlier read would be parsed as part of this file.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile((strFileName), os))
                {
                    return false;
                }
                try
                {
                    // In this layout the whole file is a single marshaled map, so one call fills
                    // m_oMapCfg.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
                // Summaries are derived here because the plain layout stores no separate summary
                // section.
                foreach (KeyValuePair<uint, RoleTableCfg> kvp in m_oMapCfg)
                {
                    RoleAbstractCfg data = new RoleAbstractCfg();
                    data.m_dwID = kvp.Value.m_dwID;
                    data.m_eUnitType = kvp.Value.m_eUnitType;
                    data.m_bHideWithUncall = kvp.Value.m_bHideWithUncall;
                    m_oMapAbstractCfg[kvp.Key] = data;
                }
            }
            else
            {
                try
                {
                    // The header must be read first: it opens m_oFileStream and supplies the start
                    // of the record section.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The record section runs from m_dwBeginDataOffset to the end of the file. A
                    // 1000-byte file whose records start at 148 gives 852 bytes to read.
                    uint dwSize = (uint)this.m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("RoleTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are stored back to back as key-then-record pairs and are read until
                    // the stream is exhausted.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        RoleTableCfg data = new RoleTableCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(data);
                        // Keys already fetched one at a time by _ReadLoadByKey are kept, so
                        // objects handed out earlier remain the ones in the map.
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, data);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("RoleTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Only _RealLoadTableAbstract assigns m_oFileStream, so in the plain binary branch it
            // is normally null and this step is skipped.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        else
        {
            // Text branch: a missing or empty file counts as a failure.
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty) == true)
            {
                return false;
            }

            TxtTabFile oTxt = new TxtTabFile(false);
            if (oTxt.LoadContent(strContent) == false)
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the ID of the record the previous row belonged to; consecutive rows are
            // grouped by it.
            UInt32 dwLastValue = 0;
            for (int i = 0; i < oTxt.GetRowCount(); ++i)
            {
                string ID;
                // ID is read twice: as text to detect an empty cell, and as a number for the key,
                // which defaults to 0.
                oTxt.GetUtf16StringWithoutEmpty(i, "ID", "", out ID);
                UInt32 dwKey = 0;
                {
                    oTxt.GetUInt32(i, "ID", 0, out dwKey);
                }
                // An empty ID in the first data row means the table has no records, and that
                // counts as a successful empty load.
                if (ID == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }
                RoleTableCfg pRoleCfg = null;
                // Because && binds tighter than ||, a row starts a new record when it has a
                // non-empty ID that differs from the previous row's ID, or when it is the first
                // row. Rows with IDs 5,5,7 give records 5 and 7, the second row being a
                // continuation. A row with an empty ID also continues the previous record.
                if (ID != "" && dwLastValue != dwKey || i == 0)
                {
                    // A new group whose ID is already in the map means the key appears in two
                    // separate groups, as in rows 5,7,5. The load fails, and the logged row number
                    // is i + 3, which is 5 in that example.
                    if (_GetRoleTableCfg(dwKey) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                        return false;
                    }
                    pRoleCfg = new RoleTableCfg();
                    pRoleCfg.m_dwID = dwKey;
                    {
                        string strEUnitType;
                        // An empty cell yields the default enum name passed here. A name that
                        // Enum.Parse rejects leaves the field at whatever RoleTableCfg gives it,
                        // because the exception is swallowed. NpcType, HeroType and Sex below
                        // follow the same rule.
                        oTxt.GetUtf16StringWithoutEmpty(i, "UnitType", "EUT_INVALID", out strEUnitType);
                        try
                        {
                            pRoleCfg.m_eUnitType = (EUnitType)Enum.Parse(typeof(EUnitType), strEUnitType);
                        }
                        catch (System.Exception e)
                        {
                        }
                    }

                    {
                        string strENpcType;
                        oTxt.GetUtf16StringWithoutEmpty(i, "NpcType", "ENT_INVALID_NPC", out strENpcType);
                        try
                        {
                            pRoleCfg.m_eNpcType = (ENpcType)Enum.Parse(typeof(ENpcType), strENpcType);
                        }
                        catch (System.Exception e)
                        {
                        }
                    }

                    {
                        string strEHeroType;
                        oTxt.GetUtf16StringWithoutEmpty(i, "HeroType", "EHERO_TYPE_INVALIDE", out strEHeroType);
                        try
                        {
                            pRoleCfg.m_eHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), strEHeroType);
                        }
                        catch (System.Exception e)
                        {
                        }
                    }

                    {
                        oTxt.GetUtf16String(i, "Name", "", out pRoleCfg.m_strName);
                    }

                    {
                        oTxt.GetUtf16String(i, "NameAwake", "", out pRoleCfg.m_strNameAwake);
                    }

                    {
                        oTxt.GetUtf16String(i, "Description", "", out pRoleCfg.m_strDescription);
                    }

                    {
                        oTxt.GetUtf16String(i, "Feature", "", out pRoleCfg.m_strFeature);
                    }
                    {
                        oTxt.GetUInt16(i, "StarLevel", (ushort)0, out pRoleCfg.m_wStarLevel);
                    }

                    {
                        oTxt.GetUInt16(i, "Quality", (ushort)0, out pRoleCfg.m_wQuality);
                    }

                    {
                        oTxt.GetUInt32(i, "QualityIconID", 0, out pRoleCfg.m_dwQualityIconID);
                    }

                    {
                        oTxt.GetUInt16(i, "Level", (ushort)0, out pRoleCfg.m_wLevel);
                    }

                    {
                        oTxt.GetUtf16String(i, "Animation", "", out pRoleCfg.m_strAnimation);
                    }

                    {
                        oTxt.GetUtf16String(i, "SkinnedMesh", "", out pRoleCfg.m_strSkinnedMesh);
                    }

                    {
                        oTxt.GetUInt32(i, "IconID", 0, out pRoleCfg.m_dwIconID);
                    }
                    
                   
                    {
                        oTxt.GetUInt32(i, "RoleAnimation", 0, out pRoleCfg.m_dwRoleAnimation);
                    }

                    {
                        // Scale is the only numeric column with a non-zero default, so an empty
                        // cell gives 1.0 rather than 0.
                        oTxt.GetFloat(i, "Scale", 1.0f, out pRoleCfg.m_fScale);
                    }

                    {
                        oTxt.GetFloat(i, "ViewRange", 0.0f, out pRoleCfg.m_fViewRange);
                    }

                    {
                        oTxt.GetFloat(i, "WalkSpeed", 0.0f, out pRoleCfg.m_fWalkSpeed);
                    }

                    {
                        oTxt.GetFloat(i, "RunSpeed", 0.0f, out pRoleCfg.m_fRunSpeed);
                    }
                    
                    {
                        oTxt.GetFloat(i, "RollSpeed", 0.0f, out pRoleCfg.m_fRollSpeed);
                    }
                    {
                        oTxt.GetInt32(i, "RegularSkill", 0, out pRoleCfg.m_nRegularSkill);
                    }

                    {
                        string Skill;
                        oTxt.GetUtf16StringWithoutEmpty(i, "Skill", "", out Skill);
                        // The cell holds '|'-separated values that StringUtility.ToArray parses
                        // into m_oSkill. A malformed list aborts the whole load rather than
                        // keeping a partial record, and ExtraSkill, PassiveSkill and Buff work the
                        // same way.
                        if (StringUtility.ToArray(Skill, '|', pRoleCfg.m_oSkill) == false)
                        {
                            CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'Skill' is error in Row {0}!", i + 3);
                            return false;
                        }
                    }

                    {
                        string ExtraSkill;
                        oTxt.GetUtf16StringWithoutEmpty(i, "ExtraSkill", "", out ExtraSkill);
                        if (StringUtility.ToArray(ExtraSkill, '|', pRoleCfg.m_oExtraSkill) == false)
                        {
                            CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'ExtraSkill' is error in Row {0}!", i + 3);
                            return false;
                        }
                    }

                    {
                        oTxt.GetInt32(i, "HP", 0, out pRoleCfg.m_nHP);
                    }

                    {
                        oTxt.GetInt32(i, "HPSegNum", 0, out pRoleCfg.m_nHPSegNum);
                    }

                    {
                        oTxt.GetInt32(i, "Tolerance1", 0, out pRoleCfg.m_nTolerance1);
                    }

                    {
                        oTxt.GetInt32(i, "Tolerance2", 0, out pRoleCfg.m_nTolerance2);
                    }

                    {
                        oTxt.GetInt32(i, "Tolerance3", 0, out pRoleCfg.m_nTolerance3);
                    }

                    {
                        oTxt.GetInt32(i, "ToleranceRecoverySpeed", 0, out pRoleCfg.m_nToleranceRecoverySpeed);
                    }

                    {
                        oTxt.GetInt32(i, "ToleranceRecoveryTime", 0, out pRoleCfg.m_nToleranceRecoveryTime);
                    }

                    {
                        oTxt.GetBoolean(i, "AllowHitBackward", false, out pRoleCfg.m_bAllowHitBackward);
                    }

                    {
                        oTxt.GetBoolean(i, "AllowHitFly", false, out pRoleCfg.m_bAllowHitFly);
                    }

                    {
                        oTxt.GetBoolean(i, "AllowHitFloat", false, out pRoleCfg.m_bAllowHitFloat);
                    }

                    {
                        oTxt.GetBoolean(i, "AllowHitDown", false, out pRoleCfg.m_bAllowHitDown);
                    }

                    {
                        oTxt.GetUInt32(i, "AiCfgID", 0, out pRoleCfg.m_dwAiCfgID);
                    }

                    {
                        oTxt.GetInt32(i, "HitSP", 0, out pRoleCfg.m_nHitSP);
                    }

                    {
                        oTxt.GetInt32(i, "DeadSP", 0, out pRoleCfg.m_nDeadSP);
                    }
                    {
                        oTxt.GetInt32(i, "PhysicsAttack", 0, out pRoleCfg.m_nPhysicsAttack);
                    }

                    {
                        oTxt.GetInt32(i, "MagicalAttack", 0, out pRoleCfg.m_nMagicalAttack);
                    }

                    {
                        oTxt.GetInt32(i, "PhysicsDefence", 0, out pRoleCfg.m_nPhysicsDefence);
                    }

                    {
                        oTxt.GetInt32(i, "MagicalDefence", 0, out pRoleCfg.m_nMagicalDefence);
                    }

                    {
                        oTxt.GetInt32(i, "MortalRate", 0, out pRoleCfg.m_nMortalRate);
                    }

                    {
                        oTxt.GetInt32(i, "MortalResistRate", 0, out pRoleCfg.m_nMortalResistRate);
                    }

                    {
                        oTxt.GetInt32(i, "MortalAmplify", 0, out pRoleCfg.m_nMortalAmplify);
                    }

                    {
                        oTxt.GetInt32(i, "MortalReduction", 0, out pRoleCfg.m_nMortalReduction);
                    }

                    {
                        oTxt.GetInt32(i, "DashRate", 0, out pRoleCfg.m_nDashRate);
                    }

                    {
                        oTxt.GetInt32(i, "DashReduction", 0, out pRoleCfg.m_nDashReduction);
                    }

                    {
                        oTxt.GetInt32(i, "DamageResist", 0, out pRoleCfg.m_nDamageResist);
                    }

                    {
                        oTxt.GetInt32(i, "DamageStrike", 0, out pRoleCfg.m_nDamageStrike);
                    }

                    {
                        oTxt.GetInt32(i, "FloatResist", 0, out pRoleCfg.m_nFloatResist);
                    }

                    {
                        string PassiveSkill;
                        oTxt.GetUtf16StringWithoutEmpty(i, "PassiveSkill", "", out PassiveSkill);
                        if (StringUtility.ToArray(PassiveSkill, '|', pRoleCfg.m_oPassiveSkill) == false)
                        {
                            CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'PassiveSkill' is error in Row {0}!", i + 3);
                            return false;
                        }
                    }
                    
                    {
                        oTxt.GetInt32(i, "AssistSkill", 0, out pRoleCfg.m_nAssistSkill);
                    }

                    {
                        oTxt.GetInt32(i, "FightingGrade", 0, out pRoleCfg.m_nFightingGrade);
                    }

                    {
                        oTxt.GetFloat(i, "Radius", 0.0f, out pRoleCfg.m_fRadius);
                    }

                    {
                        oTxt.GetUInt16(i, "FactionID", (ushort)0, out pRoleCfg.m_wFactionID);
                    }

                    {
                        oTxt.GetUInt16(i, "EnchantSuitNumber", (ushort)0, out pRoleCfg.m_wEnchantSuitNumber);
                    }

                    {
                        oTxt.GetUInt16(i, "EquipNumber", (ushort)0, out pRoleCfg.m_wEquipNumber);
                    }

                    {
                        oTxt.GetUInt16(i, "KungfuNumber", (ushort)0, out pRoleCfg.m_wKungfuNumber);
                    }

                    {
                        oTxt.GetUInt16(i, "SuitNumber", (ushort)0, out pRoleCfg.m_wSuitNumber);
                    }

                    {
                        oTxt.GetUInt16(i, "ExclusiveEquipNumber", (ushort)0, out pRoleCfg.m_wExclusiveEquipNumber);
                    }

                    {
                        oTxt.GetUInt16(i, "ExclusiveKungfuNumber", (ushort)0, out pRoleCfg.m_wExclusiveKungfuNumber);
                    }

                    {
                        oTxt.GetUInt16(i, "ExclusiveEquipAttrNumber", (ushort)0, out pRoleCfg.m_wExclusiveEquipAttrNumber);
                    }

                    {
                        oTxt.GetInt32(i, "DamageCoef", 0, out pRoleCfg.m_nDamageCoef);
                    }

                    {
                        oTxt.GetInt32(i, "RollCoolDown", 0, out pRoleCfg.m_nRollCoolDown);
                    }

                    {
                        oTxt.GetBoolean(i, "HideWithUncall", false, out pRoleCfg.m_bHideWithUncall);
                    }
                    
                    {
                        oTxt.GetInt32(i, "BeHitSP", 0, out pRoleCfg.m_nBeHitSP);
                    }
                    
                    {
                        oTxt.GetInt32(i, "BeHealed", 0, out pRoleCfg.m_nBeHealed);
                    }
                    
                    {
                        oTxt.GetBoolean(i, "NeverRotate", false, out pRoleCfg.m_bNeverRotate);
                    }
                    
                    {
                        string Buff;
                        oTxt.GetUtf16StringWithoutEmpty(i, "Buff", "", out Buff);
                        if (StringUtility.ToArray(Buff, '|', pRoleCfg.m_oBuff) == false)
                        {
                            CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'Buff' is error in Row {0}!", i + 3);
                            return false;
                        }
                    }
                    
                    {
                        oTxt.GetInt32(i, "ToleranceReductionCoef", 0, out pRoleCfg.m_nToleranceReductionCoef);
                    }
                    {
                        string strESex;
                        oTxt.GetUtf16StringWithoutEmpty(i, "Sex", "ESEX_INVALIDE", out strESex);
                        try
                        {
                            pRoleCfg.m_eSex = (ESex)Enum.Parse(typeof(ESex), strESex);
                        }
                        catch (System.Exception e)
                        {
                        }
                    }

                    {
                        oTxt.GetBoolean(i, "DisappearSoon", false, out pRoleCfg.m_bDisappearSoon);
                    }

                    {
                        oTxt.GetBoolean(i, "NeverCrash", false, out pRoleCfg.m_bNeverCrash);
                    }
                    
                    {
                        oTxt.GetBoolean(i, "NeverDynamicBlock", false, out pRoleCfg.m_bNeverDynamicBlock);
                    }
                    
                    {
                        oTxt.GetBoolean(i, "NeverStaticBlock", false, out pRoleCfg.m_bNeverStaticBlock);
                    }

                    {
                        oTxt.GetUInt32(i, "MeridianNumber", 0, out pRoleCfg.m_dwMeridianNumber);
                    }

                    {
                        oTxt.GetInt32(i, "FightingGradeCoef", 0, out pRoleCfg.m_nFightingGradeCoef);
                    }

                    {
                        oTxt.GetInt32(i, "InitAcupointCount", 0, out pRoleCfg.m_nInitAcupointCount);
                    }

                    {
                        oTxt.GetUInt32(i, "CollateralsRoleID", 0, out pRoleCfg.m_dwCollateralsRoleID);
                    }
                    
                    // The record is stored only after every column has parsed, so a failure above
                    // leaves this ID out of the map.
                    m_oMapCfg[pRoleCfg.m_dwID] = pRoleCfg;
                }
                else
                {
                    // Continuation rows read no columns; they only carry the previous ID forward.
                    dwKey = dwLastValue;
                }
                // Fetching the current group's record keeps dwLastValue at that group's ID for the
                // next row's comparison.
                pRoleCfg = _GetRoleTableCfg(dwKey);
                dwLastValue = pRoleCfg.m_dwID;
            }

            // Summaries are rebuilt from all records once the whole table has parsed.
            foreach (KeyValuePair<uint, RoleTableCfg> kvp in m_oMapCfg)
            {
                RoleAbstractCfg data = new RoleAbstractCfg();
                data.m_dwID = kvp.Value.m_dwID;
                data.m_eUnitType = kvp.Value.m_eUnitType;
                data.m_bHideWithUncall = kvp.Value.m_bHideWithUncall;
                m_oMapAbstractCfg[kvp.Key] = data;
            }
            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// Stores the collaborators only. With bRealLoad false nothing is read and the result is true,
    /// leaving loading to the first getter; bIsTabFile defaults to the text format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return (bRealLoad ? RealLoad() : true);
    }
    /// <summary>
    /// Converts a loaded text table into a binary file named m_strRealFileName plus .bytes, so
    /// Role.txt becomes Role.txt.bytes. The layout follows HasTableAbstract. It returns false for
    /// binary-sourced tables or when the text load fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Plain layout: the whole map is marshaled once, matching the single UnMarshal in
            // _RealLoad.
            os.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            RoleTableAbstract stTableAbstract = new RoleTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Records are first marshaled into the manager's stream to learn each record's offset
            // and length. Those offsets are relative to the record section, not to the file.
            foreach (KeyValuePair<uint, RoleTableCfg> kvp in m_oMapCfg)
            {
                TableAbstractOffsetInfo data = new TableAbstractOffsetInfo();
                data.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                data.m_dwSize = os.Size() - data.m_dwOffset;
                stTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = data;
            }
            {
                // The header is built in a separate stream because its size, and therefore the
                // absolute start of the records, is known only once the index is written.
                COctetsStream os1 = new COctetsStream();
                {
                    uint dwPos = 0;
                    // Placeholder for the summary section's length, patched by the Set call below
                    // once the summaries are marshaled.
                    os1.Marshal(dwPos);
                    {
                        uint dwPosTemp = os1.Size();
                        os1.Marshal(m_oMapAbstractCfg);
                        // With four-byte uints, as the reader's sizeof(UInt32) reads imply, a
                        // 100-byte summary section stores 100 in this slot.
                        os1.Set(0, os1.Size() - dwPosTemp);
                        {
                            uint dwPosSetData = 0;
                            // Two more uint slots follow the summaries: the index length and the
                            // record start offset.
                            os1.Marshal(dwPosSetData);
                            {
                                uint dwSizeofPosIndex = os1.Size();
                                os1.Marshal(dwPosSetData);
                                foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kvp in stTableAbstract.m_oMapKey2OffsetInfo)
                                {
                                    os1.Marshal(kvp.Key);
                                    os1.Marshal(kvp.Value.m_dwOffset);
                                    os1.Marshal(kvp.Value.m_dwSize);
                                }
                                // The slot just before dwSizeofPosIndex receives the index length.
                                // That length covers the record-start slot plus 12 bytes (key,
                                // offset, size) per key, which is exactly the block the reader
                                // loads after the length.
                                os1.Set(dwSizeofPosIndex - sizeof(uint), os1.Size() - dwSizeofPosIndex);
                                // The record start equals the total header length. With 100-byte
                                // summaries and 3 keys it is 4 + 100 + 4 + 4 + 36 = 148, and the
                                // reader adds each index offset to 148.
                                os1.Set(dwSizeofPosIndex, os1.Size());
                                // Records are appended directly after the header, so their
                                // positions match m_dwBeginDataOffset.
                                os1.PushBack(os.Data(), os.Size());

                                System.IO.FileStream fs = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                fs.Write(os1.Data(), 0, (int)os1.Size());
                                fs.Flush();
                                fs.Close();
                            }
                        }
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns a record from the cache, otherwise loads it. Text and plain binary modes do a full
    /// load; indexed binary mode does a single read by offset. It returns null when the key is
    /// unknown or loading fails.
    /// </summary>
    public RoleTableCfg GetRoleTableCfg(UInt32 key)
    {
        RoleTableCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
        }

        // Text tables and plain binary files cannot be read per key, so any cache miss triggers a
        // full load; m_bRealLoad limits that to one successful full load.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo pOffsetInfo = null;
            // Keys missing from the index are rejected before any record read.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
            {
                return null;
            }
            // The read's own result is not needed: the map lookup below returns null if it failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Cache-only lookup that never triggers loading. The text parser relies on this to detect
    /// duplicate IDs while the table is still being filled.
    /// </summary>
    private RoleTableCfg _GetRoleTableCfg(UInt32 key)
    {
        RoleTableCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Always forces a full load, even in indexed mode, and returns the internal map itself rather
    /// than a copy.
    /// </summary>
    public SortedDictionary<uint, RoleTableCfg> GetAllRoleTableCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the header index, so no record is read. Otherwise the
    /// count is the number of records after a full load.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    /// <summary>
    /// True only after a full load; per-key reads in indexed mode leave it false.
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Null until a load resolves the name; after that it holds the plain or suffixed name that
    /// worked.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record from the stream left open by _RealLoadTableAbstract, so that header read
    /// must have succeeded first. With records starting at 148 and an index entry of offset 80 and
    /// size 60, it reads 60 bytes from file position 228.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo pOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pOffsetInfo.m_dwSize);
            if ((uint)m_pFileReader.ReadFile(this.m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("RoleTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            RoleTableCfg pCfg = new RoleTableCfg();
            // The stored key is read back into oKey, so the new entry is keyed by what the file
            // holds. Add throws if that key is already present, and the catch turns this into a
            // failure.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);
            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("RoleTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses the header of an indexed binary file and leaves the stream open for later per-key
    /// reads. It reads the summary length and the summaries, then the index length, then the record
    /// start offset followed by (key, offset, size) triples until that block ends.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // Only indexed binary files have a header; plain binary and text tables return false here.
        if (!HasTableAbstract)
        {
            return false;
        }
        if (m_bIsTabFile)
        {
            return false;
        }
        if (strFilePath == "")
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            this.m_oFileStream = m_pFileReader.OpenFile((strFilePath));
            if (m_oFileStream == null)
            {
                return false;
            }
            UInt32 dwReadLen = 0;
            UInt32 dwSize = 0;
            os.Clear();
            // Each length field is read into a buffer sized to exactly one uint before it is
            // unmarshaled.
            os.Resize(sizeof(UInt32));
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, 0, os.Data(), 0, sizeof(UInt32)) != sizeof(UInt32))
            {
                CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract2, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref dwSize);
            os.Clear();
            os.Resize(dwSize);
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, sizeof(UInt32), os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract3, Load file '{0}' fail", strFilePath);
                return false;
            }
            // Summaries go directly into m_oMapAbstractCfg, so GetAbstractCfg works without
            // loading any full record.
            os.UnMarshal(m_oMapAbstractCfg);
            // dwReadLen is the absolute position of the index length field: 100 + 4 = 104 for a
            // 100-byte summary section.
            dwReadLen = dwSize + sizeof(UInt32);
            RoleTableAbstract oTableAbstract = new RoleTableAbstract();
            os.Clear();
            os.Resize(sizeof(UInt32));
            if ((uint)this.m_pFileReader.ReadFile(m_oFileStream, (int)dwReadLen, os.Data(), 0, sizeof(UInt32)) != sizeof(UInt32))
            {
                CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwSizeOffsetInfo = 0;
            os.UnMarshal(ref dwSizeOffsetInfo);
            os.Clear();
            os.Resize(dwSizeOffsetInfo);
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)(dwReadLen + sizeof(UInt32)), os.Data(), 0, (int)dwSizeOffsetInfo) != dwSizeOffsetInfo)
            {
                CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first value in the index block is the record start offset, not an index entry.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt32 dwKey = 0;
                TableAbstractOffsetInfo data = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref data.m_dwOffset);
                os.UnMarshal(ref data.m_dwSize);
                // Add throws on a repeated key, and the catch turns that into a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, data);
            }
            // Assigned only after the whole index has parsed, so a failure leaves the header unset
            // and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    public RoleTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    /// <summary>
    /// Needs only the summaries: indexed mode reads just the header, while the other modes do a
    /// full load, which builds them.
    /// </summary>
    public SortedDictionary<uint, RoleAbstractCfg> GetAllAbstractCfg()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {

            if (!_LoadTableAbstract())
            {
                return null;
            }
        }
        return m_oMapAbstractCfg;
    }

    /// <summary>
    /// Same loading rule as GetAllAbstractCfg, then a single lookup that returns null for an
    /// unknown key.
    /// </summary>
    public RoleAbstractCfg GetAbstractCfg(UInt32 key)
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
        }
        if (m_oMapAbstractCfg == null)
        {
            return null;
        }
        RoleAbstractCfg pCfg = null;
        if (m_oMapAbstractCfg.TryGetValue(key, out pCfg))
        {
            return pCfg;
        }
        return null;
    }
    /// <summary>
    /// Releases the stream kept open for per-key reads and clears the field, so a second call does
    /// nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
}
