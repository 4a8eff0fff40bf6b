/*
 * Loads a friendship configuration table into a sorted map keyed by a uint role id, reading either
 * a tab-separated text file or a binary octets file, and can write the loaded map back out as
 * binary. Load stores the manager, reader and file name, and reads data only when asked to;
 * otherwise accessors such as GetFriendshipCfg, GetAllFriendshipCfg and GetCount load on first
 * use. When the static HasTableAbstract flag is set and the source is binary, a header index of
 * key to offset and size is read first, so single records can be read on demand through the file
 * stream kept in m_oFileStream. Binary reads share the manager's COctetsStream and clear it before
 * use.
 */
using System;
using System.Collections.Generic;

//[功能和作用] : 好友关系配置表
public class FriendshipTable
{
	private CTableMgr m_oTableMgr;
	private string m_strFileName;//文件名
	/// <summary>
	/// Set by RealLoad or _LoadTableAbstract to whichever name actually loaded; CreateOctetsFile
	/// appends ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;//真实的加载文件名，文件名_[CT|SC]
	/// <summary>
	/// Once true, _RealLoad returns at once without reading; records read one by one through
	/// _ReadLoadByKey do not set it.
	/// </summary>
	private bool m_bRealLoad; //是否已经转数据, true为已经加载

	private SortedDictionary<uint, FriendshipCfg> m_oMapCfg = new SortedDictionary<uint, FriendshipCfg>();  //数据map
	private bool m_bIsTabFile; //是否Tab文件，否表示Octets文件
	private OBBENOR.IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later;
	/// UnInit releases it through the reader.
	/// </summary>
	private System.IO.FileStream m_oFileStream;
	/// <summary>
	/// Header index of a split binary file: where the data section starts, and each key's offset
	/// and size relative to that start.
	/// </summary>
	public class FriendshipTableAbstract
	{
		//表头摘要数据区的起始偏移
		public uint m_dwBeginDataOffset = 0;
		//配置数据在表数据区中的偏移，和长度
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
	/// <summary>
	/// Null until _RealLoadTableAbstract succeeds; after that it is never rebuilt for this
	/// instance.
	/// </summary>
	FriendshipTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so the choice between split and whole-map binary formats applies to every instance
	/// at once.
	/// </summary>
	public static bool HasTableAbstract = false; //表摘要文件标识，如果为false，则不分表
	/// <summary>
	/// 加载表摘要数据
	/// 如果加载原始数据失败，尝试使用每一张加载
	/// </summary>
	/// <returns></returns>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string strTmpFileName = "";
			int nLashIndex = m_strFileName.LastIndexOf('.');
			if (nLashIndex >= 0)
			{
				
				if (m_strFileName.Substring(nLashIndex + 1) == "bytes")
				{
					int nNameIndex = m_strFileName.Substring(0, nLashIndex).LastIndexOf('.');
					if (nNameIndex >= 0)
					{
						nLashIndex = nNameIndex;
					}
				}
				// Inserts the manager's suffix before the extension, skipping a trailing "bytes".
				// With suffix "CT": "friend.txt.bytes" becomes "friend_CT.txt.bytes", "friend.txt"
				// becomes "friend_CT.txt", and "friend" with no dot becomes "friend_CT".
				strTmpFileName = m_strFileName.Substring(0, nLashIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLashIndex);
			}
			else
			{
				strTmpFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoadTableAbstract(strTmpFileName))
			{
				m_strRealFileName = strTmpFileName;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 加载数据转化
	/// 如果加载原始数据失败，尝试使用每一张加载
	/// </summary>
	/// <returns></returns>
	public bool RealLoad()
	{
		// Same fallback naming as _LoadTableAbstract: the plain name first, then the suffixed
		// name.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string strTmpFileName = "";
			int nLashIndex = m_strFileName.LastIndexOf('.');
			if (nLashIndex >= 0)
			{
				if (m_strFileName.Substring(nLashIndex + 1) == "bytes")
				{
					int nNameIndex = m_strFileName.Substring(0, nLashIndex).LastIndexOf('.');
					if (nNameIndex >= 0)
					{
						nLashIndex = nNameIndex;
					}
				}
				strTmpFileName = m_strFileName.Substring(0, nLashIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLashIndex);
			}
			else
			{
				strTmpFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoad(strTmpFileName))
			{
				m_strRealFileName = strTmpFileName;
				return true;
			}
		}
		return false;
	}
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		// Output appears only after a header index has been loaded; tab tables and whole-map
		// binary tables never load one.
		if (m_oTableAbstract == null)
			return;
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + 
                " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
                " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}
	/// <summary>
	/// 真实的加载数据
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
			return true;
		if (strFileName == "")
			return false;
		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// Whole-map format: the entire file is a single marshalled map.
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
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
					// The data section runs from the stored begin offset to the end of the file; a
					// 1000-byte file with begin offset 120 reads 880 bytes.
					uint nPosition = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(nPosition);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset,os.Data() , 0, (int)nPosition) != nPosition)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// Each record is a key followed by its config, the order CreateOctetsFile
					// writes. A key already in the map, for example read earlier by key, keeps its
					// existing entry and the file copy is skipped.
					while (!os.eos())
					{
						uint k = 0;
						FriendshipCfg sxfvalue = new FriendshipCfg();
						os.UnMarshal(ref k);
						os.UnMarshal(sxfvalue);
						if (!m_oMapCfg.ContainsKey(k))
						{
							m_oMapCfg.Add(k, sxfvalue);
						}
					}
				}
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// Every record is now in the map, so the stream opened for the header is closed if
			// there is one.
			if (m_oFileStream != null)
				m_oFileStream.Close();
			m_bRealLoad = true;
			return true;
		}
		string strJson = m_pFileReader.ReadFile(strFileName);
		if (strJson == null || strJson.Equals(String.Empty))
			return false;
		OBBENOR.TxtTabFile pFile = new OBBENOR.TxtTabFile(false);
		if (!pFile.LoadContent(strJson))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		// Holds the role id of the previous row, so rows can continue the previous role's group.
		uint firstSxfKey = 0;
		for (int row = 0; row < pFile.GetRowCount(); row++)
		{
			string vstrRoleID;
			pFile.GetUtf16StringWithoutEmpty(row, "RoleID", "", out vstrRoleID);
			UInt32 vdwRoleID = 0;
			pFile.GetUInt32(row, "RoleID", 0, out vdwRoleID);
			// An empty RoleID on the first row counts as an empty table, which loads successfully.
			if(vstrRoleID == "" && row == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			FriendshipCfg pFriendshipCfg = null;
			// && binds tighter than ||, so a new config starts on row 0 or on a non-empty RoleID
			// that differs from the previous row's. Rows (5,A), (blank,B), (7,C) give role 5
			// friends A and B, and role 7 friend C.
			if (vstrRoleID != "" && firstSxfKey != vdwRoleID || row == 0)
			{
				if (null != _GetFriendshipCfg(vdwRoleID))
				{
					// A role id already seen in an earlier, non-adjacent group fails the whole
					// load, leaving configs added so far in the map.
					OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::Load, Error in line {0}, Key '{1}' already exists!", (row + 3), vdwRoleID);
					return false;
				}
				pFriendshipCfg = new FriendshipCfg();
				pFriendshipCfg.m_dwRoleID = vdwRoleID;
				m_oMapCfg[(pFriendshipCfg.m_dwRoleID)] = pFriendshipCfg;	
			}
			else
			{
				// Continuation row: attach this row's friendship to the previous row's role.
				vdwRoleID = firstSxfKey;
			}
			pFriendshipCfg = _GetFriendshipCfg(vdwRoleID);
			bool vlinshi = false;
			FriendshipsCfg vfriendship = new FriendshipsCfg();
			string vstrFriendID;
			pFile.GetUtf16StringWithoutEmpty(row, "FriendID", "", out vstrFriendID);
			// Rows with an empty FriendID add nothing, so a role can end up with no friendships.
			vlinshi = (vstrFriendID != "");
			if (vlinshi)
			{
				pFile.GetUInt32(row, "FriendID", 0, out vfriendship.m_dwFriendID);
				pFile.GetUInt16(row, "FriendshipBuffID", 0, out vfriendship.m_wFriendshipID);
				pFriendshipCfg.m_oFriendships.Add(vfriendship);
			}
			firstSxfKey = pFriendshipCfg.m_dwRoleID;
		}
		m_bRealLoad = true;
		return true;
	}
	/// <summary>
	/// 加载数据
	/// </summary>
	/// <param name="oTableMgr"></param>
	/// <param name="pFileReader"></param>
	/// <param name="strFileName"></param>
	/// <param name="bRealLoad"></param>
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
		// Only a table read from a tab file can be written out; a binary-loaded table returns
		// false.
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			// FileMode.Create overwrites any existing file, e.g. real name "friend_CT.txt" writes
			// "friend_CT.txt.bytes".
			System.IO.FileStream oFileOut = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create,
				System.IO.FileAccess.Write);
			oFileOut.Write(os.Data(), 0, (int)os.Size());
			oFileOut.Flush();
			oFileOut.Close();
		}
		else
		{
			FriendshipTableAbstract oTmpTableAbstract = new FriendshipTableAbstract();

			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			System.IO.FileStream oFileOut = null;
			foreach (KeyValuePair<uint, FriendshipCfg> kv in m_oMapCfg)
			{
				TableAbstractOffsetInfo oTmp = new TableAbstractOffsetInfo();
				// Record offsets are relative to the start of the data section, not to the start
				// of the file.
				oTmp.m_dwOffset = os.Size();
				os.Marshal(kv.Key);
				os.Marshal(kv.Value);
				oTmp.m_dwSize = os.Size() - oTmp.m_dwOffset;
				oTmpTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oTmp;
			}
			//摘要信息
			COctetsStream os_Header = new COctetsStream();
			//占位
			UInt32 uTmp = 0;
			// Layout: [index length][data begin offset][key, offset, size triples][data]. The
			// first two slots are written as zero and backfilled once the header size is known.
			os_Header.Marshal(uTmp);
			uint uBeginPos = os_Header.Size();
			//摘要索引数据
			os_Header.Marshal(uTmp);
			//写入摘要信息
			foreach (KeyValuePair<uint, TableAbstractOffsetInfo> kv in oTmpTableAbstract.m_oMapKey2OffsetInfo)
			{
				os_Header.Marshal(kv.Key);
				os_Header.Marshal(kv.Value.m_dwOffset);
				os_Header.Marshal(kv.Value.m_dwSize);
			}
			//占位回填
			os_Header.Set(uBeginPos - 4, os_Header.Size() - uBeginPos);
			// The second slot receives the full header size, which is where the data section
			// begins (32 in the example above).
			os_Header.Set(uBeginPos, os_Header.Size());
			os_Header.PushBack(os.Data(), os.Size());
			oFileOut = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create,
				System.IO.FileAccess.Write);
			oFileOut.Write(os_Header.Data(), 0, (int)os_Header.Size());
			oFileOut.Flush();
			oFileOut.Close();
		}
		return true;
	}

	/// <summary>
	/// 获取好友关系配置数据
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public FriendshipCfg GetFriendshipCfg(uint key)
	{
		FriendshipCfg pCfg = null;
        // A miss, or a stored null, triggers loading before a second lookup.
        if (!m_oMapCfg.TryGetValue(key, out pCfg) || pCfg == null)
		{
			// In the split binary format, load only the header and then just this one record.
			if (HasTableAbstract
				&& !m_bIsTabFile)
			{
				if (!_LoadTableAbstract())
					return null;
				TableAbstractOffsetInfo tmpOffset = null;
				// A key missing from the index returns null without touching the data section.
				if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tmpOffset))
					return null;
				_ReadLoadByKey(m_strRealFileName, key);
			}
			else
			{
				// Any other format needs the whole table loaded.
				if (!m_bRealLoad)
				{
					if (false == RealLoad())
						return null;
				}
			}
			pCfg = null;
			if (!m_oMapCfg.TryGetValue(key, out pCfg))
			{
				return null;
			}
		}
		return pCfg;
	}

	/// <summary>
	/// Map-only lookup that never triggers loading; the tab parser uses it while the map is still
	/// being built.
	/// </summary>
	private FriendshipCfg _GetFriendshipCfg(uint key)
	{
		FriendshipCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	/// <summary>
	/// Returns the internal map itself, so changes a caller makes to it change this table.
	/// </summary>
	public SortedDictionary<uint, FriendshipCfg> GetAllFriendshipCfg()
	{
		if (!m_bRealLoad)
		{
			if (false == RealLoad())
				return null;
		}
		return m_oMapCfg;
	}
	
	/// <summary>
	/// In the split binary format the count comes from the header index, without reading any
	/// records.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract
			|| m_bIsTabFile)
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
	/// <summary>
	/// 根据Key，先尝试加载数据，再去获取数据
	/// </summary>
	/// <param name="strFilePath"></param>
	/// <param name="oKey"></param>
	/// <returns></returns>
	bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		// Requires the header to be loaded already, since it supplies both the offsets and the
		// open stream.
		if (m_oTableAbstract == null)
			return false;
		if (m_oMapCfg.ContainsKey(oKey))
			return true;
		TableAbstractOffsetInfo tmpOffset = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tmpOffset))
			return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
				os.Clear();
				os.Resize(tmpOffset.m_dwSize);
				// Reads at the data begin plus the record offset: begin 32, offset 10, size 20
				// reads file bytes 42 to 61.
				if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tmpOffset.m_dwOffset), os.Data(), 0, (int)tmpOffset.m_dwSize) != tmpOffset.m_dwSize)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
					return false;
				}
				FriendshipCfg objValue = new FriendshipCfg();
				// The key stored in the record overwrites the requested key, and that stored key
				// is what goes into the map.
				os.UnMarshal(ref oKey);
				os.UnMarshal(objValue);
				m_oMapCfg.Add(oKey, objValue);
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	/// <summary>
	/// 真实的加载数据表头
	/// </summary>
	/// <param name="strFilePath"></param>
	/// <returns></returns>
	bool _RealLoadTableAbstract(string strFilePath)
	{
		// The header is loaded once per instance; later calls return true whatever path they pass.
		if (m_oTableAbstract != null)
			return true;
		//单表时，不具备独立加载key的能力
		if (!HasTableAbstract)
		{
			return false;
		}
		if (m_bIsTabFile)
		{
			return false;
		}
		if (strFilePath == "")
			return false;
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
				return false;
			uint uBeginPos = 0;
			FriendshipTableAbstract oTableAbstract = new FriendshipTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)uBeginPos, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwTableAbstractCount = 0;
			// The first 4 bytes give the length of the rest of the header, which is read in one
			// piece next.
			os.UnMarshal(ref dwTableAbstractCount);
			os.Clear();
			os.Resize(dwTableAbstractCount);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)uBeginPos + 4, os.Data(), 0, (int)dwTableAbstractCount) != dwTableAbstractCount)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			// The begin offset comes first, followed by key, offset and size triples until the
			// buffer is used up.
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				UInt32 key = 0;
				TableAbstractOffsetInfo oTmp = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oTmp.m_dwOffset);
				os.UnMarshal(ref oTmp.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oTmp);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("FriendshipTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Releases the stream kept open for per-key reads; the null assignment makes a second call do
	/// nothing.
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
    /// The header index, or null if none has been loaded.
    /// </summary>
    public FriendshipTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
}
