/*
 * Loads hero item configuration records into a sorted map keyed by a UInt32 HeroItemID. The
 * records come from one of three sources: a tab-separated text file, a binary octets file holding
 * the whole map, or an indexed binary file. The indexed file starts with an offset table, so
 * single records can be read on demand. Loading is lazy: lookups, counts and enumeration trigger
 * it on first use, and a flag stops a full load from running twice. The static HasTableAbstract
 * flag picks the binary layout for every instance, both when reading and when CreateOctetsFile
 * writes a .bytes file from a loaded table.
 */
using OBBENOR;
using System.Collections.Generic;
using System;
using System.IO;
public class HeroItemTable
{
	/// <summary>
	/// Index read from the head of an indexed binary file. m_dwBeginDataOffset is the absolute file
	/// position where records start. Each map entry gives a record's offset relative to that
	/// position and its byte size.
	/// </summary>
	public class HeroItemTableAbstract
	{
		public UInt32 m_dwBeginDataOffset = 0;
		public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
	}
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName = null;
	private string m_strRealFileName = null;
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile = false;
	IFileReader m_pFileReader = null;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
	/// UnInit releases it through the file reader.
	/// </summary>
	private FileStream m_oFileStream = null;

	SortedDictionary<UInt32, HeroItemTableCfg> m_oMapCfg = new SortedDictionary<UInt32, HeroItemTableCfg>();
	private HeroItemTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so one setting applies to every HeroItemTable; it must be set before any load, since
	/// it decides how binary files are parsed and written.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Tries the configured name first, then the same name with "_" plus the manager's suffix
	/// inserted; m_strRealFileName records whichever one succeeded.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strOtherFileName = "";
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			// A trailing "bytes" extension moves the insertion point back one more dot: with
			// suffix x, "HeroItem.txt.bytes" becomes "HeroItem_x.txt.bytes", while "HeroItem.txt"
			// becomes "HeroItem_x.txt" and "HeroItem" becomes "HeroItem_x".
			if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
			{
				int nSecondDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nSecondDotIndex >= 0)
				{
					nDotIndex = nSecondDotIndex;
				}
			}
			strOtherFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
		}
		else
		{
			strOtherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strOtherFileName))
		{
			m_strRealFileName = strOtherFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full load with the same two-name fallback as _LoadTableAbstract; on success GetRealFileName
	/// returns the name that worked.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strOtherFileName = "";
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
			{
				int nSecondDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nSecondDotIndex >= 0)
				{
					nDotIndex = nSecondDotIndex;
				}
			}
			strOtherFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
		}
		else
		{
			strOtherFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strOtherFileName))
		{
			m_strRealFileName = strOtherFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes nothing unless an index has been loaded; with one, it reports indexed keys against
	/// records actually in memory.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (null == m_oTableAbstract)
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

	/// <summary>
	/// Returns true immediately once a full load has succeeded, so repeated calls are cheap. Binary
	/// files go through one of two branches; tab files fall through to the row parser below.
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
				// The manager's stream is reused and cleared before every read, so its contents
				// are only valid until the next table call.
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
					CLogProcessor.Instance().LOG_CRI("HeroItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
					COctetsStream tmpos = m_oTableMgr.os;
					tmpos.Clear();
					// Everything from the data start to the end of the file is record payload,
					// read in one block and parsed as key/record pairs.
					uint nSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					tmpos.Clear();
					tmpos.Resize(nSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, tmpos.Data(), 0, (int)nSize) != nSize)
					{
						CLogProcessor.Instance().LOG_CRI("HeroItemTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!tmpos.eos())
					{
						UInt32 key = 0;
						HeroItemTableCfg cfg = new HeroItemTableCfg();
						tmpos.UnMarshal(ref key);
						tmpos.UnMarshal(cfg);
						// Keys already pulled in individually by _ReadLoadByKey are kept rather
						// than replaced.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, cfg);
						}
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("HeroItemTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// After a full load every key is in the map, so _ReadLoadByKey returns before touching
			// this stream again.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty)) return false;

		TxtTabFile file = new TxtTabFile(false);
		if (false == file.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		UInt32 key_cfg = 0;
		for (int i = 0; i < file.GetRowCount(); ++i)
		{
			string strKeyValue;
			file.GetUtf16StringWithoutEmpty(i, "HeroItemID", "", out strKeyValue);
			UInt32 key_value = 0;
			// A first row with no HeroItemID is treated as an empty table and counts as a
			// successful load.
			file.GetUInt32(i, "HeroItemID", 0, out key_value);

			/// 用于发现表尾
			if (strKeyValue == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}

			HeroItemTableCfg cfg = null;

			// A row starts a new record when its key is non-empty and differs from the previous
			// record's key, or when it is the first row. A blank or repeated key marks a
			// continuation row that maps to the previous record.
			if ((strKeyValue != "" && key_cfg != key_value) || i == 0)
			{
				if (null != _GetHeroItemTableCfg(key_value))
				{
					// Same key in non-adjacent rows is rejected and the whole load fails; the
					// logged line is the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("HeroItemTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, (object)key_value);
					return false;
				}
				cfg = new HeroItemTableCfg();
				cfg.m_dwHeroItemID = key_value;
				file.GetUInt32(i, "HeroID", 0, out cfg.m_dwHeroID);
				file.GetUInt32(i, "FragmentItemID", 0, out cfg.m_dwFragmentItemID);
				file.GetUInt16(i, "FragmentItemNum", (UInt16)0, out cfg.m_wFragmentItemNum);
				file.GetUtf16String(i, "Description", "", out cfg.m_strDescription);


				m_oMapCfg[cfg.m_dwHeroItemID] = cfg;
			}
			else
			{
				// Continuation rows reuse the previous key so key_cfg stays on that record.
				key_value = key_cfg;
			}
			cfg = _GetHeroItemTableCfg(key_value);
			key_cfg = cfg.m_dwHeroItemID;
		}

		m_bRealLoad = true;
		return true;
	}


	/// 加载配置
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// Only stores its arguments; with bRealLoad false nothing is read until a getter needs
		// data.
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		/// 有单个文件则直接加载
		if (bRealLoad)
		{
			if (!RealLoad()) return false;
		}

		return true;
	}

	/// 将tab文件临时生成Octets二进制文件
	public bool CreateOctetsFile()
	{
		/// 非tab文件不能生成
		if (!m_bIsTabFile)
		{
			return false;
		}
		// A tab file must be parsed first; the output goes next to the file that actually loaded,
		// with ".bytes" appended.
		if (!m_bRealLoad)
		{
			if (!RealLoad()) return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			FileStream fs = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			// Records are marshalled one after another into the manager's stream, noting where
			// each begins and its length.
			HeroItemTableAbstract oTableAbstract = new HeroItemTableAbstract();

			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream fs = null;
			foreach (var v in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the record block, not the file; the reader
				// adds m_dwBeginDataOffset back.
				oOffsetInfo.m_dwOffset = os.Size();	//< 本数据块的相对开始偏移

				os.Marshal(v.Key);
				os.Marshal(v.Value);

				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;

				oTableAbstract.m_oMapKey2OffsetInfo[v.Key] = oOffsetInfo;
			}
			COctetsStream os1 = new COctetsStream();
			{
				// Layout: a length slot, a data-start slot, then one key/offset/size triple per
				// record, then the record block. The slots are zero placeholders patched once the
				// triples are written.
				UInt32 table_begin = 0;
				os1.Marshal(table_begin);
				{
					// The length slot is taken to be 4 bytes, matching the fixed 4-byte read in
					// _RealLoadTableAbstract. If each UInt32 were 4 bytes, two keys would give a
					// length of 28 and a data start of 32.
					UInt32 abstract_begin = os1.Size();	//< Abstract的开始位置
					os1.Marshal(table_begin);

					foreach (var v in oTableAbstract.m_oMapKey2OffsetInfo)
					{
						os1.Marshal(v.Key);
						os1.Marshal(v.Value.m_dwOffset);
						os1.Marshal(v.Value.m_dwSize);
					}

					// 把Abstract长度更新进去
					os1.Set(abstract_begin - 4, os1.Size() - abstract_begin);

					/// 把数据流的开始偏移更新进去
					os1.Set(abstract_begin, os1.Size());

					/// 写入数据流
					os1.PushBack(os.Data(), os.Size());
					fs = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(os1.Data(), 0, (int)os1.Size());
					fs.Flush();
					fs.Close();
				}
			}
		}
		return true;
	}

	/// 通过主键得到配置信息
	public HeroItemTableCfg GetHeroItemTableCfg(UInt32 key)
	{
		//先得到
		HeroItemTableCfg pCfg = null;
		// A null entry counts as missing and triggers loading.
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			return pCfg;
		}

		// 最主要用于客户端，特点是不加载整张表，有需求时再去读表
		if (!HasTableAbstract || m_bIsTabFile)
		{
			/// 没有加载，加载配置表
			if (!m_bRealLoad)
			{
				if (!RealLoad()) return null;
			}
		}
		else
		{
			/// 抽象表都加载失败则报错
			if (!_LoadTableAbstract())
			{
				return null;
			}

			/// key没有找到则直接返回失败
			TableAbstractOffsetInfo oValue = null;
			// Keys absent from the index return null without reading the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oValue))
			{
				return null;
			}

			///读单个key
			if (!_ReadLoadByKey(m_strRealFileName, key))
			{
				//错误在上一层已经报了
				return null;
			}
		}

		///  返回数据
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// 通过主键得到配置信息
	private HeroItemTableCfg _GetHeroItemTableCfg(UInt32 key)
	{
		//先得到
		HeroItemTableCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	/// 得到所有配置信息
	public SortedDictionary<UInt32, HeroItemTableCfg> GetAllHeroItemTableCfg()
	{
		// Forces a full load, even in indexed mode, and hands back the live map rather than a
		// copy.
		if (!m_bRealLoad)
		{
			if (!RealLoad()) return null;
		}
		return m_oMapCfg;
	}

	/// 得到记录数
	public UInt32 GetCount()
	{
		// In indexed mode the count comes from the index alone, without reading any records.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad()) return 0;
			}
			return (UInt32)m_oMapCfg.Count;
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
			return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	/// 真正有过Load
	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	/// 文件
	public string GetFileName()
	{
		return m_strFileName;
	}
	
	/// 文件
	public string GetRealFileName()
	{
		// Null until some load succeeds.
		return m_strRealFileName;
	}

	/// 读单个Key
	bool _ReadLoadByKey(string strFilePath, UInt32 oKey)
	{
		// Needs the index and its open stream from _RealLoadTableAbstract; the record's position
		// is the data start plus its relative offset.
		if (null == m_oTableAbstract)
		{
			return false;
		}
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo oVal = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oVal))
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oVal.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)oVal.m_dwOffset, os.Data(), 0, (int)oVal.m_dwSize) != oVal.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("HeroItemTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			HeroItemTableCfg cfg = new HeroItemTableCfg();
			// The block holds the key followed by the record, matching how CreateOctetsFile
			// marshals them.
			os.UnMarshal(ref oKey);
			os.UnMarshal(cfg);
			m_oMapCfg.Add(oKey, cfg);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("HeroItemTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	bool _RealLoadTableAbstract(string strFilePath)
	{
		// Once an index is held it is reused whatever path is passed. Tab files and non-indexed
		// mode always return false here.
		if (null != m_oTableAbstract)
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
			if (null == m_oFileStream)
			{
				return false;
			}
			uint nPos = 0;
			HeroItemTableAbstract oTableAbstract = new HeroItemTableAbstract();
			os.Clear();
			// The first 4 bytes give the index length, which excludes those 4 bytes; the index
			// itself is then read from offset 4.
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nPos, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("HeroItemTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint nAbstractSize = 0;
			os.UnMarshal(ref nAbstractSize);
			os.Clear();
			os.Resize(nAbstractSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nPos + 4, os.Data(), 0, (int)nAbstractSize) != nAbstractSize)
			{
				CLogProcessor.Instance().LOG_CRI("HeroItemTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			// After the data-start value, the rest of the index is consumed as triples until the
			// stream ends.
			while (!os.eos())
			{
				uint				key = 0;
				TableAbstractOffsetInfo	oVal = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oVal.m_dwOffset);
				os.UnMarshal(ref oVal.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oVal);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("HeroItemTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// 卸载
	public void UnInit()
	{
		// Safe to call repeatedly because the field is cleared after closing.
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}


	/// 只读，表抽象
	public HeroItemTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
};
