/*
 * Loads weapon model settings keyed by weapon ID and caches them in a sorted dictionary. The
 * source is either a tab-separated text table or a binary .bytes file. Load only stores the
 * manager, reader and name, so the first real read happens at once when bRealLoad is set, or later
 * on demand from GetWeaponModelCfg, GetCount or GetAllWeaponModelCfg. When the static
 * HasTableAbstract switch is on and the source is binary, a header index of key, offset and size
 * is read first, and the file stream is kept open so single records can be read by key; UnInit
 * closes it. CreateOctetsFile turns a loaded text table into the binary layout the readers expect,
 * using the manager's octets stream as scratch space that every method clears before use.
 */
using OBBENOR;
using System.Collections.Generic;

public class WeaponModelTable
{
	private CTableMgr m_oTableMgr;		/// <summary>
//  表管理器
//  </summary>
	private string m_strFileName;
	/// <summary>
	/// Holds whichever name actually loaded, either m_strFileName or its suffixed variant;
	/// CreateOctetsFile appends ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private System.IO.FileStream m_oFileStream;
	/// <summary>
	/// In index mode records are added one key at a time, so this can hold only part of the table.
	/// The abstract field stays null until _RealLoadTableAbstract succeeds and caches it.
	/// </summary>
	private SortedDictionary<uint, WeaponModelCfg> m_oMapCfg = new SortedDictionary<uint, WeaponModelCfg>();		private WeaponModelTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so the switch applies to every WeaponModelTable at once; it only has an effect for
	/// binary sources.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Header index of a binary file. m_dwBeginDataOffset is the absolute file position where
	/// records start, and each entry gives a record's offset relative to that position plus its
	/// byte length.
	/// </summary>
	public class WeaponModelTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	};

	/// <summary>
	/// Uses the same suffixed-name fallback as RealLoad, but reads only the header index.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int index = m_strFileName.LastIndexOf('.');
		if (index >= 0)
		{
			var strExtName = m_strFileName.Substring(index + 1);
			if (strExtName == "bytes")
			{
				int index2 = m_strFileName.Substring(0, index).LastIndexOf('.');
				if (index2 >= 0)
				{
					index = index2;
				}
			}
			strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
		}
		else
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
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
		string strFileName = "";
		// With suffix S, "Weapon.txt" becomes "Weapon_S.txt". A trailing "bytes" extension is
		// stepped over, so "Weapon.txt.bytes" becomes "Weapon_S.txt.bytes", and a name with no dot
		// simply gets "_S" appended.
		int index = m_strFileName.LastIndexOf('.');
		if (index >= 0)
		{
			var strExtName = m_strFileName.Substring(index + 1);
			if (strExtName == "bytes")
			{
				int index2 = m_strFileName.Substring(0, index).LastIndexOf('.');
				if (index2 >= 0)
				{
					index = index2;
				}
			}
			strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
		}
		else
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		// Prints nothing until the index has been loaded, so in non-index mode this writes no
		// output.
		if (m_oTableAbstract == null)
			return;
		if (HasTableAbstract)
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		else
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}

	/// <summary>
	/// Once any call has succeeded, later calls return true at once, even if they pass a different
	/// name.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
			return true;
		if (strFileName == "")
			return false;
		//加载操作：
		if (!m_bIsTabFile)
		{
			// Without an index, the whole file is one marshaled dictionary.
			if (!WeaponModelTable.HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception /*e*/)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponModelTable::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			else
			{
				// With an index, the data block runs from m_dwBeginDataOffset to the end of the
				// file. It is read in one go and split into key/record pairs until the stream
				// ends. Keys already fetched by _ReadLoadByKey are kept and not replaced.
				try
				{
					if (!_RealLoadTableAbstract(strFileName))
						return false;
					//读取调用部分数据
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwSize);
					//这块m_pFileReader.ReadFile接口参数二在C#下是int 类型 ，为的是参考在过去写的工具里有存在值传换，在C++Int时完成了数据的读代传过来的参数是uint,然后是建立的ostream，实际可以不用改为int
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != (long)dwSize)
					{
						CLogProcessor.Instance().LOG_CRI("WeaponModelTableRoleTable::_RealLoad, Load file '{0}' fail",strFileName);
						return false;
					}
					while (!os.eos())
					{
						uint key = 0;
						WeaponModelCfg oCfg = new WeaponModelCfg();
						os.UnMarshal(ref key);
						os.UnMarshal(oCfg);
						if (!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, oCfg);
					}
				}
				catch (System.Exception /*e*/)
				{
					CLogProcessor.Instance().LOG_CRI("WeaponModelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			// After a full load no per-key reads are needed, so the stream is closed.
			if (m_oFileStream != null)
				m_oFileStream.Close();
			m_bRealLoad = true;
			return true;
		}
		//Parser解析txt部分
		string strData = m_pFileReader.ReadFile(strFileName);
		// An empty or unreadable file is a failure, unlike a table whose first row has a blank
		// WeaponID.
		if (strData == null || strData.Equals(string.Empty))
		{
			return false;
		}
		TxtTabFile pTabFile = new TxtTabFile(false);
		if (!pTabFile.LoadContent(strData))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
			return false;
		}
		uint dwCurrKey = 0;
		string strMergeWeaponID;
		uint dwWeaponID;
		WeaponModelCfg obj = null;
		for (int line = 0; line < pTabFile.GetRowCount(); line++)
		{
			pTabFile.GetUtf16StringWithoutEmpty(line, "WeaponID", "", out strMergeWeaponID);
			dwWeaponID = 0;
			pTabFile.GetUInt32(line, "WeaponID", 0, out dwWeaponID);
			// A blank WeaponID in the first data row counts as an empty table and succeeds with no
			// records.
			if (strMergeWeaponID == "" && line == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			obj = null;
			// Because && binds tighter than ||, a new record starts on the first row, or on a row
			// whose WeaponID is non-empty and differs from the previous record's. A blank or
			// repeated ID makes the row a continuation, so IDs 5, blank, 5, 7 yield records 5 and
			// 7. A non-adjacent repeat such as 5, 7, 5 fails at the third row.
			if (strMergeWeaponID != "" && dwCurrKey != dwWeaponID || line == 0)
			{
				if (_GetWeaponModelCfg(dwWeaponID) != null)
				{
					//修改说明：行数+3参考在C++实现中的定义
					CLogProcessor.Instance().LOG_CRI("WeaponModelTable::Load, Error in line {0}, Key '{1}' already exists!", line + 3 , dwWeaponID);
					return false;
				}
				obj = new WeaponModelCfg();
				obj.m_dwWeaponID = dwWeaponID;
				pTabFile.GetUtf16String(line, "ModelPath", "", out obj.m_strModelPath);
				pTabFile.GetUtf16String(line, "AwakeModelPath", "", out obj.m_strAwakeModelPath);
				pTabFile.GetUInt32(line, "AwakeIconID", 0, out obj.m_dwAwakeIconID);
				pTabFile.GetUtf16String(line, "Description", "", out obj.m_strDescription);
				m_oMapCfg[obj.m_dwWeaponID] = obj;
			}
			else
			{
				// On a continuation row, tracking stays on the current record and no fields are
				// read.
				dwWeaponID = dwCurrKey;
			}
			obj = _GetWeaponModelCfg(dwWeaponID);
			dwCurrKey = obj.m_dwWeaponID;
		}
		m_bRealLoad = true;
		return true;
	}
	/// <summary>
	/// bIsTabFile defaults to true; with bRealLoad false nothing is read and the call returns true.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		return bRealLoad == false ? true : RealLoad();
	}

	//创建一份真正使用的消除了冗余的文件
	public bool CreateOctetsFile()
	{
		// Only text sources can be converted. The table is loaded first if needed, and the output
		// is written next to whichever name loaded.
		if (!m_bIsTabFile)
			return false;
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}
		// Without an index, the output is the marshaled dictionary alone, which matches the
		// non-index branch of _RealLoad.
		if (!WeaponModelTable.HasTableAbstract)
		{
			//修改说明：此处原本是先清空cOs ，然后第一次流添加进去 需要清0
			COctetsStream cOs = m_oTableMgr.os;
			cOs.Clear();
			cOs.Marshal(m_oMapCfg);
			//下面三步创建了.bytes 文件
			System.IO.FileStream f = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			f.Write(cOs.Data() ,0, (int)cOs.Size());
			f.Flush();
			f.Close();
		}
		else
		{
			WeaponModelTableAbstract oTableAbstract = new WeaponModelTableAbstract();
			COctetsStream cOs = m_oTableMgr.os;
			cOs.Clear();
			System.IO.FileStream f = null;
			// The first pass serializes each key and record into cOs. Offsets are relative to the
			// start of this data block, so the first record is at 0 and the second starts at the
			// first's size.
			foreach(var cfg in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				oInfo.m_dwOffset = cOs.Size();
				cOs.Marshal(cfg.Key);
				cOs.Marshal(cfg.Value);
				oInfo.m_dwSize = cOs.Size() - oInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[cfg.Key] = oInfo;
			}

			// Header layout is [header size][data begin offset], then a key, offset, size triple
			// per record, followed by the data. The two leading uints are written as zero
			// placeholders and patched once the triples are known.
			COctetsStream cRealOs = new COctetsStream();
			uint dwBeginMarkOffset = 0;
			cRealOs.Marshal(dwBeginMarkOffset);
			{
				uint dwInfoBeginOffset = cRealOs.Size();
				cRealOs.Marshal(dwBeginMarkOffset);
				foreach(var itemInfo in oTableAbstract.m_oMapKey2OffsetInfo)
				{
					cRealOs.Marshal(itemInfo.Key);
					cRealOs.Marshal(itemInfo.Value.m_dwOffset);
					cRealOs.Marshal(itemInfo.Value.m_dwSize);
				}
				// The first slot gets the byte count after it, which is the span
				// _RealLoadTableAbstract reads from offset 4. The second gets the total header
				// length, where data begins. With 4-byte uints, as the -4 assumes, two records
				// give 4 + 2*12 = 28 and 32.
				cRealOs.Set(dwInfoBeginOffset - 4, cRealOs.Size() - dwInfoBeginOffset);
				cRealOs.Set(dwInfoBeginOffset, cRealOs.Size());

				cRealOs.PushBack(cOs.Data(), cOs.Size());
				f = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				f.Write(cRealOs.Data(), 0, (int)cRealOs.Size());
				f.Flush();
				f.Close();
			}
		}

		return true;
	}

	/// <summary>
	/// A cache hit returns without touching files. On a miss, text sources and non-index mode load
	/// the whole table, while index mode loads the header and reads only this key, returning null
	/// if the key is not indexed.
	/// </summary>
	public WeaponModelCfg GetWeaponModelCfg(uint key)
	{
		WeaponModelCfg Obj = null;
		if (m_oMapCfg.TryGetValue(key, out Obj) && Obj != null)
			return Obj;
		if (!WeaponModelTable.HasTableAbstract || m_bIsTabFile)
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
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
				return null;
			_ReadLoadByKey(m_strRealFileName, key);
		}
		Obj = null;
		m_oMapCfg.TryGetValue(key, out Obj);
		return Obj;
	}
	/// <summary>
	/// A lookup that never triggers loading; the text parser uses it to detect duplicates and to
	/// follow the current record.
	/// </summary>
	private WeaponModelCfg _GetWeaponModelCfg(uint key)
	{
		WeaponModelCfg Obj = null;
		if(!m_oMapCfg.TryGetValue(key, out Obj))
			return null;
		return Obj;
	}

	//仅限服务器extends使用！
	//@NOTES [#使用者 : 仅限服务器extends使用！] 父类中_oRefTableMgr对象，应保证与_pCfg在一个Table类中。外部如果调用该接口，无论返回true还是false都应保证该接口执行时_pCfg是有效的——但是外部由于类中结构包含关系一致，外部可以直接对该数据进行操作！！
	public SortedDictionary<uint, WeaponModelCfg> GetAllWeaponModelCfg()
	{
		// Returns the cached dictionary itself, so changes made by callers alter the cache.
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		return m_oMapCfg;
	}
	public uint GetCount()
	{
		// In index mode the count comes from the header, so no records need to be read.
		if (!WeaponModelTable.HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		if (!_LoadTableAbstract())
			return 0;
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
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		// Needs the header loaded and m_oFileStream open. It reads only this record's bytes, at
		// m_dwBeginDataOffset plus the record offset. Each record is stored with its key in front,
		// so the key is unmarshaled before the value.
		if (m_oTableAbstract == null)
			return false;
		if (m_oMapCfg.ContainsKey(oKey))
			return true;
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
			//这块m_pFileReader.ReadFile接口参数二在C#下是int 类型 ，为的是参考在过去写的工具里有存在值传换，在C++Int时完成了数据的读代传过来的参数是uint,然后是建立的ostream，实际可以不用改为int
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (int)oInfo.m_dwSize) != (long)oInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponModelTable::_ReadLoadByKey, Load file '{0}' fail",strFilePath);
				return false;
			}
			WeaponModelCfg obj = new WeaponModelCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(obj);
			m_oMapCfg.Add(oKey, obj);
		}
		catch (System.Exception /*e*/)
		{
			CLogProcessor.Instance().LOG_CRI("WeaponModelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",strFilePath,oKey);
			return false;
		}
		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// The result is cached, so the first path that succeeds is the one kept. The method gives
		// up unless HasTableAbstract is on and the source is binary.
		if (m_oTableAbstract != null)
			return true;
		if (!WeaponModelTable.HasTableAbstract)
			return false;
		if (m_bIsTabFile)
			return false;
		if (strFilePath == "")
			return false;
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The stream stays in the field for later record reads by _ReadLoadByKey and
			// _RealLoad.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
				return false;
			uint beginoffset = 0;
			WeaponModelTableAbstract oTableAbstract = new WeaponModelTableAbstract();

			os.Clear();
			os.Resize(4);
			// The first 4 bytes hold the size of the rest of the header.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)beginoffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponModelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint abstractSize = 0;
			os.UnMarshal(ref abstractSize);
			os.Clear();
			os.Resize(abstractSize);
			//这块m_pFileReader.ReadFile接口参数二在C#下是int 类型 ，为的是参考在过去写的工具里有存在值传换，在C++Int时完成了数据的读代传过来的参数是uint,然后是建立的ostream，实际可以不用改为int
			if (m_pFileReader.ReadFile(m_oFileStream, (int)beginoffset + 4, os.Data(), 0, (int)abstractSize) != (long)abstractSize)
			{
				CLogProcessor.Instance().LOG_CRI("WeaponModelTable::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			// After the data begin offset, triples are read until the header bytes run out.
			while (!os.eos())
			{
				uint key = 0;
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oInfo.m_dwOffset);
				os.UnMarshal(ref oInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception /*e*/)
		{
			CLogProcessor.Instance().LOG_CRI("WeaponModelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error",strFilePath);
			return false;
		}
		return true;
	}
	public void UnInit()
	{
		// Clearing the field makes a second call do nothing.
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	public WeaponModelTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	}
