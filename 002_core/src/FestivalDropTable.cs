/*
 * Loads festival drop settings keyed by a ushort ID, either from a tab-separated text table or
 * from a binary octets file, and can write a loaded text table back out as octets. Load stores the
 * settings and can load at once; otherwise the accessors call RealLoad the first time they need
 * data. When the static HasTableAbstract flag is set and the source is binary, only an index at
 * the head of the file is read, and single records are then read on demand through a file stream
 * that stays open until UnInit. Every read and write reuses the table manager's shared octets
 * stream and clears it before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

/// <summary>
/// All state is per instance except HasTableAbstract, which switches every instance between
/// whole-file loading and index-plus-on-demand loading at once.
/// </summary>
public class FestivalDropTable  {

    /// <summary>
    /// 通过配置的摘要索引信息, 加载文件
    /// </summary>
    private bool _LoadTableAbstract()
    {
        //优先直接加载本身文件
        if (_RealLoadTableAbstract(m_strFileName))
        {
            // Remember which name worked so that CreateOctetsFile writes next to it and per-key
            // reads use the same file.
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Fallback name: the table manager's suffix is put in before the extension, e.g.
        // "drop.txt" becomes "drop_<suffix>.txt" and "drop" becomes "drop_<suffix>".
        string strFileName = "";
        //构造生成的带摘要的文件名
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            // For a double extension the suffix goes before the inner dot, e.g. "drop.txt.bytes"
            // gives "drop_<suffix>.txt.bytes" rather than "drop.txt_<suffix>.bytes".
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")//这是由于txt文件后缀被修改了，因此避免加载到txt.bytes的中间结果
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }
            strFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        //失败时尝试使用另一格式的文件名
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries the configured name first and then the suffixed name, built by the same rules as
    /// _LoadTableAbstract, and records the name that loaded in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        //优先直接加载本身文件
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        //构造生成的带摘要的文件名
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")//这是由于txt文件后缀被修改了，因此避免加载到txt.bytes的中间结果
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }
            strFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        //失败时尝试使用另一格式的文件名
        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Writes nothing until an index has been loaded, so a table loaded whole in the plain mode
        // produces no line.
        if (m_oTableAbstract == null)
        {
            return;
        }

        if (HasTableAbstract)
        {
            // Total is the number of keys in the index and Loaded is how many records have been
            // read so far, so the two can differ when records are read one key at a time.
            sb.Append("FileName=" + this.m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }

    public bool _RealLoad(string strFileName)
    {
        // A second call after a successful load does nothing, so callers can call this freely.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == "")
        {
            return false;
        }

        if (!m_bIsTabFile)//非可读文本文件
        {
            // Plain binary mode: the whole file is one marshalled map that is read into m_oMapCfg
            // in a single step.
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
				os.Clear ();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
	                os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalDropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Index mode: the index gives the start of the data area, and every record
                    // after it is read.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
					os.Clear ();
					// The data area runs from m_dwBeginDataOffset to the end of the file, so its
					// length is the file length minus that offset.
					uint dwOffset = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwOffset);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwOffset) != dwOffset)
					{
						CLogProcessor.Instance().LOG_CRI("FestivalDropTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

                    // Records are key-then-config pairs stored back to back. A key that is already
                    // in the map, for example one read earlier by _ReadLoadByKey, keeps its
                    // existing entry.
                    while (!os.eos())
                    {
                        ushort wKey = 0;
						FestivalDropCfg cfg = new FestivalDropCfg ();

						os.UnMarshal(ref wKey);
	                    os.UnMarshal(cfg);

	                    if (!m_oMapCfg.ContainsKey(wKey))
	                    {
		                    m_oMapCfg.Add(wKey, cfg);
	                    }
                    }

					
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            if (null != m_oFileStream)
            {
                m_oFileStream.Close();
            }

            m_bRealLoad = true;
            return true;
        }

        // Text path: an empty or unreadable file fails here, before any parsing, and m_bRealLoad
        // stays false.
        String strContext = m_pFileReader.ReadFile(strFileName);
        if (null == strContext || strContext.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oReader = new TxtTabFile(false);
        if (!oReader.LoadContent(strContext))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // wCurKey is the ID of the config that the last row belonged to, and it decides whether
        // the next row starts a new config.
        ushort wCurKey = 0;
        for (int iRow = 0; iRow < oReader.GetRowCount(); ++iRow)
        {
            string szID;
            oReader.GetUtf16StringWithoutEmpty(iRow, "ID", "", out szID);

			ushort key = 0;
			oReader.GetUInt16(iRow, "ID", 0, out key);

            // An empty ID in the very first row counts as an empty table that loaded successfully.
            if (szID == "" && iRow == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            FestivalDropCfg cfg = null;
            // A row starts a new config when its ID cell is not empty and differs from the current
            // key, and row 0 always does. Rows with an empty or repeated ID continue the current
            // config and add no fields.
            if ((szID != "" && wCurKey != key) || iRow == 0)
            {
                // A key that shows up again after another key has started fails the whole load. A
                // repeat on adjacent rows is only a continuation row.
                if (_GetFestivalDropCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalDropTable::Load, Error in line {0}, Key '{1}' already exists!", (iRow + 3), key);
                    return false;
                }

                cfg = new FestivalDropCfg();
                cfg.m_wID = key;

				oReader.GetUInt16 (iRow, "BeginYear", 0, out cfg.m_oBeginDate.m_wYear);
				oReader.GetUInt16 (iRow, "BeginMonth", 0, out cfg.m_oBeginDate.m_wMonth);
				oReader.GetUInt16 (iRow, "BeginDay", 0, out cfg.m_oBeginDate.m_wDay);
				oReader.GetUInt16 (iRow, "EndYear", 0, out cfg.m_oEndDate.m_wYear);
				oReader.GetUInt16 (iRow, "EndMonth", 0, out cfg.m_oEndDate.m_wMonth);
				oReader.GetUInt16 (iRow, "EndDay", 0, out cfg.m_oEndDate.m_wDay);
				string mapType;
				oReader.GetUtf16StringWithoutEmpty(iRow, "MapType", "", out mapType);
				// MapType holds several values split by '|', e.g. "1|3", and they are parsed into
				// cfg.m_oMapType. A parse failure stops the load.
				if (!StringUtility.ToArray<EMapType>(mapType, '|', cfg.m_oMapType))
				{
					CLogProcessor.Instance().LOG_CRI("FestivalDropTable::Load, Column name 'MapType' is error in Row {0}!", iRow + 3);
					return false;
				}
				oReader.GetUInt32 (iRow, "DropItemID", 0, out cfg.m_dwDropItemID);
				oReader.GetUInt16 (iRow, "DropItemCount", 0, out cfg.m_wDropItemCount);
				oReader.GetUInt16 (iRow, "DropProb", 0, out cfg.m_wDropProb);
				oReader.GetUInt16 (iRow, "DayDropCount", 0, out cfg.m_wDayDropCount);
				oReader.GetUInt16 (iRow, "ShowYear", 0, out cfg.m_oShowDate.m_wYear);
				oReader.GetUInt16 (iRow, "ShowMonth", 0, out cfg.m_oShowDate.m_wMonth);
				oReader.GetUInt16 (iRow, "ShowDay", 0, out cfg.m_oShowDate.m_wDay);

                m_oMapCfg[cfg.m_wID] = cfg;
            }
            else
            {
                key = wCurKey;
            }

            // Looking the key up again makes wCurKey follow the config for this row, whether this
            // row created it or continued it.
            cfg = _GetFestivalDropCfg(key);
            wCurKey = cfg.m_wID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here, and the first call to GetFestivalDropCfg,
    /// GetAllFestivalDropCfg or GetCount does the load.
    /// </summary>
    public bool Load(CTableMgr oTableMgr,
        IFileReader pFileReader,
        string strFileName,
        bool bRealLoad,
        bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return RealLoad();
        }

        return true;
    }

    //如果是txt制表文件并且没开启分组存储， 不要调用该接口生成octets文件
    public bool CreateOctetsFile()
    {
        // Only a text table can be turned into an octets file. For a binary source this returns
        // false.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (!HasTableAbstract)
        {
            // Plain mode output is the whole map marshalled in one piece, the same form that
            // _RealLoad unmarshals in its plain binary branch.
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
			// Index mode output: a header of index entries followed by the data area of
			// key-then-config records.
			FestivalDropTableAbstract tableAbstract = new FestivalDropTableAbstract();

            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            FileStream fs = null;
            foreach (KeyValuePair<ushort, FestivalDropCfg> kp in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                // Offsets are measured from the start of the data area, which is why the readers
                // add m_dwBeginDataOffset to them.
                offsetInfo.m_dwOffset = os.Size();

				os.Marshal(kp.Key);
                os.Marshal(kp.Value);

                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;

                tableAbstract.m_oMapKey2OffsetInfo[kp.Key] = offsetInfo;
            }

            {
                COctetsStream tmpOs = new COctetsStream();
                {
                    // Header layout: a uint holding the length of the rest of the header, then a
                    // uint holding the data start, then for each key its key, offset and size.
                    uint dwOffset0 = 0u;
                    tmpOs.Marshal(dwOffset0);
                    {
                        uint dwOffset1 = tmpOs.Size();
                        tmpOs.Marshal(dwOffset0);
                        foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> item in tableAbstract.m_oMapKey2OffsetInfo)
                        {
                            tmpOs.Marshal(item.Key);
                            tmpOs.Marshal(item.Value.m_dwOffset);
                            tmpOs.Marshal(item.Value.m_dwSize);
                        }

                        // Both placeholders are filled in last. If the entries take 20 bytes, Size
                        // is 28, so the first uint becomes 24, the length read back by
                        // _RealLoadTableAbstract, and the second becomes 28, the offset where the
                        // data starts.
                        tmpOs.Set(dwOffset1 - 4, tmpOs.Size() - dwOffset1);
                        tmpOs.Set(dwOffset1, tmpOs.Size());

                        // The record data goes after the header, so record offsets plus the second
                        // uint give absolute file positions.
                        tmpOs.PushBack(os.Data(), os.Size());

                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(tmpOs.Data(), 0, (int)tmpOs.Size());
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }

        return true;
    }

    public FestivalDropCfg GetFestivalDropCfg(ushort key)
    {
        // A key already in memory is returned without any file access.
        FestivalDropCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
            {
                return cfg;
            }
        }

        // Text tables and plain binary files can only be loaded whole, so a miss means loading
        // everything once.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Index mode: make sure the index and the open file stream are ready, then read just
            // this key's record.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractOffsetInfo offsetInfo = null;
            // A key missing from the index returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }

            _ReadLoadByKey(m_strRealFileName, key);
        }

        cfg = null;
        // Looked up again because either branch above may have added the key to m_oMapCfg.
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    //不加载文件进行类对象的查找
    private FestivalDropCfg _GetFestivalDropCfg(ushort key)
    {
        // Looks only at memory and never loads. _RealLoad uses it while parsing, to find
        // duplicates and the current config.
        FestivalDropCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }
        return cfg;
    }

    public SortedDictionary<ushort, FestivalDropCfg> GetAllFestivalDropCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        // Returns the live map, not a copy. In index mode it holds only the records read so far if
        // RealLoad has not run.
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // In index mode the count comes from the index entries, so no records need to be read.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }

            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }

            return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
        }
    }

    public bool HasRealLoad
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

    /// <summary>
    /// Reads one record through m_oFileStream, the stream opened by _RealLoadTableAbstract. A key
    /// already in memory counts as success.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (null == m_oTableAbstract)
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo offsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }

        try
        {
			COctetsStream ostream = m_oTableMgr.os;
			ostream.Clear ();
			ostream.Resize(offsetInfo.m_dwSize);
            // The absolute position is the data start plus the record offset, and exactly m_dwSize
            // bytes must come back.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), ostream.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
			FestivalDropCfg cfg = new FestivalDropCfg ();

			// The stored key is read first to move the stream past it, and it then serves as the
			// map key.
			ostream.UnMarshal(ref oKey);
	        ostream.UnMarshal(cfg);
			
			
	        m_oMapCfg.Add(oKey, cfg);
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is read only once per instance. Later calls reuse it and the stream that is
        // already open.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // The index applies only to binary files in index mode. A text file or a disabled flag
        // fails here, so callers fall back to loading the whole file.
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
			COctetsStream ostream = m_oTableMgr.os;
			ostream.Clear ();
            // The stream stays open after this method returns, because per-key reads use it until
            // UnInit closes it.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (null == m_oFileStream)
            {
                return false;
            }

            uint dwOffset = 0;

			FestivalDropTableAbstract tableAbstract = new FestivalDropTableAbstract ();

            ostream.Clear();
			ostream.Resize(4);
            // The first 4 bytes hold the length of the header part that follows, which is the
            // first placeholder written by CreateOctetsFile.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, ostream.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint size = 0u;
            ostream.UnMarshal(ref size);
            ostream.Clear();
			ostream.Resize(size);
            // The header part starts right after the length word, at file offset 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + 4, ostream.Data(), 0, (int)size) != size)
            {
                CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
			
			// The data start comes first, followed by key, offset and size triples until the
			// header bytes run out.
			ostream.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while (!ostream.eos())
            {
                ushort oKey = 0;

				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo ();

                ostream.UnMarshal(ref oKey);
                ostream.UnMarshal(ref offsetInfo.m_dwOffset);
                ostream.UnMarshal(ref offsetInfo.m_dwSize);

                // Add throws on a repeated key, and the catch below turns that into a failed load.
                tableAbstract.m_oMapKey2OffsetInfo.Add(oKey, offsetInfo);
            }

            // The field is set only once the whole index has been read, so a partly parsed index
            // is never kept.
            m_oTableAbstract = tableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Closes the file kept open for per-key reads. The loaded map and index are left in place.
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
	/// Exposes the loaded index, which stays null until _RealLoadTableAbstract succeeds.
	/// </summary>
	public FestivalDropTable.FestivalDropTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    private CTableMgr m_oTableMgr;//表格管理器
    private string m_strFileName;//用于加载的文件名
    /// <summary>
    /// Either m_strFileName or its suffixed form, whichever loaded. It is unset until a load
    /// succeeds.
    /// </summary>
    private string m_strRealFileName;//由文件名生成实际存储的文件名
    private bool m_bRealLoad;//是否已经真正加载了
    private bool m_bIsTabFile;//是否是制表符分割的易读取文本文件(表格，txt格式),如果否则为Octets格式

    private IFileReader m_pFileReader;//文件读取接口

    /// <summary>
    /// A sorted map, so iteration order, and with it the record order written by CreateOctetsFile,
    /// follows ascending key.
    /// </summary>
    private SortedDictionary<ushort, FestivalDropCfg> m_oMapCfg = new SortedDictionary<ushort, FestivalDropCfg>();//配置数据
    //表格摘要
    private FileStream m_oFileStream;//分组存储的 如果分组存储的时候，不能存储多个表格!两个文件打开会出问题!
	private FestivalDropTable.FestivalDropTableAbstract m_oTableAbstract;//存储在外存的表格摘要

    /// <summary>
    /// Static and shared by every instance. It must be set before any load, since it chooses
    /// between whole-file and index-based loading.
    /// </summary>
    public static bool HasTableAbstract = false;

    //表格摘要: 数据起始偏移及各索引的偏移信息
	public class FestivalDropTableAbstract
    {
        /// <summary>
        /// The absolute file position where the record data begins. Every index offset is relative
        /// to it.
        /// </summary>
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }
}
