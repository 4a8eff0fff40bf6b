/*
 * Loads NoticeTagConf records keyed by ushort, from either a tab-separated text table or a binary
 * octets file, and can write a loaded text table back out as a binary ".bytes" file. Load stores
 * the manager, reader and path, and may call RealLoad at once; RealLoad tries the given path, then
 * a variant with the manager's suffix inserted before the extension. When the static
 * HasTableAbstract flag is set and the source is binary, the file starts with a header of per-key
 * offsets, so single records can be read on demand through a stream kept open until UnInit. Every
 * read and write clears and reuses the manager's shared stream os, so these calls must not
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class NoticeTagTable
{
	/* 
	 * 真正的数据
	 */
	private SortedDictionary<ushort, NoticeTagConf> m_oMapCfg = new SortedDictionary<ushort, NoticeTagConf>();

	/* 
	 * 为了索引数据需要的成员
	 */
	private CTableMgr m_oTableMgr;			//表格数据管理器
	private string m_strFileName;			//文件路径
	/// <summary>
	/// Used by CreateOctetsFile as the base of the output name and by GetNoticeTagConf for keyed
	/// reads.
	/// </summary>
	private string m_strRealFileName;		//真正加载成功后的文件路径
	/// <summary>
	/// Set only after the whole map has been filled, never by single-key reads; once true,
	/// _RealLoad returns true at once.
	/// </summary>
	private bool m_bRealLoad;				//是否加载
	private bool m_bIsTabFile;					//是否是tab表格
	private OBBENOR.IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and left open so _ReadLoadByKey can read at record offsets;
	/// released through the reader in UnInit.
	/// </summary>
	private System.IO.FileStream m_oFileStream;

	/// <summary>
	/// Null until _RealLoadTableAbstract succeeds; once set it is never reloaded, even for a
	/// different path.
	/// </summary>
	private NoticeTagTableAbstract m_oTableAbstract;

	/// <summary>
	/// Shared by all instances; it picks between the plain marshalled-map format and the
	/// header-plus-records format for both reading and writing, so it must match how the files were
	/// written.
	/// </summary>
	static public bool HasTableAbstract = false;

	/// <summary>
	/// Same two-path fallback as RealLoad, but it loads only the header.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (this._RealLoadTableAbstract(this.m_strFileName))
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}

		string strFilePath = "";
		int nIndex = this.m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (this.m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nNewIndex = this.m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nNewIndex >= 0)
					nIndex = nNewIndex;
			}

			strFilePath = this.m_strFileName.Substring(0, nIndex) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nIndex);
		}
		else
		{
			strFilePath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (this._RealLoadTableAbstract(strFilePath))
		{
			this.m_strRealFileName = strFilePath;
			return true;
		}
		return false;
	}

	public bool RealLoad()
	{
		if (this._RealLoad(this.m_strFileName))
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}

		string strFilePath = "";
		// Example with suffix X: "Notice.txt.bytes" first finds the dot before "bytes", then steps
		// back to the dot before "txt", giving "Notice_X.txt.bytes"; "Notice.txt" gives
		// "Notice_X.txt"; "Notice" with no dot gives "Notice_X".
		int nIndex = this.m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (this.m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nNewIndex = this.m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nNewIndex >= 0)
					nIndex = nNewIndex;
			}
			
			strFilePath = this.m_strFileName.Substring(0, nIndex) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nIndex);
		}
		else
		{
			strFilePath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (this._RealLoad(strFilePath))
		{
			this.m_strRealFileName = strFilePath;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes nothing unless a header has been loaded; Total is the header's entry count and Loaded
	/// the number of records currently in memory.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (this.m_oTableAbstract == null)
			return;
		if (HasTableAbstract == true)
		{
			sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
		}
	}

	public bool _RealLoad(string strFileName)
	{
		if (this.m_bRealLoad)
			return true;

		if (strFileName == "")
			return false;

		if (!this.m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// Plain format: the whole file is one marshalled SortedDictionary, decoded in a
				// single UnMarshal.
				COctetsStream os = this.m_oTableMgr.os;
				os.Clear();
				if (!this.m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}

				try
				{
					os.UnMarshal(this.m_oMapCfg);
				}
				catch (System.Exception)
				{
					global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// This also opens m_oFileStream; if a header is already loaded it returns true
					// without looking at strFileName, and the existing stream is read.
					if (!this._RealLoadTableAbstract(strFileName))
						return false;

					COctetsStream os = this.m_oTableMgr.os;
					os.Clear();
					// The data section runs from the header's end to the end of the file, e.g. a
					// 1000-byte file with data starting at 120 gives 880 bytes read from offset
					// 120.
					uint dwSize = (uint)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwSize);
					if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)this.m_oTableAbstract.m_dwBeginDataOffset, os.Data(), (int)0, (int)dwSize) != dwSize)
					{
						global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					// Records are stored back to back as key then conf; keys already fetched one
					// by one stay as they are and are not replaced.
					while (!os.eos())
					{
						ushort oKey = 0;
						var oCfg = new NoticeTagConf();
						((OBBENOR.IOctetsStream)os).UnMarshal(ref oKey);
						((OBBENOR.IOctetsStream)os).UnMarshal((OBBENOR.CData)oCfg);
						if (!this.m_oMapCfg.ContainsKey(oKey))
						{
							this.m_oMapCfg.Add(oKey, oCfg);
						}
					}
				}
				catch (System.Exception)
				{
					global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			if (this.m_oFileStream != null)
				this.m_oFileStream.Close();
			this.m_bRealLoad = true;

			return true;
		}

		//	加载并校验文件
		string strFile = this.m_pFileReader.ReadFile(strFileName);
		// A missing or empty text file counts as a failed load, so RealLoad moves on to the
		// suffixed path.
		if (strFile == null || strFile.Equals(string.Empty))
		{
			return false;
		}
		OBBENOR.TxtTabFile oReader = new OBBENOR.TxtTabFile(false);
		if (!oReader.LoadContent(strFile))
		{
			global::OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Key of the last primary row; rows with an empty TagID or the same TagID are continuation
		// rows and create no record.
		ushort nParentID = 0;
		for (int nRow = 0; nRow < oReader.GetRowCount(); ++nRow)
		{
			// 读取一个必有列的值并检测是否有效.
			string strValue = "";
			// The raw string is read only to tell an empty cell from a real zero; the numeric key
			// is parsed separately with default 0.
			oReader.GetUtf16StringWithoutEmpty(nRow, "TagID", "", out strValue);

			ushort ushID = 0;
			oReader.GetUInt16(nRow, "TagID", 0, out ushID);


			// 如果当前行被屏蔽
			if (strValue == "" && nRow == 0)
			{
				this.m_bRealLoad = true;
				return true;
			}

			// 只有当前行没有被屏蔽，并且是KEY 主行时才将该信息加载
			NoticeTagConf conf = null;
			// Example TagIDs 5, 5, empty, 7: rows 0 and 3 create records 5 and 7, rows 1 and 2
			// fall back to 5. A key repeated later, as in 5, 7, 5, is rejected.
			if ((strValue != "" && (nParentID != ushID)) || (nRow == 0))
			{
				if (((NoticeTagConf)_GetNoticeTagConf((ushort)ushID)) != null)
				{
					global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::Load, Error in line {0}, Key '{1}' already exists!", nRow + 3, ushID);
					return false;
				}

				// 创建一个类表的实例
				conf = new NoticeTagConf();

				// 实例化当前Key
				conf.m_wTagID = ushID;

				// 这里根据实际情况填值
				string strNoticeType = "";
				// A missing NoticeType cell defaults to NOTICE_TYPE_ROOT; an unparsable name is
				// ignored and the field keeps whatever the new NoticeTagConf set.
				oReader.GetUtf16StringWithoutEmpty(nRow, "NoticeType", "NOTICE_TYPE_ROOT", out strNoticeType);
				try
				{
					conf.m_eNoticeType = (ENoticeType)System.Enum.Parse(typeof(ENoticeType), strNoticeType);
				}
				catch (System.Exception)
				{

				}
				string strParentNoticeType = "";
				oReader.GetUtf16StringWithoutEmpty(nRow, "ParentNoticeType", "NOTICE_TYPE_ROOT", out strParentNoticeType);
				try
				{
					conf.m_eParentNoticeType = (ENoticeType)System.Enum.Parse(typeof(ENoticeType), strParentNoticeType);
				}
				catch (System.Exception)
				{

				}

				// 将创建的实例添加到缓存中
				if (this.m_oMapCfg.ContainsKey(conf.m_wTagID))
				{
					this.m_oMapCfg[conf.m_wTagID] = conf;
				}
				else
				{
					this.m_oMapCfg.Add(conf.m_wTagID, conf);
				}
			}
			else
			{
				// A continuation row keeps the previous primary key, so nParentID is unchanged
				// below.
				ushID = nParentID;
			}

			conf = _GetNoticeTagConf(ushID);

			nParentID = conf.m_wTagID;

		}

		this.m_bRealLoad = true;
		return true;
	}

	/* 
	 * @brief 表格加载前初始化
	 */
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		this.m_oTableMgr = oTableMgr;
		this.m_strFileName = strFileName;
		this.m_pFileReader = pFileReader;
		this.m_bIsTabFile = bIsTabFile;
		return bRealLoad ? RealLoad() : true;
	}

	/// <summary>
	/// Works only for tab sources and writes m_strRealFileName plus ".bytes", e.g. "Notice.txt"
	/// becomes "Notice.txt.bytes", the name RealLoad's ".bytes" handling expects.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!this.m_bIsTabFile)
			return false;

		if (!this.m_bRealLoad)
		{
			if (!this.RealLoad())
				return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();

			// This matches the single UnMarshal in _RealLoad's plain-format branch.
			os.Marshal(this.m_oMapCfg);

			System.IO.FileStream oTableFileWrite = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			
			oTableFileWrite.Write(os.Data(), 0, (int)os.Size());
			
			oTableFileWrite.Flush();
			oTableFileWrite.Close();
		}
		else
		{
			NoticeTagTableAbstract oTableAbstract = new NoticeTagTableAbstract();

			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();

			System.IO.FileStream writeFile = null;

			// Records are marshalled in key order; each entry's offset is the size before writing
			// and its size the growth, e.g. a 12-byte first record gets offset 0, size 12, and the
			// next starts at 12.
			foreach (var kvp in this.m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				oInfo.m_dwOffset = os.Size();
				
				((OBBENOR.IOctetsStream)os).Marshal(kvp.Key);
				((OBBENOR.IOctetsStream)os).Marshal((OBBENOR.CData)kvp.Value);

				oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oInfo;
			}

			COctetsStream oAbstractOs = new COctetsStream();
			{
				// Header layout: a uint placeholder, a second uint placeholder, then key, offset
				// and size for each entry.
				uint BeginDataOffset = 0;
				((OBBENOR.IOctetsStream)oAbstractOs).Marshal(BeginDataOffset);
				{
					uint oMapKey2OffsetInfoOffset = oAbstractOs.Size();
					((OBBENOR.IOctetsStream)oAbstractOs).Marshal(BeginDataOffset);

					foreach (var kvp in oTableAbstract.m_oMapKey2OffsetInfo)
					{
						((OBBENOR.IOctetsStream)oAbstractOs).Marshal(kvp.Key);
						((OBBENOR.IOctetsStream)oAbstractOs).Marshal(kvp.Value.m_dwOffset);
						((OBBENOR.IOctetsStream)oAbstractOs).Marshal(kvp.Value.m_dwSize);
					}

					// For a header of H bytes, the first word becomes H minus 4 (the bytes after
					// it) and the second becomes H, where the records start;
					// _RealLoadTableAbstract reads them back in that order.
					oAbstractOs.Set(oMapKey2OffsetInfoOffset - sizeof(uint), oAbstractOs.Size() - oMapKey2OffsetInfoOffset);
					oAbstractOs.Set(oMapKey2OffsetInfoOffset, oAbstractOs.Size());
					oAbstractOs.PushBack(os.Data(), os.Size());

					writeFile = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					writeFile.Write(oAbstractOs.Data(), 0, (int)oAbstractOs.Size());
					writeFile.Flush();
					writeFile.Close();
				}
			}
		}

		return true;
	}


	/* 
	 * @brief 根据key获取value的接口
	 */
	public NoticeTagConf GetNoticeTagConf(ushort key)
	{
		NoticeTagConf value = null;
		if (this.m_oMapCfg.TryGetValue(key, out value) && value != null)
			return value;

		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return null;
		}
		else
		{
			if (!this._LoadTableAbstract())
				return null;

			TableAbstractOffsetInfo oInfo;
			if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
				return null;

			this._ReadLoadByKey(this.m_strRealFileName, key);
		}

		value = null;

		this.m_oMapCfg.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// Looks only in memory and never loads; tab parsing uses it to detect duplicate keys.
	/// </summary>
	private NoticeTagConf _GetNoticeTagConf(ushort key)
	{
		NoticeTagConf value = null;
		if (!this.m_oMapCfg.TryGetValue(key, out value))
			return null;

		return value;
	}
	/* 
	 * @brief 获取全部Key AND Value的接口
	 */
	public SortedDictionary<ushort, NoticeTagConf> GetAllNoticeTagConf()
	{
		if (!m_bRealLoad && !RealLoad())
			return null;

		return m_oMapCfg;
	}

	/* 
	 * @brief 获取全部Key的数量
	 */
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return 0;

			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if (!this._LoadTableAbstract())
				return 0;
			return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	public bool HasRealLoad
	{
		get { return this.m_bRealLoad; }
	}

	public string GetFileName()
	{
		return this.m_strFileName;
	}

	public string GetRealFileName()
	{
		return this.m_strRealFileName;
	}

	/// <summary>
	/// Reads exactly m_dwSize bytes at m_dwBeginDataOffset plus m_dwOffset, e.g. data start 40 and
	/// offset 12 give file position 52, then decodes key and conf from them.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (this.m_oTableAbstract == null)
			return false;

		if (this.m_oMapCfg.ContainsKey(oKey))
			return true;

		TableAbstractOffsetInfo oInfo;
		if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oInfo))
			return false;

		try
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();
			os.Resize(oInfo.m_dwSize);
			if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), (int)0, (int)oInfo.m_dwSize) != oInfo.m_dwSize)
			{
				global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			var oCfg = new NoticeTagConf();
			((OBBENOR.IOctetsStream)os).UnMarshal(ref oKey);
			((OBBENOR.IOctetsStream)os).UnMarshal((OBBENOR.CData)oCfg);
			this.m_oMapCfg.Add(oKey, oCfg);
		}
		catch (System.Exception)
		{
			global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Two reads: the first four bytes give the length of the rest of the header, then that block
	/// is decoded. The stream stays open on success for later keyed reads.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (this.m_oTableAbstract != null)
			return true;

		if (!HasTableAbstract)
			return false;

		if (this.m_bIsTabFile)
			return false;

		if (strFilePath == "")
			return false;

		try
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();

			this.m_oFileStream = this.m_pFileReader.OpenFile(strFilePath);
			if (this.m_oFileStream == null)
				return false;

			uint nBeginFileOffset = 0;	//文件偏移起始点
			NoticeTagTableAbstract oTableAbstract = new NoticeTagTableAbstract();

			os.Clear();
			os.Resize(sizeof(uint));
			if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)nBeginFileOffset, os.Data(), (int)0, sizeof(uint)) != sizeof(uint))
			{
				global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint BeginDataOffsetTemp = 0;
			((OBBENOR.IOctetsStream)os).UnMarshal(ref BeginDataOffsetTemp);

			os.Clear();
			// For a header of H bytes the first word holds H minus 4, so this reads the rest of
			// the header starting at offset 4.
			os.Resize(BeginDataOffsetTemp);
			if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)nBeginFileOffset + sizeof(uint), os.Data(), (int)0, (int)BeginDataOffsetTemp) != BeginDataOffsetTemp)
			{
				global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			((OBBENOR.IOctetsStream)os).UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			// Entries follow the data-start word until the block is used up.
			while (!os.eos())
			{
				ushort oKeyTemp = 0;
				TableAbstractOffsetInfo oInfoTemp = new TableAbstractOffsetInfo ();
				((OBBENOR.IOctetsStream)os).UnMarshal(ref oKeyTemp);
				((OBBENOR.IOctetsStream)os).UnMarshal(ref oInfoTemp.m_dwOffset);
				((OBBENOR.IOctetsStream)os).UnMarshal(ref oInfoTemp.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(oKeyTemp, oInfoTemp);
			}

			this.m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			global::OBBENOR.CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Only the stream is released; the cached records and header stay in memory.
	/// </summary>
	public void UnInit()
	{
		if (this.m_oFileStream != null)
		{
			this.m_pFileReader.CloseFile(this.m_oFileStream);
			this.m_oFileStream = null;
		}
	}

	/// <summary>
	/// In-memory header: the file offset where records begin, plus each key's record offset and
	/// size relative to it.
	/// </summary>
	public class NoticeTagTableAbstract
	{
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
		public uint m_dwBeginDataOffset;
	}
	public NoticeTagTableAbstract TableAbstract
	{
		get { return this.m_oTableAbstract; }
	}
};
