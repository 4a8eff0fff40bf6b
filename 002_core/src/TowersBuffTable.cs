/*
 * Loads tower buff settings keyed by EAttribute into a sorted map, from a tab-separated text table
 * or from a binary octets file, and can write a loaded text table back out as a binary ".bytes"
 * file. Loading is lazy: Load only stores the table manager, reader and file name unless told to
 * load now, and the getters call RealLoad on first use. When the static HasTableAbstract flag is
 * set and the file is binary, an index header mapping each key to an offset and size is read
 * first, the file handle stays open, and GetTowersBuffConf reads single records on demand, so
 * UnInit must be called to release the handle. Both load paths try the given name first and then a
 * name with the table manager's suffix inserted. The shared m_oTableMgr.os stream is cleared and
 * reused by every read and write here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class TowersBuffTable
{
    /// <summary>
    /// Reads only the index header, trying m_strFileName and then the suffixed name, and records
    /// the path that worked in m_strRealFileName so that per-key reads and CreateOctetsFile use it.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strAbstractFilePath = "";
        // Builds the suffixed name: with suffix "x", "a.txt" gives "a_x.txt", "a.txt.bytes" uses
        // the second-to-last dot and gives "a_x.txt.bytes", "a.bytes" has no earlier dot and gives
        // "a_x.bytes", and "a" gives "a_x".
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos1 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos1 >= 0)
                {
                    nPos = nPos1;
                }
            }

            strAbstractFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strAbstractFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strAbstractFilePath))
        {
            m_strRealFileName = strAbstractFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract; whichever path loads
    /// becomes m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strAbstractFilePath = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos1 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos1 >= 0)
                {
                    nPos = nPos1;
                }
            }

            strAbstractFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strAbstractFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strAbstractFilePath))
        {
            m_strRealFileName = strAbstractFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Prints nothing until an index header has been read; with the index, Total is the number of
    /// indexed keys and Loaded is how many records have been fetched so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;

        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
    }

    /// <summary>
    /// Returns at once after a successful full load, and otherwise handles three formats: binary
    /// without an index, binary with an index, and text.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Without an index, the whole map is unmarshalled in one call, matching the single
                // Marshal of m_oMapCfg in CreateOctetsFile.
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
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("TowersBuffTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // The header must come first because it opens m_oFileStream and supplies
                    // m_dwBeginDataOffset; the record data runs from that offset to the end of the
                    // file.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // For example, a 1000-byte file with the data beginning at offset 120 gives
                    // 880 bytes to read in one go.
                    uint uiLen = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(uiLen);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)uiLen) != uiLen)
                    {
                        CLogProcessor.Instance().LOG_CRI("TowersBuffTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are stored back to back as a key followed by its settings; a key
                    // already in the map, from a duplicate or an earlier per-key read, keeps its
                    // existing entry.
                    while (!os.eos())
                    {
                        EAttribute keyType = EAttribute.ATTR_LEVEL;
                        TowersBuffConf tempTowersBuffConf = new TowersBuffConf();

                        os.UnMarshal(ref keyType);
                        os.UnMarshal(tempTowersBuffConf);

                        if (!m_oMapCfg.ContainsKey(keyType))
                        {
                            m_oMapCfg.Add(keyType, tempTowersBuffConf);
                        }
                    }
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Every record is now in memory, so the handle opened by the header read is no longer
            // needed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // 读取文件
        string strContent = m_pFileReader.ReadFile(strFileName);
        // A missing or empty text file counts as a failed load.
        if (strContent == null || strContent.Equals(string.Empty))
            return false;

        TxtTabFile TableFile = new TxtTabFile(false);
        if (!TableFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        // Holds the key of the row being continued, so a row with an empty Type belongs to the
        // previous entry instead of starting a new one.
        EAttribute currkey = EAttribute.ATTR_LEVEL;

        for (int i = 0; i < TableFile.GetRowCount(); i++)
        {
            string strType;
            // A Type that does not parse as an EAttribute leaves keyType at ATTR_LEVEL.
            TableFile.GetUtf16StringWithoutEmpty(i, "Type", "", out strType);

            EAttribute keyType = EAttribute.ATTR_LEVEL;
            if (strType != "")
                try { keyType = (EAttribute)Enum.Parse(typeof(EAttribute), strType); }
                catch (Exception) { }

            // 如果读到空的一行，就返回成功
            if (strType == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            TowersBuffConf pCfg = null;
            // A new entry starts on the first row or on a non-empty Type that differs from the
            // previous key; rows with Types A, empty, B create A, continue A, then create B.
            // Adjacent rows with the same Type count as continuation, while a key that reappears
            // later makes the whole load fail.
            if ((strType != "" && currkey != keyType) || i == 0)
            {
                if (_GetTowersBuffConf(keyType) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TowersBuffTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, keyType);
                    return false;
                }

                // 如果键值还没有配置
                pCfg = new TowersBuffConf();
                pCfg.m_eType = keyType;

                // Missing columns fall back to an empty name, false and zero star counts.
                TableFile.GetUtf16String(i, "Name", "", out pCfg.m_strName);
                TableFile.GetBoolean(i, "IsMainAttr", false, out pCfg.m_bIsMainAttr);
                TableFile.GetInt32(i, "ThreeStars", 0, out pCfg.m_nThreeStars);
                TableFile.GetInt32(i, "SixStars", 0, out pCfg.m_nSixStars);
                TableFile.GetInt32(i, "NineStars", 0, out pCfg.m_nNineStars);

                m_oMapCfg[pCfg.m_eType] = pCfg;
            }
            else
            {
                // Continuation rows read no columns; they only carry the current key forward.
                keyType = currkey;
            }

            // The entry is looked up again so that the remembered key is taken from the stored
            // settings.
            pCfg = _GetTowersBuffConf(keyType);
            // 记下key
            currkey = pCfg.m_eType;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read and the call succeeds, leaving the first getter to
    /// trigger the load; bIsTabFile picks text parsing over binary.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (!bRealLoad)
            return true;

        return RealLoad();
    }

    /// <summary>
    /// Converts a loaded text table into binary, written next to the real file name with ".bytes"
    /// appended; the layout follows HasTableAbstract at write time, so it must be set the same way
    /// when the file is read back.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            TowersBuffTableAbstract oTableAbstract = new TowersBuffTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream fs = null;

            // Each record is written as key then settings, and its offset from the start of the
            // data section and its length are noted; for example, a first record of 30 bytes gets
            // offset 0 and the next gets offset 30.
            foreach (KeyValuePair<EAttribute, TowersBuffConf> oKeyValuePair in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                oOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(oKeyValuePair.Key);
                os.Marshal(oKeyValuePair.Value);
                oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[oKeyValuePair.Key] = oOffsetInfo;
            }

            COctetsStream osAbstract = new COctetsStream();

            // Two zero placeholders are written, a header length and a data start offset, and both
            // are patched once the header size is known.
            UInt32 total_len = 0;
            osAbstract.Marshal(total_len);

            UInt32 nCountPos = osAbstract.Size();

            osAbstract.Marshal(total_len);

            foreach (KeyValuePair<EAttribute, TableAbstractOffsetInfo> oKeyValuePair in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                osAbstract.Marshal(oKeyValuePair.Key);
                osAbstract.Marshal(oKeyValuePair.Value.m_dwOffset);
                osAbstract.Marshal(oKeyValuePair.Value.m_dwSize);
            }

            // The first field counts the header bytes after itself, and the second is the absolute
            // position where the records begin; for a 40-byte header they are 36 and 40, matching
            // the reader, which reads 4 bytes and then that many bytes starting at offset 4.
            osAbstract.Set(nCountPos - 4, osAbstract.Size() - nCountPos);
            osAbstract.Set(nCountPos, osAbstract.Size());

            // The records follow the header directly, so the data start plus a record offset gives
            // its position in the file.
            osAbstract.PushBack(os.Data(), os.Size());


            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
            fs.Flush();
            fs.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry first; in text or non-indexed mode a full load fills the map, while
    /// in indexed mode only the header and the requested record are read, and a key missing from
    /// the index returns null without reading any data.
    /// </summary>
    public TowersBuffConf GetTowersBuffConf(EAttribute key)
    {
        TowersBuffConf pCfg = null;

        // 如果已经载入
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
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

            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }

            // The result is ignored; if the read fails, the lookup below finds nothing and returns
            // null.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);

        return pCfg;
    }

    /// <summary>
    /// Looks only at the map and never triggers a load; the text parser uses it to detect repeated
    /// keys.
    /// </summary>
    private TowersBuffConf _GetTowersBuffConf(EAttribute key)
    {
        TowersBuffConf pCfg = null;

        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }

        return pCfg;
    }

    /// <summary>
    /// Returns the internal map itself, so changes made by the caller alter this table; in indexed
    /// mode this reads every record.
    /// </summary>
    public SortedDictionary<EAttribute, TowersBuffConf> GetAllTowersBuffConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the keys are counted from the header without loading any records;
    /// otherwise a full load is done and the map entries are counted.
    /// </summary>
    public UInt32 GetCount()
    {        
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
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
    /// Needs the header and its open handle; reads m_dwSize bytes at the data start plus the record
    /// offset, for example bytes 70 to 94 for data start 40, offset 30 and size 25.
    /// </summary>
    bool _ReadLoadByKey(string strFilePath, EAttribute oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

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
                CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            TowersBuffConf Cfg = new TowersBuffConf();

            os.UnMarshal(ref oKey);
            os.UnMarshal(Cfg);
            m_oMapCfg.Add(oKey, Cfg);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Static, so it is shared by every table instance and selects the indexed binary layout for
    /// both reading and writing.
    /// </summary>
    static public bool HasTableAbstract = false;

    /// <summary>
    /// Reads the header once per instance and is refused in text mode, with the flag off, or for an
    /// empty path.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
    {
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            // On success the handle stays open in m_oFileStream for later per-key reads.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwOffset = 0;

            TowersBuffTableAbstract oTableAbstract = new TowersBuffTableAbstract();

            os.Clear();
            os.Resize(4);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 dwTotalLen = 0;
            os.UnMarshal(ref dwTotalLen);

            os.Clear();
            os.Resize(dwTotalLen);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwTotalLen) != dwTotalLen)
            {
                CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // The rest of the header buffer holds key, offset and size triples until it is used
            // up.
            while (!os.eos())
            {
                EAttribute keyType = EAttribute.ATTR_LEVEL;

                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref keyType);
                os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oOffsetInfo.m_dwSize);

                oTableAbstract.m_oMapKey2OffsetInfo.Add(keyType, oOffsetInfo);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    // 最后需要关闭文件句柄
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// The begin offset is an absolute file position, while each entry's offset is relative to it;
    /// entries are sorted by key.
    /// </summary>
    public class TowersBuffTableAbstract
    {
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<EAttribute, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EAttribute, TableAbstractOffsetInfo>();
    };

    public TowersBuffTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    private CTableMgr m_oTableMgr;

    /// <summary>
    /// Holds every entry loaded so far; because it is sorted by key, CreateOctetsFile writes
    /// records in key order.
    /// </summary>
    private SortedDictionary<EAttribute, TowersBuffConf> m_oMapCfg = new SortedDictionary<EAttribute, TowersBuffConf>();

    private string m_strFileName;
    /// <summary>
    /// The path that actually loaded, plain or suffixed; used as the base name of the generated
    /// ".bytes" file.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set only by a full load; per-key reads leave it false.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    private FileStream m_oFileStream;

    private TowersBuffTableAbstract m_oTableAbstract;
}
