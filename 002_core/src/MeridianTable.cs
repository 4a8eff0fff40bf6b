/*
 * Loads a table of per-role meridian configuration, either by parsing a tab-separated text file or
 * from a binary ".bytes" file, and can write that binary file from parsed text. Load records the
 * file settings; the full load happens then or later, on the first GetAllMeridianCfg, GetCount or
 * GetMeridianCfg call. In binary mode with HasTableAbstract set, a header index of key, offset and
 * size is read first, so GetMeridianCfg can read one record on demand instead of the whole file.
 * Every loaded entry ends up in m_oMapCfg, keyed by role ID. Scratch data goes through the
 * manager's shared octets stream, which each step clears before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

//经络配表类析
public class MeridianTable
{
    /// <summary>
    /// Supplies the shared octets stream and the file name suffix used when the plain file name
    /// fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Cache of loaded configs by role ID; sorted, so CreateOctetsFile writes records in ascending
    /// key order.
    /// </summary>
    private SortedDictionary<uint, MeridianCfg> m_oMapCfg = new SortedDictionary<uint, MeridianCfg>();
    /// <summary>
    /// Name given to Load; m_strRealFileName holds whichever name, plain or suffixed, actually
    /// loaded.
    /// </summary>
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; later _RealLoad calls then return true at once.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True for tab-separated text, false for the binary ".bytes" format.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Key-to-offset index read from the binary header; it stays null until _RealLoadTableAbstract
    /// succeeds.
    /// </summary>
    private MeridianTableAbstract m_oTableAbstract;
    /// <summary>
    /// Kept open after the index is read so that single records can be fetched later by offset.
    /// </summary>
    private FileStream m_oFileStream;

    /// <summary>
    /// Static, so it switches the binary layout and the lookup path for every instance at once.
    /// </summary>
    public static bool HasTableAbstract = true;

    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // Tries a suffixed name next. If the manager's suffix is xx, "a.txt" becomes "a_xx.txt",
        // "a.txt.bytes" becomes "a_xx.txt.bytes", and "a" becomes "a_xx".
        string strFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            // For a ".bytes" name, the suffix goes before the inner extension when there is one,
            // so the text and binary names stay paired.
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nTemp >= 0)
                {
                    nIndex = nTemp;
                }
            }
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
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
    /// Same plain-then-suffixed name fallback as _LoadTableAbstract, but it loads the whole table.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nTemp >= 0)
                {
                    nIndex = nTemp;
                }
            }
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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

    /// <summary>
    /// Appends one line of load stats; when the index was never read it writes nothing, even if the
    /// table was fully parsed from text.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            // Total counts the entries in the index, and Loaded counts those cached so far by
            // per-key reads.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        // Binary path: without an index, the whole file is one marshalled dictionary; with an
        // index, the records follow the header.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("MeridianTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data region runs from the header's begin offset to the end of the file
                    // and is read in one call.
                    uint dwLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwLen);
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwLen) != dwLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("MeridianTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are key then config, back to back; for a repeated key the first
                    // record is kept.
                    while (!os.eos())
                    {
                        uint key = 0;
                        MeridianCfg node = new MeridianCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(node);
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, node);
                        }
                    } 
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("MeridianTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream is closed here but the field keeps its reference.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Text path: an empty or unreadable file counts as a failed load, not an empty table.
        string buf = m_pFileReader.ReadFile(strFileName);
        if (buf == null || buf.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(buf))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Role ID of the previous row's group; rows with an empty RoleID are added to that group.
        System.UInt32 tempKey = 0; //对应的key
        for (int i = 0; i < tabFile.GetRowCount(); i++)
        {
            string strValue;
            tabFile.GetUtf16StringWithoutEmpty(i, "RoleID", "", out strValue);
            System.UInt32 roleid;
            roleid = 0;
            tabFile.GetUInt32(i, "RoleID", 0, out roleid);

            // An empty RoleID on the first row is taken as an empty table and still counts as
            // loaded.
            if (strValue == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            MeridianCfg node = null;
            // A new config starts on row 0 or when the RoleID is non-empty and differs from the
            // previous row. A role that shows up again after a different one is an error, and the
            // log reports row index plus 3 as the line.
            if ((strValue != "" && tempKey != roleid) || i ==0)
            {
                node = _GetMeridianCfg(roleid);
                if (node != null)
                {
                    CLogProcessor.Instance().LOG_CRI("MeridianTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, roleid);
                    return false;
                }
                node = new MeridianCfg();
                node.m_dwRoleID = roleid;

                m_oMapCfg[node.m_dwRoleID] = node;
            }
            else
            {
                // Continuation row: a RoleID of 1 followed by two rows with an empty RoleID puts
                // all three rows' meridian entries under role 1.
                roleid = tempKey;
            }
            node = _GetMeridianCfg(roleid);
            bool bSuccess = false;
            MeridianStructCfgNode stMer = new MeridianStructCfgNode();
            string strTemp;
            tabFile.GetUtf16StringWithoutEmpty(i, "MeridianIndex", "", out strTemp);
            // Rows with an empty MeridianIndex add no meridian entry but still keep the current
            // group.
            bSuccess = strTemp != "";
            if (bSuccess)
            {
                // Missing columns fall back to 0 or an empty string instead of failing the load.
                tabFile.GetUInt32(i, "MeridianIndex", 0, out stMer.m_dwMeridianIndex);
                tabFile.GetUtf16String(i, "MeridianName", "", out stMer.m_strMeridianName);
                tabFile.GetUInt32(i, "AcupointIndex", 0, out stMer.m_dwAcupointIndex);
                tabFile.GetUtf16String(i, "AcupointName", "", out stMer.m_strAcupointName);
                tabFile.GetUtf16String(i, "AcupointDesc", "", out stMer.m_strAcupointDesc);
                tabFile.GetInt32(i, "MaxHP", 0, out stMer.m_nMaxHP);
                tabFile.GetInt32(i, "PhysicsAttack", 0, out stMer.m_nPhysicsAttack);
                tabFile.GetInt32(i, "PhysicsDefence", 0, out stMer.m_nPhysicsDefence);
                tabFile.GetInt32(i, "MagicalAttack", 0, out stMer.m_nMagicalAttack);
                tabFile.GetInt32(i, "MagicalDefence", 0, out stMer.m_nMagicalDefence);
                tabFile.GetInt32(i, "MaxHP_award", 0, out stMer.m_nMaxHP_award);
                tabFile.GetInt32(i, "PhysicsAttack_award", 0, out stMer.m_nPhysicsAttack_award);
                tabFile.GetInt32(i, "PhysicsDefence_award", 0, out stMer.m_nPhysicsDefence_award);
                tabFile.GetInt32(i, "MagicalAttack_award", 0, out stMer.m_nMagicalAttack_award);
                tabFile.GetInt32(i, "MagicalDefence_award", 0, out stMer.m_nMagicalDefence_award);
                tabFile.GetInt32(i, "MortalRate_award", 0, out stMer.m_nMortalRate_award);
                tabFile.GetInt32(i, "MortalResistRate_award", 0, out stMer.m_nMortalResistRate_award);
                tabFile.GetInt32(i, "MortalAmplify_award", 0, out stMer.m_nMortalAmplify_award);
                tabFile.GetInt32(i, "MortalReduction_award", 0, out stMer.m_nMortalReduction_award);
                tabFile.GetInt32(i, "DashRate_award", 0, out stMer.m_nDashRate_award);
                tabFile.GetInt32(i, "DashReduction_award", 0, out stMer.m_nDashReduction_award);
                tabFile.GetInt32(i, "DamageResist_award", 0, out stMer.m_nDamageResist_award);
                tabFile.GetInt32(i, "DamageStrike_award", 0, out stMer.m_nDamageStrike_award);

                tabFile.GetInt32(i, "AcupointCost", 0, out stMer.m_nAcupointCost);
                tabFile.GetInt32(i, "HPRatio", 0, out stMer.m_nHPRatio);
                tabFile.GetInt32(i, "PhysicsAttackRatio", 0, out stMer.m_nPhysicsAttackRatio);
                tabFile.GetInt32(i, "PhysicsDefenceRatio", 0, out stMer.m_nPhysicsDefenceRatio);
                tabFile.GetInt32(i, "MagicalAttackRatio", 0, out stMer.m_nMagicalAttackRatio);
                tabFile.GetInt32(i, "MagicalDefenceRatio", 0, out stMer.m_nMagicalDefenceRatio);

                tabFile.GetUInt16(i, "HeroLevel", 0, out stMer.m_wHeroLevel);

                node.m_oMeridiansVector.Add(stMer);
            }
            tempKey = node.m_dwRoleID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false, only the settings are stored and loading waits for the first accessor
    /// call; bIsTabFile defaults to text.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (!bRealLoad)
        {
            return true;
        }
        return RealLoad();
    }

    // 生成优化的二进制文件
    public bool CreateOctetsFile()
    {
        // Only a text table can be converted; it is fully parsed first, if needed, and written to
        // the loaded name plus ".bytes".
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
            os.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Each record is marshalled as key then config, and its offset is measured from the
            // start of the data region, not of the file.
            MeridianTableAbstract pTableAbstract = new MeridianTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;
            foreach (KeyValuePair<uint, MeridianCfg> it in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                info.m_dwOffset = os.Size();
                os.Marshal(it.Key);
                os.Marshal(it.Value);
                info.m_dwSize = os.Size() - info.m_dwOffset;

                pTableAbstract.m_oMapKey2OffsetInfo[it.Key] = info;
            }
            {
                COctetsStream buffer = new COctetsStream();

                // Header layout: a length field, the begin-data offset, then a key, offset and
                // size for each record. The first two are zero placeholders, patched once the
                // header size is known.
                uint dwTableVersion = 0;
                buffer.Marshal(dwTableVersion);

                uint pos1 = buffer.Size();
                buffer.Marshal(dwTableVersion);
                foreach (KeyValuePair<uint, TableAbstractOffsetInfo> it in pTableAbstract.m_oMapKey2OffsetInfo)
                {
                    buffer.Marshal(it.Key);
                    buffer.Marshal(it.Value.m_dwOffset);
                    buffer.Marshal(it.Value.m_dwSize);
                }

                // With two records the header is 4 + 4 + 2*12 = 32 bytes; the length field gets
                // 28, the bytes after it, and the begin offset gets 32.
                buffer.Set(pos1 - 4, (buffer.Size() - pos1));
                buffer.Set(pos1, buffer.Size());
                // The data region is appended right after the header, so the file offset of a
                // record is the begin offset plus its stored offset.
                buffer.PushBack(os.Data(), os.Size());

                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(buffer.Data(), 0, (int)buffer.Size());
                fs.Flush();
                fs.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the cached entry if present. Otherwise text mode, or binary without an index, loads
    /// the whole table, while indexed binary reads only this key's record; an unknown key returns
    /// null.
    /// </summary>
    public MeridianCfg GetMeridianCfg(UInt32 key)
    {
        MeridianCfg node = null;
        if (m_oMapCfg.TryGetValue(key, out node) && node != null)
        {
            return node;
        }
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
            TableAbstractOffsetInfo pInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        node = null;
        m_oMapCfg.TryGetValue(key, out node);
        return node;
    }

    /// <summary>
    /// Cache-only lookup that never triggers loading; the text parser uses it to find duplicate and
    /// current groups.
    /// </summary>
    private MeridianCfg _GetMeridianCfg(uint key)
    {
        MeridianCfg node = null;
        if (!m_oMapCfg.TryGetValue(key, out node))
        {
            return null;
        }
        return node;
    }

    /// <summary>
    /// Forces a full load and returns the live cache, not a copy; null if loading fails.
    /// </summary>
    public SortedDictionary<UInt32, MeridianCfg> GetAllMeridianCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode this counts index entries, which may exceed the number of records
    /// cached so far.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (UInt32)m_oMapCfg.Count;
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

    public bool HasRealLoad
    {
        get { return this.m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads exactly one record's bytes at the begin offset plus its offset and caches it; it needs
    /// the index, and an already cached key returns true without reading.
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
        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pInfo.m_dwSize);
            if ((UInt32)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), os.Data(), 0, (int)pInfo.m_dwSize) != pInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("MeridianTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            MeridianCfg node = new MeridianCfg();
            // The record begins with its own key, so it is read back from the stream before the
            // config.
            os.UnMarshal(ref oKey);
            os.UnMarshal(node);
            m_oMapCfg.Add(oKey, node);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MeridianTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the header once and caches it; it fails in text mode, when HasTableAbstract is off, or
    /// when the name is empty.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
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
            m_oFileStream = (FileStream)m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwPos = 0;
            MeridianTableAbstract pTableAbstract = new MeridianTableAbstract();
            os.Clear();
            // The first 4 bytes give the length of the rest of the header, which is then read in
            // one call starting at offset 4.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("MeridianTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwLen = 0;
            os.UnMarshal(ref dwLen);
            os.Clear();
            os.Resize(dwLen);
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)dwPos + 4, os.Data(), 0, (int)dwLen) != dwLen)
            {
                CLogProcessor.Instance().LOG_CRI("MeridianTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The first value after the length is where the data region starts; the remaining
            // bytes are key, offset and size triples until the stream ends.
            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                uint oKey = 0;
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref oKey);
                os.UnMarshal(ref pInfo.m_dwOffset);
                os.UnMarshal(ref pInfo.m_dwSize);
                pTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, pInfo);
            }
            // Assigned only after the whole header parses, so a failed read leaves no partial
            // index behind.
            m_oTableAbstract = pTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MeridianTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the index file stream through the reader and clears the field; cached configs stay in
    /// place.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public MeridianTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    /// <summary>
    /// Parsed header of an indexed binary file: where the data region starts and where each key's
    /// record lies within it.
    /// </summary>
    public class MeridianTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
