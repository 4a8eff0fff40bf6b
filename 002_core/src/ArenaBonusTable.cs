/*
 * Loads the arena bonus table, a map from a UInt32 bonus ID to an ArenaBonusConf, from one of
 * three sources: a tab-separated text file, a plain binary dump of the whole map, or a binary file
 * that begins with a key-to-offset index (the layout used when the static HasTableAbstract is
 * set). With the index, single entries can be read on demand through GetArenaBonusConf. Without
 * it, any lookup loads the whole file through RealLoad. Each load first tries the given file name
 * and then a second name carrying the table manager's suffix. The scratch stream m_oTableMgr.os is
 * cleared and refilled by every read and write step, so nothing is kept in it between calls.
 * CreateOctetsFile turns a loaded tab file into the binary form, writing it next to the file that
 * was actually read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class ArenaBonusTable
{
    //成员变量使用
    SortedDictionary<UInt32, ArenaBonusConf> m_oMapCfg = new SortedDictionary<UInt32, ArenaBonusConf>();

    //匹配table_all.xml用
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Base name passed to Load; the suffixed fallback name is built from it.
    /// </summary>
    private String m_strFileName;
    /// <summary>
    /// Name that actually loaded (base or suffixed); CreateOctetsFile writes to this name plus
    /// ".bytes".
    /// </summary>
    private String m_strRealFileName;
    /// <summary>
    /// Set only after a complete load; per-key reads through the index leave it false, so a later
    /// full load still runs.
    /// </summary>
    private Boolean m_bRealLoad;
    /// <summary>
    /// True selects the tab text source, false the binary sources; Load defaults it to true.
    /// </summary>
    private Boolean m_bIsTabFile;

    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Opened when the index is read and left open so per-key reads can seek into it; closed after
    /// a full binary load or by UnInit.
    /// </summary>
    private System.IO.FileStream m_oFileStream;//临时变量，不进行序列化
    /// <summary>
    /// Key-to-offset index; null until _RealLoadTableAbstract succeeds, after which it is never
    /// reloaded.
    /// </summary>
    private ArenaBonusTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so one setting switches the binary layout for every instance, for both reading and
    /// CreateOctetsFile.
    /// </summary>
    public static Boolean HasTableAbstract;

    /// <summary>
    /// Loads only the index, using the same two-name fallback as RealLoad and recording the name
    /// that worked.
    /// </summary>
    private Boolean _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String sTempFileName = "";
        // For "bonus.txt.bytes" the suffix goes before ".txt.bytes", giving "bonus_S.txt.bytes"
        // for suffix S; "bonus.bytes" becomes "bonus_S.bytes" and a name without a dot becomes
        // "bonus_S".
        int nDot = m_strFileName.LastIndexOf('.');
        if (nDot >= 0)
        {
            if (m_strFileName.Substring(nDot + 1) == "bytes")
            {
                int nTempDot = m_strFileName.Substring(0, nDot).LastIndexOf('.');
                if (nTempDot >= 0)
                {
                    nDot = nTempDot;
                }
            }
            sTempFileName = m_strFileName.Substring(0, nDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDot);
        }
        else
        {
            sTempFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(sTempFileName))
        {
            m_strRealFileName = sTempFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 实际从文件中读取数据
    /// </summary>
    /// <returns></returns>
    public Boolean RealLoad()
    {
        // If the base name fails, the suffixed name is tried exactly as in _LoadTableAbstract.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String sTempFileName = "";
        int nDot = m_strFileName.LastIndexOf('.');
        if (nDot >= 0)
        {
            if (m_strFileName.Substring(nDot + 1) == "bytes")
            {
                int nTempDot = m_strFileName.Substring(0, nDot).LastIndexOf('.');
                if (nTempDot >= 0)
                {
                    nDot = nTempDot;
                }
            }
            sTempFileName = m_strFileName.Substring(0, nDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDot);
        }
        else
        {
            sTempFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(sTempFileName))
        {
            m_strRealFileName = sTempFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 统计
    /// </summary>
    /// <param name="sb"></param>
    public void ProfileLoaded(StringBuilder sb)
    {
        // Reports nothing until the index has been read, even if the map holds entries from a full
        // load.
        if (m_oTableAbstract == null)
        {
            return;
        }
        // In indexed mode, Total is the number of keys in the index and Loaded the number read so
        // far.
        if (ArenaBonusTable.HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    #region 实际读入表内容的函数
    public Boolean _RealLoad(String strFileName)
    {
        // Repeated calls are no-ops once a full load has succeeded, so either fallback name may be
        // passed safely.
        if (m_bRealLoad) { return true; }
        if (strFileName == "")
        {
            return false;
        }
        if (!m_bIsTabFile)
        {
            // Plain binary: the file is one marshaled SortedDictionary and is decoded in a single
            // call.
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
                    CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed binary: the index supplies the start of the data block and leaves
                    // m_oFileStream open for the bulk read below.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data offset to the end of the file is entry data, read
                    // into the scratch stream in one pass.
                    UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (Int32)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("ArenaBonusTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // The data block is a run of key/config pairs, matching what CreateOctetsFile
                    // writes.
                    while (!os.eos())
                    {
                        UInt32 dwKey = 0;
                        ArenaBonusConf oCfg = new ArenaBonusConf();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(oCfg);
                        // Keys already fetched one at a time through the index are kept, not
                        // replaced.
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, oCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // The stream is closed here but the field is not cleared.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

        // Tab path: an empty or unreadable file counts as failure, not as an empty table.
        String strTabFileContent = m_pFileReader.ReadFile(strFileName);
        if (strTabFileContent == null || strTabFileContent.Equals(String.Empty))
        {
            return false;
        }
        TxtTabFile tabFile = new TxtTabFile(false);

        if (!tabFile.LoadContent(strTabFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rows with a blank BonusID, or the same BonusID as the row above, continue the previous
        // bonus and only add items to it.
        UInt32 dwLastKey = 0;
        for (int ii = 0; ii < tabFile.GetRowCount(); ii++)
        {
            String sFirstCol;
            tabFile.GetUtf16StringWithoutEmpty(ii, "BonusID", "", out sFirstCol); //0.if file end
            UInt32 dwKey = 0;
            tabFile.GetUInt32(ii, "BonusID", 0, out dwKey); // 1.key

            // A blank BonusID on the first row means the table has no rows, which counts as a
            // successful load.
            if (sFirstCol == "" && ii == 0) { m_bRealLoad = true; return true; }
            ArenaBonusConf pItem = null;
            // A new entry starts on row 0 or when a non-blank BonusID differs from the previous
            // row's; e.g. IDs 5, 5, blank, 7 give two entries, 5 with three item rows and 7 with
            // one.
            if ((sFirstCol != "" && dwLastKey != dwKey) || ii == 0)
            {
                // A new entry whose ID appeared earlier but not on the row directly above, e.g. 5,
                // 7, 5, fails the whole load; entries added before that point stay in the map.
                if (_GetArenaBonusConf(dwKey) != null)
                {
                    // The reported line is the row index plus 3.
                    CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::Load, Error in line {0}, Key '{1}' already exists!", ii + 3, dwKey);
                    return false;
                }

                pItem = new ArenaBonusConf();
                pItem.m_dwBonusID = dwKey;
                tabFile.GetUInt32(ii, "MinRank", 0, out pItem.m_dwMinRank);
                tabFile.GetUInt32(ii, "MaxRank", 0, out pItem.m_dwMaxRank);

                tabFile.GetInt32(ii, "BonusGold", 0, out pItem.m_nBonusGold);
                tabFile.GetUInt64(ii, "BonusYuanbao", 0, out pItem.m_qwBonusYuanbao);
                m_oMapCfg[pItem.m_dwBonusID] = pItem;
            }
            else
            {
                // Continuation row: a blank BonusID reads as 0, so the previous key is used
                // instead.
                dwKey = dwLastKey;
            }
            pItem = _GetArenaBonusConf(dwKey);
            bool bHasItemID = false;
            UInt32 dwItemID = 0;
            String sItemID;
            tabFile.GetUtf16StringWithoutEmpty(ii, "BonusItemID", "", out sItemID);
            bHasItemID = sItemID != "";
            // Rows with no item ID add nothing; a repeated item ID under the same bonus overwrites
            // the earlier count.
            if (bHasItemID)
            {
                tabFile.GetUInt32(ii, "BonusItemID", 0, out dwItemID);
                ushort item_count = 0;
                tabFile.GetUInt16(ii, "BonusItemCount", 0, out item_count);
                pItem.m_oBonusItem[dwItemID] = item_count;
            }
            // Remembered so the next row can tell whether it continues this bonus.
            dwLastKey = pItem.m_dwBonusID;
        }

        m_bRealLoad = true;
        return true;
    }
    #endregion
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="oTableMgr"></param>
    /// <param name="pFileReader"></param>
    /// <param name="strFileName"></param>
    /// <param name="bRealLoad"></param>
    /// <returns></returns>
    public Boolean Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, String strFileName, Boolean bRealLoad, Boolean bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false nothing is read yet; loading happens on first access.
        return (!bRealLoad || RealLoad());
    }
    /// <summary>
    /// 生成缓存
    /// </summary>
    /// <returns></returns>
    public Boolean CreateOctetsFile()
    {
        // Only a tab-file source can be turned into a binary file.
        if (!m_bIsTabFile)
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
        // Without the index, the file is just the marshaled map, which the plain binary branch of
        // _RealLoad reads back with one UnMarshal.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            // FileMode.Create replaces an existing file, so the binary file for "bonus.txt" is
            // always "bonus.txt.bytes".
            System.IO.FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // The index is built locally for writing and is not stored in m_oTableAbstract.
            ArenaBonusTableAbstract oTableAbstract = new ArenaBonusTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<UInt32, ArenaBonusConf> item in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTmpInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data block, and each size covers the
                // marshaled key as well as the value.
                oTmpInfo.m_dwOffset = os.Size();
                os.Marshal(item.Key);
                os.Marshal(item.Value);
                oTmpInfo.m_dwSize = os.Size() - oTmpInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oTmpInfo;
            }
            {//将文件摘要写入缓存
                COctetsStream oTableAbstractOS = new COctetsStream();
                {//BEGIN清空表 oTableAbstractOS
                    UInt32 dwBeginDataOffset = 0;
                    // Placeholder for the header length word, patched once the index is complete.
                    oTableAbstractOS.Marshal(dwBeginDataOffset);
                    {//BEGIN写入所有数据
                        UInt32 dwBefore = oTableAbstractOS.Size();
                        // Placeholder for the data start offset, also patched below.
                        oTableAbstractOS.Marshal(dwBeginDataOffset);
                        foreach (KeyValuePair<UInt32, TableAbstractOffsetInfo> item in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            oTableAbstractOS.Marshal(item.Key);
                            oTableAbstractOS.Marshal(item.Value.m_dwOffset);
                            oTableAbstractOS.Marshal(item.Value.m_dwSize);
                        }
                        // The first word becomes the number of bytes that follow it up to the end
                        // of the index, which _RealLoadTableAbstract reads as the length of its
                        // second read.
                        oTableAbstractOS.Set(dwBefore - 4, oTableAbstractOS.Size() - dwBefore);
                        // The second word becomes the total header size, i.e. where the data block
                        // starts in the file.
                        oTableAbstractOS.Set(dwBefore, oTableAbstractOS.Size());
                        // The data block is appended directly after the header, so entry offsets
                        // plus the data start give absolute file positions.
                        oTableAbstractOS.PushBack(os.Data(), os.Size());
                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(oTableAbstractOS.Data(), 0, (Int32)oTableAbstractOS.Size());
                        fs.Flush();
                        fs.Close();
                    }//END写入所有数据
                }//END清空表 oTableAbstractOS
            }//END将文件摘要写入缓存
        }
        return true;
    }
    /// <summary>
    /// 读取表内容
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public ArenaBonusConf GetArenaBonusConf(UInt32 key)
    {
        ArenaBonusConf pArenaBonusConf = null;
        // A cached non-null entry is returned without touching the file.
        if (m_oMapCfg.TryGetValue(key, out pArenaBonusConf) && pArenaBonusConf != null)
        {
            return pArenaBonusConf;
        }
        // Without the index (or for tab sources) a miss triggers a full load, after which the map
        // is searched again.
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
            // With the index, only the requested entry is read, so unknown keys return null
            // without reading data.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oTmpOffsetInfp = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTmpOffsetInfp))
            {
                return null;
            }
            // The return value is not used; the final map lookup decides the result.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pArenaBonusConf = null;
        m_oMapCfg.TryGetValue(key, out pArenaBonusConf);
        return pArenaBonusConf;
    }
    private ArenaBonusConf _GetArenaBonusConf(UInt32 key)
    {
        ArenaBonusConf pArenaBonusConf = null;
        if (!m_oMapCfg.TryGetValue(key, out pArenaBonusConf))
        {
            return null;
        }
        return pArenaBonusConf;
    }
    /// <summary>
    /// 读取所有表内容
    /// </summary>
    /// <returns></returns>
    public SortedDictionary<UInt32, ArenaBonusConf> GetAllArenaBonusConf()
    {
        // In indexed mode this forces a full load of every entry, not just those read by key so
        // far.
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
    /// 获取表的条目数
    /// </summary>
    /// <returns></returns>
    public UInt32 GetCount()
    {
        // Without the index the count needs a full load and is 0 if that load fails.
        if (!HasTableAbstract || m_bIsTabFile)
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
            // In indexed mode the count comes from the index alone, without loading any entries.
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }
    /// <summary>
    /// 是否已经实际从文件中读入数据
    /// </summary>
    public Boolean HasRealLoad { get { return m_bRealLoad; } }
    /// <summary>
    /// 获取完整文件名
    /// </summary>
    /// <returns></returns>
    public String GetFileName()
    {
        return m_strFileName;
    }
    /// <summary>
    /// 获取文件的真正的读取名
    /// </summary>
    /// <returns></returns>
    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    private Boolean _ReadLoadByKey(String strFilePath, UInt32 oKey)
    {
        // Only reached after the index is loaded, so a null index is treated as a programming
        // error.
        if (m_oTableAbstract == null)
        {
            System.Diagnostics.Debug.Assert(false);
            return false;
        }
        // Callers check the cache first, so a cached key here trips the assert but is reported as
        // success.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            System.Diagnostics.Debug.Assert(false);
            return true;
        }
        TableAbstractOffsetInfo oTmpOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTmpOffsetInfo))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oTmpOffsetInfo.m_dwSize);
            // The entry sits at the data start plus its recorded offset; a short read fails
            // without changing the map.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTmpOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTmpOffsetInfo.m_dwSize) != oTmpOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            ArenaBonusConf oCfg = new ArenaBonusConf();
            // Each record begins with its own key, which is read first so the config starts at the
            // right position.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oCfg);
            m_oMapCfg.Add(oKey, oCfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    private Boolean _RealLoadTableAbstract(String strFilePath)
    {
        // The index is read at most once per instance; later calls reuse it.
        if (m_oTableAbstract != null) { return true; }
        // Index reading applies only to binary sources in indexed mode; otherwise callers fall
        // back to full loads.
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
            UInt32 dwBeginRead = 0;
            ArenaBonusTableAbstract pTableAbstract = new ArenaBonusTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginRead, os.Data(), 0, (int)4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 dwSize = 0;
            os.UnMarshal(ref dwSize);
            os.Clear();
            // Reads the data start offset and every index triple in one read of dwSize bytes
            // starting right after the length word.
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginRead + 4, os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
            // Key, offset and size triples run until the header bytes are used up; a duplicate key
            // makes Add throw, which is caught below and fails the load.
            while (!os.eos())
            {
                UInt32 dwKey = 0;
                TableAbstractOffsetInfo oTmpOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref oTmpOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oTmpOffsetInfo.m_dwSize);
                pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oTmpOffsetInfo);
            }
            // Assigned only after the whole index decodes, so a failed read leaves the field null
            // and later calls retry.
            m_oTableAbstract = pTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    public void UnInit()
    {
        // Releases the stream kept open for per-key reads; after this, indexed lookups cannot read
        // further entries.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    public ArenaBonusTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    public class ArenaBonusTableAbstract
    {
        /// <summary>
        /// Entry offsets in m_oMapKey2OffsetInfo are relative to this position.
        /// </summary>
        public UInt32 m_dwBeginDataOffset;//m_dwBeginDataOffset到文件末尾的都是表数据
        public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
    };
}
