/*
 * Loads a table of SystemMsgConf entries keyed by string, from either a tab-separated text file or
 * a binary marshalled file, and serves lookups by key. Load stores the table manager, reader and
 * file name, and either loads at once or waits for the first access. When the static
 * HasTableAbstract is set and the source is binary, only a header index of key offsets is read,
 * and each lookup reads one record from a stream that stays open until UnInit. CreateOctetsFile
 * turns a loaded text table into a ".bytes" file in either the plain or the indexed layout. Every
 * step that uses the manager's shared os buffer clears it first.
 */
using System;
using System.Collections.Generic;
using System.IO;


using System.Text;

public class SystemMsgTable
{
	/// <summary>
	/// Cache of loaded entries, sorted by key, so CreateOctetsFile writes records in key order.
	/// </summary>
	private SortedDictionary<string, SystemMsgConf> m_oMapCfg = new SortedDictionary<string, SystemMsgConf> ();

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private	string m_strRealFileName;
	private	bool m_bRealLoad;
	private bool m_bIsTabFile;
	private OBBENOR.IFileReader m_pFileReader;

	private FileStream m_oFileStream;

	/// <summary>
	/// Header index of the indexed binary layout: the absolute file offset where the data block
	/// starts, and for each key the offset and size of its record relative to that start.
	/// </summary>
	public class SystemMsgTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<string, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<string, TableAbstractOffsetInfo>();
	}
	private SystemMsgTableAbstract m_oTableAbstract;
	/// <summary>
	/// Shared by all instances; it chooses the indexed binary layout for both reading and writing.
	/// </summary>
	static public bool HasTableAbstract = false;

	/// <summary>
	/// Tries the given name first, then the name with "_" and the manager's suffix placed before
	/// the extension. With suffix "en": "msg.txt.bytes" becomes "msg_en.txt.bytes", "msg.bytes"
	/// becomes "msg_en.bytes", and "msg" becomes "msg_en".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(this._RealLoadTableAbstract(this.m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int iIndex = m_strFileName.LastIndexOf('.');
		if(iIndex >= 0)
		{
			if(m_strFileName.Substring(iIndex + 1) == "bytes")
			{
				int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
				if(iIndex2 >= 0)
				{
					iIndex = iIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(this._RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same fallback naming as _LoadTableAbstract and records the name that worked in
	/// m_strRealFileName, which CreateOctetsFile uses as the output base.
	/// </summary>
	public bool RealLoad()
	{
		if(this._RealLoad(this.m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int iIndex = m_strFileName.LastIndexOf('.');
		if(iIndex >= 0)
		{
			if(m_strFileName.Substring(iIndex + 1) == "bytes")
			{
				int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
				if(iIndex2 >= 0)
				{
					iIndex = iIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(this._RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	public void ProfileLoaded(StringBuilder sb)
	{
		// Reports nothing until a header index has been loaded.
		if(this.m_oTableAbstract == null)
		{
			return;
		}
		if(SystemMsgTable.HasTableAbstract)
		{
			sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + this.m_oMapCfg.Count + "\n");
		}
		else
		{
			sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count + "\n");
		}
	}

	public bool _RealLoad(string strFileName)
        {
		// Once a full load has succeeded, later calls return at once whatever name is passed.
		if (this.m_bRealLoad) {
			return true;
		}
		if(strFileName == "")
		{
			return false;
		}

		if(!this.m_bIsTabFile)
		{
			// Plain binary layout: the whole dictionary is unmarshalled in one call.
			if(!SystemMsgTable.HasTableAbstract)
			{
				COctetsStream os = this.m_oTableMgr.os;
				os.Clear();	//清空
				if(!this.m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}

				try
				{
					os.UnMarshal(this.m_oMapCfg);
				}
				catch
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (!this._RealLoadTableAbstract(strFileName))
					{
						return false;
					}

					COctetsStream os = this.m_oTableMgr.os;
					os.Clear();	//清空
					// Indexed layout read in full: every byte after the header is the data block,
					// read as a run of key/value records.
					uint dwDataSize = (uint)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear ();
					os.Resize (dwDataSize);

					if (this.m_pFileReader.ReadFile (this.m_oFileStream, (int)this.m_oTableAbstract.m_dwBeginDataOffset, os.Data (), 0, (int)dwDataSize) != dwDataSize) {
						OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while(!os.eos())
					{
						string key = "";
						SystemMsgConf oValue = new SystemMsgConf();
						os.UnMarshal(ref key);
						os.UnMarshal(oValue);
						// A key that is already cached, for example one fetched earlier through
						// _ReadLoadByKey, keeps its existing entry.
						if(!this.m_oMapCfg.ContainsKey(key))
						{
							this.m_oMapCfg.Add(key, oValue);
						}
					}
				}
				catch
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// All records are now in memory, so the stream is no longer needed.
			if(this.m_oFileStream != null)
			{
				this.m_oFileStream.Close();
			}
			this.m_bRealLoad = true;
			return true;
		}

		string strFileTxt = this.m_pFileReader.ReadFile(strFileName);
		if(strFileTxt == null || strFileTxt.Equals(string.Empty))
		{
			return false;
		}
		OBBENOR.TxtTabFile pTabFile = new OBBENOR.TxtTabFile(false);
		if(!pTabFile.LoadContent(strFileTxt))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		string strPreName = "";
		for(int row = 0; row < pTabFile.GetRowCount(); row ++)
		{
			string strName = "";
			pTabFile.GetUtf16String(row, "Name", "", out strName);
			// An empty Name in the first row means an empty table, and it counts as loaded.
			if(strName == "" && row == 0)
			{
				this.m_bRealLoad = true;
				return true;
			}
			SystemMsgConf pCfg = null;
			// Because && binds tighter than ||, a new entry starts on row 0, or when the name is
			// non-empty and differs from the previous row's. With names "A", "", "A", "B", only A
			// and B are created, and rows 1 and 2 count as continuations of A. The names "A", "B",
			// "A" fail on the third row as a duplicate.
			if(strName != "" && strPreName != strName || row == 0)
			{
				if(this._GetSystemMsgConf(strName) != null)
				{
					// The logged line number is row + 3, not the row index.
					OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::Load, Error in line {0}, Key '{1}' already exists!", (row + 3), strName);
					return false;
				}

				pCfg = new SystemMsgConf();
				pCfg.m_strName = strName;
				pTabFile.GetUtf16String(row, "MsgText", "", out pCfg.m_strMsgText);
				m_oMapCfg[pCfg.m_strName] = pCfg;							

			}
			else
			{
				strName = strPreName;
			}
			pCfg = this._GetSystemMsgConf(strName);
			strPreName = pCfg.m_strName;
		}

		
		
		
		this.m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// When bRealLoad is false, nothing is read here; the first getter that needs data triggers the
	/// load.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		this.m_oTableMgr = oTableMgr;
		this.m_strFileName = strFileName;
		this.m_pFileReader = pFileReader;
		this.m_bIsTabFile = bIsTabFile;
		return (bRealLoad == false) || this.RealLoad();
	}

	// for XXXX编辑器 导表功能
	public bool CreateOctetsFile()
	{
		// Only a text table can be exported.
		if(!this.m_bIsTabFile)
		{
			return false;
		}

		// 编辑器本身文件只读， 一定是m_bRealLoad==false;
		if(!this.m_bRealLoad )
		{
			if(!this.RealLoad())
			{
				return false;
			}
		}

		// Plain layout: the marshalled dictionary and nothing else.
		if(!SystemMsgTable.HasTableAbstract)
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();	//清空
			os.Marshal(this.m_oMapCfg);
			FileStream oFileStream = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(os.Data(), 0, (int)os.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			// Each record is the marshalled key followed by the value. Its offset is measured from
			// the start of the data block, and its size is the growth of the buffer.
			SystemMsgTableAbstract pTableAbstract = new SystemMsgTableAbstract();
			// 存放所有数据的内容
			COctetsStream osData = this.m_oTableMgr.os;
			osData.Clear();	//清空
			FileStream oFileStream = null;
			foreach(var item in this.m_oMapCfg)
			{
				TableAbstractOffsetInfo pTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				pTableAbstractOffsetInfo.m_dwOffset = osData.Size();
				osData.Marshal(item.Key);
				osData.Marshal(item.Value);
				pTableAbstractOffsetInfo.m_dwSize = osData.Size() - pTableAbstractOffsetInfo.m_dwOffset;
				pTableAbstract.m_oMapKey2OffsetInfo[item.Key] = pTableAbstractOffsetInfo;
			}
			// 存放文件头信息的内容(并合并文件头数据和数据文件)
			COctetsStream osHead = new COctetsStream();
			// Two zero placeholders come first: the length of the rest of the header, then the
			// absolute data start. Both are filled in after the entries are written.
			uint droffsethead = 0;
			osHead.Marshal(droffsethead);
			uint ofhead = osHead.Size();
			osHead.Marshal(droffsethead);
			foreach(var item in pTableAbstract.m_oMapKey2OffsetInfo)
			{
				osHead.Marshal(item.Key);
				osHead.Marshal(item.Value.m_dwOffset);
				osHead.Marshal(item.Value.m_dwSize);
			}
			// If the entries take 40 bytes, the header size is 4 + 4 + 40 = 48. The first field
			// becomes 44 and the second 48. _RealLoadTableAbstract reads 4 bytes to get 44, reads
			// 44 bytes from offset 4, and finds 48 as the data start.
			osHead.Set(ofhead - 4, osHead.Size()-ofhead);
			osHead.Set(ofhead, osHead.Size());
			// The data block is appended straight after the header, which is why the offsets are
			// relative to the header size.
			osHead.PushBack(osData.Data(), osData.Size());
			oFileStream = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(osHead.Data(), 0, (int)osHead.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}

		return true;
	}

	// for get
	public SystemMsgConf GetSystemMsgConf(string key)
	{
		SystemMsgConf pCfg = null;
		if(this.m_oMapCfg.TryGetValue(key, out pCfg))
		{
			if(pCfg != null)
				return pCfg;
		}

		if(!SystemMsgTable.HasTableAbstract || this.m_bIsTabFile)//老的模式
		{
			if(this.m_bRealLoad == false)
			{
				if(!this.RealLoad())
				{
					return null;
				}
			}
		}
		else
		{
			if(!this._LoadTableAbstract())
			{
				return null;
			}

			TableAbstractOffsetInfo pTableAbstractOffsetInfo = null;
			if(!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pTableAbstractOffsetInfo))
			{
				return null;
			}

			this._ReadLoadByKey(this.m_strRealFileName, key);
		}

		pCfg = null;
		this.m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// <summary>
	/// A cache-only lookup that never triggers loading, so _RealLoad can use it to detect duplicate
	/// keys.
	/// </summary>
	private SystemMsgConf _GetSystemMsgConf(string key)
	{
		SystemMsgConf pCfg = null;
		if(!this.m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		else
		{
			return pCfg;
		}
	}
	
	/// <summary>
	/// Forces a full load even in the indexed mode, where _RealLoad reads the header and then every
	/// record.
	/// </summary>
	public SortedDictionary<string, SystemMsgConf> GetAllSystemMsgConf()
	{
		if(this.m_bRealLoad == false)
		{
			if(!this.RealLoad())
			{
				return null;
			}
		}
		return this.m_oMapCfg;
	}

	// for get
	public uint GetCount()
	{
		// In the indexed mode this counts the keys in the header index, whether or not their
		// records have been loaded.
		if(!SystemMsgTable.HasTableAbstract || this.m_bIsTabFile)
		{
			if(this.m_bRealLoad == false)
			{
				if(!this.RealLoad())
				{
					return 0;
				}
			}
			return (uint)this.m_oMapCfg.Count;
		}
		else
		{
			if(!this._LoadTableAbstract())
			{
				return 0;
			}
			return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	public bool HasRealLoad
	{
		get
		{
			return this.m_bRealLoad;
		}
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
	/// Reads the record at the data start plus the key's offset, taking exactly the indexed number
	/// of bytes. The record holds the key and then the value, as CreateOctetsFile wrote them. The
	/// key read from the record replaces oKey and becomes the cache key.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, string oKey)
	{
		if(this.m_oTableAbstract == null)
		{
			return false;
		}
		if(this.m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo pTableAbstractOffsetInfo = null;
		if(!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pTableAbstractOffsetInfo))
		{
			return false;
		}
		try
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();	//清空
			os.Resize(pTableAbstractOffsetInfo.m_dwSize);
			if(this.m_pFileReader.ReadFile( this.m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset+pTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)(pTableAbstractOffsetInfo.m_dwSize) ) != pTableAbstractOffsetInfo.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			SystemMsgConf oValue = new SystemMsgConf();
			os.UnMarshal(ref oKey);
			os.UnMarshal(oValue);
			this.m_oMapCfg.Add(oKey, oValue);
		}
		catch
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Once an index is set, later calls return true without opening anything, so the first name
	/// that succeeded stays in use. The opened stream is kept in m_oFileStream for later per-key
	/// reads.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(this.m_oTableAbstract != null)
		{
			return true;
		}
		if(!SystemMsgTable.HasTableAbstract)
		{
			return false;
		}
		if(m_bIsTabFile)
		{
			return false;
		}
		if(strFilePath == "")
		{
			return false;
		}
		try
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();	//清空
			this.m_oFileStream = this.m_pFileReader.OpenFile(strFilePath);
			if(this.m_oFileStream == null)
			{
				return false;
			}
			uint dwOffset = 0;
			SystemMsgTable.SystemMsgTableAbstract pTableAbstract = new SystemMsgTable.SystemMsgTableAbstract();
			// 读取文件数据的文件头大小
			os.Clear();	//清空
			// The first 4 bytes hold the length of the rest of the header, which starts at offset
			// 4.
			os.Resize(4);
			if(this.m_pFileReader.ReadFile(
				this.m_oFileStream, (int)dwOffset, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwMetaOffset = 0;
			os.UnMarshal(ref dwMetaOffset);
			// 读取数据文件的文件头
			os.Clear();	//清空
			os.Resize(dwMetaOffset);
			if(this.m_pFileReader.ReadFile(
				this.m_oFileStream, (int)dwOffset + 4, os.Data(), 0, (int)dwMetaOffset) != dwMetaOffset)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
			// The remaining header bytes hold key, offset and size triples until the stream runs
			// out.
			while(!os.eos())	//没读完，继续
			{
				string key = "";
				TableAbstractOffsetInfo pTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref pTableAbstractOffsetInfo.m_dwOffset);
				os.UnMarshal(ref pTableAbstractOffsetInfo.m_dwSize);

				pTableAbstract.m_oMapKey2OffsetInfo.Add(key, pTableAbstractOffsetInfo);
			}
			// Assigned only after the whole header parsed, so a failure partway leaves the index
			// unset and a later call tries again.
			m_oTableAbstract = pTableAbstract;
		}
		catch
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	public void UnInit()
	{
		// 关闭文件流
		if(this.m_oFileStream != null)
		{
			// Closed through the reader that opened it, and then cleared.
			this.m_pFileReader.CloseFile(this.m_oFileStream);
			this.m_oFileStream = null;
		}
	}

	public SystemMsgTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
