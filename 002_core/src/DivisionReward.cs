/*
 * Loads a table of DivisionRewardCfg entries keyed by ushort from either a tab-separated text file
 * or a binary octets file, and can write a loaded table back out as a binary ".bytes" file. Load
 * only records the table manager, reader, file name and format, and reads at once only when asked;
 * otherwise the getters load on first use. When the static HasTableAbstract flag is set, the
 * binary file begins with an index of key to offset and size, so GetDivisionRewardCfg can read a
 * single entry through a file stream that stays open until UnInit or a full load. Both the full
 * load and the index load try the plain file name first, then a name carrying the table manager's
 * suffix. Every read and write stages bytes in the manager's shared COctetsStream buffer, which
 * each step clears before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class DivisionReward
{
    /// <summary>
    /// In-memory form of the binary file's index: m_dwBeginDataOffset is the file position where
    /// entry data starts, and each map value gives one key's offset, relative to that start, and
    /// its byte size.
    /// </summary>
    public class DivisionRewardAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    };
    #region _RealLoadTableAbstract

    #region _ReadLoadByKey
    /// <summary>
    /// Reads and unmarshals one entry by its index record; it needs _RealLoadTableAbstract to have
    /// succeeded first, since it reads through m_oFileStream. It returns true at once for an
    /// already-cached key and false for a key missing from the index.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }

        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo oInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
        {
            return false;
        }

        try
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            // The buffer is sized to exactly one entry, which holds the key followed by the cfg,
            // in the order CreateOctetsFile marshals them.
            oOs.Resize(oInfo.m_dwSize);

            // The file position is begin offset plus entry offset; for example, a begin offset of
            // 58, entry offset 30 and size 25 read 25 bytes starting at position 88.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), oOs.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
            { 
                CLogProcessor.Instance().LOG_CRI("DivisionReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

			DivisionRewardCfg pCfg = new DivisionRewardCfg();
			// The key stored inside the entry is read back into oKey, and that value becomes the
			// map key.
			oOs.UnMarshal(ref oKey);
			oOs.UnMarshal(pCfg);

			m_oMapCfg.Add(oKey, pCfg);
        }
        catch (System.Exception xe)
       {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DivisionReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Parses the index once and opens m_oFileStream, which is left open for later per-key reads.
    /// It fails for tab files, when HasTableAbstract is off, or for an empty path. File layout: a
    /// 4-byte length N, then N bytes holding the uint begin offset followed by repeated (key,
    /// offset, size) records until the block ends.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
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

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwFileOffset = 0;
            DivisionRewardAbstract oTableAbstract = new DivisionRewardAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the index block that follows.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("DivisionReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwDataLength = 0;
            os.UnMarshal(ref dwDataLength);

            os.Clear();
            os.Resize(dwDataLength);
            // The index block starts right after the 4-byte length, at file position 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwFileOffset + 4, os.Data(), 0, (int)dwDataLength) != dwDataLength)
            {
                CLogProcessor.Instance().LOG_CRI("DivisionReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // header
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            // 内容 key-->pos & length
            while (!os.eos())
            {
                ushort oKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref oKey);
                os.UnMarshal(ref oInfo.m_dwOffset);
                os.UnMarshal(ref oInfo.m_dwSize);

                // A repeated key makes Add throw, which the catch below turns into a false return.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oInfo);
            }

            // Assigned only after the whole index has parsed, so a failed parse never leaves a
            // partial index behind.
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception xe)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DivisionReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }
    #endregion

    /// <summary>
    /// 清理当前请求资源
    /// </summary>
    public void UnInit()
    {
        // Closes the stream that _RealLoadTableAbstract opened and keeps open for per-key reads.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Tries the index from the plain name, then from a suffixed name built before the last
    /// extension, looking past a trailing ".bytes". With suffix "en": "a.txt.bytes" becomes
    /// "a_en.txt.bytes", "a.bytes" becomes "a_en.bytes", and "a" becomes "a_en".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            // m_strRealFileName records the name that worked; per-key reads and CreateOctetsFile's
            // output name use it.
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewFileName = "";

        int posPoint = m_strFileName.LastIndexOf('.');
        if (posPoint >= 0)
        {
            if (m_strFileName.Substring(posPoint + 1) == "bytes")
            {
                int posPoint2 = m_strFileName.Substring(0, posPoint).LastIndexOf('.');
                if (posPoint2 >= 0)
                {
                    posPoint = posPoint2;
                }
            }

            strNewFileName = m_strFileName.Substring(0, posPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(posPoint);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }
    #endregion

    #region RealLoad

    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract: the plain name first, then the
    /// suffixed one, and it records whichever succeeds.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileNamePost = "";

        int posPoint = m_strFileName.LastIndexOf('.');
        if (posPoint >= 0)
        {
            if (m_strFileName.Substring(posPoint + 1) == "bytes")
            {
                int posPoint2 = m_strFileName.Substring(0, posPoint).LastIndexOf('.');
                if (posPoint2 >= 0)
                {
                    posPoint = posPoint2;
                }
            }

            strFileNamePost = m_strFileName.Substring(0, posPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(posPoint);
        }
        else
        {
            strFileNamePost = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileNamePost))
        {
            m_strRealFileName = strFileNamePost;
            return true;
        }

        return false;
    }
    #endregion

    #region ProfileLoaded

    /// <summary>
    /// Appends one summary line, but only once the index has been parsed, so tab tables and tables
    /// loaded without an index add nothing.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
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
    #endregion

    #region _RealLoad
    /// <summary>
    /// Loads every entry, and does nothing once m_bRealLoad is set. A binary file without an index
    /// is one marshalled map. A binary file with an index is read as its header, then as sequential
    /// key and cfg pairs from the begin offset to the end of the file. A tab file is parsed row by
    /// row.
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
                catch (System.Exception xe)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DivisionReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // 文件头
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // 以下为文件内容
                    uint dwReadLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    // The data length is the file length minus the begin offset, so the read
                    // covers every entry after the index.
                    os.Clear();
                    os.Resize(dwReadLength);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwReadLength) != dwReadLength)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("DivisionRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // 需要全部加载
                    while (!os.eos())
                    {
						ushort key = 0;
						DivisionRewardCfg oVal = new DivisionRewardCfg();

						os.UnMarshal(ref key);
						os.UnMarshal(oVal);

						// Entries already cached by earlier per-key reads are kept as they are.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, oVal);
						}
					}
                }
                catch (System.Exception xe)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DivisionReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // Once every entry is in memory the index stream is no longer needed for reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
        }
        else
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            // A missing or empty text file counts as a failed load.
            if (strContent == null || strContent.Equals(string.Empty))
            {
                return false;
            }

            TxtTabFile pTabFile = new TxtTabFile(false);
            if (!pTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // 读取配置表
			ushort lastKey = 0;
			int i;
            // Rows are grouped by division: a row whose DivisionID is non-empty and differs from
            // the previous row's starts a new cfg, and a row with an empty DivisionID adds to the
            // previous one. For example, rows (5, rank 1), (blank, rank 2), (6, rank 1) give cfg 5
            // with ranks 1 and 2, and cfg 6 with rank 1.
            for (i = 0; i < pTabFile.GetRowCount(); i++)
            {
				ushort key;
				string tempValue;
				pTabFile.GetUtf16StringWithoutEmpty(i, "DivisionID", "", out tempValue);
				key = 0;
				pTabFile.GetUInt16(i, "DivisionID", (ushort)0, out key);

				// A blank DivisionID in the first row means an empty table, which is marked loaded
				// and succeeds.
				if (tempValue == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}

                DivisionRewardCfg kCfg = null;
				// The first row always starts a cfg. A row repeating the previous row's ID merges
				// into it, while an ID that already appeared earlier, not on the row just before,
				// fails the whole load.
				if( (tempValue != "" && lastKey != key) || i == 0 )
				{
					if (_GetDivisionRewardCfg(key) != null)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("DivisionReward::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
						return false;
					}
					kCfg = new DivisionRewardCfg();
					kCfg.m_wDivisionID = key;
					m_oMapCfg[kCfg.m_wDivisionID] = kCfg;
				}
				else
				{
					key = lastKey;
				}
                kCfg = _GetDivisionRewardCfg(key);

                bool rank=false;
                int rankTemp=0;
                string rankTemp2 = "";
                pTabFile.GetUtf16StringWithoutEmpty(i, "Rank", "", out rankTemp2);
                // A row with a blank Rank adds no reward but still counts toward grouping. A later
                // row with the same rank in the same division replaces the earlier reward.
                rank = (rankTemp2 != "");
               	if (rank )
                {
                	pTabFile.GetInt32(i, "Rank",0, out rankTemp);
                	EliteMatchMailCfg kNew = new EliteMatchMailCfg();
                	pTabFile.GetUtf16String(i, "MailTitle", "", out kNew.m_strMailTitle);
					pTabFile.GetUtf16String(i, "MailTemplate", "", out kNew.m_strMailTemplate);
					pTabFile.GetUtf16String(i, "MailSender", "", out kNew.m_strMailSender);
					pTabFile.GetUInt32(i, "DropID", 0, out kNew.m_dwDropID);
					kCfg.m_oReward[rankTemp] = kNew;
                }

					lastKey = kCfg.m_wDivisionID;

			}
		}

        // This is set only on success; a failed tab parse can leave some entries in m_oMapCfg with
        // m_bRealLoad still false.
        m_bRealLoad = true;

        return true;
    }
    #endregion

    #region Load
    /// <summary>
    /// Stores the shared manager, reader, file name and format, which defaults to tab. With
    /// bRealLoad false nothing is read until a getter needs it.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad && !RealLoad())
        {
            return false;
        }

        return true;
    }

    #endregion

    #region CreateOctetsFile
    /// <summary>
    /// Works only from a tab source: it loads the table if needed and writes m_strRealFileName +
    /// ".bytes". Without an index it writes the marshalled map. With an index it writes the 4-byte
    /// length, the index, then the data block.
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
            // 文件头的部分
            DivisionRewardAbstract oTableAbstract = new DivisionRewardAbstract();

            {
                // 内容 id-->pos & length
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                foreach (KeyValuePair<ushort, DivisionRewardCfg> kKV in m_oMapCfg)
                {
                    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                    // Each entry's offset is its position inside the data block, not in the file,
                    // so the first entry's offset is 0 and the next starts where the previous one
                    // ended.
                    oInfo.m_dwOffset = os.Size();

                    os.Marshal(kKV.Key);
                    os.Marshal(kKV.Value);

                    // Size is the number of bytes the key and cfg took, measured as the growth of
                    // the buffer.
                    oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;

                    oTableAbstract.m_oMapKey2OffsetInfo[kKV.Key] = oInfo;
                }

                // 文件输出
                COctetsStream os2 = new COctetsStream();
                {
                    // Placeholder for the index length N; its value depends on the index size,
                    // which is known only after the records are written.
                    uint dw = 0;
                    os2.Marshal(dw);
                    {
                        // dw2 is the position just after the length field, where the begin-offset
                        // placeholder goes.
                        uint dw2 = os2.Size();
                        // header
                        os2.Marshal(dw);
                        // 内容 key-->pos & length
                        foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> kKV in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os2.Marshal(kKV.Key);
                            os2.Marshal(kKV.Value.m_dwOffset);
                            os2.Marshal(kKV.Value.m_dwSize);
                        }

                        // 更新head
                        os2.Set(dw2 - 4, os2.Size() - dw2);
                        // Patching runs after all records are written. For a 58-byte header, the
                        // first Set stores N = 58 - 4 = 54, and this one stores a begin offset of
                        // 58, where the first entry lands.
                        os2.Set(dw2, os2.Size());

                        // The data block follows the header directly, so begin offset plus entry
                        // offset gives a file position.
                        os2.PushBack(os.Data(), os.Size());

                        FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(os2.Data(), 0, (int)os2.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }

        return true;
    }

    #endregion

    #region GetXxxx

    /// <summary>
    /// Returns a cached entry at once. Otherwise, tab or non-indexed tables load in full, while
    /// indexed binary tables load just the index and then this one entry. It returns null when the
    /// key exists nowhere or loading fails.
    /// </summary>
    public DivisionRewardCfg GetDivisionRewardCfg(ushort key)
    {


        DivisionRewardCfg oFind = null;
        if (m_oMapCfg.TryGetValue(key, out oFind) && oFind != null)
        {
            return oFind;
        };
		{
			if (!HasTableAbstract || m_bIsTabFile)
			{
				if (!m_bRealLoad && !RealLoad())
				{
					return null;
				}
			}
			else
			{
				if (!_LoadTableAbstract()) // dropdation - 只是文件头
				{
					return null;
				}

				TableAbstractOffsetInfo oInfo = null;
				if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo)) // dropdation - 查找key的偏移
				{
					return null;
				}

                // The result is not checked; the lookup below decides what is returned.
                _ReadLoadByKey(m_strRealFileName, key);
		}

			oFind = null;
			m_oMapCfg.TryGetValue(key, out oFind);
			return oFind;
		}
	}

    /// <summary>
    /// Looks only in the cache, without triggering any load; the tab parser uses it to detect
    /// repeated division IDs.
    /// </summary>
    private DivisionRewardCfg _GetDivisionRewardCfg(ushort key)
    {

        DivisionRewardCfg oFind = null;
        if (!m_oMapCfg.TryGetValue(key, out oFind))
        {
            return null;
        }

        return oFind;
    }

    /// <summary>
    /// Returns the live map after a full load, so changes by callers change this table's contents.
    /// </summary>
    public SortedDictionary<ushort, DivisionRewardCfg> GetAllDivisionRewardCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// For indexed binary tables the count comes from the index, without unmarshalling any entry.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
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

    #endregion

    #region Attribute
    /// <summary>
    /// Supplies the shared COctetsStream buffer and the file-name suffix used in fallback names.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;                                           // 本次请求的文件名称
    private string m_strRealFileName;                                       // 已加载成功的文件名称
    private bool m_bRealLoad;                                               // 是否读取过资源

    private bool m_bIsTabFile;                                              // 是否是tab配置表格式

    /// <summary>
    /// Sorted keys mean CreateOctetsFile writes entries and index records in ascending key order.
    /// </summary>
    private SortedDictionary<ushort, DivisionRewardCfg> m_oMapCfg = new SortedDictionary<ushort, DivisionRewardCfg>();

    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for per-key reads.
    /// </summary>
    private FileStream m_oFileStream = null;

    // 尾表
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Null until an index has parsed successfully; once set, later index loads return at once and
    /// ProfileLoaded starts reporting.
    /// </summary>
    private DivisionRewardAbstract m_oTableAbstract = null;
    public DivisionRewardAbstract TableAbstract { get { return m_oTableAbstract; } }

    #endregion
};
