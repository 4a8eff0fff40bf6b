/*
 * Loads a table of rank reward settings, each holding a rank and a drop ID keyed by rank, either
 * by parsing a tab-separated text file or by reading a binary ".bytes" file, and can write that
 * binary file from the parsed text. When the static HasTableAbstract flag is set, the binary file
 * starts with an index of key, offset and size, so single entries can be read on demand through a
 * file stream that stays open until UnInit. Load stores the settings and can defer all reading, so
 * the getters trigger loading on first use. Every read and write goes through the manager's shared
 * COctetsStream, which each step clears before use.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

public class CampWarRankRewadTable
{
    /// <summary>
    /// Index read from the head of a binary file: where the data region starts, and for each key
    /// where its record lies inside that region.
    /// </summary>
    public class CampWarRankRewadTableAbstract
    {
        /// <summary>
        /// Absolute file position of the first record; CreateOctetsFile stores the full header size
        /// here, so with two keys it is 4 + 4 + 2 * 12 = 32.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }


    /// <summary>
    /// Reads only the index, first from m_strFileName and then from the suffixed name built below,
    /// and records whichever name worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        {
            string strFileName = "";
            // The manager's suffix goes before the extension; with suffix "xx", "Rank.txt" becomes
            // "Rank_xx.txt", "Rank.txt.bytes" becomes "Rank_xx.txt.bytes" and "Rank" becomes
            // "Rank_xx".
            int nPos = this.m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                // For a ".bytes" name the split point moves back to the dot before it, so the
                // suffix lands ahead of both extensions.
                if (this.m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos2 = this.m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos2 >= 0)
                    {
                        nPos = nPos2;
                    }
                }
                strFileName = this.m_strFileName.Substring(0, nPos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix
                    + this.m_strFileName.Substring(nPos);
            }
            else
            {
                strFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoadTableAbstract(strFileName))
            {
                this.m_strRealFileName = strFileName;
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Full load with the same fallback from the plain name to the suffixed name as
    /// _LoadTableAbstract; the name that loaded becomes m_strRealFileName, which CreateOctetsFile
    /// uses as its output name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        {
            string strFileName = "";
            int nPos = this.m_strFileName.LastIndexOf('.');
            if (nPos >= 0)
            {
                if (this.m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos2 = this.m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos2 >= 0)
                    {
                        nPos = nPos2;
                    }
                }
                strFileName = this.m_strFileName.Substring(0, nPos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix
                    + this.m_strFileName.Substring(nPos);
            }
            else
            {
                strFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoad(strFileName))
            {
                this.m_strRealFileName = strFileName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Appends one status line; writes nothing unless an index has been read, and reports the
    /// indexed key count as Total next to the number of entries in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (this.m_oTableAbstract == null) return;

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + this.m_strFileName + " Total=" +
                this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// Fills m_oMapCfg in one of three ways: the whole binary file unmarshaled as one map, the data
    /// region of an indexed binary file read as key and value pairs, or rows parsed from a text
    /// table.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // A completed load is never repeated, so later calls return true without reading again.
        if (this.m_bRealLoad) return true;
        if (strFileName == "")
        {
            return false;
        }

        if (!this.m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                COctetsStream os = this.m_oTableMgr.os;
                os.Clear();
                if (!this.m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    // If unmarshaling throws, the error is logged and the method still marks the
                    // table loaded below with whatever the map holds.
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)        /// 捕获正在处理的异常对象
                {
                    CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    CLogProcessor.Instance().LOG_CRI(ex.ToString());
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

                    COctetsStream os = this.m_oTableMgr.os;
                    os.Clear();
                    // The data region runs from the begin offset to the end of the file; a
                    // 132-byte file with offset 32 gives 100 bytes.
                    uint u32ReaderSize = (uint)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(u32ReaderSize);
                    if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)this.m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)u32ReaderSize) != u32ReaderSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records follow each other with no count, so reading stops at the end of the
                    // buffer.
                    while (!os.eos())
                    {
                        uint key = 0;
                        CampWarRankRewardCfg value = new CampWarRankRewardCfg();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // Keys already read singly by _ReadLoadByKey keep their existing objects.
                        if (!this.m_oMapCfg.ContainsKey(key))
                            this.m_oMapCfg.Add(key, value);
                    }
                }
                catch (System.Exception ex)        /// 捕获正在处理的异常对象
                {
                    CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    CLogProcessor.Instance().LOG_CRI(ex.ToString());
                }
            }

            // All entries are now in memory, so the stream opened by the index load is closed
            // here.
            if (this.m_oFileStream != null) this.m_oFileStream.Close();
            this.m_bRealLoad = true;
            return true;
        }

        // Text path: an empty or missing file fails and the table stays unloaded.
        string pData = this.m_pFileReader.ReadFile(strFileName);
        if (pData == null || pData.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile pTableFile = new TxtTabFile(false);
        if (!pTableFile.LoadContent(pData))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwRank = 0;
        int iRowNum = 0;
        string strTemp = "";
        uint dwValue = 0;
        // A row with an empty Rank continues the rank above it; with Rank cells 1, empty, 2 the
        // loop creates rank 1, keeps dwRank at 1 for the second row and creates rank 2 on the
        // third row.
        for (; iRowNum < pTableFile.GetRowCount(); iRowNum++)
        {
            if (!(pTableFile.GetUtf16StringWithoutEmpty(iRowNum, "Rank", "" ,out strTemp)))
            { /*nulllog*/ };
            if (!(pTableFile.GetUInt32(iRowNum, "Rank", 0 ,out dwValue)))
            { /*nulllog*/ };
            // An empty Rank on the first row is treated as an empty table and counts as loaded.
            if (strTemp == "" && iRowNum == 0)
            {
                this.m_bRealLoad = true;
                return true;
            }

            CampWarRankRewardCfg pItem = null;
            // A new entry starts on the first row or when Rank is filled and differs from the
            // previous rank, so a rank repeated on the next row is read as a continuation, while a
            // repeat after a different rank fails below.
            if (strTemp != "" && dwRank != dwValue || iRowNum == 0)
            {
                if (_GetCampWarRankRewardCfg((uint)dwValue) != null)
                {
                    // The logged line number is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::Load, Error in line {0}, Key '{1}' already exists!", (iRowNum + 3), (uint)dwValue);
                    return false;
                }
                pItem = new CampWarRankRewardCfg();
                pItem.m_dwRank = (uint)dwValue;
				// DropID is taken only from the row that starts an entry; continuation rows add
				// nothing to it.
				if (!(pTableFile.GetUInt32(iRowNum, "DropID", 0 ,out pItem.m_dwDropID)))
				{ /*nulllog*/ };
                this.m_oMapCfg[pItem.m_dwRank] = pItem;
            }
            else
            {
                // Continuation rows fall back to the previous rank so the lookup below finds the
                // current entry.
                dwValue = dwRank;
            }

            pItem = _GetCampWarRankRewardCfg(dwValue);
            dwRank = pItem.m_dwRank;
        }

        this.m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the source and reader; with bRealLoad false nothing is read until a getter needs
    /// data, and bIsTabFile picks text parsing over the binary formats.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName
        , bool bRealLoad, bool bIsTabFile = true)
    {
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return this.RealLoad();
        }
        return true;
    }

    /// <summary>
    /// Writes m_oMapCfg to m_strRealFileName + ".bytes", only for a text source, first loading it
    /// if needed; HasTableAbstract picks between a bare marshaled map and an indexed layout.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!this.m_bIsTabFile) return false;
        if (!this.m_bRealLoad && !this.RealLoad())
        {
            return false;
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            os.Marshal(this.m_oMapCfg);

            FileStream stream = new FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            stream.Write(os.Data(), 0, (int)os.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            CampWarRankRewadTableAbstract oAbstract = new CampWarRankRewadTableAbstract();
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            FileStream oFileStream = null;
            foreach (KeyValuePair<uint, CampWarRankRewardCfg> pair in this.m_oMapCfg)
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                // Offsets count from the start of the data region, not the file, which is why
                // readers add m_dwBeginDataOffset.
                oInfo.m_dwOffset = os.Size(); 
                os.Marshal(pair.Key);
                os.Marshal(pair.Value);
                oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                oAbstract.m_oMapKey2OffsetInfo[pair.Key ] = oInfo;
            }

            {
                // Header layout: a 4-byte length of everything after it, a 4-byte begin offset,
                // then key, offset and size for each entry, followed by the data;
                // _RealLoadTableAbstract reads it in this order.
                COctetsStream oHeaderOs = new COctetsStream();
                {
                    uint u32Temp = 0;
                    oHeaderOs.Marshal(u32Temp);
                    uint dwBeginPos = oHeaderOs.Size();
                    oHeaderOs.Marshal(u32Temp);
                    foreach (var pair in oAbstract.m_oMapKey2OffsetInfo)
                    {
                        oHeaderOs.Marshal(pair.Key);
                        oHeaderOs.Marshal(pair.Value.m_dwOffset);
                        oHeaderOs.Marshal(pair.Value.m_dwSize);                        
                    }
                    // Patches the two placeholders: with two keys the length becomes 32 - 4 = 28
                    // and the begin offset becomes 32.
                    oHeaderOs.Set(dwBeginPos - 4, oHeaderOs.Size() - dwBeginPos);
                    oHeaderOs.Set(dwBeginPos, oHeaderOs.Size());
                    oHeaderOs.PushBack(os.Data(), os.Size());

                    oFileStream = new FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFileStream.Write(oHeaderOs.Data(), 0, (int)oHeaderOs.Size());
                    oFileStream.Flush();
                    oFileStream.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached entry if present, treating a stored null as a miss; otherwise loads the
    /// whole table, or with an index and a binary source reads only this key's record. Unknown keys
    /// give null.
    /// </summary>
    public CampWarRankRewardCfg GetCampWarRankRewardCfg(uint key)
    {
        CampWarRankRewardCfg itemCfg = null;
        if (this.m_oMapCfg.TryGetValue(key,out itemCfg) && itemCfg != null)
        {
            return itemCfg;
        }

        if (!HasTableAbstract || this.m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !RealLoad())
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

            TableAbstractOffsetInfo oInfo = null;
            if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key,out oInfo))
            {
                return null;
            }
            
            // The stored value is not checked; the lookup below returns null if that read added
            // nothing.
            this._ReadLoadByKey(this.m_strRealFileName, key);
        }

        itemCfg = null;
        this.m_oMapCfg.TryGetValue(key,out itemCfg);
        return itemCfg;
    }

    /// <summary>
    /// Lookup that never triggers loading, used while parsing rows so it cannot recurse into
    /// RealLoad.
    /// </summary>
    private CampWarRankRewardCfg _GetCampWarRankRewardCfg(uint key)
    {
        CampWarRankRewardCfg itemCfg = null;
        if (this.m_oMapCfg.TryGetValue(key, out itemCfg))
        {
            return itemCfg;
        }
        return null;
    }

    /// <summary>
    /// Forces a full load and returns the live map itself, so changes made by callers alter the
    /// table.
    /// </summary>
    public SortedDictionary<uint, CampWarRankRewardCfg> GetAllCampWarRankRewardCfg()
    {
        if (!this.m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return this.m_oMapCfg;
    }

    /// <summary>
    /// With an index and a binary source the count comes from the index without reading any
    /// records; otherwise it counts the fully loaded map, and 0 means loading failed.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || this.m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
            {
                return 0;
            }

            return (uint)this.m_oMapCfg.Count;
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return 0;
            }

            return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get { return this.m_bRealLoad; }
    }

    public string GetFileName()
    {
        return this.m_strFileName;
    }

    public string GetRealFileName()
    {
        return this.m_strRealFileName;
    }

    /// <summary>
    /// Reads one record at begin offset plus the key's offset; the record starts with its own key,
    /// which is unmarshaled again before the value.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (this.m_oTableAbstract == null)
        {
            return false;
        }
        // Already loaded keys need no read and count as success.
        if (this.m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oInfo = null;
        if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            os.Resize(oInfo.m_dwSize);
            // Uses the stream left open by _RealLoadTableAbstract, so this needs the index loaded
            // and UnInit not yet called.
            if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)this.m_oTableAbstract.m_dwBeginDataOffset + (int)oInfo.m_dwOffset, os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            CampWarRankRewardCfg oCfg = new CampWarRankRewardCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            this.m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception ex)        /// 捕获正在处理的异常对象
        {
            CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            CLogProcessor.Instance().LOG_CRI(ex.ToString());
        }
        return true;
    }

    /// <summary>
    /// Reads and caches the index of a binary file once; fails for text sources or when
    /// HasTableAbstract is off, and leaves the opened stream in m_oFileStream for later record
    /// reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (this.m_oTableAbstract != null) return true;
        if (!HasTableAbstract)
        {
            return false;
        }
        if (this.m_bIsTabFile)
        {
            return false;
        }
        if (strFilePath == "")
        {
            return false;
        }
        try
        {
            COctetsStream os = this.m_oTableMgr.os;
            os.Clear();
            this.m_oFileStream = this.m_pFileReader.OpenFile(strFilePath);
            if (this.m_oFileStream == null)
            {
                return false;
            }

            uint u32ReaderPos = 0;
            CampWarRankRewadTableAbstract oAbstract = new CampWarRankRewadTableAbstract();
            os.Clear();
            // The first 4 bytes hold the length of the rest of the header, which is then read in
            // one go.
            os.Resize(4);
            if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)u32ReaderPos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint u32ReaderSize = 0;
            os.UnMarshal(ref u32ReaderSize);
            os.Clear();
            os.Resize(u32ReaderSize);
            if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)u32ReaderPos + 4, os.Data(), 0, (int)u32ReaderSize) != u32ReaderSize)
            {
                CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oAbstract.m_dwBeginDataOffset);
            // After the begin offset the header holds only key, offset and size triples up to its
            // end.
            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);
                // Add throws on a repeated key, so a duplicated index entry fails the whole index
                // load through the catch below.
                oAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oInfo);
            }
            this.m_oTableAbstract = oAbstract;
        }
        catch (System.Exception ex)        /// 捕获正在处理的异常对象
        {
            CLogProcessor.Instance().LOG_CRI("CampWarRankRewadTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            CLogProcessor.Instance().LOG_CRI(ex.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the file stream held for on-demand reads; further single-key reads fail until the
    /// index is loaded again.
    /// </summary>
    public void UnInit()
    {
        if (this.m_oFileStream != null)
        {
            this.m_pFileReader.CloseFile(m_oFileStream);
            this.m_oFileStream = null;
        }
    }
    public CampWarRankRewadTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    //成员变量
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Sorted by key, so CreateOctetsFile writes records and index entries in ascending key order.
    /// </summary>
    private SortedDictionary<uint, CampWarRankRewardCfg> m_oMapCfg = new SortedDictionary<uint, CampWarRankRewardCfg>();
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load finishes, including the empty-table case, and stops further loads.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;
    private CampWarRankRewadTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so one setting governs every instance; it must match the layout the .bytes files
    /// were written with.
    /// </summary>
    public  static bool HasTableAbstract = false;

}
