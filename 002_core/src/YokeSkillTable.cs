/*
 * Loads a table of YokeSkillCfg records keyed by a uint role id, either from a tab-separated text
 * file or from a binary octets file, and can write the parsed table back out as a binary file.
 * Load stores the manager, reader and file name. RealLoad then parses the data, either at once or
 * later when a getter needs it, trying the given name first and then a variant with the manager's
 * suffix inserted. When the static HasTableAbstract is set and the source is binary, a header of
 * per-key offsets and sizes is read once and the file stream is kept open, so single records can
 * be read on demand. Otherwise the whole file is parsed into m_oMapCfg. Every parse and write step
 * borrows the manager's shared os stream and clears it before use.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class YokeSkillTable
{
    #region TheCode

    /// <summary>
    /// Supplies the shared os stream and the m_strTableFileNameSuffix used to build the fallback
    /// file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Records keyed by role id. The map is sorted, so CreateOctetsFile writes keys in ascending
    /// order. It is filled either by a full load or one record at a time by _ReadLoadByKey.
    /// </summary>
    SortedDictionary<uint, YokeSkillCfg>  m_oMapCfg=new SortedDictionary<uint, YokeSkillCfg>();

    private string m_strFileName;
    /// <summary>
    /// Holds the name that actually loaded, either the plain name or the suffixed one.
    /// CreateOctetsFile appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds. After that, _RealLoad returns true at once, so later calls
    /// never parse the file again.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True selects text-tab parsing. False selects one of the binary formats.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and left open so that _ReadLoadByKey and _RealLoad can read
    /// from it by offset. UnInit releases it through the reader.
    /// </summary>
    private FileStream m_oFileStream = null;

    private YokeSkillTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Header of a headered binary file. It holds the absolute position where record data begins
    /// and, for each key, the record's offset relative to that position and its byte length.
    /// </summary>
    public class YokeSkillTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    public YokeSkillTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Tries the name as given, then the suffixed name, and records whichever one yields a header.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        // Example with suffix "en": "YokeSkill.txt.bytes" ends in "bytes", so the split moves to
        // the previous dot and the result is "YokeSkill_en.txt.bytes". "YokeSkill.txt" becomes
        // "YokeSkill_en.txt". A name with no dot, "YokeSkill", becomes "YokeSkill_en".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strFileName = m_strFileName.Substring(0, nIndex) + '_' + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(nIndex);
        }
        else
        {
            strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same name fallback as _LoadTableAbstract, but runs the full load instead of only
    /// reading the header.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strFileName = m_strFileName.Substring(0, nIndex) + '_' + m_oTableMgr.m_strTableFileNameSuffix
               + m_strFileName.Substring(nIndex);
        }
        else
        {
            strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends nothing when no header has been read, so tables loaded only from text or headerless
    /// binary produce no line. Total counts keys in the header and Loaded counts records currently
    /// in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (YokeSkillTable.HasTableAbstract)
        {
            sb.Append("FileName="+m_strFileName+" Total="+ m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
                " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Parses the whole file into m_oMapCfg. The text, headerless binary and headered binary
    /// layouts each take their own path.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;

        /////////////////////////////////////////////
        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)  // 是二进制文件
        {
            // Without a header, the entire file is one marshalled map, read and unmarshalled in a
            // single step.
            if (!YokeSkillTable.HasTableAbstract)
            {
                COctetsStream oStream = m_oTableMgr.os;
                oStream.Clear();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, oStream))
                    return false;

                try
                {
                    oStream.UnMarshal(this.m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("YokeSkillTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Reuses an already-read header if one exists. In that case the header came
                    // from whatever name loaded earlier.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream oStream = m_oTableMgr.os;
                    oStream.Clear();

                    // The data region runs from m_dwBeginDataOffset to the end of the file and is
                    // read in one call.
                    UInt32 dwReadSize = (UInt32)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                    oStream.Clear();
                    oStream.Resize(dwReadSize);

                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,
                        oStream.Data(), 0, (int)dwReadSize) != dwReadSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("YokeSkillTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records are key/config pairs stored back to back. A key already in the map,
                    // for example one fetched earlier by _ReadLoadByKey, keeps its existing
                    // object.
                    while (!oStream.eos())
                    {
                        UInt32 dwKey = 0;
                        YokeSkillCfg oTableCfg = new YokeSkillCfg();
                        oStream.UnMarshal(ref dwKey);
                        oStream.UnMarshal(oTableCfg);

                        if (!m_oMapCfg.ContainsKey(dwKey))
                        {
                            m_oMapCfg.Add(dwKey,oTableCfg);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream opened for the header is closed once the whole data region is in memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        }
        else
        {
            ///////////////////////////读取文件到内存////////////////////////////////////
            string strContent = m_pFileReader.ReadFile(strFileName);
            // A null or empty read counts as a failure, so an empty text file is never treated as
            // an empty table.
            if (strContent == null || strContent.Equals(String.Empty))
            {
                return false;
            }

            ///////////////////////////编码文件内容////////////////////////////////////
            TxtTabFile oTxtTabFile = new TxtTabFile(false);
            if (!oTxtTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            //////////////////////////// 读取每行，并将其设置到游戏对象中//////////////////
            uint dwLastKey = 0;

            // Each row either starts a new record or adds a condition entry to the record of the
            // previous row.
            for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
            {
                #region Row

                ///////////////////// 获取 dwRoleID //////////////////////////////////
                string strTemp;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RoleID", "", out strTemp);

                // 键
                uint dwKey = 0;
                oTxtTabFile.GetUInt32(i, "RoleID", 0, out dwKey);

                // A blank RoleID on the very first row marks the table as loaded with no records
                // and returns success.
                if ("" == strTemp && 0 == i)
                {
                    m_bRealLoad = true;
                    return true;
                }

                // 加入
                YokeSkillCfg oTableCfg = null;
                // A new record starts on the first row, or when RoleID is non-empty and differs
                // from the previous row's key. Example with RoleIDs 5, blank, 5, 7: rows 0 to 2
                // all add to record 5 and row 3 starts record 7. With 5, 7, 5 the third row hits
                // the duplicate check and the load fails.
                if (("" != strTemp && dwLastKey != dwKey) || (0 == i))
                {
                    if (null != _GetYokeSkillCfg(dwKey))
                    {
                        CLogProcessor.Instance().LOG_CRI("YokeSkillTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                        return false;
                    }

                    oTableCfg = new YokeSkillCfg();
                    oTableCfg.m_dwRoleID = dwKey;

                    m_oMapCfg[oTableCfg.m_dwRoleID] = oTableCfg;
                }
                else
                {
                    dwKey = dwLastKey; // 多行key相同队伍才有的需求
                }

                // 找到RoleID相同的内容
                oTableCfg = _GetYokeSkillCfg(dwKey);

                /////// 套装技能
                {
                    // The flag becomes true when the YokeSkillCondition cell is non-empty. Rows
                    // with a blank condition add nothing to the record.
                    bool bSuitSkillConditionBlank = false;
                    uint dwSuitSkillCondition = 0;
                    {
                        string strTemp1;
                        oTxtTabFile.GetUtf16StringWithoutEmpty(i, "YokeSkillCondition", "", out strTemp1);
                        bSuitSkillConditionBlank = "" != strTemp1;
                    }
                    if (bSuitSkillConditionBlank)
                    {
                        // valid data.
                        oTxtTabFile.GetUInt32(i, "YokeSkillCondition", 0, out dwSuitSkillCondition);

                        // YokeSkillID holds '|'-separated ids. A failed parse aborts the whole
                        // load.
                        List<uint> oList = new List<uint>();
                        {
                            string strSplitDevst;
                            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "YokeSkillID", "", out strSplitDevst);
                            if (!StringUtility.ToArray(strSplitDevst, '|', oList))
                            {
                                CLogProcessor.Instance().LOG_CRI("YokeSkillTable::Load, Column name 'YokeSkillID' is error in Row {0}!", i + 3);
                                return false;
                            }
                        }

                        // Entries are keyed by condition value, so a later row with the same
                        // condition in the same record replaces the earlier list.
                        oTableCfg.m_oYokeSkillMap[dwSuitSkillCondition] = oList;
                    }
                }

                ///////////////////////////////////////////////////////////////////
                dwLastKey = oTableCfg.m_dwRoleID;

                #endregion
            }
        }

        // Reached by every successful path, whether text or binary.
        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Must run before any other method, because every loader uses the manager and reader stored
    /// here. With bRealLoad false, nothing is read until a getter or CreateOctetsFile needs data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        ///////////////////////////////////////////////////////////////////
        m_oTableMgr = oTableMgr;

        m_strFileName = strFileName;

        m_pFileReader = pFileReader;

        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts a text table into a .bytes file next to the loaded file. It returns false when the
    /// source is already binary. The layout it writes depends on HasTableAbstract, matching the two
    /// binary readers in _RealLoad.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)  // 是二进制文件
        {
            return false;
        }
        // 读表文件
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (!YokeSkillTable.HasTableAbstract)
        {
            ///////////////////////////////////////////////////////////////////
            {
                COctetsStream oStream = m_oTableMgr.os;
                oStream.Clear();

                oStream.Marshal(m_oMapCfg);

                FileStream oFileStream2 = new FileStream(m_strRealFileName + ".bytes",
                    FileMode.Create, FileAccess.Write);
                oFileStream2.Write(oStream.Data(), 0, (int)oStream.Size());
                oFileStream2.Flush();
                oFileStream2.Close();
            }
        }
        else
        {
            ///////////////////////////////////////////////////////////////////
            YokeSkillTableAbstract oTableAbstract = new YokeSkillTableAbstract();

            // The records go into the manager's shared stream. The header is therefore built in a
            // separate new stream below, so the two do not overwrite each other.
            COctetsStream oTempStream = m_oTableMgr.os;
            oTempStream.Clear();

            FileStream oFileStream = null;

            TableAbstractOffsetInfo oTableAbstractOffsetInfo;
            // Each record's offset is the temp stream size before marshalling it, and its size is
            // the growth. Example: a first record of 20 bytes gets offset 0 and size 20, and the
            // next one starts at offset 20.
            foreach (var pair in m_oMapCfg)
            {
                oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();

                oTableAbstractOffsetInfo.m_dwOffset = oTempStream.Size();

                UInt32 dwKey = pair.Key;
                YokeSkillCfg oTableCfg = pair.Value;
                oTempStream.Marshal(dwKey);
                oTempStream.Marshal(oTableCfg);

                oTableAbstractOffsetInfo.m_dwSize = oTempStream.Size()
                    - oTableAbstractOffsetInfo.m_dwOffset;

                oTableAbstract.m_oMapKey2OffsetInfo[dwKey] = oTableAbstractOffsetInfo;
            }

            ///////////////////////////////////////////////////////////////////
            {
                COctetsStream oStream = new COctetsStream();

                // The layout is a length word, then the data-start word, then one key/offset/size
                // triple per record, then the record data. Both words start as 0 and are patched
                // in once the triples are written.
                UInt32 dwPosition = 0;
                oStream.Marshal(dwPosition);
                UInt32 dwTablePosition;
                {

                    dwTablePosition = oStream.Size();

                    oStream.Marshal(dwPosition);
                    foreach (var pair in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oStream.Marshal(pair.Key);
                        oStream.Marshal(pair.Value.m_dwOffset);
                        oStream.Marshal(pair.Value.m_dwSize);
                    }

                    // The length word gets the byte count that follows it, and the data-start word
                    // gets the absolute start of the record data. If each uint takes four bytes,
                    // two keys give 4 + 2×12 = 28 for the length and 32 for the data start, which
                    // is what _RealLoadTableAbstract reads back.
                    oStream.Set(dwTablePosition - 4, oStream.Size() - dwTablePosition);
                    oStream.Set(dwTablePosition, oStream.Size());

                    oStream.PushBack(oTempStream.Data(), oTempStream.Size());

                    oFileStream = new FileStream(m_strRealFileName + ".bytes",
                        FileMode.Create, FileAccess.Write);
                    oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                    oFileStream.Flush();
                    oFileStream.Close();
                }
            }
        }

        return true;
    }

    // 找某个技能
    public YokeSkillCfg GetYokeSkillCfg(uint key)
    {
        YokeSkillCfg oTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oTableCfg) && null != oTableCfg)
        {
            return oTableCfg;
        }

        ////////////////////// 前面没读取到内存，则从文件读//////////////////
        if (!YokeSkillTable.HasTableAbstract || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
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

            TableAbstractOffsetInfo oTableAbstractOffsetInfo;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);

        }

        oTableCfg = null;
        m_oMapCfg.TryGetValue(key, out oTableCfg);
        return oTableCfg;
    }

    /// <summary>
    /// A plain map lookup that never triggers loading, so the text parser can check keys mid-load
    /// without recursing.
    /// </summary>
    private YokeSkillCfg _GetYokeSkillCfg(uint key)
    {
        YokeSkillCfg oTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oTableCfg))
        {
            return null;
        }
        return oTableCfg;
    }

    // 找到所有技能
    public SortedDictionary<uint, YokeSkillCfg> GetAllYokeSkillCfg()
    {
        // 读表文件
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    // 获取数量
    public uint GetCount()
    {
        if (!YokeSkillTable.HasTableAbstract || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        }

        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    // 是否已经读完表
    public bool HasRealLoad { get { return m_bRealLoad; } }

    // 拿表文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one record's bytes at the data start plus the record's offset, using the stream held
    /// open by the header load. The key read from the record bytes replaces oKey before the map
    /// insert.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo))
        {
            return false;
        }

        /////////////////////////////////////////////
        try
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();

            oStream.Resize(oTableAbstractOffsetInfo.m_dwSize);

            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset),
                oStream.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize)
                != oTableAbstractOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            YokeSkillCfg oTableCfg = new YokeSkillCfg();

            oStream.UnMarshal(ref oKey);
            oStream.UnMarshal(oTableCfg);

            m_oMapCfg.Add(oKey, oTableCfg);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true at once when a header is already held. Otherwise it only proceeds for binary
    /// files while HasTableAbstract is set. On success the opened file stream stays in
    /// m_oFileStream for later reads.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
        {
            return true;
        }

        if (false == YokeSkillTable.HasTableAbstract)
        {
            return false;
        }

        if (m_bIsTabFile)  // 不是二进制文件
        {
            return false;
        }

        /////////////////////////////////////////////
        if (strFilePath == "")
        {
            return false;
        }

        /////////////////////////////////////////////
        try
        {
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            UInt32 dwPosition = 0;
            YokeSkillTableAbstract oTableAbstract = new YokeSkillTableAbstract();

            //////////////////////////
            // 位置信息
            {
                oStream.Clear();
                oStream.Resize(4);
                // The first four bytes give the length of the header that follows. That many bytes
                // are then read starting at offset 4.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPosition, oStream.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                UInt32 dwSize = 0;
                oStream.UnMarshal(ref dwSize);

                oStream.Clear();
                oStream.Resize(dwSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPosition + 4, oStream.Data(), 0, (int)dwSize) != dwSize)
                {
                    CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                oStream.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
                // The data-start word is followed by key/offset/size triples up to the end of the
                // header. A duplicate key makes Add throw, which is caught and reported as a
                // failure.
                while (!oStream.eos())
                {
                    UInt32 dwKey = 0;
                    TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();

                    oStream.UnMarshal(ref dwKey);
                    oStream.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                    oStream.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);

                    oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oTableAbstractOffsetInfo);
                }
            }


            // The header is published only after it has been fully parsed, so a failed read leaves
            // m_oTableAbstract null.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the kept stream through the reader and sets the field to null, so a second call does
    /// nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    #endregion

    #region TableAbstract

    /// <summary>
    /// A static flag shared by every instance. It chooses the headered binary format for reading
    /// and for writing, so it must have the same value when a .bytes file is created and when it is
    /// read.
    /// </summary>
    public static bool HasTableAbstract = false;

    #endregion
}
