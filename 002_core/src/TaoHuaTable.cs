/*
 * Loads keyed TaoHua records from either a tab-separated text table or a binary octets file, and
 * can turn a loaded text table into the binary form. Load stores the settings, and loading either
 * happens at once or waits until GetTaoHua, GetAllTaoHua or GetCount first needs data. When the
 * static HasTableAbstract flag is set and the source is binary, a header maps each key to an
 * offset and size, and single records are read on demand from a file stream that stays open until
 * UnInit. Every binary read goes through the table manager's shared COctetsStream buffer, and each
 * read clears that buffer first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;
using COUNT_SIZE = System.UInt32;

public class TaoHuaTable
{
	/// <summary>
	/// Header of the indexed binary format: m_dwBeginDataOffset is the file position where record
	/// data starts, and each map entry gives a record's offset from that position and its byte
	/// length.
	/// </summary>
	public class TaoHuaTableAbstract
	{
		public COUNT_SIZE m_dwBeginDataOffset;
		public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<int, TableAbstractOffsetInfo>();
	};

	private SortedDictionary<int, TaoHua> m_oMapCfg = new SortedDictionary<int, TaoHua>();
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private FileStream m_oFileStream = null;

	private TaoHuaTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so one setting governs every table: it selects the indexed layout both for reading
	/// binary files and for writing them in CreateOctetsFile.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Tries the configured name first, then a variant with the manager's suffix inserted before
	/// the extension. With suffix "tw", "cfg/TaoHua.txt.bytes" becomes "cfg/TaoHua_tw.txt.bytes"
	/// because a trailing "bytes" extension moves the insertion point back one dot; "TaoHua.bytes"
	/// becomes "TaoHua_tw.bytes" and "TaoHua" becomes "TaoHua_tw".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		string strFileName = m_strFileName;
		if (_RealLoadTableAbstract(strFileName))
		{
			// The name that actually opened is kept, because later per-key reads and
			// CreateOctetsFile use it.
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string newFileName = "";
			int nDotPos = m_strFileName.LastIndexOf('.');
			if (nDotPos >= 0)
			{
				if (m_strFileName.Substring(nDotPos + 1) == "bytes")
				{
					int nNextDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
					if (nNextDotPos >= 0)
					{
						nDotPos = nNextDotPos;
					}
				}
				newFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
			}
			else
			{
				newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoadTableAbstract(newFileName))
			{
				m_strRealFileName = newFileName;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Full load with the same suffixed-name fallback that _LoadTableAbstract uses.
	/// </summary>
	public bool RealLoad()
	{
		string strFileName = m_strFileName;
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string newFileName = "";
			int nDotPos = m_strFileName.LastIndexOf('.');
			if (nDotPos >= 0)
			{
				if (m_strFileName.Substring(nDotPos + 1) == "bytes")
				{
					int nNextDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
					if (nNextDotPos >= 0)
					{
						nDotPos = nNextDotPos;
					}
				}
				newFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
			}
			else
			{
				newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoad(newFileName))
			{
				m_strRealFileName = newFileName;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Writes nothing unless an index header has been read. Total is the number of keys in the
	/// index; Loaded is the number of records cached so far.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if(m_oTableAbstract == null)
		{
			return;
		}

		if(HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
		}
	}

	/// <summary>
	/// Returns true at once after any earlier successful load, whatever name is passed in.
	/// Otherwise it takes one of three paths: a whole-file binary map, an indexed binary file, or a
	/// tab text table.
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
				// Whole-file binary: the file holds one marshalled map, which fills m_oMapCfg in a
				// single step.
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
					CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Indexed binary: after the header, everything from m_dwBeginDataOffset to the
					// end of the file is read as consecutive key/record pairs.
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// For example, a 1000-byte file whose data begins at 200 gives 800 bytes to
					// read.
					COUNT_SIZE size = (COUNT_SIZE)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(size);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), (int)0, (int)size) != (int)size)
					{
						CLogProcessor.Instance().LOG_CRI("TaoHuaTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!os.eos())
					{
						int nKey = 0;
						TaoHua pData = new TaoHua();
						os.UnMarshal(ref nKey);
						os.UnMarshal(pData);
						// Keys that are already cached, for example from earlier per-key reads,
						// keep their existing record.
						if (!m_oMapCfg.ContainsKey(nKey))
						{
							m_oMapCfg.Add(nKey, pData);
						}
					}
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			if (null != m_oFileStream)
			    m_oFileStream.Close();
			m_bRealLoad = true;
			return true;
		}
		else
		{
			// Tab path: an empty or unreadable file counts as a failure.
			string file_content = m_pFileReader.ReadFile(strFileName);
			if (file_content == null || file_content.Equals(string.Empty))
				return false;
			TxtTabFile pTableFile = new TxtTabFile(false);
			if (!pTableFile.LoadContent(file_content))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			int nLastID = 0;
			for (int i = 0; i < pTableFile.GetRowCount(); i++)
			{
				string strID;
				pTableFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strID);
				int nID = 0;
				pTableFile.GetInt32(i, "ID", 0, out nID);
				// An empty ID on the first row is treated as an empty table that has loaded
				// successfully.
				if ((strID == "") && (i == 0))
				{
					m_bRealLoad = true;
					return true;
				}
				TaoHua pCfg = null;
				// A new record starts on the first row, or when the ID is non-empty and differs
				// from the previous row's ID. Otherwise the row continues the previous record. For
				// IDs 5, "", 5, 7, only rows 0 and 3 create records. A later repeat of 5 after
				// other IDs is rejected as a duplicate.
				if ((strID != "" && nLastID != nID) || (i == 0))
				{
					if (null != _GetTaoHua(nID))
					{
						CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, nID);
						return false;
					}
					pCfg = new TaoHua();
					pCfg.m_nID = nID;

					string strMapID;
					pTableFile.GetUtf16StringWithoutEmpty((int)i, "MapID", "", out strMapID);
					// MapID and the two level lists are '|'-separated. If any of them fails to
					// parse, the whole load returns false.
					if (!StringUtility.ToArray(strMapID,'|', pCfg.m_oMapID))
					{
						CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Column name 'MapID' is error in Row {0}!", i + 3);
						return false;
					}
					string strDropAfterLevel;
					pTableFile.GetUtf16StringWithoutEmpty((int)i, "DropAfterLevel", "", out strDropAfterLevel);
					if (!StringUtility.ToArray(strDropAfterLevel, '|', pCfg.m_oDropAfterLevel))
					{
						CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Column name 'DropAfterLevel' is error in Row {0}!", i + 3);
						return false;
					}
					string strBigDropAfterLevel;
					pTableFile.GetUtf16StringWithoutEmpty((int)i, "BigDropAfterLevel", "", out strBigDropAfterLevel);
					if (!StringUtility.ToArray(strBigDropAfterLevel, '|', pCfg.m_oBigDropAfterLevel))
					{
						CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Column name 'BigDropAfterLevel' is error in Row {0}!", i + 3);
						return false;
					}
					pTableFile.GetInt32(i, "OpenHighLevelCost", 0, out pCfg.m_nOpenHighLevelCost);
					pTableFile.GetUInt32(i, "EnemyBuffID", 0U, out pCfg.m_dwEnemyBuffID);
					pTableFile.GetUInt32(i, "EnemyBuffLevel", 0U, out pCfg.m_dwEnemyBuffLevel);
					m_oMapCfg[pCfg.m_nID] = pCfg;
				}
				else
				{
					// A continuation row resolves to the record that the previous row opened.
					nID = nLastID;
				}
				pCfg = _GetTaoHua(nID);
				nLastID = pCfg.m_nID;
			}
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// bIsTabFile defaults to true. When bRealLoad is false, nothing is read until the first
	/// access.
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
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Converts only from a tab source, loading it first if needed. The output is named after the
	/// file that actually loaded plus ".bytes", so "TaoHua.txt" produces "TaoHua.txt.bytes".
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
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			TaoHuaTableAbstract oAbstract = new TaoHuaTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream fs = null;
			// Each record is marshalled as its key followed by its value. The recorded offset is
			// relative to the start of this data block, and the size covers both the key and the
			// value.
			foreach(var pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
				info.m_dwOffset = os.Size();
				os.Marshal(pair.Key);
				os.Marshal(pair.Value);
				info.m_dwSize = os.Size() - info.m_dwOffset;
				oAbstract.m_oMapKey2OffsetInfo[pair.Key] = info;
			}
			{
				// The file layout is: a header-size field, the data start offset, index entries
				// (key, offset, size), and then the data block. Both leading fields are written as
				// zero and patched after the entries are known.
				COctetsStream offsetDataOS = new COctetsStream();
				{
					COUNT_SIZE zero = 0;
					offsetDataOS.Marshal(zero);
					{
						COUNT_SIZE pos = offsetDataOS.Size();
						offsetDataOS.Marshal(zero);
						foreach (var it in oAbstract.m_oMapKey2OffsetInfo)
						{
							offsetDataOS.Marshal(it.Key);
							offsetDataOS.Marshal(it.Value.m_dwOffset);
							offsetDataOS.Marshal(it.Value.m_dwSize);
						}
						// The first field gets the byte count that follows it within the header,
						// meaning the data start offset plus the entries; _RealLoadTableAbstract
						// reads exactly that many bytes.
						offsetDataOS.Set(pos - sizeof(COUNT_SIZE), offsetDataOS.Size() - pos);
						// The second field gets the total header length, which is the file
						// position where the data block begins.
						offsetDataOS.Set(pos, offsetDataOS.Size());
						offsetDataOS.PushBack(os.Data(), os.Size());
						fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
						fs.Write(offsetDataOS.Data(), 0, (int)offsetDataOS.Size());
						fs.Flush();
						fs.Close();
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns a cached record when one exists. Otherwise, in whole-file or text mode it performs a
	/// full load. In indexed binary mode it reads the header and then only the requested record.
	/// Keys that cannot be found return null.
	/// </summary>
	public TaoHua GetTaoHua(int key)
	{
		TaoHua pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) && (null != pCfg))
		{
			return pCfg;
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

			TableAbstractOffsetInfo pOffsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// <summary>
	/// Cache-only lookup that never triggers loading; tab parsing uses it to detect duplicate IDs.
	/// </summary>
	TaoHua _GetTaoHua(int key)
	{
		TaoHua pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	/// <summary>
	/// Forces a full load and returns the internal map itself, so changes made by a caller alter
	/// this table's cache.
	/// </summary>
	public SortedDictionary<int, TaoHua> GetAllTaoHua()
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
	/// In indexed binary mode the count comes from the header's entries, so no records need to be
	/// read.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return (uint)0;
				}
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return (uint)0;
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
	/// Reads one record from the stream kept open by _RealLoadTableAbstract, at m_dwBeginDataOffset
	/// plus the entry's offset. The record's bytes begin with its own key, which is unmarshalled
	/// into oKey before the value.
	/// </summary>
	bool _ReadLoadByKey(string strFilePath, int oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}

		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo pOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(pOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), (int)0, (int)pOffsetInfo.m_dwSize) != (int)pOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			TaoHua pData = new TaoHua();
			os.UnMarshal(ref oKey);
			os.UnMarshal(pData);
			m_oMapCfg.Add(oKey, pData);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Once a header is stored, it returns true for any path, so the fallback name in
	/// _LoadTableAbstract is tried only when the first attempt failed. On success, m_oFileStream
	/// stays open for later per-key reads.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
	{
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
			COUNT_SIZE nOffset = (COUNT_SIZE)0;
			TaoHuaTableAbstract oTableAbstract = new TaoHuaTableAbstract();
			os.Clear();
			// The first read is just the header-size field; that value then determines how many
			// header bytes to read right after it.
			os.Resize(sizeof(COUNT_SIZE));
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nOffset, os.Data(), (int)0, (int)(sizeof(COUNT_SIZE))) != (int)sizeof(COUNT_SIZE))
			{
				CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			COUNT_SIZE nBuffSize = (COUNT_SIZE)0;
			os.UnMarshal(ref nBuffSize);
			os.Clear();
			os.Resize(nBuffSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nOffset + sizeof(COUNT_SIZE), os.Data(), (int)0, (int)(nBuffSize)) != (int)nBuffSize)
			{
				CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			// The remaining header bytes are consumed as fixed triples of key, offset and size
			// until the buffer is exhausted.
			while (!os.eos())
			{
				int nKey = 0;
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref nKey);
				os.UnMarshal(ref oInfo.m_dwOffset);
				os.UnMarshal(ref oInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey, oInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Releases the stream opened for on-demand reads through the same reader that opened it.
	/// </summary>
	public void UnInit()
	{
		if (null != m_oFileStream)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	/// <summary>
	/// Null until an index header has been loaded successfully.
	/// </summary>
	public TaoHuaTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

} // class TaoHuaTable
