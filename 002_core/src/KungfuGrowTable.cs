/*
 * Holds kungfu grow configuration records keyed by a 16-bit number. They can come from a
 * tab-separated text file, a binary file unmarshaled whole, or a binary file with a leading key
 * index that lets single records be read on demand. Load must run first: it stores the table
 * manager, file reader and file name that later calls use, and it can defer reading until
 * GetKungfuGrowCfg, GetAllKungfuGrowCfg or GetCount needs data. Each reader tries the given name
 * first, then a name with the manager's suffix inserted before the extension. CreateOctetsFile
 * turns a loaded text table into binary, and the static HasTableAbstract switch picks the binary
 * layout written and expected.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class KungfuGrowTable
{
    /// <summary>
    /// Records by key. The sorted order also fixes the order in which CreateOctetsFile writes
    /// records and index entries. In indexed mode the map fills one key at a time, so it may hold
    /// only part of the table.
    /// </summary>
    private SortedDictionary<UInt16, KungfuGrowCfg> m_oMapCfg = new SortedDictionary<UInt16, KungfuGrowCfg>();
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = "";
    /// <summary>
    /// Whichever of the plain or suffixed file names actually loaded; CreateOctetsFile appends
    /// ".bytes" to it for its output.
    /// </summary>
    private string m_strRealFileName = "";
    /// <summary>
    /// Set once a whole-table load succeeds, after which _RealLoad returns true without reading
    /// again. Per-key reads in indexed mode leave it false.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept so _ReadLoadByKey can read records later; UnInit
    /// releases it through the file reader.
    /// </summary>
    private FileStream m_oFileStream = null;
    private KungfuGrowTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it applies to every instance: when true, binary files are expected to start with
    /// the key index that CreateOctetsFile writes, and records can be read one key at a time.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads only the key index, trying the configured name first and then the suffixed name built
    /// the same way as in RealLoad; on success it records which name worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNewFilename = "";
        int iIndex = m_strFileName.LastIndexOf('.');
        if (iIndex >= 0)
        {
            if (m_strFileName.Substring(iIndex + 1) == "bytes")
            {
                int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                if (iIndex2 >= 0)
                {
                    iIndex = iIndex2;
                }
            }
            strNewFilename = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
        }
        else
        {
            strNewFilename = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strNewFilename))
        {
            m_strRealFileName = strNewFilename;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table, first from the configured name and then from the name with the table
    /// manager's suffix inserted; returns false only when both attempts fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNewFilename = "";
        int iIndex = m_strFileName.LastIndexOf('.');
        if (iIndex >= 0)
        {
            // A trailing "bytes" extension is skipped back to the previous dot. With suffix "en",
            // "kungfu.txt.bytes" becomes "kungfu_en.txt.bytes" and "kungfu.txt" becomes
            // "kungfu_en.txt". "a.bytes" has no earlier dot, so it becomes "a_en.bytes".
            if (m_strFileName.Substring(iIndex + 1) == "bytes")
            {
                int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                if (iIndex2 >= 0)
                {
                    iIndex = iIndex2;
                }
            }
            strNewFilename = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
        }
        else
        {
            // With no extension the suffix is simply appended, so "kungfu" becomes "kungfu_en".
            strNewFilename = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strNewFilename))
        {
            m_strRealFileName = strNewFilename;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends one status line only after the key index has been read, comparing how many keys the
    /// index lists with how many records are in memory so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if(null == m_oTableAbstract)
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
    /// Fills the map from one file name, branching on m_bIsTabFile and then on HasTableAbstract.
    /// Any failure returns false, and records parsed before the failure may stay in the map.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        else if (strFileName == "")
        {
            return false;
        }

        if(!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // The table manager's stream is a shared scratch buffer, so every use clears it
                // before filling it; nothing in it survives between calls.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // In whole-file mode the file holds only the marshaled dictionary, as
                    // CreateOctetsFile writes it when HasTableAbstract is false.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                    // The data section runs from the offset stored in the index to the end of the
                    // file. It is read in one block rather than through the per-record offsets.
                    uint size = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(size);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)size) != size)
                    {
                        CLogProcessor.Instance().LOG_CRI("KungfuGrowTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are key/value pairs laid back to back. A key already present, such
                    // as one fetched earlier by _ReadLoadByKey, keeps its existing object, and the
                    // newly read copy is dropped.
                    while (!os.eos())
                    {
                        UInt16 key = 0;
                        KungfuGrowCfg value = new KungfuGrowCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, value);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // Only the indexed branch opens this stream; once the full load is done, all records
            // are in memory.
            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        else
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (null == strContent || strContent.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile pTabFile = new TxtTabFile(false);
            if (!pTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            {
                // Holds the previous row's kungfu number so rows can be grouped: one config may
                // span several consecutive rows, each adding one quality entry.
                UInt16 wLastKungfuNumber = 0;
                // 从配置文件载入数据
                for (int i = 0; i < pTabFile.GetRowCount(); i++)
                {
                    // 招式编号
                    string strKungfuNumber;
                    pTabFile.GetUtf16StringWithoutEmpty(i, "KungfuNumber", "", out strKungfuNumber);
                    UInt16 wKungfuNumber;
                    pTabFile.GetUInt16(i, "KungfuNumber", (UInt16)0, out wKungfuNumber);
                    // Only an empty first row counts as the end of data, and the table then loads
                    // with no records. An empty or unreadable file fails at the earlier check
                    // instead.
                    if (strKungfuNumber == "" && i == 0) // Arrive the end of data
                    {
                        m_bRealLoad = true;
                        return true;
                    }

                    KungfuGrowCfg kungfugrowcfg = null;
                    // A row starts a new config when its number differs from the previous row's,
                    // and row 0 always does. A blank number or a repeat of the previous number
                    // continues the previous config. So rows 5, blank, 5 all feed key 5, while
                    // rows 5, 6, 5 fail as a duplicate key.
                    if ((strKungfuNumber != "" && wLastKungfuNumber != wKungfuNumber) || i == 0)
                    {
                        KungfuGrowCfg pExistKungfuGrowCfg = _GetKungfuGrowCfg(wKungfuNumber);
                        if (null != pExistKungfuGrowCfg)
                        {
                            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKungfuNumber);
                            return false;
                        }
                        kungfugrowcfg = new KungfuGrowCfg();
                        kungfugrowcfg.m_wKungfuNumber = wKungfuNumber;
                        m_oMapCfg[kungfugrowcfg.m_wKungfuNumber] = kungfugrowcfg;
                    }
                    else
                    {
                        // On a continuation row the previous key is reused, so the lookup below
                        // finds the config being built.
                        wKungfuNumber = wLastKungfuNumber;
                    }
                    // A plain map lookup that never triggers loading, which matters while this
                    // load is still in progress.
                    kungfugrowcfg = _GetKungfuGrowCfg(wKungfuNumber);

                    bool bHasKungfuID = false;
                    EQuality eHeroQuality = EQuality.QUALITY_NONE;
                    string strHeroQuality;
                    pTabFile.GetUtf16StringWithoutEmpty(i, "HeroQuality", "", out strHeroQuality);
                    // A row without a HeroQuality value adds nothing to the config but still
                    // counts toward the grouping of the rows that follow.
                    bHasKungfuID = strHeroQuality != "";
                    if (bHasKungfuID)
                    {
                        if (strHeroQuality == "")
                        {
                            strHeroQuality = "EQuality.QUALITY_NONE";
                        }
                        try
                        {
                            // A quality name that fails to parse is ignored, and the entry is
                            // stored under EQuality.QUALITY_NONE.
                            eHeroQuality = (EQuality)System.Enum.Parse(typeof(EQuality), strHeroQuality);
                        }
                        catch (System.Exception)
                        {
                        }
                        List<UInt32> vecKungfuID = new List<UInt32>();
                        string strKungfuID;
                        pTabFile.GetUtf16StringWithoutEmpty(i, "KungfuID", "", out strKungfuID);
                        // StringUtility.ToArray splits KungfuID on '|' into the UInt32 list; if it
                        // reports failure, the whole load fails.
                        if (!StringUtility.ToArray(strKungfuID, '|', vecKungfuID))
                        {
                            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::Load, Column name 'KungfuID' is error in Row {0}!", i + 3);
                            return false;   // 只要有一行出错，就全部返回失败。
                        }

                        // A later row with the same quality for the same config replaces the
                        // earlier list.
                        kungfugrowcfg.m_oKungfuIDMap[eHeroQuality] = vecKungfuID;
                    }
                    // Taken from the config rather than the row, so continuation rows carry the
                    // group's key forward.
                    wLastKungfuNumber = kungfugrowcfg.m_wKungfuNumber;
                }
            }

            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// Stores the manager, reader, file name and format flag that other members rely on, so it must
    /// run before them. With bRealLoad false nothing is read until a getter needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }

    /// <summary>
    /// Converts a loaded text table to binary and refuses when the table came from a binary file.
    /// It writes to the real file name with ".bytes" appended, e.g. "kungfu.txt" to
    /// "kungfu.txt.bytes", the double extension that RealLoad handles.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if(!m_bIsTabFile)
        {
            return false;
        }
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
            // Without the index, the file is the marshaled dictionary alone, which the whole-file
            // branch of _RealLoad reads back with one UnMarshal.
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            KungfuGrowTableAbstract oTableAbstract = new KungfuGrowTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;
            foreach (KeyValuePair<UInt16, KungfuGrowCfg> pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data section, not the file, so readers
                // add m_dwBeginDataOffset. Each record's bytes include its key, which
                // _ReadLoadByKey unmarshals again.
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
            }
            {
                // for key and offset info
                COctetsStream os2 = new COctetsStream();
                {
                    // for begin offset
                    uint dwOffset = 0;
                    // Two placeholder fields are written first and filled in once the index length
                    // is known.
                    os2.Marshal(dwOffset);
                    {
                        uint beginDataOffset = os2.Size();
                        os2.Marshal(dwOffset);
                        foreach (var pair in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os2.Marshal(pair.Key);
                            os2.Marshal(pair.Value.m_dwOffset);
                            os2.Marshal(pair.Value.m_dwSize);
                        }
                        // The layout is index length, data start, index entries, then data. The
                        // first field gets the byte count after it (the data-start field plus all
                        // entries), which _RealLoadTableAbstract reads as nSize. The second gets
                        // the whole header size, the absolute offset where record data begins. If
                        // the entries take N bytes, the fields hold 4 + N and 8 + N.
                        os2.Set(beginDataOffset - sizeof(uint), os2.Size() - beginDataOffset);
                        os2.Set(beginDataOffset, os2.Size());
                        os2.PushBack(os.Data(), os.Size());
                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(os2.Data(), 0, (int)os2.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        return true;
    }

    ////////////////////////////////////////////////////////////////////////////
    // Public Procedures
    public KungfuGrowCfg GetKungfuGrowCfg(UInt16 key)
    {
        // Returns a key's record, loading on demand. In whole-table mode a miss triggers one full
        // load; in indexed binary mode it reads the index and then only this key's record. Returns
        // null if loading fails or the key is absent.
        KungfuGrowCfg pKungfuGrowCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pKungfuGrowCfg) && null != pKungfuGrowCfg)
        {
            return pKungfuGrowCfg;
        }
        // Once a full load has happened, a missing key falls through to the final lookup and
        // returns null without reading again.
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
            TableAbstractOffsetInfo oOffsetInfo = null;
            // Keys absent from the index are rejected without reading record data.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pKungfuGrowCfg = null;
        m_oMapCfg.TryGetValue(key, out pKungfuGrowCfg);
        return pKungfuGrowCfg;
    }
    /// <summary>
    /// Lookup only, never loads; the text parser uses it while the table is being built.
    /// </summary>
    private KungfuGrowCfg _GetKungfuGrowCfg(UInt16 key)
    {
        KungfuGrowCfg pKungfuGrowCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pKungfuGrowCfg))
        {
            return null;
        }
        return pKungfuGrowCfg;
    }

    public SortedDictionary<UInt16, KungfuGrowCfg> GetAllKungfuGrowCfg()
	{
		// Forces a full load and returns the live internal map, not a copy, so a caller's changes
		// affect this table.
		if(!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}

		return m_oMapCfg;
	}

	public uint GetCount()
	{
        // In indexed binary mode the count comes from the index, so no record has to be read.
        // Otherwise it forces a full load and counts the map.
        if(!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (uint)(m_oMapCfg.Count);
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
        }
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

    //////////////////////////////////////////////////
    ///  下面是表格的分块机制  ///////
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        // Reads one record through the stream kept open by _RealLoadTableAbstract, so the index
        // must be loaded first; a key already in memory is not read again. With data start 200 and
        // an entry of offset 40, size 30, it reads 30 bytes at file position 240.
        if(null == m_oTableAbstract)
        {
            return false;
        }
        if(m_oMapCfg.ContainsKey(oKey))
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
                CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            KungfuGrowCfg value = new KungfuGrowCfg();
            // The record carries its own key, which is unmarshaled over oKey before the value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(value);
            m_oMapCfg.Add(oKey, value);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Opens the file, keeps the stream for per-key reads, and parses only the header and
        // index; it refuses in text mode or when HasTableAbstract is off. Once an index is loaded,
        // later calls return true whatever path they pass.
        if (null != m_oTableAbstract)
        {
            return true;
        }
        if(!HasTableAbstract)
        {
            return false;
        }
        if(m_bIsTabFile)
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
            if (null == m_oFileStream)
            {
                return false;
            }
            uint dwBeginOffset = 0;
            KungfuGrowTableAbstract oTableAbstract = new KungfuGrowTableAbstract();
            os.Clear();
            // The first four bytes give the length of the rest of the header, which is then read
            // in one block starting right after them.
            os.Resize(sizeof(uint));
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint nSize = 0;
            os.UnMarshal(ref nSize);
            os.Clear();
            os.Resize(nSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + sizeof(uint), os.Data(), 0, (int)nSize) != nSize)
            {
                CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            // Everything after the data-start field is entries of key, offset and size. A
            // duplicate key makes Add throw, which the catch turns into a failed load.
            while (!os.eos())
            {
                UInt16 key = 0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
            }
            // Assigned only after the whole index has parsed, so a partial index is never kept.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    public void UnInit()
    {
        // The field is cleared after closing, so a second call does nothing.
        if(null != m_oFileStream)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    ////////////////////////////////////////////////////////////////////////////
    //get 表格的一个索引，用于知道表格中包含的内容和表格内容的大概偏移量。 不用于索引实际表格内容
    public KungfuGrowTableAbstract TableAbstract 
    { 
        get 
        { 
            return m_oTableAbstract; 
        } 
    }
    /// <summary>
    /// Parsed header of an indexed binary file: the absolute offset where record data starts and,
    /// per key, the record's offset from there and its byte size.
    /// </summary>
    public class KungfuGrowTableAbstract
    {
	    public uint m_dwBeginDataOffset;
	    public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }
}
