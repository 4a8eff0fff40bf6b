/*
 * Loads a table of CrazyOpenBoxCfg records keyed by a uint count, either from a tab-separated text
 * file or from a binary octets file, and can turn a loaded text table into the binary form. Each
 * load first tries the given file name, then a variant with the manager's suffix inserted before
 * the extension, and remembers which name worked. When the static HasTableAbstract flag is set,
 * the binary file starts with a key-to-offset index, so single records can be read on demand
 * through a file stream that stays open until UnInit. Every read and write uses the manager's one
 * shared COctetsStream buffer, and each step clears it before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

// 疯狂抽卡概率表
public class CrazyOpenBoxTable
{  
    /// <summary>
    /// Supplies the shared octets buffer and the file-name suffix used by the fallback name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; after that _RealLoad returns true at once and the getters
    /// stop reloading.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened when the index is read and kept open so _ReadLoadByKey can seek into it later.
    /// </summary>
    private FileStream m_oFileStream;
    private CrazyOpenBoxTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so one setting governs the binary layout for every instance, both when reading and
    /// when writing.
    /// </summary>
    public static bool HasTableAbstract;
    /// <summary>
    /// Sorted, so CreateOctetsFile marshals records in ascending key order.
    /// </summary>
    private SortedDictionary<uint, CrazyOpenBoxCfg> m_oMapCfg = new SortedDictionary<uint, CrazyOpenBoxCfg>();
    // 加载文件
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String strFileName = "";
        // Example with suffix S: "a.txt.bytes" moves the split to the dot before "txt" and gives
        // "a_S.txt.bytes"; "a.txt" gives "a_S.txt"; "a" with no dot gives "a_S".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex1 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex1 >= 0)
                {
                    nIndex = nIndex1;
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
    //--------------------------------TableAbstract区域--------------------------------
    public class CrazyOpenBoxTableAbstract
    {
        /// <summary>
        /// Absolute file position where record data starts, equal to the total header size written
        /// by CreateOctetsFile.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Offsets here are relative to m_dwBeginDataOffset, not to the start of the file.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    //--------------------------------END--------------------------------
    
    //---------------Table说明:
    //主键:OpenBoxCount

    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String strFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex1 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex1 >= 0)
                {
                    nIndex = nIndex1;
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
    //profile
    public void ProfileLoaded(StringBuilder sb)
    {        
        // Without a loaded index nothing is written, so text tables and binary files without an
        // index never report here.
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

        // Binary path; text files skip to the tab parser below.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Without an index, the whole file is one marshalled map that is decoded in a
                // single call.
                COctetsStream oOs = m_oTableMgr.os;
                oOs.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, (IOctetsStream)oOs))
                {
                    return false;
                }
                try
                {
                    oOs.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens m_oFileStream and parses the index; the record data follows it in the
                    // same file.
                    if(!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Example: a 1000-byte file with data starting at 120 gives 880 bytes of
                    // key/record pairs.
                    UInt32 dwLength = (UInt32)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    os.Clear();
                    os.Resize(dwLength);
                    if (m_pFileReader.ReadFile(m_oFileStream, (Int32)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (Int32)dwLength) != dwLength)
                    {
                        CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Pairs are decoded until the buffer ends; if a key appears twice, the first
                    // record is kept.
                    while (!os.eos())
                    {
                        UInt32 id = 0;
                        CrazyOpenBoxCfg cfg = new CrazyOpenBoxCfg();
                        os.UnMarshal(ref id);
                        os.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(id))
                        {
                            m_oMapCfg.Add(id, cfg);
                        }
                    }                              
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // All records are now in memory, so per-key reads no longer need the stream.
            if (this.m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        
        // A missing or empty text file counts as failure, not as an empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile oFile = new TxtTabFile(false);
        if (!oFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the record the previous row belonged to; rows that do not start a new record
        // carry it forward.
        UInt32 dwOldGroupID_3b = 0;
        for (int i = 0; i < oFile.GetRowCount(); i++)
        {
            // The key column is read twice: the string detects an empty cell, and the number is
            // the actual key.
            string sOpenBoxCount = ""; oFile.GetUtf16StringWithoutEmpty(i, "OpenBoxCount", "", out sOpenBoxCount);
            UInt32 openBoxCount = 0; oFile.GetUInt32(i, "OpenBoxCount", 0, out openBoxCount);
            // An empty key on the first row is treated as an empty table and counts as success.
            if (sOpenBoxCount == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            
            CrazyOpenBoxCfg pair = null;
            // A new record starts on row 0 or when a non-empty key differs from the previous one.
            // Example keys 5, "", 5, 7: rows 0 and 3 create records, and rows 1 and 2 continue
            // record 5 without adding anything. Keys 5, 7, 5 fail on the third row.
            if ((sOpenBoxCount != "" && dwOldGroupID_3b != openBoxCount)
                    || i == 0)
            {
                if (_GetCrazyOpenBoxCfg(openBoxCount) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), openBoxCount);
                    return false;
                }
                pair = new CrazyOpenBoxCfg();                                

                pair.m_dwOpenBoxCount = openBoxCount;                
                oFile.GetUInt32(i, "CurrencyID", 0, out pair.m_dwCurrencyID);
                oFile.GetUInt32(i, "CurrencyCount", 0, out pair.m_dwCurrencyCount);
                oFile.GetUInt32(i, "DropID", 0, out pair.m_dwDropID);
                

                m_oMapCfg[pair.m_dwOpenBoxCount] = pair;
            }
            else
            {
                // Continuation row: it stays with the previous key.
                openBoxCount = dwOldGroupID_3b;
            }
            
            // Looked up again so the carried key always comes from the stored record.
            pair = _GetCrazyOpenBoxCfg(openBoxCount);
            dwOldGroupID_3b = pair.m_dwOpenBoxCount;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// With bRealLoad false, only the settings are stored and true is returned; the data loads on
    /// first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;

        m_strFileName = strFileName;        
        
        m_pFileReader = pFileReader;        
        m_bIsTabFile = bIsTabFile;

        return false == bRealLoad || RealLoad();
    }
    /// <summary>
    /// Works only for text tables; the output goes to the name that actually loaded, with ".bytes"
    /// appended.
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
        // Layout without an index: one marshalled map, the form _RealLoad decodes in a single
        // call.
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(os.Data(), 0, (int)os.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            CrazyOpenBoxTableAbstract oTableAbstract = new CrazyOpenBoxTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream file = null;
            
            // Each record is written as key then value, and its offset and size are measured in
            // the data buffer, starting at 0.
            foreach(var data in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                info.m_dwOffset = os.Size();
                os.Marshal(data.Key);
                os.Marshal(data.Value);
                info.m_dwSize = os.Size() - info.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[data.Key] = info;
            }
            {
                // Header layout: [uint index length][uint data start][key, offset, size per
                // record], followed by the data buffer.
                COctetsStream os1 = new COctetsStream();
                {
                    UInt32 dwData = 0;
                    // Placeholder for the index length, which is patched after the entries are
                    // written.
                    os1.Marshal(dwData);
                    {
                        UInt32 dwBegin = os1.Size();
                        // Placeholder for the data start offset.
                        os1.Marshal(dwData);
                        foreach (var info in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os1.Marshal(info.Key);
                            os1.Marshal(info.Value.m_dwOffset);
                            os1.Marshal(info.Value.m_dwSize);
                        }
                        // The first word receives the byte count that follows it. With 4-byte
                        // fields, as the dwBegin - 4 arithmetic assumes, two records give 4 + 2*12
                        // = 28.
                        os1.Set(dwBegin - 4, os1.Size() - dwBegin);
                        // The data start equals the full header size (32 in the two-record
                        // example), so a record's file position is this value plus its offset.
                        os1.Set(dwBegin, os1.Size());
                        os1.PushBack(os.Data(), os.Size());
                        file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        file.Write(os1.Data(), 0, (int)os1.Size());
                        file.Flush();
                        file.Close();
                    }
                }
            }
        }
        return true;
    }

    public CrazyOpenBoxTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// A cached record is returned directly. Otherwise text or unindexed tables do a full load,
    /// while indexed binary tables load only the index and read just the requested record.
    /// </summary>
    public CrazyOpenBoxCfg GetCrazyOpenBoxCfg(UInt32 key)
    {
        CrazyOpenBoxCfg value = null;
        if (m_oMapCfg.TryGetValue(key, out value))
        {
            if (null != value)
            {
                return value;
            }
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
            TableAbstractOffsetInfo info = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }
            // The result is not checked; if the read fails, the TryGetValue below simply returns
            // null.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }
    //非公开方法只获取内存中的数据 不会从文件中查找数据 以达到优化加载速度的目的
    private CrazyOpenBoxCfg _GetCrazyOpenBoxCfg(UInt32 key)
    {
        CrazyOpenBoxCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }
    /// <summary>
    /// May trigger a full load; the live dictionary is returned, so callers share it with this
    /// table.
    /// </summary>
    public SortedDictionary<UInt32, CrazyOpenBoxCfg> GetAllCrazyOpenBoxCfg()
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
    /// 如果表格中不存在Abstract，则返回当前已加载的配置的数量
    /// 否则，返回表格中的配置数量（这样获取表格的数量时就不需要全部加载表格内容了）
    /// </summary>
    public UInt32 GetCount()
    {
        // Text tables always take this path, even when HasTableAbstract is set, because an index
        // exists only in binary files.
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
        // The indexed count comes from the index alone, without reading any records.
        if(!_LoadTableAbstract())
        {
            return 0;
        }
        return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }
    public System.Boolean HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }
    public String GetFileName()
    {
        return m_strFileName;
    }
    public String GetRealFileName()
    {
        return m_strRealFileName;
    }
    #region TableAbstract
    /// <summary>
    /// Reads one record's bytes at the data start plus the record's offset and decodes the key and
    /// value stored there.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if(null == m_oTableAbstract)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        var value = new TableAbstractOffsetInfo();
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out value))
        {
            return false;
        }
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(value.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(m_oTableAbstract.m_dwBeginDataOffset + value.m_dwOffset),
                os.Data(), 0, (Int32)value.m_dwSize) != value.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }           
            CrazyOpenBoxCfg cfg = new CrazyOpenBoxCfg();
            // The stored key overwrites oKey, so the map entry uses the key read from the file.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath,oKey);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns true at once if the index is already loaded. Text tables, a cleared flag or an empty
    /// path return false without opening anything.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if(null != m_oTableAbstract)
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
            // On success the stream stays open for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }
            UInt32 dwBegin = 0;
            CrazyOpenBoxTableAbstract oTableAbstract = new CrazyOpenBoxTableAbstract();
            os.Clear();
            os.Resize(sizeof(UInt32));
            // The first 4 bytes hold the length of the index body that follows.
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwBegin, os.Data(), 0, sizeof(UInt32)) != sizeof(UInt32))
            {
                CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }      
            UInt32 dwLength = 0;
            os.UnMarshal(ref dwLength);
            os.Clear();
            // The body is the data start offset followed by key, offset and size triplets until it
            // ends.
            os.Resize(dwLength);
            if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwBegin + sizeof(UInt32), os.Data(), 0, (Int32)dwLength) != dwLength)
            {
                CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }          
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt32 dwKey = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                // A key repeated in the index makes Add throw, which the catch below turns into a
                // failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, value);
            }
            m_oTableAbstract = oTableAbstract;                        
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("CrazyOpenBoxTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Releases the stream through the reader; records already in m_oMapCfg remain available.
    /// </summary>
    public void UnInit()
    {
        if(m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
    #endregion
}
