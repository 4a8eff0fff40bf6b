/*
 * Holds AttributeGrowCfg records keyed by a uint role ID and loads them from one of three sources:
 * a tab-separated text file parsed row by row, a binary file holding the whole marshalled map, or,
 * when the static HasTableAbstract is set, a binary file that starts with an index of key, offset
 * and size so single records can be read on demand. Load only records the file name, reader and
 * table manager. RealLoad or the first lookup does the reading, trying the plain name first and
 * then a name carrying the manager's suffix. CreateOctetsFile turns a loaded text table into the
 * binary form the other two paths read. All parsing goes through the manager's shared octets
 * stream, which each step clears before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class AttributeGrowTable
{
    /// <summary>
    /// Records loaded so far; in index mode it fills one key at a time, so it may hold fewer
    /// entries than the file.
    /// </summary>
    SortedDictionary<uint, AttributeGrowCfg> m_oMapCfg = new SortedDictionary<uint, AttributeGrowCfg>();
    private CTableMgr m_oTableMgr;

    private string m_strFileName;		// file name
    /// <summary>
    /// Name of the file that actually loaded, either m_strFileName or its suffixed variant;
    /// CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table has been read, after which _RealLoad returns at once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records;
    /// released in UnInit.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    /// <summary>
    /// Key index read from the head of an indexed binary file; null until read.
    /// </summary>
    private AttributeGrowTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it selects the binary layout for every table instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads only the index, trying the plain name and then the suffixed name just as RealLoad
    /// does, and records the name that worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        // The suffix goes before the extension: with suffix "en", "attr.txt" becomes
        // "attr_en.txt", and a name with no dot just gets "_en" appended.
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            // A trailing ".bytes" is treated as part of a double extension, so "attr.txt.bytes"
            // becomes "attr_en.txt.bytes"; "attr.bytes" has no earlier dot and becomes
            // "attr_en.bytes".
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }

            strFilePath = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load using the same fallback naming as _LoadTableAbstract; only the first name that
    /// loads is stored in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = "";
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }

            strFilePath = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Appends nothing until an index has been read.
        if (m_oTableAbstract == null) { return; }

        if (HasTableAbstract)
        {
            // Total counts indexed keys, while Loaded counts records already decoded.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Returns false on an empty name, a missing file or a decoding error and leaves m_bRealLoad
    /// unset, so a later call tries again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) { return true; }
        if (strFileName == "") { return false; }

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
                    // Decodes the whole map in one call; the file must have the layout of the
                    // non-index branch of CreateOctetsFile.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                    // Record data runs from the offset stored in the header to the end of the
                    // file.
                    uint dwFileLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize((uint)dwFileLen);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwFileLen) != dwFileLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("AttributeGrowTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        uint key = 0;
                        AttributeGrowCfg _value = new AttributeGrowCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(_value);
                        // Records already read by _ReadLoadByKey are kept; Add would throw on
                        // them.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, _value);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            
            // Once every record is in the map, per-key reads return early at their ContainsKey
            // check and no longer need the stream.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        // An empty text file counts as failure, unlike a file whose first row has an empty RoleID.
        if (strContent == null || strContent.Equals(string.Empty)) { return false; }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwPreKey = 0;
        // Rows are grouped by RoleID: a row starts a new record when its RoleID is non-empty and
        // differs from the previous row's, or when it is the first row; other rows continue the
        // previous record and add nothing to it.
        for (int i = 0; i < oTabFile.GetRowCount(); ++i)
        {
            string strEmpty;
            oTabFile.GetUtf16StringWithoutEmpty(i, "RoleID", "", out strEmpty);
            uint key = 0; 
            oTabFile.GetUInt32(i, "RoleID", 0, out key);
            // A first row with an empty RoleID marks the table as loaded with no records.
            if (strEmpty == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            AttributeGrowCfg value = null;
            // For RoleIDs 5, 5, empty, 7 the first row creates record 5, the next two continue it
            // and the last creates record 7.
            if ((strEmpty != "" && dwPreKey != key) || (i == 0))
            {
                // A key that reappears after another key came between is rejected; the logged line
                // is the row index plus 3.
                if (_GetAttributeGrowCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), key);
                    return false;
                }
                value = new AttributeGrowCfg();
                value.m_dwRoleID = key;
                // A missing or empty column leaves the stat at the default 0.
                oTabFile.GetInt32(i, "HP", 0, out value.m_nHP);
                oTabFile.GetInt32(i, "PhysicsAttack", 0, out value.m_nPhysicsAttack);
                oTabFile.GetInt32(i, "MagicalAttack", 0, out value.m_nMagicalAttack);
                oTabFile.GetInt32(i, "PhysicsDefence", 0, out value.m_nPhysicsDefence);
                oTabFile.GetInt32(i, "MagicalDefence", 0, out value.m_nMagicalDefence);
                oTabFile.GetInt32(i, "MortalRate", 0, out value.m_nMortalRate);
                oTabFile.GetInt32(i, "MortalResistRate", 0, out value.m_nMortalResistRate);
                oTabFile.GetInt32(i, "MortalAmplify", 0, out value.m_nMortalAmplify);
                oTabFile.GetInt32(i, "MortalReduction", 0, out value.m_nMortalReduction);
                oTabFile.GetInt32(i, "DashRate", 0, out value.m_nDashRate);
                oTabFile.GetInt32(i, "DashReduction", 0, out value.m_nDashReduction);
                oTabFile.GetInt32(i, "DamageResist", 0, out value.m_nDamageResist);
                oTabFile.GetInt32(i, "DamageStrike", 0, out value.m_nDamageStrike);
                m_oMapCfg[value.m_dwRoleID] = value;
            }
            else
            {
                // Continuation row: keeps pointing at the record being built.
                key = dwPreKey;
            }
            value = _GetAttributeGrowCfg(key);

            // Remembers this record's key so the next row can tell whether it continues it.
            dwPreKey = value.m_dwRoleID;
        }
        m_bRealLoad = true;
        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // Without bRealLoad nothing is read here and the call always succeeds.
        return (!bRealLoad || RealLoad());
    }

    public bool CreateOctetsFile()
    {
        // Only text sources can be converted; binary sources return false.
        if (!m_bIsTabFile) { return false; }
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            System.IO.FileStream oFs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFs.Write(os.Data(), 0, (int)os.Size());
            oFs.Flush();
            oFs.Close();
        }
        else
        {
            AttributeGrowTableAbstract oTableAbstract = new AttributeGrowTableAbstract();

            COctetsStream osKVStream = m_oTableMgr.os;
            osKVStream.Clear();
            System.IO.FileStream oFs = null;
            // Each record is marshalled once to learn its offset and size relative to the start of
            // the record data.
            foreach (KeyValuePair<uint, AttributeGrowCfg> _val in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                info.m_dwOffset = osKVStream.Size();
                osKVStream.Marshal(_val.Key);
                osKVStream.Marshal(_val.Value);
                info.m_dwSize = osKVStream.Size() - info.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[_val.Key] = info;
            }
            
            COctetsStream osAbstractAndKVStream = new COctetsStream();
            uint dwAbstractHeadPos = 0;
            // Two placeholder uints: the first will hold the length of the header after it, the
            // second the offset where record data begins.
            osAbstractAndKVStream.Marshal(dwAbstractHeadPos);

            uint dwAbstractLenEndPos = osAbstractAndKVStream.Size();
            osAbstractAndKVStream.Marshal(dwAbstractHeadPos);
            foreach (KeyValuePair<uint, TableAbstractOffsetInfo> _val in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                osAbstractAndKVStream.Marshal(_val.Key);
                osAbstractAndKVStream.Marshal(_val.Value.m_dwOffset);
                osAbstractAndKVStream.Marshal(_val.Value.m_dwSize);
            }
            // Back-fills both placeholders; with 4-byte uints and two records the header is 4 + 4
            // + 2 * 12 = 32 bytes, so the first slot gets 28 and the second 32, which
            // _RealLoadTableAbstract reads back as the byte count after the first uint and as
            // m_dwBeginDataOffset.
            osAbstractAndKVStream.Set(dwAbstractLenEndPos - 4, osAbstractAndKVStream.Size() - dwAbstractLenEndPos);
            osAbstractAndKVStream.Set(dwAbstractLenEndPos, osAbstractAndKVStream.Size());
            // Record data follows the header, so a stored offset plus m_dwBeginDataOffset gives
            // the absolute file position.
            osAbstractAndKVStream.PushBack(osKVStream.Data(), osKVStream.Size());
            oFs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFs.Write(osAbstractAndKVStream.Data(), 0, (int)osAbstractAndKVStream.Size());
            oFs.Flush();
            oFs.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record first; otherwise does a full load, or in index mode reads just this
    /// key's bytes. Returns null for keys absent from the table or index.
    /// </summary>
    public AttributeGrowCfg GetAttributeGrowCfg(uint key)
    {
        AttributeGrowCfg value = null;
        // A key stored with a null value falls through and is looked up again after loading.
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo info = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }
            // If this read fails, the lookup below yields null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    private AttributeGrowCfg _GetAttributeGrowCfg(uint key)
    {
        AttributeGrowCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }

    /// <summary>
    /// Forces a full load, so in index mode this reads every record and closes the stream.
    /// </summary>
    public SortedDictionary<uint, AttributeGrowCfg> GetAllAttributeGrowCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode the count comes from the index alone without decoding records; 0 if loading
    /// fails.
    /// </summary>
    public uint GetCount()
    {
        uint dwCount = 0;
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return dwCount;
                }
            }
            dwCount = (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return dwCount;
            }
            dwCount = (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
        return dwCount;
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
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
    /// Reads one record at its indexed position and adds it to the map; the key parsed from the
    /// record replaces oKey.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null) { return false; }
        if (m_oMapCfg.ContainsKey(oKey)) { return true; }
        TableAbstractOffsetInfo info;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(info.m_dwSize);
            // The absolute position is the data start from the header plus the record's offset
            // within the data.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            AttributeGrowCfg _value = new AttributeGrowCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(_value);
            m_oMapCfg.Add(oKey, _value);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
           
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the file and parses only its header into the index; succeeds only in index mode on a
    /// binary source and does nothing once an index exists.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null) { return true; }
        if (!HasTableAbstract) { return false; }
        if (m_bIsTabFile) { return false; }
        if (strFilePath == "") { return false; }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwPos = 0;
            AttributeGrowTableAbstract oTableAbstract = new AttributeGrowTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwSize = 0;
            os.UnMarshal(ref dwSize);

            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // Each remaining entry is key, offset, size; Add throws on a repeated key, which the
            // catch turns into failure.
            while (!os.eos())
            {
                uint key = 0;
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref info.m_dwOffset);
                os.UnMarshal(ref info.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
            }
            // Assigned only after the whole header parsed, so a failed read leaves the index null
            // and a later call reads it again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the per-key read stream through the reader that opened it.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public AttributeGrowTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Index of an indexed binary file: where record data starts and, for each key, its record's
    /// offset and size within that data.
    /// </summary>
    public class AttributeGrowTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
