/*
 * Loads guild-level configuration records keyed by a 16-bit level, from either a tab-separated
 * text file or a binary file that CreateOctetsFile writes from a loaded text table. Load stores
 * the reader, file name and format and can defer reading. RealLoad, GetGuildLevelConfig,
 * GetAllGuildLevelConfig and GetCount then load on first use. When the static HasTableAbstract
 * flag is set, the binary file starts with a key-to-offset index, so single records can be read on
 * demand through a kept file stream instead of reading the whole file. All binary work uses the
 * table manager's shared stream buffer, which is cleared before use, so nothing in it survives
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

    ///<summary>
    ///GuildLevelTable数据管理器
    ///</summary>
    public class GuildLevelTable
    {
        /// <summary>
        /// In-memory form of the binary file's index: where record data starts in the file and, per
        /// key, that record's offset from the data start and its byte size.
        /// </summary>
        public class GuildLevelTableAbstract
        {
            public uint m_dwBeginDataOffset;// 开始数据处的偏移量
            public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();// Map<Key, Value> < 记录读取配置表数据的偏移量和大小 >
        };
        private CTableMgr m_oTableMgr = null;
        private string m_strFileName = null;
        private string m_strRealFileName = "";
        /// <summary>
        /// Set once a full load, or a text table found to be empty, has succeeded; _RealLoad
        /// returns early while it is set, so a table is read in full at most once.
        /// </summary>
        private bool m_bRealLoad = false;
        /// <summary>
        /// Selects the text path in _RealLoad; false means the file holds the binary format written
        /// by CreateOctetsFile.
        /// </summary>
        private bool m_bIsTabFile = true;

        private IFileReader m_pFileReader = null;
        /// <summary>
        /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
        /// later.
        /// </summary>
        private System.IO.FileStream m_oFileStream = null;

        /// <summary>
        /// Cache of loaded records; in indexed binary mode it may hold only the keys requested so
        /// far.
        /// </summary>
        private SortedDictionary<ushort, GuildLevelConfig> m_oMapCfg = new SortedDictionary<ushort, GuildLevelConfig>();

        private GuildLevelTableAbstract m_oTableAbstract = null;
        /// <summary>
        /// Static, so the choice between the indexed and plain binary layouts applies to every
        /// table instance at once.
        /// </summary>
        public static bool HasTableAbstract = true;

        // 读取文件的摘要信息
        private bool _LoadTableAbstract()
        {
            // The configured name is tried first and the suffixed name only as a fallback;
            // whichever succeeds is remembered as the real file name for later reads and for
            // CreateOctetsFile.
            if (_RealLoadTableAbstract(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

            string strRealFileName = "";
            int iPos = m_strFileName.LastIndexOf('.');
            if (iPos >= 0)
            {
                // A name ending in .bytes with an earlier dot gets the suffix before that earlier
                // dot: with suffix cn, guild.txt.bytes becomes guild_cn.txt.bytes, guild.bytes
                // becomes guild_cn.bytes, and a dotless guild becomes guild_cn.
                if (m_strFileName.Substring(iPos + 1) == "bytes")
                {
                    int iTempFind = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                    if (iTempFind >= 0)
                    {
                        iPos = iTempFind;
                    }
                }
                strRealFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
            }
            else
            {
                strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strRealFileName))
            {
                m_strRealFileName = strRealFileName;
                return true;
            }

            return false;
        }

        public bool RealLoad()
        {
            // Same two-step name fallback as _LoadTableAbstract, but running a full load.
            if (_RealLoad(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

            string strRealFileName = "";
            int iPos = m_strFileName.LastIndexOf('.');
            if (iPos >= 0)
            {
                if (m_strFileName.Substring(iPos + 1) == "bytes")
                {
                    int iTempFind = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                    if (iTempFind >= 0)
                    {
                        iPos = iTempFind;
                    }
                }
                strRealFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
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

            return false;
        }

        public void ProfileLoaded(StringBuilder sb)
        {
            // Nothing is reported until an index has been read, so text tables and plain binary
            // tables add no line here.
            if (m_oTableAbstract == null)
                return;

            // Total is the number of keys in the index and Loaded the number cached so far, which
            // shows how much of an indexed table was read on demand.
            if (HasTableAbstract)
                sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
            else
                sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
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

            if (m_bIsTabFile == false)// 读取二进制数据配置表
            {
                if (HasTableAbstract == false)
                {
                    // Plain binary layout: the whole file is one marshalled dictionary, read in a
                    // single step.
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
                        CLogProcessor.Instance().LOG_CRI("GuildLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        // 第一遍查询数据偏移量和大小
                        if (!_RealLoadTableAbstract(strFileName))
                        {
                            return false;
                        }

                        COctetsStream os = m_oTableMgr.os;
                        os.Clear();
                        // Everything from the data start to the end of the file is record data; a
                        // 500-byte file whose data starts at 80 yields 420 bytes.
                        uint dwDataLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                        os.Clear();
                        os.Resize(dwDataLength);
                        if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataLength) != dwDataLength)
                        {
                            CLogProcessor.Instance().LOG_CRI("GuildLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                            return false;
                        }
                        // 第二遍将数据全部读入数据缓存
                        while (!os.eos())
                        {
                            ushort key = 0;
                            GuildLevelConfig cfg = new GuildLevelConfig();
                            os.UnMarshal(ref key);
                            os.UnMarshal(cfg);
                            if (!m_oMapCfg.ContainsKey(key))
                            {
                                m_oMapCfg.Add(key, cfg);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }

                }
                // Every record is now cached, so the index stream is no longer needed for reads.
                if (m_oFileStream != null)
                {
                    m_oFileStream.Close();
                }
                m_bRealLoad = true;
                return true;
            }

            string buffer = m_pFileReader.ReadFile(strFileName);

            // An unreadable or empty text file counts as a failure, not as an empty table.
            if (buffer == null || buffer.Equals(string.Empty))
                return false;

            TxtTabFile file = new TxtTabFile(false);

            if (!file.LoadContent(buffer))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            ushort prevKey = 0;
            for (int i = 0; i < file.GetRowCount(); i++)
            {
                string strTemp;
                // Level is read both as text, to tell an empty cell from the value 0, and as the
                // number used as the key.
                file.GetUtf16StringWithoutEmpty(i, "Level", "", out strTemp);
                ushort key = 0;
                file.GetUInt16(i, "Level", 0, out key);

                // An empty Level in the first row means the table has no records; it still counts
                // as loaded.
                if ((strTemp == "") && (i == 0))
                {
                    m_bRealLoad = true;
                    return true;
                }
                GuildLevelConfig cfg = null;


                // A row starts a new record when its Level is filled in and differs from the
                // previous row's, or when it is the first row; rows with an empty or repeated
                // Level fall back to the previous key and contribute no fields.
                if ((strTemp != "" && prevKey != key) || (i == 0))
                {
                    cfg = _GetGuildLevelConfig(key);
                    if (cfg != null)
                    {
                        // A level reappearing after a different level fails the whole load; the
                        // logged line number is the row index plus 3.
                        CLogProcessor.Instance().LOG_CRI("GuildLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                        return false;
                    }

                    cfg = new GuildLevelConfig();

                    cfg.m_wLevel = key;
                    file.GetUInt32(i, "MaxExp", 0, out cfg.m_dwMaxExp);
                    file.GetUInt32(i, "MemberCountLimit", 0, out cfg.m_dwMemberCountLimit);
                    file.GetUInt32(i, "SpecialShopItem", 0, out cfg.m_dwSpecialShopItem);
                    file.GetUInt32(i, "AnswerQuestionTiLi", 0, out cfg.m_dwAnswerQuestionTiLi);

                    m_oMapCfg[cfg.m_wLevel] = cfg;
                }
                else
                    key = prevKey;

                // Re-fetches the record for the current key so prevKey tracks the last level;
                // after the branch above the key is always in the cache.
                cfg = _GetGuildLevelConfig(key);

                prevKey = cfg.m_wLevel;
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

            // With bRealLoad false nothing is read here and loading happens on first access.
            return bRealLoad == false ? true : RealLoad();
        }

        public bool CreateOctetsFile()
        {
            // Only a text table can be converted; a table opened as binary returns false.
            if (m_bIsTabFile == false)
            {
                return false;
            }

            if (m_bRealLoad == false && !RealLoad())
            {
                return false;
            }

            if (HasTableAbstract == false)
            {
                // 不生成表摘要
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                os.Marshal(m_oMapCfg);


                // Output goes to the real file name with .bytes appended, replacing any existing
                // file.
                System.IO.FileStream out_fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                out_fs.Write(os.Data(), 0, (int)os.Size());
                out_fs.Flush();
                out_fs.Close();
            }
            else
            {
                GuildLevelTableAbstract pTableAbstract = new GuildLevelTableAbstract();
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                System.IO.FileStream out_fs = null;
                // Records are marshalled in ascending key order, each offset measured from the
                // start of the data region rather than from the file start.
                foreach (KeyValuePair<ushort, GuildLevelConfig> dataPair in m_oMapCfg)
                {
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                    oOffsetInfo.m_dwOffset = (uint)os.Size();
                    os.Marshal(dataPair.Key);
                    os.Marshal(dataPair.Value);
                    // Size is the bytes taken by the key and the config together, so
                    // _ReadLoadByKey can read exactly one record.
                    oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
                    pTableAbstract.m_oMapKey2OffsetInfo[dataPair.Key] = oOffsetInfo;
                }

                {
                    // Header layout: index size, data start offset, then one key, offset and size
                    // entry per record; the two leading fields are written as zero placeholders
                    // and patched once the entries are known.
                    COctetsStream osTemp = new COctetsStream();
                    // 头4个字节代表摘要信息的总大小
                    {
                        uint temp = 0;
                        osTemp.Marshal(temp);
                    }
                    // 数据开始的偏移量
                    {
                        // Position of the data-start placeholder, directly after the 4-byte size
                        // field.
                        uint uiBeginDataOffset = osTemp.Size();
                        {
                            uint temp = 0;
                            osTemp.Marshal(temp);
                        }

                        foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> oOffsetPair in pTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            osTemp.Marshal(oOffsetPair.Key);
                            osTemp.Marshal(oOffsetPair.Value.m_dwOffset);
                            osTemp.Marshal(oOffsetPair.Value.m_dwSize);
                        }
                        // 填充真实的偏移量和范围
                        osTemp.Set(uiBeginDataOffset - 4, osTemp.Size() - uiBeginDataOffset);
                        // With the Set just above, position 0 receives the byte count after the
                        // size field and the data-start field receives the full header length; if
                        // the entries take E bytes, these are 4 + E and 8 + E, matching what
                        // _RealLoadTableAbstract reads back.
                        osTemp.Set(uiBeginDataOffset, osTemp.Size());

                        // Record data follows the header directly, so the data start plus a stored
                        // offset gives a record's position in the file.
                        osTemp.PushBack(os.Data(), os.Size());

                        out_fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        out_fs.Write(osTemp.Data(), 0, (int)osTemp.Size());
                        out_fs.Flush();
                        out_fs.Close();
                    }
                }
            }
            return true;
        }

        public GuildLevelConfig GetGuildLevelConfig(ushort key)
        {
            GuildLevelConfig cfg = null;

            // A cached entry is returned without touching the file.
            if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
            {
                return cfg;
            }

            // 如果没有Abstract, 且没真正读取配置表，则真正读取
            if (HasTableAbstract == false || m_bIsTabFile)
            {
                if (m_bRealLoad == false && !RealLoad())
                {
                    return null;
                }
            }
            // 检测key是否合法
            else
            {
                // Indexed binary mode: a key absent from the index returns null without reading
                // any record data.
                if (!_LoadTableAbstract())
                {
                    return null;
                }
                TableAbstractOffsetInfo pOffsetInfo = null;
                if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo) == false)
                    return null;

                // 读取数据
                _ReadLoadByKey(m_strRealFileName, key);
            }

            cfg = null;
            m_oMapCfg.TryGetValue(key, out cfg);
            return cfg;
        }

        private GuildLevelConfig _GetGuildLevelConfig(ushort key)
        {
            GuildLevelConfig cfg = null;

            if (m_oMapCfg.TryGetValue(key, out cfg) == false)
                return null;

            return cfg;
        }

        public SortedDictionary<ushort, GuildLevelConfig> GetAllGuildLevelConfig()
        {
            // Forces a full load even in indexed mode and returns the cache object itself.
            if (m_bRealLoad == false && !RealLoad())
            {
                return null;
            }

            return m_oMapCfg;
        }

        public uint GetCount()
        {
            // Outside indexed binary mode the count needs a full load; in indexed mode the index
            // gives the number of keys without reading records.
            if (HasTableAbstract == false || m_bIsTabFile)
            {
                if (m_bRealLoad == false && !RealLoad())
                {
                    return 0;
                }

                return (uint)m_oMapCfg.Count;
            }

            if (!_LoadTableAbstract())
            {
                return 0;
            }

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
        private bool _ReadLoadByKey(string strFilePath, ushort oKey)
        {
            // Requires the index and its open stream from _RealLoadTableAbstract.
            if (m_oTableAbstract == null)
                return false;

            if (m_oMapCfg.ContainsKey(oKey))
                return true;

            TableAbstractOffsetInfo pOffsetInfo = null;
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo) == false)
            {
                return false;
            }

            try
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                os.Resize(pOffsetInfo.m_dwSize);
                // Reads exactly the stored size starting at data start plus stored offset; offset
                // 30 with data start 80 reads from byte 110.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                    return false;
                }

                GuildLevelConfig cfg = new GuildLevelConfig();
                // The key stored in the record is read back into oKey before the config; Add
                // throws if that key is already cached, and the catch reports it as a failure.
                os.UnMarshal(ref oKey);
                os.UnMarshal(cfg);

                m_oMapCfg.Add(oKey, cfg);
            }
            catch (Exception)
            {
                CLogProcessor.Instance().LOG_CRI("GuildLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
                return false;
            }
            return true;
        }
        private bool _RealLoadTableAbstract(string strFilePath)
        {
            // The index is read once and reused; a later call with another path still returns
            // true.
            if (m_oTableAbstract != null)
                return true;

            // No index is read for text tables or when the indexed layout is switched off.
            if (HasTableAbstract == false)
                return false;

            if (m_bIsTabFile)
                return false;

            if (strFilePath == "")
                return false;

            try
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                // 开始读文件
                m_oFileStream = m_pFileReader.OpenFile(strFilePath);
                if (m_oFileStream == null)
                    return false;

                uint dwDataPosition = 0;

                // Built separately and stored only at the end, so a failed read leaves no partial
                // index.
                GuildLevelTableAbstract pTableAbstract = new GuildLevelTableAbstract();
                // 读前4个字节，数据摘要总大小
                os.Clear();
                os.Resize(4);
                // The first 4 bytes give the index size, which counts the data-start field and the
                // entries but not itself.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwDataPosition, os.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                uint dwAbstractSize = 0;
                os.UnMarshal(ref dwAbstractSize);
                os.Clear();
                os.Resize(dwAbstractSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwDataPosition + 4, os.Data(), 0, (int)dwAbstractSize) != dwAbstractSize)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }

                // The index body starts with the data-start offset, then key, offset and size
                // triples until the buffer ends; a duplicate key makes Add throw and fails the
                // read.
                os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
                while (!os.eos())
                {
                    ushort key = 0;
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref key);
                    os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                    os.UnMarshal(ref oOffsetInfo.m_dwSize);
                    pTableAbstract.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
                }

                // 替换旧的pTableAbstract
                m_oTableAbstract = pTableAbstract;
            }
            catch (Exception)
            {
                CLogProcessor.Instance().LOG_CRI("GuildLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
                return false;
            }
            return true;
        }
        public void UnInit()
        {
            if (m_oFileStream != null)
            {
                // Closed through the file reader and cleared, so a later index load opens a fresh
                // stream.
                m_pFileReader.CloseFile(m_oFileStream);
                m_oFileStream = null;
            }
        }
        public GuildLevelTableAbstract TableAbstract
        {
            get { return m_oTableAbstract; }
        }
    };
