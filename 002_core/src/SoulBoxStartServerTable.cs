/*
 * Loads a table of start-server soul box records keyed by a ushort day value, either from a
 * tab-separated text file or from a binary octets file, and can turn the text form into the binary
 * form. Load stores the file name, reader and format; the records are read then or later, on
 * demand, by the getters. A binary file is read either whole or, when the static HasTableAbstract
 * flag is set, through a header index of per-key offsets and sizes, so single records can be read
 * from a file stream that stays open until UnInit. Binary decoding reuses the table manager's
 * shared octets stream and clears it before each use. Each load path retries with the manager's
 * suffix inserted into the file name when the given name fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;


    public class SoulBoxStartServerTable
    {
        #region Variable

        /// <summary>
        /// Supplies the shared octets stream and the file name suffix; set only by Load, so Load
        /// must run before any load or lookup.
        /// </summary>
        private CTableMgr						m_oTableMgr;
        private String							m_strFileName;
        /// <summary>
        /// The name that actually loaded, either m_strFileName or its suffixed fallback;
        /// CreateOctetsFile writes this name plus ".bytes".
        /// </summary>
        private String							m_strRealFileName;
        /// <summary>
        /// Set only after every record is in m_oMapCfg; per-key reads in index mode leave it false,
        /// so GetAllSoulBoxStartServerConf still triggers a full load afterwards.
        /// </summary>
        private bool							m_bRealLoad;
        private bool							m_bIsTabFile;			//是否为明文表格

        private IFileReader						m_pFileReader;
        /// <summary>
        /// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
        /// at their offsets; closed by UnInit, or by _RealLoad after a full indexed load.
        /// </summary>
        private System.IO.FileStream			m_oFileStream;

        /// <summary>
        /// Null until a header has been parsed; once set it is never rebuilt, so later calls with
        /// another path reuse it.
        /// </summary>
        private SoulBoxStartServerTableAbstract m_oTableAbstract;
        /// <summary>
        /// Sorted by key, so CreateOctetsFile writes records and header entries in ascending key
        /// order.
        /// </summary>
        private SortedDictionary<ushort, SoulBoxStartServerConf> m_oMapCfg	= new SortedDictionary<ushort, SoulBoxStartServerConf>();

        /// <summary>
        /// Static, so it switches the binary layout for every table instance at once; it must match
        /// the layout the .bytes file was written with, since the writer and the loaders both
        /// branch on it.
        /// </summary>
        public static bool						HasTableAbstract;	//是否加载时只读取摘要

        public class SoulBoxStartServerTableAbstract
        {
            //内容起始位置
            public uint m_dwBeginDataOffset;
            //SoulBoxStartServerConf.m_wDayOfServer 与OffsetInfo的映射
            public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>(); 
        }
        #endregion

        #region Method

        /// <summary>
        /// Reads only the header index, with the same two-name fallback as RealLoad (traced there).
        /// </summary>
        private bool _LoadTableAbstract()
        {
            //优先尝试读取 原始本表
            if (_RealLoadTableAbstract(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

            //尝试读取 _混合版本避难表
            String strRealFileName = "";

            int nIndexOfPoint = m_strFileName.LastIndexOf('.');
            if (nIndexOfPoint >= 0)
            {
                if (m_strFileName.Substring(nIndexOfPoint + 1) == "bytes")
                {
                    int nTemp = m_strFileName.Substring(0, nIndexOfPoint).LastIndexOf('.');
                    if (nTemp >= 0)
                    {
                        nIndexOfPoint = nTemp;
                    }
                }
                strRealFileName = m_strFileName.Substring(0, nIndexOfPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndexOfPoint);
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

        /// <summary>
        /// 实际加载文件
        /// </summary>
        /// <returns></returns>
        public bool RealLoad()
        {
            //优先尝试读取 原始本表
            if (_RealLoad(m_strFileName))
            {
                // Keeps the name that worked, so per-key reads and CreateOctetsFile use the same
                // file.
                m_strRealFileName = m_strFileName;
                return true;
            }

            //尝试读取 _混合版本避难表
            String strRealFileName = "";

            // The fallback inserts "_" and the suffix before the extension; with suffix S, "t.txt"
            // becomes "t_S.txt" and "t" becomes "t_S".
            int nIndexOfPoint = m_strFileName.LastIndexOf('.');
            if (nIndexOfPoint >= 0)
            {
                // For a ".bytes" name the insertion moves back to the previous dot if there is
                // one: "t.txt.bytes" becomes "t_S.txt.bytes", while "t.bytes" becomes "t_S.bytes".
                if (m_strFileName.Substring(nIndexOfPoint + 1) == "bytes")
                {
                    int nTemp = m_strFileName.Substring(0, nIndexOfPoint).LastIndexOf('.');
                    if (nTemp >= 0)
                    {
                        nIndexOfPoint = nTemp;
                    }
                }
                strRealFileName = m_strFileName.Substring(0, nIndexOfPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndexOfPoint);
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

        /// <summary>
        /// Appends a line only once a header index exists, so tables loaded whole or from text add
        /// nothing; Total counts indexed keys and Loaded counts records read so far.
        /// </summary>
        public void ProfileLoaded(StringBuilder sb)
        {
            if (m_oTableAbstract == null)
            {
                return;
            }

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
        /// Fills m_oMapCfg from strFileName in one of three ways: a whole marshalled map, an
        /// indexed binary file, or a text table. After a completed load it returns true without
        /// reading. On failure it returns false with m_bRealLoad unset, and any records the indexed
        /// or text path added before the failure stay in the map.
        /// </summary>
        public bool _RealLoad(String strFileName)
        {
            if (m_bRealLoad)
            {
                return true;
            }

            if (strFileName == "")
            {
                return false;
            }

            if (m_bIsTabFile == false)
            {
                // Whole-map layout: the file body is one marshalled dictionary, as
                // CreateOctetsFile writes when HasTableAbstract is false.
                if (!HasTableAbstract)
                {
                    // 加载文件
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
                        CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }
                }
                else
                {
                    //只读取文件摘要
                    try
                    {
                        // Index layout: the header is parsed first, which also opens
                        // m_oFileStream. Everything from m_dwBeginDataOffset to the end of the
                        // file is then decoded as consecutive key and record pairs.
                        if (!_RealLoadTableAbstract(strFileName))
                        {
                            return false;
                        }

                        COctetsStream os = m_oTableMgr.os;
                        os.Clear();

                        // The data length is the file length minus the header span; for example, a
                        // 100-byte file whose data begins at byte 34 gives 66 bytes.
                        uint dwSize = (uint)(m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset);
                        os.Clear();
                        os.Resize(dwSize);
                        if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                        {
                            CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                            return false;
                        }
                        // Pairs are decoded until the buffer is exhausted, so the header's offsets
                        // and sizes are not used on this path.
                        while (!os.eos())
                        {
                            ushort _dwKey = 0;
                            SoulBoxStartServerConf _lpConf = new SoulBoxStartServerConf();
                            os.UnMarshal(ref _dwKey);
                            os.UnMarshal(_lpConf);
                            // Keys already read by _ReadLoadByKey keep their existing objects and
                            // raise no duplicate error.
                            if (m_oMapCfg.ContainsKey(_dwKey) == false)
                            {
                                m_oMapCfg.Add(_dwKey, _lpConf);
                            }
                        };
                    }
                    catch (Exception)
                    {
                        CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }
                }

                if (m_oFileStream != null)
                {
                    m_oFileStream.Close();
                }

                m_bRealLoad = true;
                return true;
            }
            else
            {

                // 加载文件
                String str = m_pFileReader.ReadFile(strFileName);
                // An unreadable or empty file counts as failure; an empty table is instead a file
                // whose first row has a blank DayOfServer.
                if (str == null || str.Equals(String.Empty))
                {
                    return false;
                }

                TxtTabFile oCsvTableFile = new TxtTabFile(false);

                if (oCsvTableFile.LoadContent(str) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                    return false;
                }

                // Key of the current record, used to recognise the rows that continue it.
                ushort dwLastKey = 0;
                for (int i = 0; i < oCsvTableFile.GetRowCount(); ++i)
                {
	                {
	                    // DayOfServer
						String _DayOfServerName;
						oCsvTableFile.GetUtf16StringWithoutEmpty(i, "DayOfServer", "", out _DayOfServerName);
                        ushort _dwKey	= 0;
                        oCsvTableFile.GetUInt16(i, "DayOfServer", 0, out _dwKey);

                        if (_DayOfServerName == "" && i == 0)
                        {
                            m_bRealLoad = true;
                            return true;
                        }

						// && binds tighter than ||, so a row starts a new record if it is row 0,
						// or if its key is non-blank and differs from the previous key. Rows with
						// a blank key, or with the same key as the row above, continue the current
						// record and their other columns are ignored. For example, keys 1, blank,
						// 1, 2 give records 1 and 2.
						if (_DayOfServerName != "" && dwLastKey != _dwKey || i == 0)
						{
							// A key that comes back after a different key fails the whole load;
							// for example, keys 1, 2, 1 fail on the third row. Reported row
							// numbers are i + 3.
							if (_GetSoulBoxStartServerConf( _dwKey) != null)
							{
								CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, _dwKey);
								return false;
							}

							SoulBoxStartServerConf _lpConf = new SoulBoxStartServerConf();

	                        _lpConf.m_wDayOfServer = _dwKey;
	                        oCsvTableFile.GetUInt32(i, "WeekDropID", 0, out _lpConf.m_dwWeekDropID);
	                        oCsvTableFile.GetUInt16(i, "WeekProb", 0, out _lpConf.m_wWeekProb);
							String _dwWeekHotString;
							oCsvTableFile.GetUtf16StringWithoutEmpty(i, "WeekHot", "", out _dwWeekHotString);
							// Each hot cell is a '|'-separated list split into the record's
							// collection; a split failure aborts the load.
							if (!StringUtility.ToArray(_dwWeekHotString, '|', _lpConf.m_oWeekHot))
							{
								CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Column name 'WeekHot' is error in Row {0}!", i + 3);
								return false;
							}

							String _dwNextWeekHotString;
							oCsvTableFile.GetUtf16StringWithoutEmpty(i, "NextWeekHot", "", out _dwNextWeekHotString);
							if (!StringUtility.ToArray(_dwNextWeekHotString, '|', _lpConf.m_oNextWeekHot))
							{
								CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Column name 'NextWeekHot' is error in Row {0}!", i + 3);
								return false;
							}

	                        oCsvTableFile.GetUInt32(i, "DayDropID", 0, out _lpConf.m_dwDayDropID);
							String _dwDayHotString;
							oCsvTableFile.GetUtf16StringWithoutEmpty(i, "DayHot", "", out _dwDayHotString);
							if (!StringUtility.ToArray(_dwDayHotString, '|', _lpConf.m_oDayHot))
							{
								CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Column name 'DayHot' is error in Row {0}!", i + 3);
								return false;
							}

	                        oCsvTableFile.GetUInt16(i, "VipLevel", 0, out _lpConf.m_wVipLevel);
	                        oCsvTableFile.GetUInt32(i, "OnceCost", 0, out _lpConf.m_dwOnceCost);
	                        oCsvTableFile.GetUInt32(i, "TenCost", 0, out _lpConf.m_dwTenCost);
	                        oCsvTableFile.GetUInt16(i, "CycleCount", 0, out _lpConf.m_wCycleCount);
	                        oCsvTableFile.GetUInt32(i, "CycleLibID", 0, out _lpConf.m_dwCycleLibID);
	                        oCsvTableFile.GetUInt32(i, "CycleLibID2", 0, out _lpConf.m_dwCycleLibID2);
	                        oCsvTableFile.GetUInt32(i, "DropItemID", 0, out _lpConf.m_dwDropItemID);
	                        oCsvTableFile.GetUInt16(i, "DropItemCount", 0, out _lpConf.m_wDropItemCount);
	                        oCsvTableFile.GetUInt32(i, "ShowLibID", 0, out _lpConf.m_dwShowLibID);

							m_oMapCfg[_lpConf.m_wDayOfServer] = _lpConf;
						}
						else
						{
							// A continuation row is mapped back to the current record's key.
							_dwKey = dwLastKey;
						}
						// This record always exists here, because the branch above either added it
						// or took the previous key, which was already added; the lookup only
						// refreshes dwLastKey.
						SoulBoxStartServerConf _configTemp = _GetSoulBoxStartServerConf(_dwKey);
						dwLastKey = _configTemp.m_wDayOfServer;
	                }
                }

                m_bRealLoad = true;

                return true;
            }
        }

        /// <summary>
        /// With bRealLoad false nothing is read, and the first getter loads on demand. bIsTabFile
        /// defaults to true, so binary tables must pass false.
        /// </summary>
        public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
        {
            m_oTableMgr = oTableMgr;
            m_strFileName = strFileName;
            m_pFileReader = pFileReader;
            m_bIsTabFile = bIsTabFile;

            if (bRealLoad && !RealLoad())
                return false;

            return true;
        }

        /// <summary>
        /// Writes m_strRealFileName + ".bytes" in the layout HasTableAbstract selects; only tables
        /// loaded from text can be converted.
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

            // 全部加载
            if (!HasTableAbstract)
            {
                // Whole-map layout, read back by os.UnMarshal(m_oMapCfg) in _RealLoad.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                os.Marshal(m_oMapCfg);
                // 生成文件
                System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(os.Data(), 0, (int)os.Size());
                fs.Flush();
                fs.Close();
            }
            else
            {
                // 摘要方式加载

                SoulBoxStartServerTableAbstract oTableAbstract = new SoulBoxStartServerTableAbstract();

                // Records are marshalled back to back as key then record, and each one's offset
                // from the start of the data block is noted.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                System.IO.FileStream fs = null;
                // 开始写数据，记录每条数据的虚拟存储大小
                foreach (KeyValuePair<ushort, SoulBoxStartServerConf> var in m_oMapCfg)
                {
                    TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
                    oOffsetInfo.m_dwOffset = os.Size();

                    os.Marshal(var.Key);
                    os.Marshal(var.Value);

                    // The size is how far the stream grew for one pair; for example, offset 0 and
                    // size 18 mean the next pair starts at 18.
                    oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;

                    oTableAbstract.m_oMapKey2OffsetInfo[var.Key] = oOffsetInfo;
                }

                //写标头(1绝对正确，后面的count通过实际读到的位置确定)
                {
                    // The header is built in its own stream because the shared stream still holds
                    // the record data that is appended after it.
                    COctetsStream osTemp = new COctetsStream();
                    uint dwVersion = 0;
                    osTemp.Marshal(dwVersion);

                    // The position just after the first uint; the Set at dwCountPosition - 4 and
                    // the reader's fixed 4-byte read both rely on that uint taking 4 bytes.
                    uint dwCountPosition = osTemp.Size();
                    osTemp.Marshal(dwVersion);
                    foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> var in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osTemp.Marshal(var.Key);
                        osTemp.Marshal(var.Value.m_dwOffset);
                        osTemp.Marshal(var.Value.m_dwSize);
                    }

                    // First field: the length L of the header after this field, which the reader
                    // fetches as one block.
                    osTemp.Set(dwCountPosition - 4, osTemp.Size() - dwCountPosition);
                    // Second field: 4 + L, where the record data begins; for example, L = 30 puts
                    // the first record at byte 34, which becomes m_dwBeginDataOffset when read
                    // back.
                    osTemp.Set(dwCountPosition, osTemp.Size());
                    // Offsets in the header are relative to where this data starts.
                    osTemp.PushBack(os.Data(), os.Size());
                    // 生成文件
                    fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(osTemp.Data(), 0, (int)osTemp.Size());
                    fs.Flush();
                    fs.Close();
                }
            }
            return true;
        }

      /// <summary>
      /// Loads on demand. In whole-map or text mode the whole table is loaded once; in index mode
      /// only the header and the requested record are read. Returns null if the key is absent or
      /// loading fails.
      /// </summary>
      public SoulBoxStartServerConf GetSoulBoxStartServerConf(ushort key)
        {
            SoulBoxStartServerConf data = null;
            if (m_oMapCfg.TryGetValue(key, out data) && data != null)
            {
                return data;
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
                // Opens the file and parses its header on first use; later calls reuse the index.
                if (!_LoadTableAbstract())
                {
                    return null;
                }

                TableAbstractOffsetInfo oInfo = null;
                // A key missing from the header returns null without reading the file.
                if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
                {
                    return null;
                }

                // Its result is ignored; a failed read just leaves the key absent, so the lookup
                // below returns null.
                _ReadLoadByKey(m_strRealFileName, key);
            }

            data = null;
            m_oMapCfg.TryGetValue(key, out data);

            return data;
        }


        /// <summary>
        /// A lookup that never loads. The text parser uses it, because calling the public getter
        /// there would re-enter RealLoad while m_bRealLoad is still false.
        /// </summary>
        private SoulBoxStartServerConf _GetSoulBoxStartServerConf(ushort key)
        {
            SoulBoxStartServerConf data = null;
            if (!m_oMapCfg.TryGetValue(key, out data))
            {
                return null;
            }

            return data;
        }

		/// <summary>
		/// Forces a full load even in index mode and returns the table's own dictionary, so changes
		/// the caller makes change the table.
		/// </summary>
		public SortedDictionary<ushort, SoulBoxStartServerConf> GetAllSoulBoxStartServerConf()
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
			return m_oMapCfg;
		}
      
      

        /// <summary>
        /// In index mode the count comes from the header and no record is read; otherwise the table
        /// is loaded first. A load failure returns 0, the same as an empty table.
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
            else
            {
                if (!_LoadTableAbstract())
                {
                    return 0;
                }

                return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
            }
        }

        /// <summary>
        /// 是否实际的加载过
        /// </summary>
        public bool HasRealLoad
        {
            get
            {
                return m_bRealLoad;
            }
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
        /// Reads one record from the open m_oFileStream at m_dwBeginDataOffset plus the entry's
        /// offset, decoding exactly m_dwSize bytes. Requires a parsed header; a key already in the
        /// map returns true at once.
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

                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                os.Resize(oInfo.m_dwSize);
                if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                    return false;
                }
                SoulBoxStartServerConf _lpConf = new SoulBoxStartServerConf();
                // The stored key comes before the record, matching the order CreateOctetsFile
                // writes.
                os.UnMarshal(ref oKey);
                os.UnMarshal(_lpConf);
                m_oMapCfg.Add(oKey, _lpConf);
            }
            catch (Exception)
            {
                CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 加载文件摘要
        /// </summary>
        /// <returns></returns>
        private bool _RealLoadTableAbstract(string strFilePath)
        {
            // Parses only the header and leaves m_oFileStream open for per-key reads. Returns true
            // at once if an index already exists, whatever path is passed; returns false when
            // index mode is off or the table is text.
            if (m_oTableAbstract != null)
                return true;
            if (!HasTableAbstract)
                return false;
	        //防止tab被调用
            if (m_bIsTabFile)
                return false;
            if (strFilePath == "")
            {
                return false;
            }
            try
            {
                // 加载文件
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                // Stored in the field so _ReadLoadByKey and _RealLoad can reuse the same stream.
                m_oFileStream = m_pFileReader.OpenFile(strFilePath);
                if (m_oFileStream == null)
                {
                    return false;
                }

                uint dwPos = 0;

                SoulBoxStartServerTableAbstract oTableAbstract = new SoulBoxStartServerTableAbstract();

                os.Clear();
                os.Resize(4);

                // Header as CreateOctetsFile writes it: a uint length L, then L bytes holding the
                // data start offset followed by key, offset and size triples.
                if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != 4)
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }

                uint dwHeaderSize = 0;
                os.UnMarshal(ref dwHeaderSize);

                // SoulBoxStartServerTableAbstract
                {
                    os.Clear();
                    os.Resize(dwHeaderSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos + 4, os.Data(), 0, (int)dwHeaderSize) != dwHeaderSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                        return false;
                    }

                    os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
                    // A duplicate key makes Add throw, and the catch below reports that as
                    // failure.
                    while (!os.eos())
                    {
                        ushort dwKey = 0;
                        TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();

                        os.UnMarshal(ref dwKey);
                        os.UnMarshal(ref oInfo.m_dwOffset);
                        os.UnMarshal(ref oInfo.m_dwSize);

                        oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oInfo);
                    }
                }

                // Assigned only after the whole header is parsed, so a failed parse leaves the
                // index null and the next call tries again.
                m_oTableAbstract = oTableAbstract;
            }
            catch (Exception)
            {
                CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Releases the stream kept open for per-key reads; per-key reads need it, so call this
        /// only when the table is no longer used.
        /// </summary>
        public void UnInit()
        {
            if (m_oFileStream != null)
            {
                m_pFileReader.CloseFile(m_oFileStream);
                m_oFileStream = null;
            }
        }

        public SoulBoxStartServerTableAbstract TableAbstract
        {
            get
            {
                return m_oTableAbstract;
            }
        }
        #endregion
    }
