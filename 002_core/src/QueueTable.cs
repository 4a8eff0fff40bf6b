/*
 * Loads a table of queue configurations keyed by a 16-bit ID, either by parsing a tab-separated
 * text file or by unmarshalling a binary file, and can write the binary form back out. Loading is
 * deferred until first access unless requested up front. When the static HasTableAbstract switch
 * is set, binary files begin with an index of key, offset and size triples. GetQueueCfg and
 * GetCount then read the index alone and fetch single records on demand through a file stream that
 * stays open until UnInit. All binary work goes through the table manager's shared COctetsStream,
 * which every method clears before use.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class QueueTable
{
    /// <summary>
    /// Holds every configuration loaded so far; in indexed mode it fills one key at a time, so it
    /// may hold only part of the table.
    /// </summary>
    private SortedDictionary<UInt16, QueueCfg> m_oMapCfg;


    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or the suffixed variant; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad returns true at once after that, so the table is
    /// never parsed twice.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek to single records;
    /// UnInit releases it.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    private QueueTableAbstract m_oTableAbstract;
    /// <summary>
    /// Process-wide switch shared by every QueueTable instance; it decides whether binary files
    /// carry a leading offset index.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Parsed index of an indexed binary file: where the record data begins and, per key, the
    /// record's offset and size relative to that start.
    /// </summary>
    public class QueueTableAbstract
    {
        public UInt32 m_dwBeginDataOffset = 0;
        public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo =
            new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
    }

    public QueueTable()
    {
        m_oMapCfg = new SortedDictionary<UInt16, QueueCfg>();
    }

    /// <summary>
    /// Tries the given name first, then the suffixed name; on success it records which name worked
    /// so later per-key reads use the same file.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        //先直接根据原文件名 看看是否能找到摘要文件  可能使用的是加密后的客户端也可以用
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //追加加密后的后缀结构
        string strRealTableFileName_D = "";
        // Builds the suffixed name by inserting "_" plus the manager's suffix before the
        // extension, or before the previous extension when the last one is "bytes". With suffix S,
        // "queue.txt.bytes" becomes "queue_S.txt.bytes", "queue.txt" becomes "queue_S.txt" and
        // "queue" becomes "queue_S".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int p = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (p >= 0)
                    nIndex = p;
            }
            strRealTableFileName_D = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                                     m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealTableFileName_D = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strRealTableFileName_D))
        {
            m_strRealFileName = strRealTableFileName_D;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract: plain name first, then the
    /// suffixed variant built by the same rule.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //加后缀
        string strRealTableFileName_D = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int p = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (p >= 0)
                    nIndex = p;
            }
            strRealTableFileName_D = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                                     m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealTableFileName_D = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRealTableFileName_D))
        {
            m_strRealFileName = strRealTableFileName_D;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one line per table to a profiling report; until the index has been read it writes
    /// nothing, so tables loaded without the index never appear.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
                      " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    /// <summary>
    /// Loads the whole table from one file name. Binary files are unmarshalled either as a whole
    /// map or as indexed records, and text files are parsed row by row. The text route is reached
    /// only when m_bIsTabFile is set.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        {
            if (!m_bIsTabFile)
            {
                if (!HasTableAbstract)
                {
                    // Without an index, the whole file is one marshalled dictionary.
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                        return false;
                    try
                    {
                        os.UnMarshal(m_oMapCfg);
                    }
                    catch (Exception e)
                    {
                        CLogProcessor.Instance().LOG_CRI("QueueTable::Load, Load file '{0}' fail, UnMarshal Error",
                                                  strFileName);
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        // In indexed mode the index must be read first, because it gives the byte
                        // offset where record data begins.
                        if (!_RealLoadTableAbstract(strFileName))
                            return false;

                        COctetsStream os = m_oTableMgr.os;
                        os.Clear();
                        // The data section runs from the begin offset to the end of the file. For
                        // example, a 500-byte file with data beginning at 120 gives 380 bytes to
                        // read.
                        UInt32 n32BinaryLen = (UInt32) m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                        os.Clear();
                        os.Resize(n32BinaryLen);
                        if (
                            m_pFileReader.ReadFile(m_oFileStream, (int) m_oTableAbstract.m_dwBeginDataOffset, os.Data(),
                                                   0, (int) n32BinaryLen) != n32BinaryLen)
                        {
                            CLogProcessor.Instance().LOG_CRI("QueueTableRoleTable::_RealLoad, Load file '{0}' fail",
                                                      strFileName);
                            return false;
                        }

                        // Records are stored back to back as key then value. A key that appears
                        // twice keeps its first value, and a key already fetched on demand is not
                        // overwritten.
                        while (!os.eos())
                        {
                            UInt16 oKey = 0;
                            QueueCfg pValue = new QueueCfg();
                            os.UnMarshal(ref oKey);
                            os.UnMarshal(pValue);

                            if (!m_oMapCfg.ContainsKey(oKey))
                                m_oMapCfg.Add(oKey, pValue);
                        }
                    }
                    catch (Exception e)
                    {
                        CLogProcessor.Instance().LOG_CRI(
                            "QueueTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",
                            strFileName);
                        return false;
                    }
                }

                // The stream is closed here but the field is not cleared, so UnInit will still
                // hand it to CloseFile later.
                if (m_oFileStream != null)
                    m_oFileStream.Close();

                m_bRealLoad = true;

                return true;
            }

            string strContent = m_pFileReader.ReadFile(strFileName);
            // An empty or unreadable text file counts as a failure, not as an empty table.
            if (strContent == null || strContent.Equals(string.Empty))
                return false;

            TxtTabFile pTxtTabFile = new TxtTabFile(false);
            if (!pTxtTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // wKey carries the ID of the entry currently being built, so rows without a new ID can
            // be treated as continuations of it.
            UInt16 wKey = 0, usQueueCfgID = 0;
            for (int i = 0; i < (int) pTxtTabFile.GetRowCount(); i++)
            {
                string strQueueCfgID;
                pTxtTabFile.GetUtf16StringWithoutEmpty(i, "QueueCfgID", "", out strQueueCfgID);
                usQueueCfgID = 0;
                pTxtTabFile.GetUInt16(i, "QueueCfgID", 0, out usQueueCfgID);
                // An empty ID in the very first row means the table has no entries; this counts as
                // a successful load.
                if (strQueueCfgID == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                QueueCfg pQueueCfg = null;
                // A new entry starts on the first row, or on any row whose ID cell is filled and
                // differs from the previous entry's ID. With IDs 5, blank, 5, 7, entries 5 and 7
                // are created and the middle two rows attach to 5 without reading any further
                // columns. A filled ID that repeats a non-adjacent entry is rejected as a
                // duplicate.
                if ((strQueueCfgID != "" && wKey != usQueueCfgID) || i == 0)
                {
                    pQueueCfg = _GetQueueCfg(usQueueCfgID);
                    if (pQueueCfg != null)
                    {
                        CLogProcessor.Instance().LOG_CRI(
                            "QueueTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3,
                            usQueueCfgID);
                        return false;
                    }

                    pQueueCfg = new QueueCfg();
                    pQueueCfg.m_wQueueCfgID = usQueueCfgID;
                    string strQueueType;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(i, "QueueType", "EQT_INVALID", out strQueueType);
                    try
                    {
                        // If the text is not a member name, the catch leaves the field at its
                        // default; the same holds for priority and match type below.
                        pQueueCfg.m_eQueueType = (EQueueType) Enum.Parse(typeof (EQueueType), strQueueType);
                    }
                    catch (Exception e)
                    {
                    }
                    pTxtTabFile.GetUInt16(i, "MinLevel", 0, out pQueueCfg.m_wMinLevel);
                    pTxtTabFile.GetUInt16(i, "MaxLevel", 0, out pQueueCfg.m_wMaxLevel);
                    string strQueuePriority;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(i, "QueuePriority", "EQP_FIRST_LOCAL",
                                                           out strQueuePriority);
                    try
                    {
                        pQueueCfg.m_eQueuePriority = (EQueuePriority) Enum.Parse(typeof (EQueuePriority), strQueuePriority);
                    }
                    catch (Exception e)
                    {
                    }
                    string strMapID;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(i, "MapID", "", out strMapID);
                    // MapID holds a list separated by '|'; a value that cannot be split into the
                    // list fails the whole load.
                    if (!StringUtility.ToArray(strMapID, '|', pQueueCfg.m_oVecMapID))
                    {
                        CLogProcessor.Instance().LOG_CRI("QueueTable::Load, Column name 'MapID' is error in Row {0}!",
                                                  i + 3);
                        return false;
                    }
                    pTxtTabFile.GetUtf16String(i, "Description", "", out pQueueCfg.m_strDescription);
                    pTxtTabFile.GetUInt16(i, "PlayerCount", 0, out pQueueCfg.m_wPlayerCount);
                    string strQueueMatchType;
                    pTxtTabFile.GetUtf16StringWithoutEmpty(i, "QueueMatchType", "EQMT_SINGLE", out strQueueMatchType);
                    try
                    {
                        pQueueCfg.m_eQueueMatchType =
                            (EQueueMatchType) Enum.Parse(typeof (EQueueMatchType), strQueueMatchType);
                    }
                    catch (Exception e)
                    {
                    }
                    m_oMapCfg[pQueueCfg.m_wQueueCfgID] = pQueueCfg;
                }
                else
                {
                    // A continuation row reuses the current entry's ID, so the lookup below finds
                    // the existing entry.
                    usQueueCfgID = wKey;
                }

                pQueueCfg = _GetQueueCfg(usQueueCfgID);
                wKey = pQueueCfg.m_wQueueCfgID;
            }

            m_bRealLoad = true;
            return true;
        }
    }


    /// <summary>
    /// Only stores the reader, file name and format. When bRealLoad is false it returns true
    /// without touching the file, and the first accessor call triggers loading later.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad,
                     bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return bRealLoad == false || RealLoad() != false;
    }

    /// <summary>
    /// Converts a table loaded from text into a binary file. Without the index it writes the
    /// marshalled map. With the index it writes a header and then the records, and each record's
    /// offset is measured from the start of the record data, not from the start of the file.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
            return false;
        if ((m_bRealLoad == false && RealLoad() == false))
            return false;
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int) os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            QueueTableAbstract oTableAbstract = new QueueTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;
            foreach (var oVar in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                // Offset is the stream size before this record is marshalled, and size is the
                // growth after marshalling its key and value. This is exactly the slice that
                // _ReadLoadByKey later reads back.
                oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                os.Marshal(oVar.Key);
                os.Marshal(oVar.Value);
                oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[oVar.Key] = oTableAbstractOffsetInfo;
            }

            {
                COctetsStream os_Head = new COctetsStream();
                {
                    // Two 4-byte placeholders are reserved at the start of the header, and n32Pos
                    // points to the second. Both are filled in once the index triples have been
                    // written.
                    UInt32 n32Temp = 0;
                    os_Head.Marshal(n32Temp);

                    UInt32 n32Pos = os_Head.Size();
                    os_Head.Marshal(n32Temp);

                    foreach (var oVar in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        os_Head.Marshal(oVar.Key);
                        os_Head.Marshal(oVar.Value.m_dwOffset);
                        os_Head.Marshal(oVar.Value.m_dwSize);
                    }

                    // If the whole header is H bytes, the first field becomes H - 4, the length
                    // that follows it, and the second becomes H, the file offset where record data
                    // begins. _RealLoadTableAbstract reads them in that order.
                    os_Head.Set(n32Pos - 4, os_Head.Size() - n32Pos);
                    os_Head.Set(n32Pos, os_Head.Size());

                    // Record data follows the header directly, so record offsets plus H give
                    // absolute file positions.
                    os_Head.PushBack(os.Data(), os.Size());

                    fs = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, FileAccess.Write);
                    fs.Write(os_Head.Data(), 0, (int) os_Head.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// A cached entry is returned directly. On a miss, text tables and the non-indexed mode fall
    /// back to a full load, while indexed binary tables read only the index and then the one record
    /// for this key. A key absent from the index returns null without touching the data.
    /// </summary>
    public QueueCfg GetQueueCfg(UInt16 key)
    {
        QueueCfg pValue = null;
        if (m_oMapCfg.TryGetValue(key, out pValue) != false && pValue != null)
        {
            return pValue;
        }
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;
            TableAbstractOffsetInfo pInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pValue = null;
        m_oMapCfg.TryGetValue(key, out pValue);
        return pValue;
    }

    /// <summary>
    /// Cache-only lookup with no loading; the text parser uses it to detect duplicate IDs.
    /// </summary>
    private QueueCfg _GetQueueCfg(UInt16 key)
    {
        QueueCfg pValue = null;
        if (m_oMapCfg.TryGetValue(key, out pValue) == false)
        {
            return null;
        }
        return pValue;
    }

    /// <summary>
    /// Forces a full load; in indexed mode the returned map may already contain records fetched one
    /// at a time.
    /// </summary>
    public SortedDictionary<UInt16, QueueCfg> GetAllQueueCfg()
    {
        if (m_bRealLoad == false && RealLoad() == false)
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed binary mode the count comes from the index, so no records need to be read;
    /// otherwise it forces a full load.
    /// </summary>
    public UInt32 GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
            return (UInt32) m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
            return (UInt32) m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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

    //成功返回true，失败返回false
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pInfo.m_dwSize);
            if (
                m_pFileReader.ReadFile(m_oFileStream, (int) (m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset),
                                       os.Data(), 0, (int) pInfo.m_dwSize) != pInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("QueueTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            QueueCfg pValue = new QueueCfg();
            // The key is unmarshalled again from the record because each record stores its key in
            // front of its value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(pValue);
            m_oMapCfg.Add(oKey, pValue);
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("QueueTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",
                                      strFilePath, oKey);
            return false;
        }
        return true;
    }


    /// <summary>
    /// Parses the header written by CreateOctetsFile: a 4-byte length N, then N bytes holding the
    /// data begin offset and the index triples until the buffer is exhausted. It runs only in
    /// indexed binary mode, and once the index is loaded it returns true without reading again.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;
        if (HasTableAbstract == false)
            return false;

        if (m_bIsTabFile == true)
            return false;
        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream is kept in the field on success so later per-key reads can reuse it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
                return false;
            UInt32 n32Pos = 0;

            QueueTableAbstract oTable = new QueueTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int) n32Pos, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("QueueTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            UInt32 n32SizeAndOffset = 0;
            os.UnMarshal(ref n32SizeAndOffset);

            os.Clear();
            os.Resize(n32SizeAndOffset);
            if (
                m_pFileReader.ReadFile(m_oFileStream, (int) n32Pos + 4, os.Data(), 0, (int) n32SizeAndOffset) !=
                n32SizeAndOffset)
            {
                CLogProcessor.Instance().LOG_CRI("QueueTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTable.m_dwBeginDataOffset);

            while (!os.eos())
            {
                UInt16 oKey = 0;
                TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref oKey);
                os.UnMarshal(ref pInfo.m_dwOffset);
                os.UnMarshal(ref pInfo.m_dwSize);
                // Add throws on a repeated key, and the catch below then turns that into a load
                // failure.
                oTable.m_oMapKey2OffsetInfo.Add(oKey, pInfo);
            }

            // The index is published only after the whole header has parsed, so a failure part way
            // leaves m_oTableAbstract null and a later call tries again.
            m_oTableAbstract = oTable;
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("QueueTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",
                                      strFilePath);
            return false;
        }

        return true;
    }

    public QueueTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads; clearing the field lets a repeated call
    /// skip the close.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }
}
