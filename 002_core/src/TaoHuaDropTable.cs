/*
 * Loads a table of TaoHuaDrop records keyed by int ID into a sorted map, from either a
 * tab-separated text file or a binary octets file, and can write the binary form back to disk.
 * Load only stores the settings unless asked to load at once; otherwise each getter calls RealLoad
 * the first time it needs data. When the static HasTableAbstract is set and the source is binary,
 * only an index of key, offset and size is read up front, and GetTaoHuaDrop pulls single records
 * from the FileStream kept open in m_oFileStream until UnInit closes it. The binary readers and
 * writers clear and reuse the manager's shared COctetsStream as scratch space.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

/// <summary>
/// Table 
/// </summary>
public class TaoHuaDropTable
{
    /// <summary>
    /// Supplies the shared scratch stream and the file name suffix used for the second load
    /// attempt.
    /// </summary>
    private CTableMgr m_oTableMgr;

    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, which is either m_strFileName or its suffixed variant;
    /// CreateOctetsFile writes next to this name.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Decoded records by ID; in indexed mode it fills gradually as keys are requested.
    /// </summary>
    private SortedDictionary<int, TaoHuaDrop> m_oMapCfg = 
        new SortedDictionary<int, TaoHuaDrop>();

    /// <summary>
    /// Set only once a full load has succeeded; it makes later _RealLoad calls return true at once.
    /// </summary>
    private bool m_bRealLoad;

    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so per-key reads can seek into it; UnInit
    /// releases it through the file reader.
    /// </summary>
    private FileStream m_oFileStream;
    private TaoHuaDropTableAbstract m_oTableAbstract;
    /// <summary>
    /// Shared by every instance and selects the indexed layout for both reading and writing binary
    /// files; the two layouts differ, so files must be read with the setting they were written
    /// with.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Loads only the index, trying the plain name first and then the suffixed name, and records
    /// whichever one succeeded in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nDotPos = m_strFileName.LastIndexOf('.');

        if (nDotPos >= 0)
        {
            // A trailing ".bytes" is skipped so the suffix lands before the inner extension: with
            // suffix "S", "Drop.txt.bytes" becomes "Drop_S.txt.bytes", "Drop.txt" becomes
            // "Drop_S.txt", and "Drop" becomes "Drop_S".
            if ((m_strFileName.Substring(nDotPos + 1)).Equals("bytes"))
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }

            strFileName =
                m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFileName =
                m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the same fallback name as _LoadTableAbstract, but performs a full load rather than
    /// reading only the index.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nDotPos = m_strFileName.LastIndexOf('.');

        if (nDotPos >= 0)
        {
            if ((m_strFileName.Substring(nDotPos + 1)).Equals("bytes"))
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }

            strFileName =
                m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFileName =
                m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes nothing unless an index has been loaded; it reports how many keys the index holds
    /// against how many records have been decoded so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (TaoHuaDropTable.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName
                + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
                + " Loaded=" + m_oMapCfg.Count.ToString()
                + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName
                + " Loaded=" + m_oMapCfg.Count.ToString()
                + "\n");

        }
    }

    /// <summary>
    /// Binary sources are decoded in one of two ways, depending on HasTableAbstract; tab sources
    /// are parsed row by row. An empty name fails immediately, and a table that is already loaded
    /// succeeds immediately.
    /// </summary>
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

        if (m_bIsTabFile == false)
        {
            if (!TaoHuaDropTable.HasTableAbstract)
            {
                // Non-indexed layout: the whole file is one marshalled map.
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
                    CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: the header is read first so that the start of the record
                    // area is known.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Despite its name, this value is the length of the record area, measured from
                    // the data offset to the end of the file.
                    UInt32 nBeginPos = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(nBeginPos);

                    if (m_pFileReader.ReadFile(m_oFileStream,
                        (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nBeginPos) != nBeginPos)
                    {
                        CLogProcessor.Instance().LOG_CRI("TaoHuaDropTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are stored as key/record pairs until the buffer runs out; if a key
                    // repeats, the first occurrence wins.
                    while (os.eos() == false)
                    {
                        int nKey = 0;
                        TaoHuaDrop oType = new TaoHuaDrop();

                        os.UnMarshal(ref nKey);
                        os.UnMarshal(oType);

                        if (!m_oMapCfg.ContainsKey(nKey))
                        {
                            m_oMapCfg.Add(nKey, oType);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }

            // All records are now held in memory, so the open handle is no longer needed for
            // per-key reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // TabFile
        string strContent = m_pFileReader.ReadFile(strFileName);
        // An unreadable or empty file counts as a failed load.
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);

        if (!oTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        {
            // Holds the ID of the record that the previous row belonged to, so rows can be grouped
            // into records.
            int nLastKey = 0;
            for (int nIndex = 0; nIndex < oTabFile.GetRowCount(); ++nIndex)
            {
                // check Row null
                string strKeyID;
                oTabFile.GetUtf16StringWithoutEmpty(nIndex, "ID", "", out strKeyID);

                // GetRowValue
                int ID = 0;
                oTabFile.GetInt32(nIndex, "ID", 0, out ID);

                // A first row with no ID is treated as an empty table that loaded successfully.
                if (strKeyID == "" && nIndex == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                // ==========================================================
                TaoHuaDrop oTaoHuaDropItem = null;

                // A row starts a new record only if its ID cell is filled and differs from the
                // previous row's key. Any other row only continues the previous record, and none
                // of its columns are read. For example, IDs 5, 5, blank, 7 yield two records, 5
                // and 7.
                if (((strKeyID != "") && (nLastKey != ID)) || (nIndex == 0))
                {
                    // An ID that reappears after a different ID has come between is rejected. The
                    // row number is logged as nIndex + 3.
                    if (_GetTaoHuaDrop(ID) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::Load, Error in line {0}, Key '{1}' already exists!", (nIndex + 3), ID);
                        return false;
                    }

                    oTaoHuaDropItem = new TaoHuaDrop();
                    oTaoHuaDropItem.m_nID = ID;

                    // =========================================================================
                    oTabFile.GetInt32(nIndex, "DropLevel", 0, out oTaoHuaDropItem.m_nDropLevel);

                    // =========================================================================
                    oTabFile.GetUInt16(nIndex, "MinLevel", 0, out oTaoHuaDropItem.m_wMinLevel);

                    // =========================================================================
                    oTabFile.GetUInt16(nIndex, "MaxLevel", 0, out oTaoHuaDropItem.m_wMaxLevel);

                    // =========================================================================
                    string strDropBagID;
                    oTabFile.GetUtf16StringWithoutEmpty(nIndex, "DropBagID", "", out strDropBagID);
                    // The DropBagID cell is split on '|' into m_oDropBagID; if it fails to parse,
                    // the whole load fails.
                    if (!StringUtility.ToArray(strDropBagID, '|', oTaoHuaDropItem.m_oDropBagID))
                    {
                        CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::Load, Column name 'DropBagID' is error in Row {0}!", nIndex + 3);
                        return false;
                    }

                    m_oMapCfg[oTaoHuaDropItem.m_nID] = oTaoHuaDropItem;
                }
                else
                {
                    // On a continuation row the parsed ID is discarded so the lookup below finds
                    // the record being continued.
                    ID = nLastKey;
                }

                oTaoHuaDropItem = _GetTaoHuaDrop(ID);

                nLastKey = oTaoHuaDropItem.m_nID;
            }

            m_bRealLoad = true;
            return true;
        }
    }

    /// <summary>
    /// Stores the manager, reader, name and format. The file is read here only when bRealLoad is
    /// true; otherwise reading waits until the first access.
    /// </summary>
    public bool Load(
        CTableMgr oTableMgr,
        IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Converts a loaded tab table into the binary layout selected by HasTableAbstract, writing it
    /// to m_strRealFileName plus ".bytes"; binary sources return false.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            // 非tabFile不需要生成文件
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (!TaoHuaDropTable.HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Non-indexed layout: the whole map is written as one marshalled block.
            os.Marshal(m_oMapCfg);

            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes",
                FileMode.Create, FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            TaoHuaDropTableAbstract oTableAbstract = new TaoHuaDropTableAbstract();

            // m_oData
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream oFileStream2 = null;

            TableAbstractOffsetInfo oOffsetInfo = null;
            // Each record is marshalled into os. Its offset is the buffer size before the write,
            // taken relative to the start of the record area, and its size is the difference after
            // the write.
            foreach (KeyValuePair<int, TaoHuaDrop> kvp in m_oMapCfg)
            {
                // Info
                oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oOffsetInfo;
            }
            {
                // Temp
                COctetsStream os2 = new COctetsStream();
                {
                    // A placeholder that is later overwritten with the index length.
                    UInt32 nTemp = 0;
                    os2.Marshal(nTemp);
                    {
                        UInt32 dwBeginPos = os2.Size();
                        // Marshal
                        os2.Marshal(nTemp);
                        foreach (KeyValuePair<int, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os2.Marshal(kvp.Key);
                            os2.Marshal(kvp.Value.m_dwOffset);
                            os2.Marshal(kvp.Value.m_dwSize);
                        }

                        // The code treats the first placeholder as 4 bytes. If each integer
                        // marshals to 4 bytes, two keys give dwBeginPos 4 and an index ending at
                        // 32, so 28 is stored at 0 and 32 at 4, and the records follow from byte
                        // 32.
                        os2.Set(dwBeginPos - 4, os2.Size() - dwBeginPos);
                        os2.Set(dwBeginPos, os2.Size());

                        // The record area follows directly after the index, which is what makes
                        // the stored begin offset correct.
                        os2.PushBack(os.Data(), os.Size());

                        oFileStream2 = new FileStream(m_strRealFileName + ".bytes",
                            FileMode.Create, FileAccess.Write);
                        oFileStream2.Write(os2.Data(), 0, (int)os2.Size());
                        oFileStream2.Flush();
                        oFileStream2.Close();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// A cached record is returned at once. Otherwise an indexed binary table reads just that key's
    /// record, and any other table is loaded in full; null means the key is absent or loading
    /// failed.
    /// </summary>
    public TaoHuaDrop GetTaoHuaDrop(int key)
    {
        TaoHuaDrop oTaoHuaDropItem = null;

        if (m_oMapCfg.TryGetValue(key, out oTaoHuaDropItem))
        {
            if (oTaoHuaDropItem != null)
            {
                return oTaoHuaDropItem;
            }
        }

        if (TaoHuaDropTable.HasTableAbstract && !m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oOffsetInfo = null;
            // A key missing from the index is answered with null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }


        oTaoHuaDropItem = null;
        m_oMapCfg.TryGetValue(key, out oTaoHuaDropItem);

        return oTaoHuaDropItem;
    }

    private TaoHuaDrop _GetTaoHuaDrop(int key)
    {
        TaoHuaDrop oTaoHuaDropItem = null;

        if (m_oMapCfg.TryGetValue(key, out oTaoHuaDropItem))
        {
            return oTaoHuaDropItem;
        }

        return null;
    }


    /// <summary>
    /// Forces a full load, even in indexed mode, and returns the live map rather than a copy; null
    /// means the load failed.
    /// </summary>
    public SortedDictionary<int, TaoHuaDrop> GetAllTaoHuaDrop()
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
    /// An indexed binary table is counted from its index without decoding any record; any other
    /// table is loaded in full and its map is counted. Failure yields 0.
    /// </summary>
    public UInt32 GetCount()
    {
        if (!TaoHuaDropTable.HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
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

    /// <summary>
    /// 是否已完整读取出来
    /// </summary>
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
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
    /// Reads one record by seeking to m_dwBeginDataOffset plus the record's offset in the open
    /// stream and reading exactly m_dwSize bytes; a short read or a decode error returns false.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, int oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Records that are already decoded are not read again, which also keeps the Add below from
        // meeting a duplicate key.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oOffenset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffenset))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oOffenset.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffenset.m_dwOffset),
                os.Data(), 0, (int)oOffenset.m_dwSize) != oOffenset.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            TaoHuaDrop oType = new TaoHuaDrop();

            // Overwrites the oKey parameter with the key stored in the record itself, and that
            // stored key is what gets added to the map.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oType);

            m_oMapCfg.Add(oKey, oType);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the header only once per instance; after that it returns true for any path. It
    /// requires indexed mode and a binary source.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!TaoHuaDropTable.HasTableAbstract)
        {
            return false;
        }

        // TabFile
        if (m_bIsTabFile == true)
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

            UInt32 nBeginPos = 0;

            TaoHuaDropTableAbstract oTableAbstract = new TaoHuaDropTableAbstract();

            os.Clear();
            // The first 4 bytes hold the length of the index that follows.
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)nBeginPos, os.Data(), 0, (int)4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 nTableAbstractSize = 0;
            os.UnMarshal(ref nTableAbstractSize);
            os.Clear();
            os.Resize(nTableAbstractSize);
            if (m_pFileReader.ReadFile(m_oFileStream,
                (int)nBeginPos + 4, os.Data(), 0, (int)nTableAbstractSize) != nTableAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The index begins with the absolute offset of the record area, followed by
            // key/offset/size triples until the buffer is exhausted.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            while (os.eos() == false)
            {
                int nKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref nKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey, oInfo);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads and clears the reference so a second call
    /// does nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }


    public TaoHuaDropTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// In-memory form of the index header: where the record area starts, plus each key's offset and
    /// size relative to that start.
    /// </summary>
    public class TaoHuaDropTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo =
            new SortedDictionary<int, TableAbstractOffsetInfo>();
    }

}
