/*
 * Loads unlock-feature configs keyed by uint ID from either a tab-separated text file or a binary
 * octets file, and can write a text-loaded table back out as binary. Load stores the reader, name
 * and format; RealLoad either reads every record at once or, for binary files when the static
 * HasTableAbstract flag is on, a header of per-key offsets is read first and GetUnlockFeatureCfg
 * then pulls single records from the still-open stream. Each load first tries the configured file
 * name and then a variant with the table manager's suffix inserted. All binary work reuses the
 * table manager's shared stream, cleared before each use, and UnInit closes the stream kept open
 * for on-demand reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
using System.IO;

//开放功能配置表
public class UnlockFeatureTable
{
    /// <summary>
    /// Supplies the shared scratch octets stream and the file-name suffix; set by Load, which must
    /// run before any other member.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;           //Table的路径文件名
    /// <summary>
    /// File name that actually loaded, either m_strFileName or its suffixed variant;
    /// CreateOctetsFile writes beside it.
    /// </summary>
    private string m_strRealFileName;       //真实Table路径文件名
    /// <summary>
    /// True once the whole table is in m_oMapCfg; later _RealLoad calls then return at once.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Chooses tab-text parsing over binary octets; only binary files can carry the offset header.
    /// </summary>
    private bool m_bIsTabFile;
    /// <summary>
    /// Cache of loaded records, sorted by ID so binary output writes keys in ascending order.
    /// </summary>
    private SortedDictionary<uint, UnlockFeatureCfg> m_oMapCfg = new SortedDictionary<uint, UnlockFeatureCfg>();

    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// later.
    /// </summary>
    private FileStream m_oFileStream;                                         //打开的文件流
    /// <summary>
    /// Header read once; non-null makes later header loads return immediately.
    /// </summary>
    private UnlockFeatureTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Process-wide switch: when true, binary files are written and read with the offset header
    /// that allows per-key loading.
    /// </summary>
    public static bool HasTableAbstract = false;

    //开始读取文件头
    private bool _LoadTableAbstract()
    {
        // Tries the configured name first, then the suffixed variant built below.
        if (_RealLoadTableAbstract(m_strFileName))              //直接读取表头
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else if (true)                                          //处理 文件名为非 XXX_C 的文件名
        {
            string strRealFileName = "";
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)                                      //限制文件名一定要有后缀
            {
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos2 >= 0)
                    {
                        nPos = nPos2;
                    }
                }
                // Example with suffix "C": "unlock.txt" gives "unlock_C.txt"; "unlock.txt.bytes"
                // gives "unlock_C.txt.bytes" because a ".bytes" ending moves the insertion point
                // to the earlier dot; "unlock.bytes" gives "unlock_C.bytes".
                strRealFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                // With no dot at all, "unlock" gives "unlock_C".
                strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strRealFileName))
            {
                m_strRealFileName = strRealFileName;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Same two-name fallback as _LoadTableAbstract but for a full load; records the name that
    /// succeeded so CreateOctetsFile and per-key reads use it.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else if (true)											//处理 文件名为非 XXX_C 的文件名
        {
            string strRealFileName = "";
            int nPos = m_strFileName.LastIndexOf('.');
            if (nPos >= 0)                                      //限制文件名一定要有后缀
            {
                if (m_strFileName.Substring(nPos + 1) == "bytes")
                {
                    int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                    if (nPos2 >= 0)
                    {
                        nPos = nPos2;
                    }
                }
                strRealFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
            }
            else
            {
                strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strRealFileName))
            {
                m_strRealFileName = strRealFileName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Appends a one-line summary only after a header has been read; there Total is the number of
    /// keys in the file and Loaded the number cached so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null) return;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }
    public bool _RealLoad(string strFileName)
    {
        // A table already loaded returns true, so repeated calls read nothing and a name passed
        // later is ignored.
        if (m_bRealLoad == true)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        if (!m_bIsTabFile)
        {//从octets文件加载
            if (!HasTableAbstract)
            {//加载全部数据
                // Full binary load: the whole file goes into the shared stream and is unmarshalled
                // straight into the map.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                //加载文件
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {//加载部分数据
                try
                {
                    // Header mode still reads every record here: the header gives the data start,
                    // and everything from there to end of file is read in one block.
                    if (!_RealLoadTableAbstract(strFileName)) return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Example: a 132-byte file whose header says records begin at 32 gives a
                    // 100-byte read starting at offset 32.
                    uint dwOffset = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwOffset);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwOffset) != dwOffset)
                    {
                        CLogProcessor.Instance().LOG_CRI("UnlockFeatureTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is a key followed by its config; keys already cached by earlier
                    // per-key reads keep their existing object.
                    while (!os.eos())
                    {
                        uint Key = 0;
                        UnlockFeatureCfg pCfg = new UnlockFeatureCfg();
                        os.UnMarshal(ref Key);
                        os.UnMarshal(pCfg);
                        if (!m_oMapCfg.ContainsKey(Key))
                        {
                            m_oMapCfg.Add(Key, pCfg);
                        }
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed once every record is in memory, since no per-key read will need
            // it.
            if (m_oFileStream != null) m_oFileStream.Close();
            m_bRealLoad = true;
        }
        else
        {//从Tab文件加载
            // Tab branch: an empty or unreadable file counts as failure, not as an empty table.
            string fullText = m_pFileReader.ReadFile(strFileName);
            if (fullText == null || fullText.Equals(string.Empty))
            {
                return false;
            }
            TxtTabFile oTabFile = new TxtTabFile(false);
            if (!oTabFile.LoadContent(fullText))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            uint dwLastID = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); ++i)
            {
                string strID;
                oTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strID);
                uint dwID = 0;
                oTabFile.GetUInt32(i, "ID", 0, out dwID);
                //!如果读取到了表的末尾，就退出
                if (strID == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                UnlockFeatureCfg pCfg = null;
                // A row starts a new record only on the first row or when its ID cell is non-empty
                // and differs from the previous record's ID; other rows are treated as
                // continuation lines and contribute no fields.
                if ((strID != "" && dwLastID != dwID) || i == 0)
                {
                    // A repeated ID on non-consecutive rows fails the whole load; the logged line
                    // number is the row index plus 3.
                    if (_GetUnlockFeatureCfg(dwID) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwID);
                        return false;
                    }
                    pCfg = new UnlockFeatureCfg();
                    pCfg.m_dwID = dwID;
                    oTabFile.GetUtf16String(i, "Title", "", out pCfg.m_strTitle);
                    oTabFile.GetUtf16String(i, "Description", "", out pCfg.m_strDescription);

                    String strUnlockType;
                    // An empty cell falls back to the given default name; a name that is not an
                    // enum member is swallowed, leaving the field as the new config object holds
                    // it.
                    oTabFile.GetUtf16StringWithoutEmpty(i, "UnlockType", "Feature", out strUnlockType);
                    try
                    {
                        pCfg.m_eUnlockType = (EUnlockFeatureType)Enum.Parse(typeof(EUnlockFeatureType), strUnlockType);
                    }
                    catch (Exception e)
                    { }

                    String strFeatureType;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "FeatureType", "FEATURE_MERIDIAN", out strFeatureType);
                    try
                    {
                        pCfg.m_eFeatureType = (EOpenFeature)Enum.Parse(typeof(EOpenFeature), strFeatureType);
                    }
                    catch (Exception e)
                    { }

                    oTabFile.GetInt32(i, "Param1", 0, out pCfg.m_nParam1);
                    oTabFile.GetInt32(i, "Param2", 0, out pCfg.m_nParam2);
                    oTabFile.GetInt32(i, "Param3", 0, out pCfg.m_nParam3);
                    oTabFile.GetUInt32(i, "DropID", 0, out pCfg.m_dwDropID);
                    oTabFile.GetUInt32(i, "ShowID", 0, out pCfg.m_dwShowID);
                    m_oMapCfg[pCfg.m_dwID] = pCfg;
                }
                else
                {
                    // Continuation row: keeps the previous ID so dwLastID stays unchanged.
                    dwID = dwLastID;
                }

                // Reads back the record just stored or the previous one, so pCfg is non-null here
                // on both paths.
                pCfg = _GetUnlockFeatureCfg(dwID);
                dwLastID = pCfg.m_dwID;
            }
            m_bRealLoad = true;
        }

        return true;
    }
    /// <summary>
    /// Only stores settings; with bRealLoad false nothing is read until a getter needs data. Tab
    /// format is the default.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad == true ? RealLoad() : true;
    }
    /// <summary>
    /// Converts a tab-loaded table to binary, so it refuses binary sources and forces a full load
    /// first.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;

        if (m_bRealLoad != true)
        {//为了保证tab文件是加载过的
            if (!RealLoad())
            {
                return false;
            }
        }
        //----------------------------
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            //输出文件
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            UnlockFeatureTableAbstract pTableAbstract = new UnlockFeatureTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;  //打开的数据表文件
            foreach (KeyValuePair<uint, UnlockFeatureCfg> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the record block, not the file; readers add
                // m_dwBeginDataOffset.
                pInfo.m_dwOffset = os.Size();

                os.Marshal(kv.Key);
                os.Marshal(kv.Value);
                pInfo.m_dwSize = os.Size() - pInfo.m_dwOffset;

                pTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = pInfo;
            }

            //写文件
            {
                // Header layout: a uint holding the header byte count after itself, a uint holding
                // the absolute offset where records begin, then key, offset and size per record,
                // followed by the record block.
                COctetsStream osAbstract = new COctetsStream();
                {
                    uint dwTemp = 0;
                    osAbstract.Marshal(dwTemp);
                    uint dwPosBegin = osAbstract.Size();
                    osAbstract.Marshal(dwTemp);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kv in pTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osAbstract.Marshal(kv.Key);
                        osAbstract.Marshal(kv.Value.m_dwOffset);
                        osAbstract.Marshal(kv.Value.m_dwSize);
                    }
                    // Backfills both placeholders. With two records and 4-byte uints the header is
                    // 4 + 4 + 2×12 = 32 bytes, so the first field becomes 28 and the second 32,
                    // matching how _RealLoadTableAbstract reads 4 bytes and then 28.
                    osAbstract.Set(dwPosBegin - 4, osAbstract.Size() - dwPosBegin);
                    osAbstract.Set(dwPosBegin, osAbstract.Size());

                    osAbstract.PushBack(os.Data(), os.Size());
                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Cache hits return at once; a key that cannot be found by any path returns null.
    /// </summary>
    public UnlockFeatureCfg GetUnlockFeatureCfg(uint key)
    {
        UnlockFeatureCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null) return pCfg;
        }
        // Text files and header-less binary files load the whole table on the first miss; a key
        // still absent afterwards returns null.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (m_bRealLoad != true)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Header mode reads only the requested record, after confirming the header lists the
            // key.
            if (!_LoadTableAbstract()) return null;
            TableAbstractOffsetInfo pInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    private UnlockFeatureCfg _GetUnlockFeatureCfg(uint key)
    {
        UnlockFeatureCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Forces a full load even in header mode and returns the cache map itself, so changes made by
    /// callers affect later lookups.
    /// </summary>
    public SortedDictionary<uint, UnlockFeatureCfg> GetAllUnlockFeatureCfg()
    {
        if (m_bRealLoad != true)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In header mode counts the keys listed in the header without reading any records.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (m_bRealLoad != true)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract()) return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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

    //!从文件中读取对应的某一行。
    //!成功返回true
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        // Needs the header and m_oFileStream set up by _RealLoadTableAbstract.
        if (m_oTableAbstract == null) return false;

        if (m_oMapCfg.ContainsKey(oKey))
        {//已经读取过的数据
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
            // The record sits at the data start plus its relative offset; a short read fails.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), os.Data(), 0, (int)pInfo.m_dwSize) != pInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            UnlockFeatureCfg pCfg = new UnlockFeatureCfg();

            // The key stored in the record overwrites oKey before insertion.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pCfg);
            m_oMapCfg.Add(oKey, pCfg);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    //读取表头
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is read at most once; later calls return true whatever path they pass.
        if (m_oTableAbstract != null) return true;
        if (!HasTableAbstract)
        {//未启用
            return false;
        }
        if (m_bIsTabFile)
        {//Tab文件不支持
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
            //打开文件
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwOffset = 0;
            UnlockFeatureTableAbstract pTableAbstract = new UnlockFeatureTableAbstract();
            {//读取表头对象大小
                os.Clear();
                // The first field is 4 bytes: the length of the rest of the header.
                os.Resize(4);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                uint dwSize = 0;
                os.UnMarshal(ref dwSize);

                //读取所有数据
                os.Clear();
                os.Resize(dwSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwSize) != dwSize)
                {
                    CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
                // Remaining header bytes are key, offset and size triples until the stream ends.
                while (!os.eos())
                {
                    uint k = 0;
                    TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref k);
                    os.UnMarshal(ref pInfo.m_dwOffset);
                    os.UnMarshal(ref pInfo.m_dwSize);
                    pTableAbstract.m_oMapKey2OffsetInfo.Add(k, pInfo);
                }
                m_oTableAbstract = pTableAbstract;
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; a second call does nothing because the
    /// field is nulled.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public UnlockFeatureTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// In-memory form of the binary header; map offsets are relative to m_dwBeginDataOffset and
    /// each size covers the key plus its config.
    /// </summary>
    public class UnlockFeatureTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;                             //第一个对象数据的开始偏移位置，在次之前都是 TableAbstract 数据
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
}
