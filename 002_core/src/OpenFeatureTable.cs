/*
 * Loads OpenFeatureCfg records keyed by EOpenFeature from either a tab-separated text file or a
 * binary .bytes file, and can write the binary form back out. Load stores the settings and either
 * parses at once or defers; the accessors call RealLoad on first use, which tries the given file
 * name and then a suffixed variant. When the static HasTableAbstract is set and the source is
 * binary, the file begins with an offset table, so GetOpenFeatureCfg reads only that header and
 * then seeks to single records, caching each in m_oMapCfg. All parsing goes through the table
 * manager's shared stream buffer, and the opened FileStream stays in m_oFileStream until UnInit.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class OpenFeatureTable
{
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// Holds whichever of the base or suffixed name loaded successfully; CreateOctetsFile appends
	/// ".bytes" to it and per-key reads use it.
	/// </summary>
	private string m_strRealFileName; // 偏移表实际读取的文件名
	/// <summary>
	/// Set once a full load has finished, so _RealLoad returns early on later calls.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile = false; // 是否为tab文件		
	private IFileReader m_pFileReader = null;
	/// <summary>
	/// Opened while reading the offset table and kept open so records can later be read by key;
	/// released by UnInit.
	/// </summary>
	private FileStream m_oFileStream = null; // 没有调用uninit

	public class OpenFeatureTableAbstract
	{
		public uint m_dwBeginDataOffset = 0;  // 开始数据的位置
		public SortedDictionary<EOpenFeature, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EOpenFeature, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Static, so it applies to every instance; it selects the indexed binary layout both when
	/// reading and in CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract = false;
	/// <summary>
	/// Stays null until the offset table is parsed; once it is set, _RealLoadTableAbstract returns
	/// at once.
	/// </summary>
	private OpenFeatureTableAbstract m_oTableAbstract = null; // 没有调用uninit

	/// <summary>
	/// Tries the configured name first, then the name with the table manager's suffix inserted,
	/// using the same name rule as RealLoad.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 再加载
		string strFileName = "";
		int nFindIndex = m_strFileName.LastIndexOf('.');
		if (nFindIndex >= 0)
		{
			if (m_strFileName.Substring(nFindIndex + 1) == "bytes")
			{
				int nFindIndexNext = m_strFileName.Substring(0, nFindIndex).LastIndexOf('.');
				if (nFindIndexNext >= 0)
				{
					nFindIndex = nFindIndexNext;
				}
			}
			// Inserts "_" plus the suffix before the extension; for "Feature.txt.bytes" with
			// suffix "en" the second-to-last dot is used, which gives "Feature_en.txt.bytes",
			// while "Feature.txt" gives "Feature_en.txt".
			strFileName = m_strFileName.Substring(0, nFindIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nFindIndex);
		}
		else
		{
			// A name without a dot simply gets the suffix appended, for example "Feature" becomes
			// "Feature_en".
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 再加载
		string strFileName = "";
		int nFindIndex = m_strFileName.LastIndexOf('.');
		if (nFindIndex >= 0)
		{
			if(m_strFileName.Substring(nFindIndex + 1) == "bytes")
			{
				int nFindIndexNext = m_strFileName.Substring(0, nFindIndex).LastIndexOf('.');
				if (nFindIndexNext >= 0)
				{
					nFindIndex = nFindIndexNext;
				}
			}
			strFileName = m_strFileName.Substring(0, nFindIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nFindIndex);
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

	/// <summary>
	/// Total is the number of keys in the offset table and Loaded is how many records are in
	/// memory, so the gap shows how many records were never requested.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{ // 未读取过文件数据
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
			// Without the offset table, the whole file is one marshalled dictionary, which matches
			// the single Marshal call in CreateOctetsFile.
			if (!HasTableAbstract)
			{
				// 正式文件打包时没有压缩 COctetsStream.Compress();
				COctetsStream os = m_oTableMgr.os;
				// The buffer is owned by the table manager, so it is cleared first to drop
				// whatever the last user left in it.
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
					CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}

					//读取记录数据
					{
						COctetsStream os = m_oTableMgr.os;
						os.Clear();
						// The record area runs from the begin offset to the end of the file; for
						// example, a 500-byte file with a begin offset of 40 reads 460 bytes
						// starting at byte 40.
						uint nFileRealSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
						os.Clear();
						os.Resize(nFileRealSize);
						if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nFileRealSize) != nFileRealSize)
						{
							CLogProcessor.Instance().LOG_CRI("OpenFeatureTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
							return false;
						}

						// Reads key/value pairs until the buffer is used up; if a key appears more
						// than once, the first record is kept.
						while (!os.eos())
						{
							EOpenFeature key = EOpenFeature.FEATURE_MERIDIAN;
							OpenFeatureCfg value = new OpenFeatureCfg();
							os.UnMarshal(ref key);
							os.UnMarshal(value);
							if (!m_oMapCfg.ContainsKey(key))
							{
								m_oMapCfg.Add(key, value);
							}
						}
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			if (m_oFileStream != null)
			{// Close FileStream
				m_oFileStream.Close();
			}

			m_bRealLoad = true;
		}
		else
		{
			// Load Tab File
			string strContent = m_pFileReader.ReadFile(strFileName);
			if (strContent == null || strContent.Equals(string.Empty))
			{
				return false;
			}

			TxtTabFile oFileReader = new TxtTabFile(false);
			if (!oFileReader.LoadContent(strContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			// Tracks the key of the previous row so that rows with a blank FeatureType are treated
			// as continuing that record.
			EOpenFeature lastKey = EOpenFeature.FEATURE_MERIDIAN;

			for (int i = 0; i < oFileReader.GetRowCount(); i++)
			{
				// Key  2表头
				string strFeatureType;
				// A blank FeatureType on row 0 means the table holds only defaults, so it counts
				// as loaded with an empty map.
				oFileReader.GetUtf16StringWithoutEmpty(i, "FeatureType", "", out strFeatureType);

				// 如果是默认值,就把剩余的字段一并设置成默认值
				if (strFeatureType == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				EOpenFeature eKeyID = EOpenFeature.FEATURE_MERIDIAN;
				if (strFeatureType != "")
				{
					try
					{
						// If the name cannot be parsed, eKeyID keeps its initial FEATURE_MERIDIAN
						// value.
						eKeyID = (EOpenFeature)Enum.Parse(typeof(EOpenFeature), strFeatureType);
					}
					catch (Exception)
					{
					}
				}


				// A new record starts on row 0, or when FeatureType is non-empty and differs from
				// the previous row's key; a non-empty repeat of the previous key falls through to
				// the continuation branch.
				OpenFeatureCfg pCfg = null;

				// 新Key
				if ((strFeatureType != "" && lastKey != eKeyID) || i == 0)
				{
					if (_GetOpenFeatureCfg(eKeyID) != null)
					{
						CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, eKeyID);
						return false;
					}

					pCfg = new OpenFeatureCfg();
					pCfg.m_eFeatureType = eKeyID;

					oFileReader.GetUtf16String(i, "Name", "", out pCfg.m_strName);
					oFileReader.GetUInt16(i, "OpenLevel", 0, out pCfg.m_wOpenLevel);
					oFileReader.GetUInt16(i, "CampaignID", 0, out pCfg.m_wCampaignID);
					oFileReader.GetUInt32(i, "IconID", 0, out pCfg.m_dwIconID);
					oFileReader.GetUtf16String(i, "HintTip", "", out pCfg.m_strHintTip);
					oFileReader.GetBoolean(i, "IsShow", false, out pCfg.m_bIsShow);
					oFileReader.GetFloat(i, "IconScale", 0, out pCfg.m_fIconScale);
					oFileReader.Getbyte(i, "VipLevel", 0, out pCfg.m_btVipLevel);
					oFileReader.GetUInt16(i, "DropID", 0, out pCfg.m_wDropID);

					m_oMapCfg[pCfg.m_eFeatureType] = pCfg;
				}
				else
				{
					eKeyID = lastKey;
				}

				// Continuation rows read no columns; the record is looked up again only to carry
				// its key into lastKey.
				pCfg = _GetOpenFeatureCfg(eKeyID);

				lastKey = pCfg.m_eFeatureType;
			}

			m_bRealLoad = true;
		}
		return true;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here; parsing happens on the first GetOpenFeatureCfg,
	/// GetAllOpenFeatureCfg, GetCount or CreateOctetsFile call.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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

	public bool CreateOctetsFile()
	{
		// bytes文件内容分为3部分
		// 1. 4字节无符号整数偏移表的位置 dwOffsetPosition
		// 2. dwOffsetPosition后,dwOffsetPosition之前的内容是记录的内容
		// 3. dwOffsetPosition至文件结尾的部分是　偏移表的数据
		if (!m_bIsTabFile)
		{// bytes本身就是序列化后的文件
			// Binary input is already in the output format, so nothing is written and false is
			// returned.
			return false;
		}

		if (!m_bRealLoad)
		{ // 文件没有读取过,需要强制读取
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
			// 打包文件时无需压缩
			FileStream outFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			outFileStream.Write(os.Data(), 0, (int)os.Size());
			outFileStream.Flush();
			outFileStream.Close();
		}
		else
		{
			OpenFeatureTableAbstract pTableAbstract = new OpenFeatureTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			// 记录区
			foreach (KeyValuePair<EOpenFeature, OpenFeatureCfg> pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets count from the start of the record area, not from the start of the file;
				// the reader adds m_dwBeginDataOffset back.
				pOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(pair.Key);
				os.Marshal(pair.Value);
				pOffsetInfo.m_dwSize = os.Size() - pOffsetInfo.m_dwOffset;
				pTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = pOffsetInfo;
			}

			{//偏移表区
				COctetsStream os2 = new COctetsStream();
				uint dwOffsetPosition = 0;
				// The first uint will later hold the length of the offset table section that
				// follows it.
				os2.Marshal(dwOffsetPosition); // 先给一个数据, 后面再改
				{
					uint nTempPos = os2.Size();
					// The second uint will later hold the absolute file position where records
					// begin.
					os2.Marshal(dwOffsetPosition);
					foreach (KeyValuePair<EOpenFeature, TableAbstractOffsetInfo> pair in pTableAbstract.m_oMapKey2OffsetInfo)
					{
						os2.Marshal(pair.Key);
						os2.Marshal(pair.Value.m_dwOffset);
						os2.Marshal(pair.Value.m_dwSize);
					}
					// Writes at byte 0 the section length after the first four bytes; with N bytes
					// of entries this is 4 + N, which is how many bytes _RealLoadTableAbstract
					// reads from byte 4.
					os2.Set(nTempPos - 4, os2.Size() - nTempPos);// 修改dwOffsetPosition

					// 记录
					os2.Set(nTempPos, os2.Size());// 修改dwFileHead
					// Appending the records right after the header means a record at relative
					// offset k sits at file position 8 + N + k.
					os2.PushBack(os.Data(), os.Size());
					
					FileStream outFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					outFileStream.Write(os2.Data(), 0, (int)os2.Size());
					outFileStream.Flush();
					outFileStream.Close();
				}
			}
		}
		return true;
	}

	public OpenFeatureCfg GetOpenFeatureCfg(EOpenFeature key)
	{
		OpenFeatureCfg pCfg = null;
		// A cached record is returned without touching the file in either mode.
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			return pCfg;
		}
		// Tab files and non-indexed binaries can only be loaded as a whole; the indexed binary
		// reads its header and then a single record.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{// 文件没有读取过,需要强制读取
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
			TableAbstractOffsetInfo pTableAbstract = null;
			// An unknown key returns null without reading any record bytes.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pTableAbstract))
			{
				return null;
			}

			//读取记录数据
			_ReadLoadByKey(m_strRealFileName, key);
		}
		// Both paths fill m_oMapCfg, so the result comes from the map and is null when the key is
		// still absent.
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	private OpenFeatureCfg _GetOpenFeatureCfg(EOpenFeature key)
	{
		OpenFeatureCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	/// <summary>
	/// 获取预读表
	/// </summary>
	/// <returns></returns>
	public SortedDictionary<EOpenFeature, OpenFeatureCfg> GetAllOpenFeatureCfg()
	{
		// Returns the live map, not a copy; in indexed mode it holds only the records read so far
		// unless a full load ran.
		if (!m_bRealLoad)
		{ // 文件没有读取过,需要强制读取
			if (!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{ // 文件没有读取过,需要强制读取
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
		// In indexed mode the count comes from the offset table, so no records need to be read.
		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}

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

	private SortedDictionary<EOpenFeature, OpenFeatureCfg> m_oMapCfg = new SortedDictionary<EOpenFeature, OpenFeatureCfg>();

	/// <summary>
	/// 读取数据
	/// </summary>
	/// <param name="strFilePath">文件路径</param>
	/// <param name="oKey"></param>
	/// <returns></returns>
	private bool _ReadLoadByKey(string strFilePath, EOpenFeature oKey)
	{
		if (m_oTableAbstract == null)
		{ // 必须先读取过表头文件才可以使用
			return false;
		}
		if (m_oMapCfg.ContainsKey(oKey))
		{ // 已经读取过的记录,重复读取
			return true;
		}
		TableAbstractOffsetInfo pTableAbstractTemp = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pTableAbstractTemp))
		{ // Key 不存在
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(pTableAbstractTemp.m_dwSize);
			// The absolute position is the begin offset plus the record's relative offset; a begin
			// offset of 40, an offset of 24 and a size of 12 read bytes 64 to 75.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pTableAbstractTemp.m_dwOffset), os.Data(), 0, (int)pTableAbstractTemp.m_dwSize) != pTableAbstractTemp.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			OpenFeatureCfg value = new OpenFeatureCfg();
			// The key stored in the map is the one decoded from the record bytes, which overwrites
			// oKey.
			os.UnMarshal(ref oKey);
			os.UnMarshal(value);
			m_oMapCfg.Add(oKey, value);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Reads the header of the indexed layout: a 4-byte section length, then the begin offset of
	/// the records, then key/offset/size triples until the section ends.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{// 已经读取过了TableAbstract,重复读取
			return true;
		}
		if (!HasTableAbstract)
		{  // 不使用TableAbstract格式,不可处理
			return false;
		}
		if (m_bIsTabFile)
		{ // 如果是解析tab文件,那么不可读取TableAbstract数据
			return false;
		}
		if (strFilePath == "")
		{ // 这个函数必须要有文件名!
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// 因为 ResourcesIO.LoadAsset 接口的 bEncrypt 打包时设置为false,故这里可以一下读取全部的数据,然后再循环解析数据
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}

			uint dwOffsetPosition = 0;
			OpenFeatureTableAbstract pTableAbstract = new OpenFeatureTableAbstract();

			os.Clear();
			os.Resize(4); // 偏移表数据位置
			// dwOffsetPosition is zero, so the section length is read from the first four bytes of
			// the file.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffsetPosition, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint nDataOffset = 0;
			os.UnMarshal(ref nDataOffset);
			os.Clear();
			os.Resize(nDataOffset);
			// The section starts right after those four bytes and is exactly nDataOffset bytes
			// long.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffsetPosition + 4, os.Data(), 0, (int)nDataOffset) != nDataOffset)
			{
				CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}


			os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				EOpenFeature eKeyID = EOpenFeature.FEATURE_MERIDIAN;
				TableAbstractOffsetInfo pTableAbstractTemp = new TableAbstractOffsetInfo();
				os.UnMarshal(ref eKeyID);
				os.UnMarshal(ref pTableAbstractTemp.m_dwOffset);
				os.UnMarshal(ref pTableAbstractTemp.m_dwSize);
				// Add throws on a duplicate key, and the catch below turns that into a logged
				// failure.
				pTableAbstract.m_oMapKey2OffsetInfo.Add(eKeyID, pTableAbstractTemp);
			}
			// Assigned only after the whole section parsed, so a failed read leaves the table
			// unset and a later call can retry.
			m_oTableAbstract = pTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 释放表格占用的资源
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{// Close FileStream
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public OpenFeatureTableAbstract TableAbstract 
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
