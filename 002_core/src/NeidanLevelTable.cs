/*
 * Loads a table of level configurations, keyed by a UInt32 level, into a sorted map from either a
 * tab-separated text file or a binary marshalled file. Binary files use one of two layouts, chosen
 * by the static HasTableAbstract flag: a whole-map dump that is unmarshalled at once, or an index
 * header that maps each key to an offset and size, so GetNeidanLevelCfg can read single entries on
 * demand through a file stream kept open. Load stores the manager, reader and name, and can defer
 * the reading to the first getter call. If the given name fails, a second name with the manager's
 * suffix inserted before the extension is tried. CreateOctetsFile turns a loaded text table into
 * the binary form, and every binary step reuses the manager's shared os buffer after clearing it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class NeidanLevelTable
{
    /// <summary>
    /// Supplies the shared COctetsStream buffer and the suffix used to build the fallback file
    /// name.
    /// </summary>
    private CTableMgr m_oTableMgr;

    private String m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the requested one or the suffixed one; CreateOctetsFile
    /// appends ".bytes" to it for its output.
    /// </summary>
    private String m_strRealFileName;

    /// <summary>
    /// Set once a full load succeeds, after which _RealLoad returns at once; per-key indexed reads
    /// leave it false.
    /// </summary>
    private bool m_bRealLoad = false;

    private bool m_bIsTabFile = false;

    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read entries later;
    /// UnInit releases it.
    /// </summary>
    private FileStream m_oFileStream;
    private NeidanLevelTableAbstract m_oTableAbstract; // 只读取索引文件的时候才会使用

    /// <summary>
    /// Sorted by key, so CreateOctetsFile writes records and index entries in ascending key order.
    /// </summary>
    private SortedDictionary<UInt32, NeidanLevelCfg> m_oMapCfg = new SortedDictionary<UInt32, NeidanLevelCfg>();
    /// <summary>
    /// Static, so one setting governs the binary layout for every instance.
    /// </summary>
    public static bool HasTableAbstract = false; // 是否读取索引文件

    /// <summary>
    /// Reads the index header, trying the requested name first and then the suffixed variant, and
    /// records which name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strTableAbstractName = "";
        // Example with suffix "x": "NeidanLevel.txt.bytes" has extension "bytes", so the cut moves
        // back to ".txt" and gives "NeidanLevel_x.txt.bytes"; a name with no dot becomes
        // "NeidanLevel_x".
        int nDotLastIndex = m_strFileName.LastIndexOf('.');
        if (nDotLastIndex >= 0)
        {
            if (m_strFileName.Substring(nDotLastIndex + 1) == "bytes")
            {
                int nSecondDotLastIndex = m_strFileName.Substring(0, nDotLastIndex).LastIndexOf('.');
                if (nSecondDotLastIndex >= 0)
                {
                    nDotLastIndex = nSecondDotLastIndex;
                }
            }
            strTableAbstractName = m_strFileName.Substring(0, nDotLastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotLastIndex);
        }
        else
        {
            strTableAbstractName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strTableAbstractName))
        {
            m_strRealFileName = strTableAbstractName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract; success on either name sets
    /// m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String strTableName = "";
        int nDotLastIndex = m_strFileName.LastIndexOf('.');
        if (nDotLastIndex >= 0)
        {
            if (m_strFileName.Substring(nDotLastIndex + 1) == "bytes")
            {
                int nSecondDotLastIndex = m_strFileName.Substring(0, nDotLastIndex).LastIndexOf('.');
                if (nSecondDotLastIndex >= 0)
                {
                    nDotLastIndex = nSecondDotLastIndex;
                }
            }
            strTableName = m_strFileName.Substring(0, nDotLastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotLastIndex);
        }
        else
        {
            strTableName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strTableName))
        {
            m_strRealFileName = strTableName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Appends one line only when an index header has been loaded; Total is the number of keys in
    /// the index and Loaded is how many records are in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Reads the whole table by one of three paths: text parsing, a whole-map binary dump, or every
    /// record after an index header.
    /// </summary>
    public bool _RealLoad(String strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }

        if (m_bIsTabFile)
        {
            String pBuffer = m_pFileReader.ReadFile(strFileName);
            if (pBuffer == null || pBuffer.Equals(String.Empty))
            {
                return false;
            }

            TxtTabFile pTabFile = new TxtTabFile(false);
            if (!pTabFile.LoadContent(pBuffer))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Key of the previous row, so rows that carry no new level attach their items to the
            // record above.
            uint dwLastKey = 0;
            for (int i = 0; i < pTabFile.GetRowCount(); i++)
            {
				String strKeyTemp;
                pTabFile.GetUtf16StringWithoutEmpty(i, "Level", "", out strKeyTemp);
				UInt32 nKey = 0;
				pTabFile.GetUInt32(i, "Level", 0, out nKey);
                // An empty Level in the first row is taken as an empty table: it counts as loaded
                // and the map stays empty.
                if (strKeyTemp == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                NeidanLevelCfg oNeidanLevelCfg = null;
                // A new record starts on the first row or when Level is non-empty and differs from
                // the previous key. Example: rows with Level 1, blank, 1, 2 make two records, and
                // the middle two rows only add items to level 1.
                if ((strKeyTemp != "" && dwLastKey != nKey) || i == 0)
                {
                    oNeidanLevelCfg = _GetNeidanLevelCfg(nKey);
                    // A level seen again after other levels is already in the map, and that aborts
                    // the whole load.
                    if (oNeidanLevelCfg != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), nKey);
                        return false;
                    }

                    oNeidanLevelCfg = new NeidanLevelCfg();

                    oNeidanLevelCfg.m_dwLevel = nKey;

                    {
                        String strItemsDesc;
                        pTabFile.GetUtf16StringWithoutEmpty(i, "ItemsDesc", "", out strItemsDesc);
                        // ItemsDesc is split on '|'; a conversion failure aborts the load.
                        if (!StringUtility.ToArray(strItemsDesc, '|', oNeidanLevelCfg.m_oItemsDesc))
                        {
                            CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::Load, Column name 'ItemsDesc' is error in Row {0}!", (i + 3));
                            return false;
                        }
                    }
                    pTabFile.GetInt32(i, "Gold", 0, out oNeidanLevelCfg.m_nGold);
                    pTabFile.GetUInt32(i, "Yuanbao", 0, out oNeidanLevelCfg.m_dwYuanbao);
                    pTabFile.GetUInt32(i, "VeinValueMax", 0, out oNeidanLevelCfg.m_dwVeinValueMax);
                    pTabFile.Getbyte(i, "QualityLevel", 0, out oNeidanLevelCfg.m_btQualityLevel);
                    
                    m_oMapCfg[oNeidanLevelCfg.m_dwLevel] = oNeidanLevelCfg;
                }
                else
                {
                    // Continuation row: reuse the previous key so the lookup below finds the
                    // record being built.
                    nKey = dwLastKey;
                }

                // Fetched again so both branches hold the current record before its item is
                // appended.
                oNeidanLevelCfg = _GetNeidanLevelCfg(nKey);

                bool bIsItemData = false;
                ItemChangeInfo oItem = new ItemChangeInfo();
                {
                    String strTemp;
                    pTabFile.GetUtf16StringWithoutEmpty(i, "Items.ItemID", "", out strTemp);
                    // Only rows with a non-empty Items.ItemID add an item; other columns on
                    // continuation rows are not read.
                    bIsItemData = strTemp != "";
                }
                if (bIsItemData)
                {
                    pTabFile.GetUInt32(i, "Items.ItemID", 0, out oItem.m_dwItemID);
                    pTabFile.GetUInt16(i, "Items.ItemDelta", 0, out oItem.m_wItemDelta);

                    oNeidanLevelCfg.m_oItems.Add(oItem);
                }

                dwLastKey = oNeidanLevelCfg.m_dwLevel;
            }
        }
        else
        {
            // Whole-map layout: the file body is one marshalled SortedDictionary.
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
                catch (Exception exp)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens the stream and reads the index, which supplies the data start offset
                    // used below.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
						
                    os.Clear();
                    // The data area runs from the index's begin offset to the end of the file and
                    // is read in one block.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
						
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("NeidanLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Data holds key and record pairs back to back; a key already in the map, for
                    // example from an earlier per-key read, keeps its existing record.
                    while (!os.eos())
                    {
                        UInt32 nKey = 0;
                        NeidanLevelCfg oNeidanLevelCfg = new NeidanLevelCfg();
                        os.UnMarshal(ref nKey);
                        os.UnMarshal(oNeidanLevelCfg);
                        if (!m_oMapCfg.ContainsKey(nKey))
                        {
                            m_oMapCfg.Add(nKey, oNeidanLevelCfg);
                        }
                    }
                }
                catch (Exception exp)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// With bRealLoad false nothing is read here, and the first getter triggers loading; bIsTabFile
    /// must be false for binary files.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true/*为了减少修改次数，如果是bytes文件这个参数则设置为false*/)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }
    /// <summary>
    /// Converts a loaded text table to binary; it returns false for tables that were loaded from
    /// binary. Output is m_strRealFileName plus ".bytes", so "Neidan.txt" becomes
    /// "Neidan.txt.bytes".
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
            // Whole-map layout, readable by the non-index branch of _RealLoad.
            os.Marshal(m_oMapCfg);

            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(os.Data(), 0, (int)os.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            NeidanLevelTableAbstract oTableAbstract = new NeidanLevelTableAbstract();
            COctetsStream dataBuffer = m_oTableMgr.os;

            dataBuffer.Clear();

            FileStream stream = null;

            // Each record is marshalled as key then value, and its start and length within the
            // data area become its index entry.
            foreach (KeyValuePair<UInt32, NeidanLevelCfg> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo stOffsetInfo = new TableAbstractOffsetInfo();
                stOffsetInfo.m_dwOffset = dataBuffer.Size();
                dataBuffer.Marshal(item.Key);
                dataBuffer.Marshal(item.Value);
                stOffsetInfo.m_dwSize = dataBuffer.Size() - stOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = stOffsetInfo;
            }
            {
                // Header layout: an index-size slot, a data-start slot, then one key, offset and
                // size triple per record, followed by the data area.
                COctetsStream tmpDataBuffer = new COctetsStream();
                UInt32 dwTmp = 0;
                tmpDataBuffer.Marshal(dwTmp);
                // Position just after the first slot; the minus 4 below relies on that slot taking
                // four bytes, which matches the four-byte read in _RealLoadTableAbstract.
                uint dwOctetsOffset = tmpDataBuffer.Size();
                tmpDataBuffer.Marshal(dwTmp);
                foreach (KeyValuePair<UInt32, TableAbstractOffsetInfo> item in oTableAbstract.m_oMapKey2OffsetInfo)
                {
                    tmpDataBuffer.Marshal(item.Key);
                    tmpDataBuffer.Marshal(item.Value.m_dwOffset);
                    tmpDataBuffer.Marshal(item.Value.m_dwSize);
                }
                // First slot gets the byte count after it, which is what the loader reads as the
                // index block. Example: two entries of 12 bytes each make a 32-byte header, giving
                // 28 here.
                tmpDataBuffer.Set(dwOctetsOffset - 4, tmpDataBuffer.Size() - dwOctetsOffset);
                // Second slot gets the full header size (32 in that example), which is the file
                // position where record data begins.
                tmpDataBuffer.Set(dwOctetsOffset, tmpDataBuffer.Size());

                tmpDataBuffer.PushBack(dataBuffer.Data(), dataBuffer.Size());
                stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                stream.Write(tmpDataBuffer.Data(), 0, (int)tmpDataBuffer.Size());
                stream.Flush();
                stream.Close();
            }
        }
        return true;
    }
    /// <summary>
    /// Returns a cached record if present; otherwise text tables and the whole-map layout do a full
    /// load, while the indexed layout loads the header and reads just this key. It returns null for
    /// keys that are absent.
    /// </summary>
    public NeidanLevelCfg GetNeidanLevelCfg(UInt32 key) // 这里是获取单个元素 
    {
        NeidanLevelCfg tbVal = null;
        if (m_oMapCfg.TryGetValue(key, out tbVal) && tbVal != null)
        {
            return tbVal;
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
            // A key missing from the index is answered without touching the file.
            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }

        tbVal = null;
        if (m_oMapCfg.TryGetValue(key, out tbVal))
        {
            return tbVal;
        }

        return null;
    }
    /// <summary>
    /// Lookup that never triggers loading, used while parsing text to detect duplicate levels.
    /// </summary>
    private NeidanLevelCfg _GetNeidanLevelCfg(UInt32 key) // 这里是获取单个元素 仅仅从已有的存储中查找
    {
        NeidanLevelCfg tbVal = null;
        if (!m_oMapCfg.TryGetValue(key, out tbVal))
        {
            return null;
        }
        return tbVal;
    }
    /// <summary>
    /// Forces a full load, so with the indexed layout every record is read into the map.
    /// </summary>
    public SortedDictionary<UInt32, NeidanLevelCfg> GetAllNeidanLevelCfg() // 这里是获取整个表的数据
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// With the indexed layout the count comes from the index header, so no records need to be
    /// read.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return (UInt32)0;
            }
            return (UInt32)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return (UInt32)0;
        }
        return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }
    public String GetFileName()
    {
        return m_strFileName;
    }
    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record at the index's data start plus the entry offset. Example: data start 32,
    /// entry offset 40 and size 20 read bytes 72 to 91.
    /// </summary>
    private bool _ReadLoadByKey(String strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
		
		TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
        {
            return false;
        }
		
        try
        {
            COctetsStream os = m_oTableMgr.os;
            
            os.Clear();
            os.Resize(oOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            NeidanLevelCfg oNeidanLevelCfg = new NeidanLevelCfg();
            // The key is read back from the record bytes and replaces the oKey argument before the
            // record is added.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oNeidanLevelCfg);
            m_oMapCfg.Add(oKey, oNeidanLevelCfg);
        }
        catch (Exception exp)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Builds m_oTableAbstract from the file header. It applies only to binary files with
    /// HasTableAbstract set, and once built it returns true whatever path is passed.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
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

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwFirstInt = (uint)0;
            NeidanLevelTableAbstract pTableAbstract = new NeidanLevelTableAbstract();
            {
                os.Clear();
                os.Resize(4);
                // The first four bytes at position 0 hold the length of the index block that
                // follows.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFirstInt, os.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }

                UInt32 dwOctetsSize = 0;
                os.UnMarshal(ref dwOctetsSize);

                os.Clear();
                os.Resize(dwOctetsSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFirstInt + 4, os.Data(), 0, (int)dwOctetsSize) != dwOctetsSize)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                // The index block starts with the data-start offset and then holds key, offset and
                // size triples until the buffer ends.
                os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
                
                while (!os.eos())
                {
                    UInt32 dwKey = 0;
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref dwKey);
                    os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                    os.UnMarshal(ref oOffsetInfo.m_dwSize);
                    // A duplicate key throws here, and the catch below turns that into a false
                    // result.
                    pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oOffsetInfo);
                }
            }
            // Assigned only after the whole index parses, so a failed read leaves it null and a
            // later call tries again.
            m_oTableAbstract = pTableAbstract;
        }
        catch (Exception exp)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Releases the stream kept open for per-key reads; the null check makes repeated calls
    /// harmless.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
			m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public NeidanLevelTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Parsed index header: the absolute file position of the data area and each key's offset and
    /// size relative to it.
    /// </summary>
    public class NeidanLevelTableAbstract
    {
		public uint m_dwBeginDataOffset = 0;
		public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
    }
}
