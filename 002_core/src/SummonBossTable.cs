/*
 * Loads a summon-boss configuration table, keyed by a ushort map ID, from either a tab-separated
 * text file or a binary octets file, and can write a loaded text table back out as a binary
 * ".bytes" file. Each load first tries the given name, then a name with the table manager's suffix
 * inserted. In binary mode with HasTableAbstract set, a header index of per-key offsets lets
 * single records be read on demand through a FileStream kept open between calls. Otherwise the
 * whole file is parsed into m_oMapCfg at once. Load must run first to set the manager, reader and
 * mode, and every step reuses the manager's shared COctetsStream after clearing it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

//召唤boss表
public class SummonBossTable
{
	/// <summary>
	/// Index of the binary layout: for each key, the record's offset relative to
	/// m_dwBeginDataOffset and its byte size.
	/// </summary>
	public class SummonBossTableAbstract
	{
		/// <summary>
		/// Filled by _RealLoadTableAbstract from the second uint of the file, which
		/// CreateOctetsFile sets to the total header size.
		/// </summary>
		public uint m_dwBeginDataOffset;//开始数据的偏移
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Supplies the shared stream os and the m_strTableFileNameSuffix used for the fallback file
	/// name.
	/// </summary>
	private CTableMgr m_oTableMgr;					// 表格管理器
	private SortedDictionary<ushort, SummonBossCfg> m_oMapCfg = new SortedDictionary<ushort, SummonBossCfg>();//<玩法ID, SummonBossCfg>

	private string m_strFileName;					// 加载的源文件名(相对路径)
	private string m_strRealFileName;                 // 真实的源文件名(相对路径)
	/// <summary>
	/// Once true, _RealLoad returns true at once whatever file name it is given.
	/// </summary>
	private bool m_bRealLoad;						// 是否已经加载成功
	private bool m_bIsTabFile;						// true--tab文件，false--octets文件
	private IFileReader m_pFileReader;				// 文件读入器
	private FileStream m_oFileStream;
	private SummonBossTableAbstract m_oTableAbstract;	// 表概览

	/// <summary>
	/// Static, so one setting governs every instance; when false, binary mode reads and writes the
	/// whole map in one Marshal call and the per-key index paths are skipped.
	/// </summary>
	public static bool HasTableAbstract;	//是否有概览表，不用了，因为怕以后可能会有，所以保留代码

	/// <summary>
	/// Same two-name fallback as RealLoad, but loads only the index; m_strRealFileName records
	/// whichever name succeeded so _ReadLoadByKey can log it.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		//先试下原文件
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		//从原文件中找有没有版本号
		string strFilePath = "";
		int iIndex = m_strFileName.LastIndexOf('.');
		if (iIndex >= 0)
		{//找到了
			if (m_strFileName.Substring(iIndex + 1) == "bytes")
			{//看看有没有版本号在.bytes的前面
				int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
				if (iIndex2 >= 0)
					iIndex = iIndex2;
			}
			// Example with suffix S: "boss.txt" becomes "boss_S.txt", "boss.a.bytes" becomes
			// "boss_S.a.bytes" because the segment before ".bytes" is kept after the suffix, and
			// "boss" with no dot becomes "boss_S".
			strFilePath = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
		}
		else
			strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

		if (_RealLoadTableAbstract(strFilePath))
		{
			m_strRealFileName = strFilePath;
			return true;
		}

		return false;
	}


	//完全加载表格，需要多加一个'_'服务器的table： addroletable_server.txt等
	public bool RealLoad()
	{
		//先试下原文件
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		//从原文件中找有没有版本号
		string strFileName = "";
		int iIndex = m_strFileName.LastIndexOf('.');
		if (iIndex >= 0)
		{//找到了
            if (m_strFileName.Substring(iIndex + 1) == "bytes")
            {//看看有没有版本号在.bytes的前面
                int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                if (iIndex2 >= 0)
                    iIndex = iIndex2;
            }
			// Same name derivation as in _LoadTableAbstract.
			strFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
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
			
	//加载完成后
	public void ProfileLoaded(StringBuilder sb)
	{
		// m_oTableAbstract is only set by a binary-mode index load, so in other modes nothing is
		// appended.
		if (m_oTableAbstract == null)
			return;

		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + 
				" Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() +
				" Loaded=" + m_oMapCfg.Count.ToString() + 
				"\n"
                );
		}
		else
		{
			sb.Append("FileName=" + m_strFileName +
				" Loaded=" + m_oMapCfg.Count.ToString() +
				"\n");
		}
	}


	///*****************************************************
	//* 说明: 读取数据
	//******************************************************/
	public bool _RealLoad(string strFileName)
	{
		// The name check comes after this, so a table already loaded under one name reports
		// success for any other name.
		if (m_bRealLoad)
			return true;

		if (strFileName == "")
			return false;

		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{//老的方式
				COctetsStream osData = m_oTableMgr.os;
				// Cleared so bytes left in the shared buffer by earlier use are not parsed as this
				// table.
				osData.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, osData))
					return false;

				try
				{
					// Reads the whole map in the same form the old branch of CreateOctetsFile
					// writes it.
					osData.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("SummonBossTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{//新的方式
				if (!_RealLoadTableAbstract(strFileName))
					return false;

				COctetsStream osData = m_oTableMgr.os;
				osData.Clear();

				try
				{
					// Everything after the header is record data: repeated key-then-config pairs
					// as written by CreateOctetsFile.
					uint iLeftSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					osData.Clear();
					osData.Resize(iLeftSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, osData.Data(), 0, (int)iLeftSize) != iLeftSize)
					{
						CLogProcessor.Instance().LOG_CRI("SummonBossTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!osData.eos())
					{
						ushort wKey = 0;
						SummonBossCfg pData = new SummonBossCfg();
						osData.UnMarshal(ref wKey);
						osData.UnMarshal(pData);
						// On a repeated key the first record read is kept and later ones are
						// dropped.
						if (!m_oMapCfg.ContainsKey(wKey))
							m_oMapCfg.Add(wKey, pData);
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("SummonBossTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			// All records are now in memory, so the stream opened while reading the index is
			// closed here.
			if (m_oFileStream != null)
				m_oFileStream.Close();

			m_bRealLoad = true;
			return true;
		}

		string strText = m_pFileReader.ReadFile(strFileName);
		if (strText == null || strText.Equals(String.Empty))
			return false;

		TxtTabFile pTabFile = new TxtTabFile(false);
		if (!pTabFile.LoadContent(strText))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Key of the record being built, so rows with a blank MapID are treated as belonging to
		// it.
		ushort wLastMapID = 0;

		for (int iRow = 0; iRow < pTabFile.GetRowCount(); iRow++)
		{
			string strMapID;
			pTabFile.GetUtf16StringWithoutEmpty(iRow, "MapID", "", out strMapID);

			ushort wMapID = 0;
			pTabFile.GetUInt16(iRow, "MapID", 0, out wMapID);

			// A blank MapID in the first row means an empty table, which still counts as loaded.
			if (strMapID == "" && iRow == 0)
			{
				m_bRealLoad = true;
				return true; // 空行
			}

			SummonBossCfg pCfg = null;
			// A new record starts on the first row or when MapID is non-blank and differs from the
			// previous key; otherwise the row is a continuation and none of its columns are read.
			// Example: MapIDs 5, blank, 5, 7 give records 5 and 7, while 5, 7, 5 fails on the
			// third row as a duplicate.
			if ((strMapID != "" && wLastMapID != wMapID) || (iRow == 0))
			{//开始一行新的数据
				if (_GetSummonBossCfg(wMapID) != null)
				{
					CLogProcessor.Instance().LOG_CRI("SummonBossTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, wMapID);
					return false;
				}

				pCfg = new SummonBossCfg();
				pCfg.m_wMapID = wMapID;
				pTabFile.GetUInt32(iRow, "BossID", 0, out pCfg.m_dwBossID);
				String difficulty;
				pTabFile.GetUtf16StringWithoutEmpty(iRow, "Difficulty", "ESBD_SIMPLE", out difficulty);
				try
				{
					// Parsed by enum member name, with "ESBD_SIMPLE" used when the cell is empty;
					// on a parse failure the field keeps the value new SummonBossCfg() gave it.
					pCfg.m_eDifficulty = (ESummonBossDifficulty)Enum.Parse(typeof(ESummonBossDifficulty), difficulty);
				}
				catch (Exception)
				{
					//parse error
				}
				pTabFile.GetUInt32(iRow, "CostItemID", 0, out pCfg.m_dwCostItemID);
				pTabFile.GetUInt32(iRow, "StartMilitaryExp", 0, out pCfg.m_dwStartMilitaryExp);
				pTabFile.GetUInt32(iRow, "EnterMilitaryExp", 0, out pCfg.m_dwEnterMilitaryExp);

				m_oMapCfg[pCfg.m_wMapID] = pCfg;
			}
			else
				wMapID = wLastMapID;
			
			// Re-fetched so wLastMapID follows the current record; on a continuation row wMapID
			// was reset to the previous key, which is already in the map.
			pCfg = _GetSummonBossCfg(wMapID);
			wLastMapID = pCfg.m_wMapID;
		}

		m_bRealLoad = true;
		return true;
	}

	/*****************************************************
	* 说明: 读取数据
	******************************************************/
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;

		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		// 加载
		if (bRealLoad)
			return RealLoad();

		return true;
	}

	public bool CreateOctetsFile()
	{
		// Only a text table can be converted; in binary mode this returns false.
		if (!m_bIsTabFile)
			return false;

		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}

		if (!HasTableAbstract)
		{//老的方式
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			osData.Marshal(m_oMapCfg);

			// Written next to the source under its real name plus ".bytes", so "boss.txt" produces
			// "boss.txt.bytes".
			FileStream pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			pFileStream.Write(osData.Data(), 0, (int)osData.Size());
			pFileStream.Flush();
			pFileStream.Close();
		}
		else
		{
			SummonBossTableAbstract pNewTableAbstract = new SummonBossTableAbstract();
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();

			FileStream pFileStream = null;
			foreach (KeyValuePair<ushort, SummonBossCfg> it in m_oMapCfg)
			{
				TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data block; SortedDictionary puts
				// records in ascending key order.
				pInfo.m_dwOffset = osData.Size();
				osData.Marshal(it.Key);
				osData.Marshal(it.Value);
				pInfo.m_dwSize = osData.Size() - pInfo.m_dwOffset;
				pNewTableAbstract.m_oMapKey2OffsetInfo[it.Key] = pInfo;
			}
			
			COctetsStream osTableAbstract = new COctetsStream();
			uint iCRC = 0;
			// Layout: uint header length, uint data start, then key/offset/size entries, then the
			// records; both leading uints are placeholders patched below.
			osTableAbstract.Marshal(iCRC);

			uint iLastPos = osTableAbstract.Size();
			osTableAbstract.Marshal(iCRC);

			foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> it in pNewTableAbstract.m_oMapKey2OffsetInfo)
			{
				osTableAbstract.Marshal(it.Key);
				osTableAbstract.Marshal(it.Value.m_dwOffset);
				osTableAbstract.Marshal(it.Value.m_dwSize);
			}
			
			// With an index of N bytes the header is 8+N bytes: the first uint becomes 4+N, the
			// length of what follows it, and the second becomes 8+N, the data start. Both are set
			// before PushBack so the record bytes are not counted.
			osTableAbstract.Set(iLastPos - 4, osTableAbstract.Size() - iLastPos);//第一个4字节是存的CRC，第二个4字节是存的数据的长度
			osTableAbstract.Set(iLastPos, osTableAbstract.Size());//把偏移写到概览那里
			osTableAbstract.PushBack(osData.Data(), osData.Size());

			pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			pFileStream.Write(osTableAbstract.Data(), 0, (int)osTableAbstract.Size());
			pFileStream.Flush();
			pFileStream.Close();
		}
		return true;
	}

	/// <summary>
	/// 按照keyID查找数据
	/// </summary>
	public SummonBossCfg GetSummonBossCfg(ushort key)
	{
		SummonBossCfg pCfg = null;
		// A cached record is returned without touching any file.
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
			return pCfg;

		// Text mode or no index: load the whole table once; otherwise load the index and read just
		// this key.
		if (!HasTableAbstract || m_bIsTabFile)
		{//先直接全部读取
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		else
		{//有概览表
			if (!_LoadTableAbstract())
				return null;

			TableAbstractOffsetInfo pInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
				return null;

			// Its result is not checked; the lookup below decides what is returned.
			_ReadLoadByKey(m_strRealFileName, key);
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}
	/// <summary>
	/// 按照keyID查找数据
	/// </summary>
	private SummonBossCfg _GetSummonBossCfg(ushort key)
	{
		// Looks only at records already in memory and never loads, which is why the text parser
		// uses it for its duplicate check.
		SummonBossCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
			return null;

		return pCfg;
	}

	public SortedDictionary<ushort, SummonBossCfg> GetAllSummonBossCfg()
	{
		// 加载
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}

		// Returns the internal map itself, so changes made by callers change the table.
		return m_oMapCfg;
	}

	/// <summary>
	/// 表格记录总数
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{//先直接全部读取
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}

			return (uint)m_oMapCfg.Count;
		}
		else
		{//有概览表
			// In index mode the count comes from the index without reading any record.
			if (!_LoadTableAbstract())
				return 0;

			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
	}

	/// <summary>
	/// 读取_serve的表格到内存
	/// </summary>
	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	/// <summary>
	/// 得到文件名，不加版本号的
	/// </summary>
	public string GetFileName()
	{
		return m_strFileName;
	}

	/// <summary>
	/// 得到真实文件名，如果有版本号的话这里会带上版本号的
	/// </summary>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	//通过key读取
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		// Needs the index loaded and m_oFileStream left open by _RealLoadTableAbstract.
		if (m_oTableAbstract == null)
			return false;

		if (m_oMapCfg.ContainsKey(oKey))
			return true;

		TableAbstractOffsetInfo pInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
			return false;

		try
		{
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			osData.Resize(pInfo.m_dwSize);
			// Absolute position is data start plus record offset: with data start 30 and offset 12
			// the read begins at 42.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), osData.Data(), 0, (int)pInfo.m_dwSize) != pInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("SummonBossTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			SummonBossCfg pData = new SummonBossCfg();
			// The key stored in the record overwrites oKey and is the key added to the map.
			osData.UnMarshal(ref oKey);
			osData.UnMarshal(pData);
			m_oMapCfg.Add(oKey, pData);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SummonBossTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	
	
	//加载概览表
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// The index is loaded once per instance and reused for any later file name.
		if (m_oTableAbstract != null)
			return true;

		if (!HasTableAbstract)
			return false;
		if (m_bIsTabFile)
			return false;

		if (strFilePath == "")
			return false;

		try
		{
			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			// Left open for later per-key reads; UnInit or a full load closes it.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
				return false;

			uint iMoveSkip = 0;
			SummonBossTableAbstract pNewTableAbstract = new SummonBossTableAbstract();

			//先读出CRC
			osData.Clear();
			osData.Resize(4);
			// The first 4 bytes hold the byte length of the rest of the header.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)iMoveSkip, osData.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("SummonBossTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint iTableAbstractLen = 0;
			osData.UnMarshal(ref iTableAbstractLen);

			//读出概览数据的长度
			osData.Clear();
			osData.Resize(iTableAbstractLen);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)iMoveSkip + 4, osData.Data(), 0, (int)iTableAbstractLen) != iTableAbstractLen)
			{
				CLogProcessor.Instance().LOG_CRI("SummonBossTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			//读出开始数据的偏移
			osData.UnMarshal(ref pNewTableAbstract.m_dwBeginDataOffset);

			//读出概览数据
			while (!osData.eos())
			{
				ushort wKey = 0;
				TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
				osData.UnMarshal(ref wKey);
				osData.UnMarshal(ref pInfo.m_dwOffset);
				osData.UnMarshal(ref pInfo.m_dwSize);
				// Add throws on a repeated key, which the catch below turns into a failed load.
				pNewTableAbstract.m_oMapKey2OffsetInfo.Add(wKey, pInfo);
			}

			m_oTableAbstract = pNewTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SummonBossTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}



	//卸载
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			// Nulled after closing so later calls do not read from a closed stream.
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	//得到概览表
	public SummonBossTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
