/*
 * Holds a configuration table of YaBiaoSold records keyed by a byte, loaded either from a
 * tab-separated text file or from a binary file that CreateOctetsFile produces from that text.
 * Load records the manager, reader and format, and loads at once only when asked; otherwise
 * GetYaBiaoSold, GetAllYaBiaoSold and GetCount load on first use. The static HasTableAbstract flag
 * picks the binary layout for every instance. When it is false, the whole map is one marshalled
 * block. When it is true, an index of key, offset and size comes first, so single records can be
 * read on demand through a file stream kept open until UnInit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;
using System.Text;


	public class YaBiaoSoldTable		// 押镖时消耗（Table）
	{
		/// <summary>
		/// Supplies the shared COctetsStream buffer that every load and save step clears before
		/// use, plus the suffix used to build the fallback file name.
		/// </summary>
		private CTableMgr	m_oTableMgr;
		private string		m_strFileName;
		/// <summary>
		/// The name that actually loaded: either m_strFileName or its suffixed variant.
		/// CreateOctetsFile writes to this name plus ".bytes".
		/// </summary>
		private string		m_strRealFileName;
		/// <summary>
		/// Set only after a full load succeeds. Later calls to _RealLoad then return true without
		/// reading again.
		/// </summary>
		private bool		m_bRealLoad;
		private bool        m_bIsTabFile;
		private IFileReader	m_pFileReader;
		/// <summary>
		/// Cache of loaded records. In indexed mode it can hold only the keys fetched so far.
		/// </summary>
		private SortedDictionary<byte, YaBiaoSold>  m_oMapCfg = new SortedDictionary<byte, YaBiaoSold>();  //data
        /// <summary>
        /// Opened by _RealLoadTableAbstract and kept for per-key reads in _ReadLoadByKey. UnInit
        /// closes it through the reader.
        /// </summary>
        private FileStream           m_oFileStream;
        private YaBiaoSoldTableAbstract m_oTableAbstract;
        /// <summary>
        /// Static, so switching it changes the binary format expected and written by every
        /// YaBiaoSoldTable in the process.
        /// </summary>
        public static bool HasTableAbstract = false;

        /// <summary>
        /// Loads only the index, using the same two-name fallback as RealLoad. Whichever name
        /// succeeds becomes m_strRealFileName, which GetYaBiaoSold later passes to _ReadLoadByKey.
        /// </summary>
        private bool _LoadTableAbstract()
        {
            if (_RealLoadTableAbstract(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

            string strRealFileName = "";
            int nDotIndex2 = m_strFileName.LastIndexOf('.');
            if (nDotIndex2 >= 0)
            {
                string strSuffix = m_strFileName.Substring(nDotIndex2 + 1);
                if (strSuffix == "bytes")
                {
                    // For a name ending in ".bytes", the suffix goes before the extension that
                    // precedes it. With suffix "en", "a.txt.bytes" becomes "a_en.txt.bytes", and
                    // "a.bytes" with no earlier dot becomes "a_en.bytes".
                    int nTmpIndex = m_strFileName.Substring(0, nDotIndex2).LastIndexOf('.');
                    if (nTmpIndex >= 0)
                    {
                        nDotIndex2 = nTmpIndex;
                    }
                }
                strRealFileName = m_strFileName.Substring(0, nDotIndex2) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex2, m_strFileName.Length - nDotIndex2);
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
		/// Tries the configured name first, then the name with "_" plus the manager's suffix added.
		/// Example: "x.txt" with suffix "en" gives "x_en.txt", and "x" with no dot gives "x_en".
		/// </summary>
		public	bool RealLoad()
		{
			if (_RealLoad(m_strFileName))
			{
				m_strRealFileName = m_strFileName;
				return true;
			}
			
			string strRealFileName = "";
			int nDotIndex2 = m_strFileName.LastIndexOf('.');
			if (nDotIndex2 >= 0)
			{
				string strSuffix = m_strFileName.Substring(nDotIndex2 + 1);
				if (strSuffix == "bytes")
				{
					int nTmpIndex = m_strFileName.Substring(0, nDotIndex2).LastIndexOf('.');
					if (nTmpIndex >= 0)
					{
						nDotIndex2 = nTmpIndex;
					}
				}
				strRealFileName = m_strFileName.Substring(0, nDotIndex2) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex2, m_strFileName.Length - nDotIndex2);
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
        /// Adds nothing until an index has been loaded. In indexed mode it reports how many keys
        /// the index lists next to how many records are cached.
        /// </summary>
        public void ProfileLoaded(StringBuilder sb)
        {
            if (m_oTableAbstract == null)
            {
            	return;
            }
            if (YaBiaoSoldTable.HasTableAbstract)
            {
                sb.Append("FileName=" + this.m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
            }
            else
            {
                sb.Append("FileName=" + this.m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
            }
        }
		
		/// <summary>
		/// Loads every record from the named file, binary or text according to m_bIsTabFile.
		/// Returns true at once if a full load already happened, so the fallback call in RealLoad
		/// is skipped after success.
		/// </summary>
		public	bool _RealLoad(string strFileName)
		{
			if (m_bRealLoad)
			{
				return true;
			}        
			
			if (strFileName == "")
			{
				return false;
			}
            if (!m_bIsTabFile)      // 不是读取文本文件-----------------------------------------------------
            {
                // Whole-file layout: the entire file is one marshalled SortedDictionary.
                if (!HasTableAbstract)
                {
                    //处理文件
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    if (!m_pFileReader.ReadOctetsFile(strFileName, os)) // 读取文件，转存为字节流
                    {
                        return false;
                    }
                    try
                    {
                        os.UnMarshal(m_oMapCfg); // 按字节流读取到map结构中
                    }
                    catch (Exception e)
                    {
                        CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }
                }
                else
                {
                    #region 分块存储Octets

                    try
                    {
                        // 读取文件尾部的列表表
                        if (!_RealLoadTableAbstract(strFileName))
                        {
                            return false;
                        }
                        COctetsStream os = m_oTableMgr.os;
                        os.Clear();
                        // Everything from the data offset to the end of the file is key-record
                        // pairs. Example: a 100-byte file with offset 40 gives a 60-byte read.
                        uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                        os.Clear();
                        os.Resize(dwDataSize);
                        if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != dwDataSize)
                        {
                            CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                            return false;
                        }

                        while (!os.eos())
                        {
                            byte keyTemp = 0;
                            YaBiaoSold aDataTemp = new YaBiaoSold();
                            os.UnMarshal(ref keyTemp);
                            os.UnMarshal(aDataTemp);
                            // Keys already fetched one at a time by _ReadLoadByKey are kept, and
                            // the copy read again is dropped. Add would throw on them.
                            if (!m_oMapCfg.ContainsKey(keyTemp))
                            {
                                m_oMapCfg.Add(keyTemp, aDataTemp);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }

                    #endregion
                }

                // The stream is closed after a full binary load.
                if (this.m_oFileStream != null)
                {
                    this.m_oFileStream.Close();
                }

                m_bRealLoad = true;
                return true;
            }
            else // 读取文本文件---------------------------------------------------------------------------
            {
                string strTabContent = m_pFileReader.ReadFile(strFileName);
                if (strTabContent == null || strTabContent.Equals(string.Empty))
                    return false;

                TxtTabFile oTxtTabFile = new TxtTabFile(false);   // 文本文件读取类， 宽字符文本文件
                if (!oTxtTabFile.LoadContent(strTabContent))  // 读取文本文件文本,并解析
                {
                    CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                    return false;
                }

                byte lastKeyTemp = 0;
                for (int rowIndex = 0; rowIndex < oTxtTabFile.GetRowCount(); rowIndex++)
                {
                //	读取行
                    string nIsNotNull = "";
                    // The ID is read twice. As text it tells an empty cell apart from a real 0,
                    // and as a byte it gives the key.
                    oTxtTabFile.GetUtf16StringWithoutEmpty(rowIndex, "ID", "", out nIsNotNull);
                    byte keyTemp = 0;
                    oTxtTabFile.Getbyte(rowIndex, "ID", 0, out keyTemp);
                    
                    // 第一行ID为空表示是空文件
                    if (nIsNotNull == "" && rowIndex == 0)
                    {
                        m_bRealLoad = true;
                        return true;
                    }

                    // 可能读的是不同行,标记一下
                    YaBiaoSold aDataTemp = null;
                    // Because && binds tighter than ||, a row starts a new record when it is the
                    // first row, or when its ID is non-empty and differs from the previous key.
                    // Rows with an empty ID, or the same ID as the row before, are continuation
                    // rows and add no fields.
                    if (nIsNotNull != "" && lastKeyTemp != keyTemp || rowIndex == 0)
                    {
                        // Only a repeated ID in non-adjacent rows reaches this check, since
                        // adjacent repeats become continuation rows. The logged line is rowIndex +
                        // 3.
                        if (null != _GetYaBiaoSold(keyTemp))
                        {
                        	CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::Load, Error in line {0}, Key '{1}' already exists!", rowIndex + 3, keyTemp); // 这个用CLogProcessor来打印,是带中文的X2
                            return false;
                        }
                        aDataTemp = new YaBiaoSold();
                        aDataTemp.m_btID = keyTemp;

                        oTxtTabFile.GetUInt32(rowIndex, "ItemID", 0, out aDataTemp.m_dwItemID);
                        oTxtTabFile.GetInt32(rowIndex, "ItemCount", 0, out aDataTemp.m_nItemCount);
                        oTxtTabFile.GetUInt32(rowIndex, "GoldBefore", 0, out aDataTemp.m_dwGoldBefore);
                        oTxtTabFile.GetUInt32(rowIndex, "GoldAfter", 0, out aDataTemp.m_dwGoldAfter);
                        oTxtTabFile.GetUInt32(rowIndex, "YuanBaoBefore", 0, out aDataTemp.m_dwYuanBaoBefore);
                        oTxtTabFile.GetUInt32(rowIndex, "YuanBaoAfter", 0, out aDataTemp.m_dwYuanBaoAfter);

                        m_oMapCfg[(byte)(aDataTemp.m_btID)] = aDataTemp;
                    }
                    else
                    {
                        // Continuation rows inherit the previous key, so the lookup below always
                        // finds a record.
                        keyTemp = lastKeyTemp;
                    }
                    aDataTemp = _GetYaBiaoSold(keyTemp);
                    lastKeyTemp = aDataTemp.m_btID;
                }
                m_bRealLoad = true;
                return true;
            }
		}

        /// <summary>
        /// bIsTabFile defaults to true, which means text parsing. With bRealLoad false nothing is
        /// read here, and the getters load lazily later.
        /// </summary>
        public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
		{
			m_oTableMgr		= oTableMgr;
			m_strFileName	= strFileName;
			m_pFileReader	= pFileReader;
            m_bIsTabFile    = bIsTabFile;
			
			if (bRealLoad)
			{
				return this.RealLoad();
			}
			return true;
		}

        // 测试打表工具用，实际游戏中不应有此函数
        public bool CreateOctetsFile()
        {
            // Only a table parsed from text can be converted. The binary file is written from the
            // in-memory map.
            if (!m_bIsTabFile)
                return false;
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return false;
                }
            }

            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                os.Marshal(m_oMapCfg);

                // Whole-file layout: the marshalled map is written to m_strRealFileName +
                // ".bytes", matching what _RealLoad reads when HasTableAbstract is false.
                FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(os.Data(), 0, (int)os.Size());
                fs.Flush();
                fs.Close();
            }
            else
            {
                #region 分块存储Octets

                // 生成大表
                YaBiaoSoldTableAbstract tableAbstract = new YaBiaoSoldTableAbstract();
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                FileStream fs = null;
                // Each key and record is marshalled back to back. Offsets are relative to the
                // start of this data block, which is also the order _RealLoad reads them in.
                foreach (KeyValuePair<byte, YaBiaoSold> kvp in m_oMapCfg)
                {
                    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                    oInfo.m_dwOffset = os.Size();
                    os.Marshal(kvp.Key);
                    os.Marshal(kvp.Value);
                    oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
                    tableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oInfo;
                }

                // 生成尾部的映射表
                COctetsStream osTail = new COctetsStream();
                // Two uint placeholders are written. The first becomes the index length and the
                // second the data start offset. Both are filled in after the entries are known.
                uint tailMapBeginSize = 0;
                osTail.Marshal(tailMapBeginSize);
                uint tailMapMarshalBeginSize = osTail.Size();
                osTail.Marshal(tailMapBeginSize);
                foreach (KeyValuePair<byte, TableAbstractOffsetInfo> kvp in tableAbstract.m_oMapKey2OffsetInfo)
                {
                    osTail.Marshal(kvp.Key);
                    osTail.Marshal(kvp.Value.m_dwOffset);
                    osTail.Marshal(kvp.Value.m_dwSize);
                }
                // The Set at tailMapMarshalBeginSize - 4 assumes the first uint took 4 bytes. If
                // the entries take E bytes, the size is 8 + E. The first slot then gets 4 + E,
                // which is the byte count _RealLoadTableAbstract reads after position 4. The
                // second slot gets 8 + E, where the data begins.
                osTail.Set(tailMapMarshalBeginSize - 4, (uint)(osTail.Size() - tailMapMarshalBeginSize));
                osTail.Set(tailMapMarshalBeginSize, (uint)osTail.Size());

                // 将内容保存为文件
                osTail.PushBack(os.Data(), (uint)os.Size());

                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(osTail.Data(), 0, (int)osTail.Size());
                fs.Flush();
                fs.Close();
                #endregion
            }

            return true;
        }


        /// <summary>
        /// A cache hit returns at once. Otherwise the method either fully loads the table or, in
        /// indexed binary mode, reads just this key's record from disk.
        /// </summary>
        public YaBiaoSold GetYaBiaoSold(byte key)
        {
            YaBiaoSold aTemp = null;
            // 如果查到，则返回
            if (m_oMapCfg.TryGetValue(key, out aTemp))
            {
            	if (null != aTemp)
            	{
            		return aTemp;
            	}
            }

            // 没查到且未加载，则加载后再查
            if (!HasTableAbstract || this.m_bIsTabFile)
            {
                // After a full load a missing key stays missing. The map lookup below then returns
                // null without trying to read again.
                if (!m_bRealLoad)
                {
                    if (!RealLoad())
                        return null;
                }
            }
            else
            {
                if (!_LoadTableAbstract())           // 加载列表头
                {
                    return null;
                }
                TableAbstractOffsetInfo info;
                // A key absent from the index returns null before any disk read.
                if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))   //！！！ 已于文本不同，此处无论何时找不到都直接返回。
                {
                    return null;
                }
                _ReadLoadByKey(this.m_strRealFileName, key);
            }
            aTemp = null;
            m_oMapCfg.TryGetValue(key, out aTemp);
            return aTemp;
        }

		/// <summary>
		/// Plain lookup with no lazy loading. The text parser uses it while the map is still being
		/// filled.
		/// </summary>
		private YaBiaoSold _GetYaBiaoSold(byte key)
		{
			YaBiaoSold aTemp = null;
            if (!m_oMapCfg.TryGetValue(key, out aTemp))
            {		
                return null;
            }
			return aTemp;
		}

        /// <summary>
        /// Forces a full load, even in indexed mode. It returns the table's own dictionary, so
        /// changes made by the caller alter the cache.
        /// </summary>
        public SortedDictionary<byte, YaBiaoSold> GetAllYaBiaoSold()
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
            return m_oMapCfg;
        }
		
		/// <summary>
		/// In indexed binary mode the count comes from the index alone, without loading any record.
		/// </summary>
		public uint GetCount()
		{
            if (!HasTableAbstract || this.m_bIsTabFile)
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
                if (!_LoadTableAbstract())           // 加载列表头
                {
                    return 0;
                }
            	return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
            }
		}
		
		public bool	HasRealLoad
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
        /// Reads one record: m_dwSize bytes at m_dwBeginDataOffset + m_dwOffset. Example: offset 40
        /// with entry offset 18 and size 9 reads bytes 58 to 66. It depends on m_oFileStream still
        /// being open.
        /// </summary>
        private bool _ReadLoadByKey(string strFilePath, byte oKey)
        {
            if (m_oTableAbstract == null)
            {
                return false;
            }
            if (m_oMapCfg.ContainsKey(oKey))
            {
                return true;
            }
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
                    CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                    return false;
                }
                YaBiaoSold aDataTemp = new YaBiaoSold();
                // The key stored in the record overwrites oKey, and that stored key is the one
                // added to the map.
                os.UnMarshal(ref oKey);
                os.UnMarshal(aDataTemp);
                // Add sits inside the try, so an exception from it is logged and reported as
                // false.
                m_oMapCfg.Add(oKey, aDataTemp);
             }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Parses the index at the front of the file. The result is cached in m_oTableAbstract, so
        /// the file is opened and parsed only until one attempt succeeds. It applies only to binary
        /// files in indexed mode.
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
                //读头
                m_oFileStream = m_pFileReader.OpenFile(strFilePath);
                if (m_oFileStream == null)
                {
                    return false;
                }
                uint dwPos = 0;

                YaBiaoSoldTableAbstract oTableAbstract = new YaBiaoSoldTableAbstract();
                //头标识
                os.Clear();
                os.Resize(sizeof(uint));
                // The first uint at position 0 is the length of the index that follows it. That
                // length covers the data start offset and the key, offset and size entries.
                if (m_pFileReader.ReadFile(this.m_oFileStream, (int)dwPos, os.Data(), 0, sizeof(uint)) != sizeof(uint))
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                    return false;
                }
                uint dwHeadFlagLen = 0;
                os.UnMarshal(ref dwHeadFlagLen);
                os.Clear();
                os.Resize(dwHeadFlagLen);
                if (m_pFileReader.ReadFile(this.m_oFileStream, (int)dwPos + sizeof(uint), os.Data(), 0, (int)dwHeadFlagLen) != dwHeadFlagLen)
                {
                    CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                    return false;
                }
                os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
                // The entries run to the end of the dwHeadFlagLen bytes. A duplicated key makes
                // Add throw, and the catch below turns that into a failed load.
                while (!os.eos())
                {
                    byte keyTemp = 0;
                    TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                    os.UnMarshal(ref keyTemp);
                    os.UnMarshal(ref oInfo.m_dwOffset);
                    os.UnMarshal(ref oInfo.m_dwSize);
                    oTableAbstract.m_oMapKey2OffsetInfo.Add(keyTemp, oInfo);
                }
                m_oTableAbstract = oTableAbstract;
            }
            catch (Exception e)
            {
                CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Releases the stream kept for per-key reads. Setting it to null means a second call does
        /// nothing.
        /// </summary>
        public void UnInit()
        {
            if (this.m_oFileStream != null)
            {
                this.m_pFileReader.CloseFile(this.m_oFileStream);
                this.m_oFileStream = null;
            }
        }
        public YaBiaoSoldTableAbstract TableAbstract
        {
            get { return m_oTableAbstract; }
        }

        /// <summary>
        /// The parsed index. m_dwBeginDataOffset is the absolute file position where record data
        /// starts, and each entry's offset is relative to that position.
        /// </summary>
        public class YaBiaoSoldTableAbstract
        {
            public uint m_dwBeginDataOffset;
            public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
        }
	}
