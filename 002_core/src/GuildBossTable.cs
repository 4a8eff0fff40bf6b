/*
 * Loads the guild boss configuration table, keyed by BossID, from either a tab-separated text file
 * or a binary file, and can write the text form back out as binary. Text rows are parsed into
 * GuildBossConfig records; binary files are either unmarshalled whole or, when the static
 * HasTableAbstract is set, read through a leading index of key offsets so single records can be
 * fetched on demand. Every loader first tries the configured name and then a variant carrying the
 * table manager's file name suffix, recording whichever succeeded in m_strRealFileName. Load must
 * run first to set the manager, reader and name. The binary file stream opened for on-demand reads
 * stays open until UnInit closes it.
 */
using System;
using System.Collections.Generic;
using System.Text;

// 配置表
public class GuildBossTable
{
    List<uint> m_oVecKeySortByLine = new List<uint>(); // 按照行的顺序的存储数据
    SortedDictionary<uint, GuildBossConfig> m_oMapCfg = new SortedDictionary<uint, GuildBossConfig>(); // 数据存储结构

    /// <summary>
    /// Supplies the reusable stream buffer `os`, cleared before every use, and the file name suffix
    /// tried as a fallback name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the plain name or the suffixed one; CreateOctetsFile
    /// appends ".bytes" to it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; later full loads return at once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile; // 是否是 .TAB 文件
    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
    /// later.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    /// <summary>
    /// Null until the binary index has been read; once set it is never reread.
    /// </summary>
    private GuildBossTableAbstract m_oTableAbstract;

    /// <summary>
    /// Same two-name fallback as RealLoad, but only reads the binary index. The first name that
    /// succeeds is kept in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = "";
        int nLastIndexOfPoint = m_strFileName.LastIndexOf('.');
        if (nLastIndexOfPoint >= 0)
        {
            if (m_strFileName.Substring(nLastIndexOfPoint + 1) == "bytes")
            {
                int nLastIndexOfPointTmp = m_strFileName.Substring(0, nLastIndexOfPoint).LastIndexOf('.');
                if (nLastIndexOfPointTmp >= 0)
                    nLastIndexOfPoint = nLastIndexOfPointTmp;
            }
            // The suffix goes before the extension. If the extension is "bytes", it goes before
            // the dot ahead of it. So "a.tab.bytes" becomes "a_" + suffix + ".tab.bytes", and
            // "a.tab" becomes "a_" + suffix + ".tab".
            strFilePath = m_strFileName.Substring(0, nLastIndexOfPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndexOfPoint);
        }
        else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the whole table, trying the configured name first and then the suffixed variant.
    /// Returns false only if both fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = "";
        int nLastIndexOfPoint = m_strFileName.LastIndexOf('.');
        if (nLastIndexOfPoint >= 0)
        {
            if (m_strFileName.Substring(nLastIndexOfPoint + 1) == "bytes")
            {
                int nLastIndexOfPointTmp = m_strFileName.Substring(0, nLastIndexOfPoint).LastIndexOf('.');
                if (nLastIndexOfPointTmp >= 0)
                    nLastIndexOfPoint = nLastIndexOfPointTmp;
            }
            strFilePath = m_strFileName.Substring(0, nLastIndexOfPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndexOfPoint);
        }
        else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes a one-line load summary to sb, and only once the binary index exists. Total is the
    /// number of keys in the index and Loaded is how many records are already in memory.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" +
                m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    /// <summary>
    /// Fills m_oMapCfg from one file name. It dispatches on m_bIsTabFile, and for binary files also
    /// on HasTableAbstract. Once m_bRealLoad is set, it returns true without rereading.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == "")
            return false;

