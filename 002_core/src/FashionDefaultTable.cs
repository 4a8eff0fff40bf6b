/*
 * Loads FashionDefaultCfg records keyed by a uint hero ID into a sorted map, from either a
 * tab-separated text file or a binary octets file, and can write a loaded text table back out as a
 * binary file. Load records the manager, reader and file name, and may call RealLoad at once.
 * RealLoad tries the given name first, then a name with the manager's suffix inserted before the
 * extension. When the static HasTableAbstract flag is set, binary files start with a key index, so
 * single records are read on demand through one FileStream kept open until UnInit. Binary decoding
 * and encoding reuse the manager's shared os stream and clear it before each use.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public partial class FashionDefaultTable
{
    public FashionDefaultTable()
    {
    }
    
    //初始化功能
    //strFileName   文件名
    //oReader       文件读取器
    //bRealLoad     是否在初始化时直接加载文件的内容
    public bool Load( CTableMgr oTableMgr,
                    IFileReader pFileReader,
                    string strFileName,
                    bool bRealLoad,
                    bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // When bRealLoad is false nothing is read here; later lookups, GetAllFashionDefaultCfg or
        // GetCount trigger loading on demand.
        return bRealLoad ? RealLoad() : true;
    }

    //reload配置文件
    private bool _LoadTableAbstract()
    {
        //客户端的话TableManager是不知道是什么平台的，所以两种路径都试一下
        do
        {
            // The plain name is tried first; on success it becomes m_strRealFileName, which
            // _ReadLoadByKey later receives for its log messages.
            if (_RealLoadTableAbstract(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                break;
            }

            string strFileName = "";
            // Builds the suffixed fallback name. With a suffix of ab, fashion.txt becomes
            // fashion_ab.txt and fashion becomes fashion_ab. For fashion.ios.bytes the dot before
            // ios is used instead, giving fashion_ab.ios.bytes.
            int nPointPos = m_strFileName.LastIndexOf('.');
            if (nPointPos >= 0)
            {
                //hack format: [name].ios.bytes
                if (m_strFileName.Substring(nPointPos + 1) == "bytes")
                {
                    int nExPointPos = m_strFileName.Substring(0, nPointPos).LastIndexOf('.');
                    if (nExPointPos >= 0)
                    {
                        nPointPos = nExPointPos;
                    }
                }

                strFileName = m_strFileName.Substring(0, nPointPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointPos);
            }
            else
            {
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strFileName))
            {
                m_strRealFileName = strFileName;
                break;
            }

            // Both names failed. The do/while(false) only lets the successful branches break out
            // to the shared return true.
            return false;
        } while (false);

        return true;
    }
    //从文件读取内容
    public bool RealLoad()
    {
        //客户端的话TableManager是不知道是什么平台的，所以两种路径都试一下
        do
        {
            // Uses the same name fallback as _LoadTableAbstract, but each attempt goes through
            // _RealLoad, which decodes the whole file into m_oMapCfg.
            if (_RealLoad(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                break;
            }

            string strFileName = "";
            int nPointPos = m_strFileName.LastIndexOf('.');
            if (nPointPos >= 0)
            {
                //hack format: [name].ios.bytes
                if (m_strFileName.Substring(nPointPos + 1) == "bytes")
                {
                    int nExPointPos = m_strFileName.Substring(0, nPointPos).LastIndexOf('.');
                    if (nExPointPos >= 0)
                    {
                        nPointPos = nExPointPos;
                    }
                }

                strFileName = m_strFileName.Substring(0, nPointPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointPos);
            }
            else
            {
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strFileName))
            {
                m_strRealFileName = strFileName;
                break;
            }

            return false;
        } while (false);

        return true;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Nothing is appended until an index has been loaded, so text tables and unindexed binary
        // tables add no line.
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total counts the keys in the index and Loaded counts the records decoded so far,
            // which shows how much on-demand loading has happened.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        // After one successful full load, further calls return at once, so the suffixed name is
        // never tried once the plain name has worked.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }
        
        // Binary path. Without an index the file is one marshalled map; with one, everything after
        // the index is decoded record by record.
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
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The index must be loaded first, because it supplies m_dwBeginDataOffset and
                    // opens m_oFileStream.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // The record block runs from the data start to the end of the file. For
                    // example, a 1000-byte file whose data starts at 32 gives 968 bytes to read.
                    uint dwFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();
                    os.Resize(dwFileSize);
                    if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwFileSize) != dwFileSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("FashionDefaultTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Each record is a key followed by a cfg, in the layout CreateOctetsFile
                    // writes. When a key repeats, the first record is kept and later ones are
                    // dropped without error.
                    while (!os.eos())
                    {
                        uint dwKey = 0;
                        FashionDefaultCfg pFashionDefaultCfg = new FashionDefaultCfg();
                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(pFashionDefaultCfg);
                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey, pFashionDefaultCfg);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // After a full load every record is in the map, so the stream used for per-key reads
            // is closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;

            return true;
        }

        // Text path. An empty or unread file returns false, which makes RealLoad go on to the
        // suffixed name.
        string strContent = m_pFileReader.ReadFile(strFileName);

        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oReader = new TxtTabFile(false);

        if (!oReader.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        UInt32 dwLastValue = 0;

        // Rows are grouped by HeroID. A row with a new non-empty key starts a record; a row whose
        // key cell is empty continues the record before it.
        for (int i = 0; i < oReader.GetRowCount(); i++)
        {
            string strKeyRow;
            oReader.GetUtf16StringWithoutEmpty(i, "HeroID", "", out strKeyRow);

            UInt32 dwKey = 0;
            oReader.GetUInt32(i, "HeroID", 0, out dwKey);

            // An empty key in the first row means the table has no records, and this counts as a
            // successful empty load.
            if (strKeyRow == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            
            FashionDefaultCfg pFashionDefaultCfg = null;

            // Row 0 always starts a record, even though its key may equal the initial dwLastValue
            // of 0. Keys 5,5 on adjacent rows merge into one record. Keys 5,7,5 reach the
            // duplicate check on the third row and fail.
            if ((strKeyRow != "" && dwLastValue != dwKey) || i == 0)
            { 
                // A repeated, non-adjacent key aborts the load with false. Rows already parsed
                // stay in the map, and m_bRealLoad stays false.
                if (_GetFashionDefaultCfg(dwKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);

                    return false;
                }
            
                pFashionDefaultCfg = new FashionDefaultCfg();

                pFashionDefaultCfg.m_dwHeroID = dwKey;
                oReader.GetUInt32(i, "FashionID", 0, out pFashionDefaultCfg.m_dwFashionID);
                // Beyond the key only FashionID is read. The map is keyed by HeroID.
                m_oMapCfg[pFashionDefaultCfg.m_dwHeroID] = pFashionDefaultCfg;
            }
            else
            {
                // A continuation row reuses the previous key, so the lookup below finds the record
                // started earlier.
                dwKey = dwLastValue;
            }
            
            pFashionDefaultCfg = _GetFashionDefaultCfg(dwKey);
            dwLastValue = pFashionDefaultCfg.m_dwHeroID;
        }

        m_bRealLoad = true;

        return true;
    }

    public bool CreateOctetsFile()
    {
        // Only text tables are converted. The output name is the real name plus .bytes, so
        // fashion.txt becomes fashion.txt.bytes.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // Without an index the map is written as a single block, which the unindexed binary branch
        // of _RealLoad reads back with one UnMarshal.
        if (!HasTableAbstract)
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();

            oStream.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            FashionDefaultTableAbstract pFashionDefaultTableAbstract = new FashionDefaultTableAbstract();

            COctetsStream pKeyValueStream = m_oTableMgr.os;
            pKeyValueStream.Clear();
            FileStream fs = null;
            // Records are marshalled in ascending key order from the sorted map. The offset and
            // size of each record within this data block go into the index.
            foreach (KeyValuePair<uint, FashionDefaultCfg> key in m_oMapCfg)
            {
                TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
                pOffsetInfo.m_dwOffset = pKeyValueStream.Size();
                pKeyValueStream.Marshal(key.Key);
                pKeyValueStream.Marshal(key.Value);
                pOffsetInfo.m_dwSize = pKeyValueStream.Size() - pOffsetInfo.m_dwOffset;
                pFashionDefaultTableAbstract.m_oMapKey2OffsetInfo[key.Key] = pOffsetInfo;
            }

            // 大小
            COctetsStream oRealStream = new COctetsStream();
            {
                // File layout: a uint index size, then the index (a uint data start followed by
                // key, offset, size triples), then the record data. Both leading uints are written
                // as zero and patched once the triples are written.
                uint dwSizeIndex = 0;
                oRealStream.Marshal(dwSizeIndex);

                {
                    uint dwAbstractBufferBegin = oRealStream.Size();
                    oRealStream.Marshal(dwSizeIndex);

                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> pair in pFashionDefaultTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oRealStream.Marshal(pair.Key);
                        oRealStream.Marshal(pair.Value.m_dwOffset);
                        oRealStream.Marshal(pair.Value.m_dwSize);
                    }

                    // With two keys the stream is 4 + 4 + 2*12 = 32 bytes here. The first uint
                    // becomes 32 - 4 = 28, the index size. The second becomes 32, the absolute
                    // offset where record data begins.
                    oRealStream.Set(dwAbstractBufferBegin - 4, oRealStream.Size() - dwAbstractBufferBegin);
                    oRealStream.Set(dwAbstractBufferBegin, oRealStream.Size());

                    oRealStream.PushBack(pKeyValueStream.Data(), pKeyValueStream.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oRealStream.Data(), 0, (int)oRealStream.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }
    //取出指定的内容
    public FashionDefaultCfg GetFashionDefaultCfg(uint key)
    {
        FashionDefaultCfg value = null;

        // A cached record is returned directly. A stored null is treated as a miss.
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }

        // Text tables and unindexed binary tables load everything at once. An indexed binary table
        // loads only the requested record.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            //do not has value
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo pOffsetInfo = null;
            // A key missing from the index returns null without reading record data.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
            {
                return null;
            }

            // The result is not checked. If the read failed, the lookup below simply yields null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);

        return value;
    }


    private FashionDefaultCfg _GetFashionDefaultCfg(uint key)
    {
        // Pure lookup that never triggers loading. The text parser uses it to detect duplicate
        // keys.
        FashionDefaultCfg value = null;

        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }

        return value;
    }

    //获取所有内容
    public SortedDictionary<uint, FashionDefaultCfg> GetAllFashionDefaultCfg()
    {
	    // Forces a full load and returns the live map itself, so changes made by callers alter the
	    // table's contents.
	    if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
	    return m_oMapCfg;
    }

    public uint GetCount()
    {
        // For an indexed binary table the count comes from the index, without decoding any record.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            //do not has value
            if (!_LoadTableAbstract())
            {
                return 0;
            }
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    //取出文件名
    public string GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    // 加载指定Key的内容到缓冲区
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    { 
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // Records already decoded are not read again.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo pOffset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffset))
        {
            return false;
        }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pOffset.m_dwSize);
            // Reads at the data start plus the record's relative offset. With data starting at 32
            // and an offset of 10, reading begins at byte 42 for m_dwSize bytes.
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffset.m_dwOffset), os.Data(), 0, (int)pOffset.m_dwSize) != pOffset.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            FashionDefaultCfg pFashionDefaultCfg = new FashionDefaultCfg();

            // Each record stores its key before the cfg, so the key is decoded first to reach the
            // cfg bytes.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pFashionDefaultCfg);

            m_oMapCfg.Add(oKey, pFashionDefaultCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is loaded once. Later calls return true whatever strFilePath is passed.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (!HasTableAbstract)
        {
            return false;
        }

        // Indexes exist only for binary files, and only while the static HasTableAbstract flag is
        // on.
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
            
            // On success the stream stays open, so _ReadLoadByKey and the indexed branch of
            // _RealLoad can read from it later.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwBeginOffset = 0;

            FashionDefaultTableAbstract pFashionDefaultTableAbstract = new FashionDefaultTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the index size that CreateOctetsFile patched in.
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwAbstractSize = 0;
            os.UnMarshal(ref dwAbstractSize);

            os.Clear();
            os.Resize(dwAbstractSize);
            if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)dwAbstractSize) != dwAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The index block starts with the absolute data offset, followed by key, offset, size
            // triples up to the end of the block.
            os.UnMarshal(ref pFashionDefaultTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                uint dwKey = 0;
                TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref pOffsetInfo.m_dwOffset);
                os.UnMarshal(ref pOffsetInfo.m_dwSize);
                pFashionDefaultTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, pOffsetInfo);
            }
            m_oTableAbstract = pFashionDefaultTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FashionDefaultTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

	public void UnInit()
    {
        // Releases the stream opened by _RealLoadTableAbstract through the same reader, then
        // clears the field.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    private CTableMgr m_oTableMgr;
    //文件名
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either plain or suffixed. CreateOctetsFile uses it as the
    /// base for its output path.
    /// </summary>
    private string m_strRealFileName;
    //真实加载标记，false为未真实加载
    private bool m_bRealLoad;
    /// <summary>
    /// Chooses text parsing or binary decoding. Only Load sets it.
    /// </summary>
    private bool m_bIsTabFile;
    //FileReader
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened while loading the index and used for reads at absolute file offsets.
    /// </summary>
    private FileStream m_oFileStream;
    //主数据
    private SortedDictionary<uint, FashionDefaultCfg> m_oMapCfg = new SortedDictionary<uint, FashionDefaultCfg>();

    public FashionDefaultTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    private FashionDefaultTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so this one flag turns indexed binary files on or off for every FashionDefaultTable
    /// at once, and it affects how each later load reads its file.
    /// </summary>
    public static bool HasTableAbstract = false;
}

public partial class FashionDefaultTable
{
    /// <summary>
    /// In-memory form of the binary index: where record data begins, and each key's record offset
    /// and size relative to that point.
    /// </summary>
    public class FashionDefaultTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
} 
