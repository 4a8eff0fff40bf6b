/*
 * Loads a table of NeidanHoleCfg entries keyed by uint into a sorted map, either by parsing a
 * tab-separated text file or by unmarshalling a binary octets file, and can export the parsed text
 * as a binary file. Load stores the file name, reader and format and may defer loading; the
 * getters then trigger RealLoad on first use. Every load tries the name as given first, then a
 * variant with the manager's suffix inserted before the extension, and remembers whichever
 * succeeded as the real file name. When the static HasTableAbstract flag is set and the source is
 * binary, a header index of key to offset and size is read first. The file stream stays open
 * afterwards so single entries can be read on demand until a full load or UnInit closes it. All
 * binary work shares the manager's stream buffer os, which is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
using System.IO;

public class NeidanHoleTable
{
    /// <summary>
    /// 载入表信息
    /// </summary>
    bool _LoadTableAbstract()
    {
        // Tries the name as given first; the suffixed variant is only attempted if this fails.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        // Builds the suffixed name, e.g. with suffix "en": "a.txt" becomes "a_en.txt", "a.bytes"
        // becomes "a_en.bytes", and a name with no dot, "a", becomes "a_en".
        int iLastIndexOfPoint = m_strFileName.LastIndexOf('.');
        if (iLastIndexOfPoint >= 0)
        {
            // For a ".bytes" name the split point moves back to the previous dot, so "a.txt.bytes"
            // becomes "a_en.txt.bytes" rather than "a.txt_en.bytes".
            if (m_strFileName.Substring(iLastIndexOfPoint+1) == "bytes")
            {
                // 要处理 .xxx_vis.bytes 的情况
                int iTmpPoint = m_strFileName.Substring(0, iLastIndexOfPoint).LastIndexOf('.');
                if (iTmpPoint >= 0)
                    iLastIndexOfPoint = iTmpPoint;
            }

            strFileName = m_strFileName.Substring(0, iLastIndexOfPoint)
                                        + "_" + m_oTableMgr.m_strTableFileNameSuffix
                                        + m_strFileName.Substring(iLastIndexOfPoint);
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
    /// 真正的载入
    /// </summary>
    public bool RealLoad()
    {
        // Same two-step name fallback as _LoadTableAbstract, but it runs a full load instead of
        // reading only the header.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int iLastIndexOfPoint = m_strFileName.LastIndexOf('.');
        if (iLastIndexOfPoint >= 0)
        {
            if (m_strFileName.Substring(iLastIndexOfPoint+1) == "bytes")
            {
                // 要处理 .xxx_vis.bytes 的情况
                int iTmpPoint = m_strFileName.Substring(0, iLastIndexOfPoint).LastIndexOf('.');
                if (iTmpPoint >= 0)
                    iLastIndexOfPoint = iTmpPoint;
            }

            strFileName = m_strFileName.Substring(0, iLastIndexOfPoint)
                                        + "_" + m_oTableMgr.m_strTableFileNameSuffix
                                        + m_strFileName.Substring(iLastIndexOfPoint);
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
    /// 调试表的时使用，用于打印表是否载入成功
    /// </summary>
    /// <param name="sb"></param>
    public void ProfileLoaded(StringBuilder sb)
    {
        // Prints nothing until a header index has been read, so tab-file tables and unloaded
        // binary tables produce no output here.
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            // Total is the number of keys in the header index; Loaded is how many entries are
            // currently in the map, which can be fewer when entries are read one key at a time.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
    /// <summary>
    /// 真正的载入
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Once a load has succeeded, every later call returns true without rereading, whatever
        // name is passed.
        if (m_bRealLoad == true)
            return true;

        if (strFileName == "")
            return false;

        if (m_bIsTabFile == true)
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            // A missing or empty text file counts as a failure, so the caller moves on to the
            // suffixed name.
            if (strContent == null || strContent.Equals(String.Empty))
                return false;
            TxtTabFile oTable = new TxtTabFile(false);
            if (oTable.LoadContent(strContent) == false)
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Tracks the key of the entry being built; rows with an empty HoleID continue that
            // entry and add further AttrMaxOnce pairs to it.
            uint dwCurKey = 0;
            for (int dwRowIndex = 0; dwRowIndex < oTable.GetRowCount(); ++dwRowIndex)
            {
                string strKey;
                oTable.GetUtf16StringWithoutEmpty(dwRowIndex, "HoleID", "", out strKey);
                uint dwKeyID = 0;
                oTable.GetUInt32(dwRowIndex, "HoleID", 0, out dwKeyID);

                // An empty HoleID on the first row makes the table count as loaded with no
                // entries.
                if (strKey == "" && dwRowIndex == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                NeidanHoleCfg oCfg = null;
                // Parsed as (non-empty key different from the current one) or first row. For
                // HoleID rows 5, "", 7, row 1 extends entry 5, and a repeated 5 directly after 5
                // also extends it.
                if (strKey != "" && dwCurKey != dwKeyID
                    || dwRowIndex == 0)
                {
                    if (this._GetNeidanHoleCfg(dwKeyID) != null)
                    {
                        // A key that reappears after other keys aborts the whole load; the
                        // reported line is the row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::Load, Error in line {0}, Key '{1}' already exists!", dwRowIndex + 3, dwKeyID);
                        return false;
                    }

                    oCfg = new NeidanHoleCfg();
                    oTable.GetUInt32(dwRowIndex, "HoleID", 0, out oCfg.m_dwHoleID);
                    oTable.GetUInt32(dwRowIndex, "NeedVeinValue", 0, out oCfg.m_dwNeedVeinValue);
                    oTable.GetUInt32(dwRowIndex, "RefineCostID", 0, out oCfg.m_dwRefineCostID);
                    oTable.GetUtf16String(dwRowIndex, "Name", "", out oCfg.m_strName);
                    oTable.GetUInt32(dwRowIndex, "ItemID", 0, out oCfg.m_dwItemID);
                    oTable.GetUtf16String(dwRowIndex, "Des", "", out oCfg.m_strDes);
                    m_oMapCfg[oCfg.m_dwHoleID] = oCfg;
                }
                else
                    dwKeyID = dwCurKey;
                // Re-fetches from the map so that continuation rows, whose dwKeyID was reset to
                // the current key, get the existing entry.
                oCfg = _GetNeidanHoleCfg(dwKeyID);

                {
                    bool HasAttrMaxOnce = false;//是否设置了AttrMaxOnce属性
                    EAttribute oAttrMaxOnceKey = EAttribute.ATTR_LEVEL;
                    string strAttrMaxOnce;
                    oTable.GetUtf16StringWithoutEmpty(dwRowIndex, "AttrMaxOnce.first", "", out strAttrMaxOnce);
                    HasAttrMaxOnce = strAttrMaxOnce != "";
                    if (HasAttrMaxOnce)
                    {
                        if (strAttrMaxOnce == "") strAttrMaxOnce = "EAttribute.ATTR_LEVEL";
                        try
                        {
                            // If the text is not an EAttribute name, parsing throws and the key
                            // stays ATTR_LEVEL.
                            oAttrMaxOnceKey = (EAttribute)System.Enum.Parse(typeof(EAttribute), strAttrMaxOnce);
                        }
                        catch
                        {
                        }
                        uint dwAttrMaxOnceValue = 0;
                        oTable.GetUInt32(dwRowIndex, "AttrMaxOnce.second", 0, out dwAttrMaxOnceValue);
                        // Assigned through the indexer, so a later row with the same attribute
                        // overwrites the earlier value instead of failing.
                        oCfg.m_oAttrMaxOnce[oAttrMaxOnceKey] = dwAttrMaxOnceValue;
                    }
                }
                dwCurKey = oCfg.m_dwHoleID;
            }
        }
        else
        {
            if (!HasTableAbstract)
            {
                // Without the header index, the whole binary file is one marshalled map.
                COctetsStream oOs = m_oTableMgr.os;
                oOs.Clear();

                if (m_pFileReader.ReadOctetsFile(strFileName, oOs) == false)
                    return false;
                try
                {
                    oOs.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    COctetsStream oOs = m_oTableMgr.os;
                    oOs.Clear();
                    // Everything after the header is data, so its size is the file length minus
                    // the data start offset stored in the header.
                    uint dwReadDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oOs.Clear();
                    oOs.Resize(dwReadDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oOs.Data(), 0, (int)dwReadDataSize) != dwReadDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("NeidanHoleTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // The data block is a run of key-then-entry records. Keys already in the map,
                    // such as ones read earlier by _ReadLoadByKey, keep their existing entry.
                    while (!oOs.eos())
                    {
                        uint dwKey = 0;
                        NeidanHoleCfg oCfg = new NeidanHoleCfg();
                        oOs.UnMarshal(ref dwKey);
                        oOs.UnMarshal(oCfg);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                            m_oMapCfg.Add(dwKey, oCfg);
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream opened while reading the header is no longer needed once every entry is
            // in memory.
            if (m_oFileStream != null)
                m_oFileStream.Close();
        }

        m_bRealLoad = true;
        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false only the settings are stored, and the first getter call performs
        // the load.
        if (!bRealLoad)
            return true;
        return RealLoad();
    }
    
    /// <summary>
    /// 将tab文件导出成缓存文件
    /// </summary>
    /// <returns></returns>
    public bool CreateOctetsFile()
    {
        // Export only works from a text source, because the parsed text map is what gets written.
        if (m_bIsTabFile == false)
            return false;
        if (m_bRealLoad == false && !RealLoad())
            return false;

        if (!HasTableAbstract)
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            oOs.Marshal(m_oMapCfg);

            // Writes next to the real file name with ".bytes" appended, so "a_en.txt" becomes
            // "a_en.txt.bytes".
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oOs.Data(), 0, (int)oOs.Size());
            fs.Flush();
            fs.Close();
        }
        else 
        {
             NeidanHoleTableAbstract oTableAbstract = new NeidanHoleTableAbstract();

            COctetsStream oDataOs = m_oTableMgr.os;
            oDataOs.Clear();
            FileStream fs = null;
            // Records are written in ascending key order because the map is sorted. Each offset is
            // relative to the start of the data block, and each size covers the key plus the
            // entry.
            foreach (KeyValuePair<uint, NeidanHoleCfg> kp in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = oDataOs.Size();
                oDataOs.Marshal(kp.Key);
                oDataOs.Marshal(kp.Value);
                oOffsetInfo.m_dwSize = oDataOs.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kp.Key] = oOffsetInfo;
            }
            {
                COctetsStream oTmpOs = new COctetsStream();
                {
                    uint dwBeginDataOffset = 0;
                    // Placeholder for the header size, patched once the index has been written.
                    oTmpOs.Marshal(dwBeginDataOffset);
                    {
                        // dwStart is the position just after the first uint. Set(dwStart - 4, ...)
                        // shows each marshalled uint takes 4 bytes.
                        uint dwStart = oTmpOs.Size();
                        oTmpOs.Marshal(dwBeginDataOffset);
                        foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kp in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            oTmpOs.Marshal(kp.Key);
                            oTmpOs.Marshal(kp.Value.m_dwOffset);
                            oTmpOs.Marshal(kp.Value.m_dwSize);
                        }
                        // For two keys the index is 2×12 = 24 bytes, so 28 (begin offset plus
                        // index) is stored at position 0, and the data start of 32 is stored at
                        // position 4.
                        oTmpOs.Set(dwStart - 4, oTmpOs.Size() - dwStart);
                        dwBeginDataOffset = oTmpOs.Size();
                        oTmpOs.Set(dwStart, dwBeginDataOffset);
                        // Data follows the header, so a record's file position is
                        // dwBeginDataOffset plus its relative offset. The reader in
                        // _RealLoadTableAbstract and _ReadLoadByKey depends on this layout.
                        oTmpOs.PushBack(oDataOs.Data(), oDataOs.Size());

                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(oTmpOs.Data(), 0, (int)oTmpOs.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 根据key返回指定的数据项
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public NeidanHoleCfg GetNeidanHoleCfg(uint key)
    {
        NeidanHoleCfg tmpValue = null;
        // A key that is present but mapped to null is treated as a miss and falls through to
        // loading.
        if (m_oMapCfg.TryGetValue(key, out tmpValue) && tmpValue != null)
            return tmpValue;

        // Text tables and binary tables without an index can only be loaded whole.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (m_bRealLoad == false && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo oOffsetInfo = null;
            // A key missing from the header index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        // Looks up again after loading; still null if the key was not in the data.
        tmpValue = null;
        m_oMapCfg.TryGetValue(key, out tmpValue);
        return tmpValue;
    }
    /// <summary>
    /// Looks only at the map and never triggers loading, which is why the text parser uses it for
    /// duplicate checks.
    /// </summary>
    private NeidanHoleCfg _GetNeidanHoleCfg(uint key)
    {
        NeidanHoleCfg tmpValue = null;
        if (!m_oMapCfg.TryGetValue(key, out tmpValue))
            return null;
        return tmpValue;
    }

    /// <summary>
    /// 获得所有数据项
    /// </summary>
    /// <returns></returns>
    public SortedDictionary<uint, NeidanHoleCfg> GetAllNeidanHoleCfg()
    {
        if (m_bRealLoad == false && !RealLoad())
            return null;
        // Returns the live map, so changes made by the caller affect this table.
        return m_oMapCfg;
    }

    /// <summary>
    /// 获得数据项数量
    /// </summary>
    /// <returns></returns>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (m_bRealLoad == false && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            // For indexed binary tables the count comes from the header, so no entries need to be
            // unmarshalled.
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// <summary>
    /// Static, so it applies to every instance. It selects both the binary layout that is read and
    /// the one CreateOctetsFile writes, so it must match the files and be set before loading or
    /// exporting.
    /// </summary>
    public static bool HasTableAbstract = false;
    bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs the header index and the open m_oFileStream from _RealLoadTableAbstract.
        if (m_oTableAbstract == null)
            return false;
        if (m_oMapCfg.ContainsKey(oKey))
            return true;
        TableAbstractOffsetInfo oOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
            return false;
        try
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            oOs.Resize(oOffsetInfo.m_dwSize);
            // Reads exactly the record's byte range at data start plus relative offset; a short
            // read fails.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), oOs.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            NeidanHoleCfg oCfg = new NeidanHoleCfg();
            // Each record begins with its own key, which is read back into oKey before the entry.
            oOs.UnMarshal(ref oKey);
            oOs.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is parsed once per instance and then cached.
        if (m_oTableAbstract != null)
            return true;

        if (!HasTableAbstract)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            // The stream is kept open after this method so later per-key reads can seek into it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;
            uint dwCurOffset = 0;
            NeidanHoleTableAbstract oTableAbstract = new NeidanHoleTableAbstract();
            oOs.Clear();
            oOs.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwCurOffset, oOs.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwTotalSize = 0;
            // The first 4 bytes give the byte count of the rest of the header: the data start
            // offset followed by the index triples.
            oOs.UnMarshal(ref dwTotalSize);
            oOs.Clear();
            oOs.Resize(dwTotalSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwCurOffset + 4, oOs.Data(), 0, (int)dwTotalSize) != dwTotalSize)
            {
                CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // Reads the absolute file position where the data block starts, then reads key, offset
            // and size triples until the header buffer is used up.
            oOs.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!oOs.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOs.UnMarshal(ref dwKey);
                oOs.UnMarshal(ref oOffsetInfo.m_dwOffset);
                oOs.UnMarshal(ref oOffsetInfo.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oOffsetInfo);
            }
            // Assigned only after the whole header has been parsed, so a failed attempt leaves it
            // null and a later call can retry.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NeidanHoleTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            // Releases the stream through the reader that opened it; calling this again is
            // harmless because the field is cleared.
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public NeidanHoleTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    // 映射
    private SortedDictionary<uint, NeidanHoleCfg> m_oMapCfg = new SortedDictionary<uint, NeidanHoleCfg>();

    // 指向所属表的指针
    private CTableMgr m_oTableMgr;

    // 读取的文件名
    private string m_strFileName;
    /// <summary>
    /// Set to whichever name actually loaded, either the original or the suffixed variant, and used
    /// as the base name for export.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// 真正是否载入
    /// </summary>
    private bool m_bRealLoad;

    private bool m_bIsTabFile; // 是否是txt格式的表文件
    IFileReader m_pFileReader;
    /// <summary>
    /// Open from the header read until a full load finishes or UnInit runs; per-key reads need it
    /// to be open.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// 表信息
    /// </summary>
    NeidanHoleTableAbstract m_oTableAbstract;

    /// <summary>
    /// In-memory form of the binary header: the data start is an absolute file position, and each
    /// index entry's offset is relative to it.
    /// </summary>
    public class NeidanHoleTableAbstract
    {
        public uint m_dwBeginDataOffset;//数据开始读取位置
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