        if (!m_bIsTabFile) // 非 .TAB 文件必须要有 HeaderLine
        {
            // Plain binary layout: the key order list, then the whole map, matching the first
            // branch of CreateOctetsFile.
            if (false == HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;

                os.Clear();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, os))
                    return false;
                try
                {
                    os.UnMarshal(m_oVecKeySortByLine);
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                COctetsStream os = null;
                try
                {
                    // Indexed layout: the index tells where the data block starts. Everything from
                    // there to the end of the file is read in one pass.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;
                    os = m_oTableMgr.os;
                    os.Clear();
                    // Example: a 1000-byte file whose data starts at offset 40 yields 960 bytes of
                    // key/record pairs.
                    uint byteCount = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(byteCount);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)byteCount) != byteCount)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
						uint key = 0;
                        GuildBossConfig value = new GuildBossConfig();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // Keys already cached, for example by _ReadLoadByKey, keep their existing
                        // object and the newly read copy is discarded.
                        if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg.Add(key, value);
                    }
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
		    // The stream is closed here because every record is now in memory.
		    if (null != m_oFileStream)
			    m_oFileStream.Close();
			
	        m_bRealLoad = true;
        }
        else // .TAB 文件必须都是文本格式
        {
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
                return false;

            OBBENOR.TxtTabFile file = new OBBENOR.TxtTabFile(false);
            if (!file.LoadContent(strContent))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

			UInt32 lastValue = 0;
            // Rows with the same BossID form one record, and only the first row of each group
            // supplies field values.
            for (int nRow = 0; nRow < file.GetRowCount(); nRow++)
            {
                string Col_BossID; file.GetUtf16StringWithoutEmpty(nRow, "BossID", "", out Col_BossID);
                UInt32 BossID; file.GetUInt32(nRow, "BossID", (UInt32)0, out BossID);
                // If the first row has no BossID, the table counts as loaded and empty, and later
                // rows are not read.
                if (Col_BossID == "" && nRow == 0)
                {
                    m_bRealLoad = true; // 配置表为空
                    return true;
                }

                GuildBossConfig configTable = null;
				// A new record starts on row 0, or when BossID is present and differs from the
				// previous record's key. Rows with an empty BossID, or a repeat of the previous
				// BossID, continue the current record.
				if ((Col_BossID != "" && lastValue != BossID) || nRow == 0)
				{
                    // A BossID that reappears after a different key counts as a duplicate and
                    // fails the whole load. Records already added stay in the map.
                    if (_GetGuildBossConfig(BossID) != null)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::Load, Error in line {0}, Key '{1}' already exists!", (nRow + 3), BossID);
                        return false;
                    }

                    configTable = new GuildBossConfig();
				    configTable.m_dwBossID = BossID;
                    file.GetUInt16(nRow, "Position", (UInt16)0, out configTable.m_wPosition);
                    string Col_PrePosition; file.GetUtf16StringWithoutEmpty(nRow, "PrePosition", "", out Col_PrePosition);
                    // PrePosition is a '|' separated list. If conversion fails, the load is
                    // aborted.
                    if (!OBBENOR.StringUtility.ToArray(Col_PrePosition, '|', configTable.m_oPrePosition))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::Load, Column name '{0}' is error in Row {1}!", "PrePosition", (nRow + 3));
                        return false;
                    }
                    file.GetUInt16(nRow, "MapID", (UInt16)0, out configTable.m_wMapID);
					file.GetUInt32(nRow, "BossDropID", (UInt32)0, out configTable.m_dwBossDropID);
					file.GetUInt32(nRow, "FinalDropID", (UInt32)0, out configTable.m_dwFinalDropID);
					file.GetUInt32(nRow, "GuildExp", (UInt32)0, out configTable.m_dwGuildExp);
                    m_oMapCfg[configTable.m_dwBossID] = configTable;
                    // Keys are recorded in order of first appearance. GetAllTableCfgSortByLine
                    // returns records in this order.
                    m_oVecKeySortByLine.Add(configTable.m_dwBossID);
				}
                else
                    BossID = lastValue;
                configTable = _GetGuildBossConfig(BossID);
				lastValue = configTable.m_dwBossID;
            }

            m_bRealLoad = true;
        }

        return true;
    }

    // 加载配置表数据
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false, nothing is read yet; the first accessor that needs data triggers
        // the load.
        return true == bRealLoad ? RealLoad() : true;
    }

    // 将 .TAB 配置表生成二进制文件
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad)
        {
            if (!RealLoad()) return false;
        }
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oVecKeySortByLine);
            os.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // First each key/record pair is marshalled into the data block, recording where it
            // starts and how many bytes it takes. Offsets are relative to the start of the data
            // block, not the file.
            GuildBossTableAbstract oTableAbstract = new GuildBossTableAbstract();
            COctetsStream osData = m_oTableMgr.os;
            osData.Clear();
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<uint, GuildBossConfig> kv in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = osData.Size();
                osData.Marshal(kv.Key);
                osData.Marshal(kv.Value);
                offsetInfo.m_dwSize = osData.Size() - offsetInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = offsetInfo;
            }

            COctetsStream osAbstract = new COctetsStream();
            // Index layout: index size, data start offset, key order list, then one (key, offset,
            // size) triple per record. The first two values are written as zero and patched once
            // the total length is known.
            uint dwPlaceHolder = 0;
            osAbstract.Marshal(dwPlaceHolder); // 摘要大小
            uint dwAbstractBegin = osAbstract.Size();
            osAbstract.Marshal(dwPlaceHolder); // 数据起始偏移
            osAbstract.Marshal(m_oVecKeySortByLine);
            foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
            {
                osAbstract.Marshal(kv.Key);
                osAbstract.Marshal(kv.Value.m_dwOffset);
                osAbstract.Marshal(kv.Value.m_dwSize);
            }
            // The first uint holds the index length after itself. For example, with
            // dwAbstractBegin 4 and a 40-byte index it holds 36, which is the amount
            // _RealLoadTableAbstract reads starting at byte 4.
            osAbstract.Set(dwAbstractBegin - 4, osAbstract.Size() - dwAbstractBegin);
            // The data block follows the index directly, so its file offset is the full index
            // length (40 in the example).
            osAbstract.Set(dwAbstractBegin, osAbstract.Size());
            osAbstract.PushBack(osData.Data(), osData.Size());
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    // 读取某条数据
    public GuildBossConfig GetGuildBossConfig(uint key)
    {
        GuildBossConfig cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
        {
            return cfg;
        }
        else if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return null;
            }
        }
        else
        {
            // Keys missing from the index return null without touching the file.
            if (!_LoadTableAbstract()) return null;

            TableAbstractOffsetInfo outOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out outOffsetInfo))
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    /// <summary>
    /// Cache-only lookup that never triggers loading. The text parser uses it to detect duplicates
    /// and to resolve continuation rows.
    /// </summary>
    GuildBossConfig _GetGuildBossConfig(uint key)
    {
        GuildBossConfig outCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out outCfg))
            return null;
        return outCfg;
    }

    // 读取整个配置表
    public SortedDictionary<uint, GuildBossConfig> GetAllGuildBossConfig()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad()) return null;
        }
        return m_oMapCfg;
    }

    // 获得对象数量
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return 0;
            }
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }
	
	/// <summary>
	/// Returns records in file row order, skipping keys that no longer resolve to a record.
	/// </summary>
	public List<GuildBossConfig> GetAllTableCfgSortByLine()
	{
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }
		List<GuildBossConfig> outCfgs = new List<GuildBossConfig>();
		foreach (uint key in m_oVecKeySortByLine)
		{
			GuildBossConfig cfg = GetGuildBossConfig(key);
			if (cfg != null)
				outCfgs.Add(cfg);
		}
		return outCfgs;
	}
	
    public bool HasRealLoad { get{ return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Static, so it selects the binary layout for every GuildBossTable instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Reads one record from the open stream at data start + the record's offset. The key stored in
    /// front of the record is read back into oKey before the record is added to the cache.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo outOffsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out outOffsetInfo))
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(outOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + outOffsetInfo.m_dwOffset), os.Data(), 0, (int)outOffsetInfo.m_dwSize) != outOffsetInfo.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            GuildBossConfig t = new GuildBossConfig();
            os.UnMarshal(ref oKey);
            os.UnMarshal(t);
            m_oMapCfg.Add(oKey, t);
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Binary index: the file offset where data begins, and each key's offset and byte length
    /// inside the data block.
    /// </summary>
    public class GuildBossTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Reads the index at the head of a binary file: a 4-byte length, then that many bytes of
    /// index. It does nothing unless indexed mode is on and the table is not a text file. On
    /// success it also fills m_oVecKeySortByLine and leaves m_oFileStream open.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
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
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
                return false;
            UInt32 beginPos = 0;
            GuildBossTableAbstract outTableAbstract = new GuildBossTableAbstract();
            os.Clear();
            os.Resize(4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)beginPos, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            UInt32 size = 0;
            os.UnMarshal(ref size);
            os.Clear();
            os.Resize(size);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)beginPos + 4, os.Data(), 0, (int)size) != size)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The entries are read until the stream is exhausted, so the count is implied by the
            // length read above.
            os.UnMarshal(ref outTableAbstract.m_dwBeginDataOffset);
            os.UnMarshal(m_oVecKeySortByLine);
            while (!os.eos())
            {
                UInt32 key = 0;
                TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref value.m_dwOffset);
                os.UnMarshal(ref value.m_dwSize);
                outTableAbstract.m_oMapKey2OffsetInfo.Add(key, value);
            }
            m_oTableAbstract = outTableAbstract;
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the stream kept open for on-demand reads. It is safe to call repeatedly because the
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

    public GuildBossTableAbstract TableAbstract { get { return m_oTableAbstract; } }
}
