/*
 * Holds one configuration table of GuildConstructRewardConfig records keyed by a uint progress
 * value, read from a tab-separated text file or from a binary octets file. The binary form can
 * carry an index header (the "abstract") of key → offset/size, which allows single records to be
 * read from a kept-open file stream on demand instead of loading the whole table. Load must run
 * first because it stores the table manager, file reader and name that every later call uses, and
 * the lookup methods load data on first use. The static HasTableAbstract switch chooses between
 * full and per-key binary loading for every instance. Each loading path clears and reuses the
 * table manager's shared stream, so its contents never survive from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class GuildConstructRewardTable
{
	// SortedDictionary
	private SortedDictionary<uint, GuildConstructRewardConfig> m_oMapCfg = new SortedDictionary<uint, GuildConstructRewardConfig>();

	private CTableMgr m_oTableMgr = null;              // 表格管理器
    private string m_strFileName = null;               // 加载的表格名
    private string m_strRealFileName = null;           // 表格的真实文件名(如，装备表中的表格名为 item.txt，则m_strFileName = item.txt, m_strRealFileName = item_zh-cn.txt)
    private bool m_bRealLoad = false;                  // 是否已经加载
    private bool m_bIsTabFile = false;                 // 是否是tab类型文件
    private IFileReader m_pFileReader = null;          // 资源读取器
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
    /// UnInit releases it through the file reader.
    /// </summary>
    private FileStream m_oFileStream = null;           // 表格文件流
    private GuildConstructRewardTableAbstract m_oTableAbstract = null;                 // 表格摘要信息
    /// <summary>
    /// Static, so setting it changes the binary format that CreateOctetsFile writes and the loading
    /// path used by every instance of this table.
    /// </summary>
    public static bool HasTableAbstract = false;       // 静态变量，控制是否生成表格摘要信息

	public class GuildConstructRewardTableAbstract
    {
        /// <summary>
        /// Byte position in the file where the record data starts, equal to the size of the whole
        /// header.
        /// </summary>
        public uint m_dwBeginDataOffset;
        /// <summary>
        /// Offsets stored here are relative to the start of the data section, so readers add
        /// m_dwBeginDataOffset to get a file position.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

	/// <summary>
	/// Loads only the index header, trying the plain name first and then the localized name, built
	/// the same way as in RealLoad; on success it records which name worked.
	/// </summary>
	private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // A trailing ".bytes" is skipped so the suffix goes before the inner extension,
            // matching the names CreateOctetsFile writes: with suffix "zh-cn", "item.txt.bytes"
            // becomes "item_zh-cn.txt.bytes", while "item.bytes" (no inner dot) becomes
            // "item_zh-cn.bytes".
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }

            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            // A name with no dot just gets the suffix appended, e.g. "item" becomes "item_zh-cn".
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

	// 真正的加载
    public bool RealLoad()
    {
        // Tries the name as given first, then falls back to the suffixed name below;
        // m_strRealFileName records whichever one loaded.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }

            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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

    public void ProfileLoaded(StringBuilder sb)
    {
		// Writes nothing until an index header has been read; in per-key mode Total against Loaded
		// shows how many of the indexed records have been pulled in so far.
		if(m_oTableAbstract == null)
		{
			return;
		}

		if(HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
		}
    }

    /// <summary>
    /// Loads the whole table from strFileName in one of three ways: a binary map in one piece,
    /// binary index plus every record, or tab-separated text.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
		// Once a full load has succeeded, later calls return at once, whatever name they pass.
		if(m_bRealLoad)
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
                // Without an index header, the file body is a single marshalled map, read and
                // decoded in one step.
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
                    CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Opens and parses the header first; this also leaves m_oFileStream open for
                    // the bulk read below.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything after the header is record data, so its size is the file length
                    // minus the data start offset.
                    uint unDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(unDataSize);
                    if (unDataSize != (uint)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)unDataSize))
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records follow each other as key/value pairs until the stream is exhausted.
                    while (!os.eos())
                    {
                        UInt32 oKey = 0;

                        GuildConstructRewardConfig temp = new GuildConstructRewardConfig();
                        ((IOctetsStream)os).UnMarshal(ref oKey);
                        ((IOctetsStream)os).UnMarshal(temp);

                        // If a key appears more than once, the first occurrence is kept and later
                        // ones are dropped without an error.
                        if (!m_oMapCfg.ContainsKey(oKey))
                        {
                            m_oMapCfg.Add(oKey, temp);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // After a full binary load the stream is no longer needed for per-key reads, so it is
            // closed here.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Text path: an unreadable or empty file counts as a failure, not as an empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

		TxtTabFile oTabFile = new TxtTabFile(false);
		if(!oTabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
        uint oKeyTemp = 0;
        for (int line = 0; line < oTabFile.GetRowCount(); line++)
        {
            string strCol_Progress;
            oTabFile.GetUtf16StringWithoutEmpty(line, "Progress", "", out strCol_Progress);
            UInt32 dwCol_Progress = 0;
            oTabFile.GetUInt32(line, "Progress", 0, out dwCol_Progress);
            // A first row with an empty Progress cell means the table has no data; it is marked
            // loaded and returns true.
            if (strCol_Progress == "" && line == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            GuildConstructRewardConfig temp = null;
            // A new record starts when Progress is non-empty and differs from the previous row's
            // key, or on the first row. For keys 10, 10, 20 the second 10 counts as a continuation
            // of the first, but for 10, 20, 10 the third row hits the duplicate check and the load
            // fails.
            if (strCol_Progress != "" && oKeyTemp != dwCol_Progress || line == 0)
            {
				if(_GetGuildConstructRewardConfig(dwCol_Progress) != null)
				{
					// The logged row number is the zero-based row index plus 3.
					CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::Load, Error in line {0}, Key '{1}' already exists!", line + 3, dwCol_Progress);
					return false; 
				}

                temp = new GuildConstructRewardConfig();
                temp.m_dwProgress = dwCol_Progress;
				
				oTabFile.GetUInt16(line, "RewardDropID", (UInt16)0, out temp.m_wRewardDropID);

                m_oMapCfg[temp.m_dwProgress] = temp;
            }
            else
            {
                // Rows with an empty or unchanged Progress belong to the previous record, and
                // nothing from them is read.
                dwCol_Progress = oKeyTemp;
            }

            // Looks the record up again so oKeyTemp follows the key of the record the row was
            // assigned to.
            temp = _GetGuildConstructRewardConfig(dwCol_Progress);

            oKeyTemp = temp.m_dwProgress;

        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader, name and format that every other method relies on; with
    /// bRealLoad false, loading is left to the first lookup.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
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
    /// Converts a table loaded from text into the binary format; it refuses to run when the source
    /// is already binary.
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

            // The output name is the real file name plus ".bytes", e.g. "item.txt" gives
            // "item.txt.bytes", which the loaders' name logic knows how to handle.
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Builds the indexed layout: a leading uint giving the length of the rest of the
            // header, then the data start offset, then key/offset/size triples, then the record
            // data.
            GuildConstructRewardTableAbstract oTableAbstract = new GuildConstructRewardTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream fs = null;

            foreach (KeyValuePair<UInt32, GuildConstructRewardConfig> e in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                // Each record's offset is taken before its key is written, so the size covers the
                // key and value together.
                oTableAbstractOffsetInfo.m_dwOffset = os.Size();
                ((IOctetsStream)os).Marshal(e.Key);
                ((IOctetsStream)os).Marshal(e.Value);
                oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[e.Key] = oTableAbstractOffsetInfo;
            }

            {
                // Two zero uints are written as placeholders and patched once the header length is
                // known.
                COctetsStream oTmp = new COctetsStream();
                {
                    uint unBeginDataOffsetPos = 0;
                    ((IOctetsStream)oTmp).Marshal(unBeginDataOffsetPos);
                    {
                        uint unOriginPosSub4 = oTmp.Size();
                        ((IOctetsStream)oTmp).Marshal(unBeginDataOffsetPos);
                        foreach (KeyValuePair<UInt32, TableAbstractOffsetInfo> e in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            ((IOctetsStream)oTmp).Marshal(e.Key);
                            ((IOctetsStream)oTmp).Marshal(e.Value.m_dwOffset);
                            ((IOctetsStream)oTmp).Marshal(e.Value.m_dwSize);
                        }

                        // If a uint takes 4 bytes, two records give a header of 4 + 2 × 12 = 28
                        // bytes after the first field, so the first field holds 28 and the data
                        // start becomes 32.
                        oTmp.Set(unOriginPosSub4 - 4, oTmp.Size() - unOriginPosSub4);
                        oTmp.Set(unOriginPosSub4, oTmp.Size());
                        oTmp.PushBack(os.Data(), os.Size());

                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(oTmp.Data(), 0, (int)oTmp.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }


        return true;
    }

    // 根据key取值
    public GuildConstructRewardConfig GetGuildConstructRewardConfig(UInt32 key)
    {
        // A record already in the map is returned without touching the file; a null stored value
        // falls through to a reload attempt.
        GuildConstructRewardConfig temp = null;
        if (m_oMapCfg.TryGetValue(key, out temp) && temp != null)
        {
            return temp;
        }

        // Text tables, and binary tables without an index, load the whole table on first lookup.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // In per-key mode, a key missing from the index returns null without any file read.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo temp2 = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out temp2))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        temp = null;
        // Returns null if loading failed to add the key.
        m_oMapCfg.TryGetValue(key, out temp);
        return temp;
    }

    /// <summary>
    /// Map-only lookup that never triggers loading; the text parser uses it for its duplicate
    /// check.
    /// </summary>
    private GuildConstructRewardConfig _GetGuildConstructRewardConfig(UInt32 key)
    {
        GuildConstructRewardConfig temp = null;
        if (!m_oMapCfg.TryGetValue(key, out temp))
        {
            return null;
        }
        return temp;
    }


    // 取得整个表
    public SortedDictionary<uint, GuildConstructRewardConfig> GetAllGuildConstructRewardConfig()
    {
        // Forces a full load even in per-key mode, because the caller receives the live map
        // itself.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    // 取得总行数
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

        // In per-key mode the count comes from the index, so no records need to be read.
        if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }

    // 判断是否已经加载
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    // 取表的文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    // 取表的真实文件名
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    // 读取key对应的数据
    private bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
    {
        // Reads one record by seeking to the data start plus the key's stored offset in the open
        // stream; it needs the header already loaded.
        if (m_oTableAbstract == null)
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

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(oTableAbstractOffsetInfo.m_dwSize);
            if (oTableAbstractOffsetInfo.m_dwSize != (uint)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize))
            {
                CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GuildConstructRewardConfig temp = new GuildConstructRewardConfig();

            ((IOctetsStream)os).UnMarshal(ref oKey);
            ((IOctetsStream)os).UnMarshal(temp);

            // Add cannot collide here because the key was checked just above, assuming the key
            // stored in the file matches its index entry.
            m_oMapCfg.Add(oKey, temp);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the index header once; later calls return true no matter which path they pass. It only
    /// applies to binary files in per-key mode.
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

        if(strFilePath == "")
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

            uint unOffset = 0;
            GuildConstructRewardTableAbstract oTableAbstract = new GuildConstructRewardTableAbstract();

            os.Clear();
            os.Resize(4);
            // The first 4 bytes give the length of the rest of the header, which is read next
            // starting at byte 4.
            if (4 != m_pFileReader.ReadFile(m_oFileStream, (int)unOffset, os.Data(), 0, 4))
            {
                CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwKeyDataLen = 0;
            ((IOctetsStream)os).UnMarshal(ref dwKeyDataLen);
            os.Clear();
            os.Resize(dwKeyDataLen);
            if (dwKeyDataLen != m_pFileReader.ReadFile(m_oFileStream, (int)unOffset + 4, os.Data(), 0, (int)dwKeyDataLen))
            {
                CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            ((IOctetsStream)os).UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                UInt32 oKey = 0;
                TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
                ((IOctetsStream)os).UnMarshal(ref oKey);
                ((IOctetsStream)os).UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
                ((IOctetsStream)os).UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
                // A repeated key in the header makes Add throw, which the handler below reports as
                // a load failure.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(oKey, oTableAbstractOffsetInfo);
            }

            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream kept open for per-key reads and clears it so a second call does nothing.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Null until the index header has been loaded.
    /// </summary>
    public GuildConstructRewardTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
