/*
 * Loads the player-level config table, keyed by a 16-bit level, into a sorted map. It can read a
 * tab-separated text file or a binary file, either loading the whole table or, in the indexed
 * binary layout, reading a key-to-offset header and then one record per requested key. Every load
 * first tries the configured name and then a name with the manager's suffix added, and remembers
 * which one worked. CreateOctetsFile turns a loaded text table into a binary ".bytes" file. Loads
 * reuse the manager's shared stream buffer and may keep a file stream open until UnInit.
 */
using System;
using System.Collections.Generic;
using System.Text;


using OBBENOR;
using TabIndex = System.UInt16;


public class PlayerLevelTable
{
	/// <summary>
	/// Header of the indexed binary layout. It holds the absolute file offset where record data
	/// starts, plus each key's record offset and size measured from that start.
	/// </summary>
	public class PlayerLevelTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary< TabIndex, TableAbstractOffsetInfo > m_oMapKey2OffsetInfo = new SortedDictionary< TabIndex, TableAbstractOffsetInfo >();
	}

	/// <summary>
	/// Loads only the indexed header, trying the plain name first and then the suffixed name. With
	/// suffix "en", "Lv.txt.bytes" becomes "Lv_en.txt.bytes", "Lv.txt" becomes "Lv_en.txt", and
	/// "Lv" becomes "Lv_en". On success the name that worked becomes m_strRealFileName, which later
	/// per-key reads and CreateOctetsFile use.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strTmpName = "";
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			// A trailing "bytes" extension is skipped, so the suffix goes before the inner
			// extension instead.
			if (m_strFileName.Substring(nPos + 1) == "bytes")
			{
				int nTempPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nTempPos >= 0)
				{
					nPos = nTempPos;
				}
			}
			strTmpName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
		}
		else
		{
			strTmpName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(strTmpName))
		{
			m_strRealFileName = strTmpName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full-load counterpart of _LoadTableAbstract, using the same fallback naming.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strTmpName = "";
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			if (m_strFileName.Substring(nPos+1) == "bytes")
			{
				int nTempPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nTempPos >= 0)
				{
					nPos = nTempPos;
				}
			}
			strTmpName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
		}
		else
		{
			strTmpName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strTmpName))
		{
			m_strRealFileName = strTmpName;
			return true;
		}
		return false;
	}


	/// <summary>
	/// Appends a diagnostic line only once the indexed header exists. "Total" counts header keys
	/// and "Loaded" counts records cached so far, which shows how much lazy loading has happened.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null)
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
	/// Fills m_oMapCfg from one file, using one of three paths: the whole-table binary, the indexed
	/// binary read in full, or the tab text. Once m_bRealLoad is set, later calls return true
	/// without reading anything.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)// 加载过就不要继续加载了
		{
			return true;
		}
		if (strFileName == "")
		{
			return false;
		}

		if (!m_bIsTabFile)// 加载二进制文件
		{
			if (!HasTableAbstract)
			{
				// Non-indexed binary: the whole file is one marshaled map, decoded in a single
				// call.
				COctetsStream os1 = m_oTableMgr.os;
				os1.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, os1))
				{
					return false;
				}
				try
				{
					os1.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (false == _RealLoadTableAbstract(strFileName))
					{
						return false;
					}

					COctetsStream os1 = m_oTableMgr.os;
					os1.Clear();
					// Reads everything from the data start to the end of the file. It then decodes
					// repeated key/config pairs, keeping any record already cached by a per-key
					// read.
					uint dwProcSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os1.Clear();
					os1.Resize(dwProcSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os1.Data(), 0, (int)dwProcSize) != dwProcSize)
					{
						CLogProcessor.Instance().LOG_CRI("PlayerLevelTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!os1.eos())
					{
						TabIndex oKey = 0;
						PlayerLevelTableCfg oCfg = new PlayerLevelTableCfg();
						os1.UnMarshal(ref oKey);
						os1.UnMarshal(oCfg);
						if (!m_oMapCfg.ContainsKey(oKey))
						{
							m_oMapCfg.Add(oKey, oCfg);
						}
					}
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			// The stream opened by the header load is closed after a full load.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}

		// 加载tab文件
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty))
		{
			return false;
		}

		TxtTabFile tabFile = new TxtTabFile(false);
		if (!tabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Rows with an empty PlayerLevel continue the previous key and add no entry. oLastKey
		// tracks the key they belong to.
		TabIndex oLastKey = 0;
		for (int i=0; i<tabFile.GetRowCount(); ++i)
		{
			string strPlayerLevel;
			tabFile.GetUtf16StringWithoutEmpty(i, "PlayerLevel", "", out strPlayerLevel);
			TabIndex oKey = 0;
			tabFile.GetUInt16(i, "PlayerLevel", 0, out oKey);
			// An empty key in the first row counts as an empty table. That is still a successful
			// load.
			if (strPlayerLevel == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}

			PlayerLevelTableCfg oCfg = null;

			// A row starts a new entry only when its key is non-empty and differs from the last
			// key, or when it is the first row. A repeat of the previous key is therefore treated
			// as a continuation row.
			if ((strPlayerLevel != "" && oLastKey != oKey) || i == 0)
			{
				// 有新初始化的项
				// 已经存在该键值，说明冲突了
				if (_GetPlayerLevelTableCfg(oKey) != null)
				{
					// The reported line is the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, oKey);
					return false;
				}

				oCfg = new PlayerLevelTableCfg();

				oCfg.m_wPlayerLevel = oKey;
				tabFile.GetUInt32(i, "LevelUpExp", 0, out oCfg.m_dwLevelUpExp);
				tabFile.GetUInt16(i, "TiLi", 0, out oCfg.m_wTiLi);
				tabFile.GetUInt16(i, "FriendCountLimit", 0, out oCfg.m_wFriendCountLimit);

				m_oMapCfg[oCfg.m_wPlayerLevel] = oCfg;
			}
			else
			{
				oKey = oLastKey;
			}

			oCfg = _GetPlayerLevelTableCfg(oKey);
			oLastKey = oCfg.m_wPlayerLevel;
		}
		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// Stores the reader, file name and format. With bRealLoad false, nothing is read until a
	/// getter first needs the data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if (!bRealLoad)
		{
			return true;
		}
		return RealLoad();
	}

	/// <summary>
	/// Converts a loaded tab table into "&lt;real file name&gt;.bytes". The layout depends on the
	/// static HasTableAbstract, which must match when the file is later read back.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
		}

		if(!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			System.IO.FileStream fileOutput = new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fileOutput.Write(os.Data(), 0, (int)os.Size());
			fileOutput.Flush();
			fileOutput.Close();
		}
		else
		{
			PlayerLevelTableAbstract oTableAbstract = new PlayerLevelTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			System.IO.FileStream fileOutput = null;
			foreach (KeyValuePair< TabIndex, PlayerLevelTableCfg > oPair in m_oMapCfg)
			{	
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are measured within os, the data block only, so they start at 0 for the
				// first record.
				oTableAbstractOffsetInfo.m_dwOffset = os.Size();	
				os.Marshal(oPair.Key);							
				os.Marshal(oPair.Value);
				oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[oPair.Key] = oTableAbstractOffsetInfo;

			}

			COctetsStream os1 = new COctetsStream();
			uint dwBegin = 0;
			// Two uint slots are reserved and filled in later. The reader fetches exactly 4 bytes
			// for the first slot.
			os1.Marshal(dwBegin);
			uint dwCur = os1.Size();
			os1.Marshal(dwBegin);
			foreach(KeyValuePair<TabIndex, TableAbstractOffsetInfo> oPair in oTableAbstract.m_oMapKey2OffsetInfo)
			{
				os1.Marshal(oPair.Key);
				os1.Marshal(oPair.Value.m_dwOffset);
				os1.Marshal(oPair.Value.m_dwSize);
			}

			// The first slot gets the header length after itself, and the second gets the full
			// header length, which is where data begins. If the entries take 20 bytes, the header
			// is 28 bytes, so the slots hold 24 and 28.
			os1.Set(dwCur-4, os1.Size()-dwCur);
			os1.Set(dwCur, os1.Size());
			os1.PushBack(os.Data(), os.Size());

			fileOutput = new System.IO.FileStream(m_strRealFileName+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fileOutput.Write(os1.Data(), 0, (int)os1.Size());
			fileOutput.Flush();
			fileOutput.Close();
		}


		return true;
	}

	/// <summary>
	/// Returns a cached entry if there is one. Otherwise, the tab or non-indexed modes do a full
	/// load, while indexed binary loads the header and reads only this key's record. It returns
	/// null for unknown keys or failed loads.
	/// </summary>
	public PlayerLevelTableCfg GetPlayerLevelTableCfg(TabIndex key)
	{
		PlayerLevelTableCfg oCfg = null;
		if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
		{
			return oCfg;
		}

		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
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

			TableAbstractOffsetInfo oInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oInfo))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}

		oCfg = null;
		m_oMapCfg.TryGetValue(key, out oCfg);
		return oCfg;
	}

	private SortedDictionary<TabIndex, PlayerLevelTableCfg> m_oMapCfg = new SortedDictionary<TabIndex, PlayerLevelTableCfg>();
	/// <summary>
	/// Map lookup that never triggers loading. The tab parser uses it for duplicate checks.
	/// </summary>
	private PlayerLevelTableCfg _GetPlayerLevelTableCfg(TabIndex key)
	{
		PlayerLevelTableCfg oCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out oCfg))
		{
			return null;
		}

		return oCfg;
	}

	/// <summary>
	/// Forces a full load and returns the live map itself, so changes made by the caller alter the
	/// table.
	/// </summary>
	public SortedDictionary<TabIndex, PlayerLevelTableCfg> GetAllPlayerLevelTableCfg()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed binary mode, it counts header entries without reading any records.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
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
			{
				return 0;
			}
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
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


	/// <summary>
	/// Reads one record from the stream opened by _RealLoadTableAbstract. The record starts at the
	/// data start plus the key's offset and is m_dwSize bytes long. It holds the key followed by
	/// the config.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, TabIndex oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}

		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oTableAbstractOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			PlayerLevelTableCfg oCfg = new PlayerLevelTableCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfg);
			m_oMapCfg.Add(oKey, oCfg);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the indexed header once: a 4-byte length, then that many bytes containing the
	/// data-start offset and key/offset/size triples. The opened stream is kept in m_oFileStream
	/// for later per-key reads. A duplicate key in the header makes Add throw, which ends up as a
	/// false return.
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

			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}
			uint dwProcOffset = 0;
			PlayerLevelTableAbstract oTable = new PlayerLevelTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwProcOffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwBeginOffset = 0;
			os.UnMarshal(ref dwBeginOffset);

			os.Clear();
			os.Resize(dwBeginOffset);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwProcOffset + 4, os.Data(), 0, (int)dwBeginOffset) != dwBeginOffset)
			{
				CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTable.m_dwBeginDataOffset);

			while(!os.eos())
			{
				TabIndex oKey = 0;
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref oKey);
				os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);

				oTable.m_oMapKey2OffsetInfo.Add(oKey, oTableAbstractOffsetInfo);
			}
			m_oTableAbstract = oTable;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Releases the stream kept open for lazy per-key reads.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// Whichever of the plain or suffixed names last loaded successfully.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set after a full load. From then on every key is in m_oMapCfg.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Open only between a header load and either a full load or UnInit.
	/// </summary>
	private System.IO.FileStream m_oFileStream;
	/// <summary>
	/// Static, so one setting applies to every instance. It selects the indexed layout for both
	/// reading and writing.
	/// </summary>
	public static bool HasTableAbstract = false;
	private PlayerLevelTableAbstract m_oTableAbstract;
	public PlayerLevelTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
