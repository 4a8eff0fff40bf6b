/// <summary>
/// Loads the guild-boss hero revive table, keyed by a ushort revive count, from either a
/// tab-separated text file or a binary .bytes file, and caches the entries in a sorted map. Load
/// records the manager, reader and file name and may load at once; otherwise the accessors call
/// RealLoad on first use. When the static HasTableAbstract flag is set and the source is binary, a
/// header mapping each key to an offset and size is read first, so single entries can be fetched on
/// demand through the open file stream that UnInit closes. CreateOctetsFile turns a loaded tab
/// table into that binary form.
/// </summary>
public class GuildBossHeroReviveTable { 
	private CTableMgr m_oTableMgr;
	  private string m_strFileName;       // 总表名字
    private string m_strRealFileName;   // 实际文件名称
    /// <summary>
    /// Set once the whole table is in m_oMapCfg; _RealLoad returns early when it is true, so
    /// repeated calls do not reread the file.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Chooses the text parser in _RealLoad; when true, the header path is never used, even if
    /// HasTableAbstract is set.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Kept open after the header is read so that _ReadLoadByKey can seek into the file for single
    /// entries.
    /// </summary>
    private System.IO.FileStream m_oFileStream;
    private GuildBossHeroReviveTableAbstract m_oTableAbstract;
    /// <summary>
    /// Static, so it switches header-based loading for every instance of this table at once.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Sorted by key, so CreateOctetsFile writes records in ascending key order.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<ushort, GuildBossHeroReviveCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, GuildBossHeroReviveCfg>();
    public class GuildBossHeroReviveTableAbstract
    {
        /// <summary>
        /// Absolute file position where the record data starts; offsets in the map below are
        /// relative to it.
        /// </summary>
        public uint m_dwBeginDataOffset;
        public System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    // 读取表的摘要
    private bool _LoadTableAbstract()
    {
        // 先在没有后缀的原名字的文件中找，如果找到了，返回
        if (_RealLoadTableAbstract(m_strFileName))       // 一定是没有后缀的.bytes和.tab文件
        {
            m_strRealFileName = m_strFileName;      // 取文件的原名
            return true;
        } 

        // 文件不存在时，尝试去找有后缀的文件
        string strFileName = "";
        // Builds the suffixed name by inserting "_" plus the manager's suffix S before the
        // extension. For example, "a.master.bytes" becomes "a_S.master.bytes", "t.tab" becomes
        // "t_S.tab", and "t" becomes "t_S".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)   // 找到后缀名字
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")        // 如果后缀为.bytes的话，可能存在.master后缀名
            {
                // For ".bytes" names, step back one more dot, so the suffix goes before the inner
                // extension rather than between it and "bytes".
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                    pos = pos2;
            }
            strFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos); 
        }
        else{  
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))       // 一定是没有后缀的.bytes和.tab文件
        {
            m_strRealFileName = strFileName;    // 取文件的实际带后缀名
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but it loads the full table; m_strRealFileName
    /// records whichever name succeeded, and CreateOctetsFile later uses that name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))       // 一定是没有后缀的.bytes和.tab文件
        {
            m_strRealFileName = m_strFileName;      // 取文件的原名
            return true;
        }

        // 文件不存在时，尝试去找有后缀的文件
        string strFileName = "";
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)   // 找到后缀名字
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")        // 如果后缀为.bytes的话，可能存在.master后缀名
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                    pos = pos2;
            }
            strFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))       // 一定是没有后缀的.bytes和.tab文件
        {
            m_strRealFileName = strFileName;    // 取文件的实际带后缀名
            return true;
        }

        return false;
    }

    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        // Prints nothing until a header has been read, so fully loaded tables without a header do
        // not appear in the profile.
        if (m_oTableAbstract == null)
            return;

        if (HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

		public bool _RealLoad(string strFileName)
		{
			// Already loaded: returns true whatever file name is passed.
			if (m_bRealLoad)
			return true;
			
			if (strFileName == "")
				return false;

			if (!m_bIsTabFile)
			{
				if (!HasTableAbstract)
				{
					// The stream belongs to the table manager and is shared, so it is cleared
					// before each use and its earlier contents are lost.
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					if (!m_pFileReader.ReadOctetsFile(strFileName, os))
						return false;
			
					try
					{
						// Without a header, the whole file is one marshalled dictionary, in the
						// form CreateOctetsFile writes when HasTableAbstract is off.
						os.UnMarshal(m_oMapCfg);
					}
					catch (System.Exception e)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
						return false;
					}
				}
				else
				{
					try
					{
						if (!_RealLoadTableAbstract(strFileName))
							return false;

						COctetsStream os = m_oTableMgr.os;
						os.Clear();
						// Data runs from the header's begin offset to the end of the file, so the
						// whole record area is read in one call.
						uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
						os.Clear();
						os.Resize(dwSize);
						if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset), os.Data(), 0, (int)dwSize) != (long)dwSize)
						{
							OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
							return false;
						}
						// Each record is a key followed by a config; a key that is already cached
						// is skipped, so entries loaded earlier by _ReadLoadByKey are kept.
						while (!os.eos())
						{
							ushort unKey = 0;
							GuildBossHeroReviveCfg item = new GuildBossHeroReviveCfg();
							os.UnMarshal(ref unKey);
							os.UnMarshal(item);
							if (!m_oMapCfg.ContainsKey(unKey))
							    m_oMapCfg.Add(unKey, item);
						}   
					}
					catch (System.Exception e)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
						return false;
					}
				}

				// The stream is closed here after a binary load, so later reads through it by key
				// depend on how the reader handles a closed stream.
				if (m_oFileStream != null)
					m_oFileStream.Close();

				m_bRealLoad = true;
				return true;
			}
			else 
			{		
				string strData = m_pFileReader.ReadFile(strFileName);
				// A missing or empty text file counts as failure, so RealLoad goes on to try the
				// suffixed name.
				if (strData == null || strData.Equals(string.Empty))
					return false;

				OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
				if (!oTabFile.LoadContent(strData))
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",  strFileName);
					return false;
				}

			    ushort lastReviveCount = 0;

				for (int i = 0; i < oTabFile.GetRowCount(); ++i)
				{
					string strID;
					oTabFile.GetUtf16StringWithoutEmpty(i, "ReviveCount", "", out strID);
					ushort id = 0;
					oTabFile.GetUInt16(i, "ReviveCount", 0, out id);

					// An empty ReviveCount in the first row marks the table as loaded with no
					// entries.
					if (strID == "" && i == 0)
					{
						m_bRealLoad = true;
						return true;
					}
				    
					GuildBossHeroReviveCfg data = null;
					// A row starts a new entry when its ReviveCount is set and differs from the
					// previous row, or when it is the first row. A row with a blank or repeated
					// count continues the previous entry. For counts 1, 1, 2 this gives keys 1 and
					// 2, while 1, 2, 1 fails on the third row as a duplicate.
					if ((strID != "" && lastReviveCount != id)
						|| (i == 0))
					{
					    if (_GetGuildBossHeroReviveCfg(id) != null)
						{
							// i + 3 turns the zero-based data row into the line number in the
							// file, which suggests the parser consumes two header lines.
							OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, id);
							return false;
						}

					    data = new GuildBossHeroReviveCfg();

					    data.m_wReviveCount = id;

						oTabFile.GetUInt32(i, "CostYuanbao", 0, out data.m_dwCostYuanbao);
					    m_oMapCfg[data.m_wReviveCount] = data;
					}
					else
					{
					    // Continuation rows take the previous entry's key, so the lookup below
					    // finds the entry already created.
					    id = lastReviveCount;
					}
					data = _GetGuildBossHeroReviveCfg(id);
					lastReviveCount = data.m_wReviveCount;
				}                
		
				m_bRealLoad = true;
		
				return true;
			}
		}
		
		/// <summary>
		/// bIsTabFile defaults to true, so callers loading binary files must pass false. With
		/// bRealLoad false, nothing is read until an accessor needs the data.
		/// </summary>
		public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
		{
			m_oTableMgr = oTableMgr;
			m_strFileName = strFileName;
			m_pFileReader = pFileReader;
			m_bIsTabFile = bIsTabFile;
			if (bRealLoad)
				return RealLoad();
			
			return true;
		}
    public bool CreateOctetsFile()
    {
        // Only a table parsed from text can be converted; the output goes to m_strRealFileName
        // plus ".bytes".
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return false;
        }

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // Header-less form: the whole map as one marshalled dictionary, read back by the first
            // branch of _RealLoad.
            os.Marshal(m_oMapCfg);


            System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(os.Data(), 0, (int)os.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            GuildBossHeroReviveTableAbstract oAbstract = new GuildBossHeroReviveTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();     // head字节流的清空

            foreach (var oPair in m_oMapCfg)
            {
                var offset = new TableAbstractOffsetInfo();

                // Each record's offset and size are measured within the data stream, before the
                // header is prefixed, so they stay relative to the data start.
                offset.m_dwOffset = os.Size();
                os.Marshal(oPair.Key);
                os.Marshal(oPair.Value);
                offset.m_dwSize = os.Size() - offset.m_dwOffset;

                oAbstract.m_oMapKey2OffsetInfo[oPair.Key] = offset;
            }

            COctetsStream file = new COctetsStream();
            {
                uint begin = 0;
                // Layout: a uint head size at position 0, then the head (a uint data-begin offset
                // and one key, offset and size triple per record), then the records. With no
                // records, the head size is 4 and the data begins at 8.
                file.Marshal(begin);    // 先插入占位符，再在下面Set进来
                {
                    uint head_begin = file.Size();
                    file.Marshal(begin);    // 先插入占位符，再在下面Set进来
                    {
                        foreach (var oPair in oAbstract.m_oMapKey2OffsetInfo)
                        {
                            file.Marshal(oPair.Key);
                            file.Marshal(oPair.Value.m_dwOffset);
                            file.Marshal(oPair.Value.m_dwSize);
                        }

                        // Head size counts from position 4, after its own field, which matches
                        // _RealLoadTableAbstract reading dwHeadSize bytes from position 4.
                        file.Set(head_begin - 4, file.Size() - head_begin);   // 设置headsize
                        file.Set(head_begin, file.Size());    // 设置head再文件中的开始位置
                        file.PushBack(os.Data(), os.Size());  // 加入head

                        System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        oFileStream.Write(file.Data(), 0, (int)file.Size());
                        oFileStream.Flush();
                        oFileStream.Close();
                    }
                }
            }
        }

        return true;
    }
	
	public GuildBossHeroReviveCfg GetGuildBossHeroReviveCfg(ushort key)
    {
        GuildBossHeroReviveCfg data = null;
        if (m_oMapCfg.TryGetValue(key, out data))
        {
            if (data != null)
                return data;
        }
		
        // Text tables, and all tables when HasTableAbstract is off, load fully on a miss; binary
        // tables with a header read just the requested entry.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractOffsetInfo oInfo = null;
            // A key absent from the header returns null without touching the file.
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                return null;

            _ReadLoadByKey(m_strRealFileName, key);
        }

        data = null;
        m_oMapCfg.TryGetValue(key, out data);

        return data;
    }

    private GuildBossHeroReviveCfg _GetGuildBossHeroReviveCfg(ushort key)
    {
        GuildBossHeroReviveCfg data = null;
        if (!m_oMapCfg.TryGetValue(key, out data))
        {
            return null;
        }

        return data;
    }


    public System.Collections.Generic.SortedDictionary<ushort, GuildBossHeroReviveCfg> GetAllGuildBossHeroReviveCfg()
    {
        // Loads the full table even when a header would allow lazy reads, and returns the live
        // cached map rather than a copy.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }

        return m_oMapCfg;
    }


    public uint GetCount()
    {
        // With a header, the count comes from the header's key map, so it includes entries not yet
        // read.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return 0;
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
        // Needs the header from _RealLoadTableAbstract, which supplies both the offsets and the
        // open m_oFileStream.
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey))
            return true;

        TableAbstractOffsetInfo oOffset = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffset))
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(oOffset.m_dwSize);
            // File position is the data-begin offset plus the record offset; exactly m_dwSize
            // bytes must be read, and the record holds the key followed by the config.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffset.m_dwOffset), os.Data(), 0, (int)oOffset.m_dwSize) != (long)oOffset.m_dwSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            GuildBossHeroReviveCfg data = new GuildBossHeroReviveCfg();
            os.UnMarshal(ref oKey);
            os.UnMarshal(data);

            m_oMapCfg.Add(oKey, data);

        }
        catch (System.Exception e)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is read at most once; later calls reuse it even if a different path is
        // passed.
        if (m_oTableAbstract != null)       // 已经加载过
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

            if (m_oFileStream == null)
                return false;


            // 读取文件头
            uint totalPos = 0;
            GuildBossHeroReviveTableAbstract oTable = new GuildBossHeroReviveTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the head size written by CreateOctetsFile.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)totalPos, os.Data(), 0, 4) != 4)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwHeadSize = 0;
            os.UnMarshal(ref dwHeadSize);
            os.Clear();
            os.Resize(dwHeadSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)totalPos + 4, os.Data(), 0, (int)dwHeadSize) != (long)dwHeadSize)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            os.UnMarshal(ref oTable.m_dwBeginDataOffset);
            // The head holds only the data-begin offset and the key triples, so reading until the
            // end of the stream consumes every entry; a repeated key makes Add throw, and the
            // catch below reports failure.
            while (!os.eos())
            {
                ushort key = 0;
                var offset = new TableAbstractOffsetInfo();

                os.UnMarshal(ref key);
                os.UnMarshal(ref offset.m_dwOffset);
                os.UnMarshal(ref offset.m_dwSize);

                oTable.m_oMapKey2OffsetInfo.Add(key, offset);
            }

            // Assigned only after parsing succeeds, so a failed read leaves m_oTableAbstract null
            // and a later call tries again.
            m_oTableAbstract = oTable;
        }
        catch (System.Exception e)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    public void UnInit()
    {
        // Nulling the field after closing keeps a second UnInit from closing the stream again.
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public GuildBossHeroReviveTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    
}
