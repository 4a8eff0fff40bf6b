/*
 * Loads GuildWarCfg records keyed by a uint ID from one of three sources: a tab-separated text
 * file, a binary file holding the whole marshaled map, or a binary file with an index header when
 * the static HasTableAbstract flag is set. In the indexed form, _RealLoadTableAbstract opens
 * m_oFileStream and reads the key-to-offset index, then _ReadLoadByKey pulls single records on
 * demand into m_oMapCfg. Every load first tries the configured file name and then retries with the
 * table manager's suffix inserted. CreateOctetsFile turns a loaded text table into either binary
 * form. UnInit releases the kept file stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using OBBENOR;

public class GuildWarTable
{
	/// <summary>
	/// Cache of every record loaded so far; in indexed mode it may hold only the keys requested
	/// through GetGuildWarCfg.
	/// </summary>
	private SortedDictionary<uint, GuildWarCfg> m_oMapCfg = new SortedDictionary<uint, GuildWarCfg>();


	CTableMgr	m_oTableMgr;
	string		m_strFileName;
	string		m_strRealFileName;
	/// <summary>
	/// Set once the full table is in m_oMapCfg, so later RealLoad calls return at once.
	/// </summary>
	bool		m_bRealLoad;
	bool		m_bIsTabFile;
	IFileReader m_pFileReader;

	/// <summary>
	/// Same two-name fallback as RealLoad, but it only loads the index header; m_strRealFileName
	/// records whichever name worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		// With suffix "en", "GuildWar.txt.bytes" becomes "GuildWar_en.txt.bytes", "GuildWar.txt"
		// becomes "GuildWar_en.txt" and "GuildWar" becomes "GuildWar_en".
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nIndex2 >= 0)
				{
					nIndex = nIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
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

		string strFileName = "";
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nIndex2 >= 0)
				{
					nIndex = nIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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

	public void ProfileLoaded(StringBuilder sb)
	{
		// Reports only once an index has been loaded, so a table that was never read this way adds
		// nothing to sb.
		if (m_oTableAbstract == null)
			return;
		
		if (HasTableAbstract)
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		else 
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}

	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}

		if ("" == strFileName)
		{
			return false;
		}

		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// The manager's shared buffer is cleared before each use because earlier reads
				// leave bytes in it.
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
					CLogProcessor.Instance().LOG_CRI("GuildWarTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// This opens m_oFileStream and sets the data start offset used below.
					if (!_RealLoadTableAbstract(strFileName))
						return false;

					COctetsStream os = m_oTableMgr.os;
					os.Clear();

					// Reads everything from the data start to the end of the file, that is, all
					// records after the index.
					uint size2 = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(size2);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)size2) != size2)
					{
						CLogProcessor.Instance().LOG_CRI("GuildWarTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!os.eos())
					{
						uint key = 0;
						GuildWarCfg data = new GuildWarCfg();
						os.UnMarshal(ref key);
						os.UnMarshal(data);
						// Keys already fetched one by one through _ReadLoadByKey are kept rather
						// than replaced.
						if (!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, data);
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("GuildWarTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			// The full table is now in memory, so the stream opened for the index is no longer
			// read here.
			if (m_oFileStream != null)
				m_oFileStream.Close();

			m_bRealLoad = true;
		}
		else
		{
			string str = m_pFileReader.ReadFile(strFileName);
			if (str == null || str.Equals(string.Empty))
			{
				return false;
			}

			// Text path: rows are grouped by GuildWarID, and only the first row of each group
			// creates a record.
			TxtTabFile tabFile = new TxtTabFile(false);
			bool nRet = tabFile.LoadContent(str);
			if (!nRet)
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			uint lLastKey = 0;

			for (int i = 0; i < tabFile.GetRowCount(); ++i)
			{
				string strGuildWarID;
				tabFile.GetUtf16StringWithoutEmpty(i, "GuildWarID", "", out strGuildWarID);

				uint lGuildWarID=0;
				tabFile.GetUInt32(i, "GuildWarID", 0, out lGuildWarID);

				// An empty ID in the first row means the table has no data; this still counts as
				// loaded.
				if (strGuildWarID == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				GuildWarCfg pGuildWarCfg = null;
				// A new record starts when the ID is non-empty and differs from the previous
				// record's ID; row 0 always starts one. For IDs 5, "", 5, 7, rows 0 and 3 create
				// records 5 and 7, and rows 1 and 2 continue record 5.
				if ((strGuildWarID != "" && lLastKey != lGuildWarID)|| i ==0)
				{
					pGuildWarCfg = _GetGuildWarCfg(lGuildWarID);
					if (pGuildWarCfg!=null)
					{
						// Only reached when a repeated ID is not directly after its own group,
						// e.g. 5, 7, 5; the reported row is i+3.
						CLogProcessor.Instance().LOG_CRI("GuildWarTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, lGuildWarID);
						return false;
					}

					pGuildWarCfg = new GuildWarCfg();
					pGuildWarCfg.m_dwGuildWarID = lGuildWarID;
					string strZoneIDList;
					tabFile.GetUtf16StringWithoutEmpty(i, "ZoneIDList", "", out strZoneIDList);
					if (!StringUtility.ToArray(strZoneIDList, '|', pGuildWarCfg.m_oZoneIDList))
					{
						CLogProcessor.Instance().LOG_CRI("GuildWarTable::Load, Column name 'ZoneIDList' is error in Row {0}!", i+3);
						return false;
					}
					
					tabFile.GetUtf16String(i, "Description", "", out pGuildWarCfg.m_strDescription);
					
					m_oMapCfg[pGuildWarCfg.m_dwGuildWarID] = pGuildWarCfg;
				}
				else
				{
					// Continuation rows keep the previous key and read no columns.
					lGuildWarID = lLastKey;
				}

				pGuildWarCfg = _GetGuildWarCfg(lGuildWarID);
				lLastKey = pGuildWarCfg.m_dwGuildWarID;
			}

			m_bRealLoad = true;
		}

		return true;
	}

	/// <summary>
	/// Only stores the settings unless bRealLoad is true; otherwise reading is deferred until the
	/// first lookup or count.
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

	/// <summary>
	/// Works only from a text source, loading it if needed, and writes next to the name that
	/// actually loaded, with ".bytes" appended.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
			return false;

		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);

			FileStream f = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			f.Write(os.Data(), 0, (int)os.Size());
			f.Flush();
			f.Close();
		}
		else
		{
			GuildWarTableAbstract abstractData = new GuildWarTableAbstract();
			COctetsStream barray1 = m_oTableMgr.os;
			barray1.Clear();
			FileStream f = null;
			foreach (KeyValuePair<uint, GuildWarCfg> item in m_oMapCfg)
			{
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				// Each offset is relative to the start of the data section, which is placed after
				// the index once the index's size is known.
				offsetInfo.m_dwOffset = barray1.Size();
				barray1.Marshal(item.Key);
				barray1.Marshal(item.Value);
				offsetInfo.m_dwSize = barray1.Size() - offsetInfo.m_dwOffset;

				abstractData.m_oMapKey2OffsetInfo[item.Key] = offsetInfo;
			}

			// Header layout: index length, data start offset, then key, offset and size per
			// record. Both leading values start as placeholders.
			COctetsStream barray = new COctetsStream();
			uint nDataOffset = 0;
			barray.Marshal(nDataOffset);

			uint nMapOffset = barray.Size();
			barray.Marshal(nDataOffset);

			foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in abstractData.m_oMapKey2OffsetInfo)
			{
				barray.Marshal(item.Key);
				barray.Marshal(item.Value.m_dwOffset);
				barray.Marshal(item.Value.m_dwSize);
			}

			// If each uint takes four bytes, two records give a 32-byte header: the first value
			// becomes 28 (the bytes after it) and the second becomes 32 (where data begins).
			barray.Set(nMapOffset - sizeof(uint), barray.Size() - nMapOffset);
			barray.Set(nMapOffset, barray.Size());
			barray.PushBack(barray1.Data(), barray1.Size());

			f = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			f.Write(barray.Data(), 0, (int)barray.Size());
			f.Flush();
			f.Close();
		}

		return true;
	}

	public GuildWarCfg GetGuildWarCfg(uint key)
	{
		GuildWarCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg))
		{
			if (pCfg != null)
				return pCfg;
		}

		// Text tables and non-indexed binaries can only be read whole; indexed binaries read just
		// the requested record.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractOffsetInfo info = null;
			// A key missing from the index returns null without touching the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
				return null;

			_ReadLoadByKey(m_strRealFileName, key);
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	private GuildWarCfg _GetGuildWarCfg(uint key)
	{
		GuildWarCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	public SortedDictionary<uint, GuildWarCfg> GetAllGuildWarCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed mode the count comes from the index, so no records need to be read.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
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

	/////////////////////////////////////////////////////////////////////////////////////
	// functions about TableAbstract

	public static bool HasTableAbstract = false;

	/// <summary>
	/// In-memory copy of a binary file's header: the data start offset plus each key's offset and
	/// size.
	/// </summary>
	public class GuildWarTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
	private GuildWarTableAbstract m_oTableAbstract;

	/// <summary>
	/// Requires the stream and index from _RealLoadTableAbstract; the read position is the data
	/// start offset plus the record's offset.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if (m_oTableAbstract == null)
			return false;

		if (m_oMapCfg.ContainsKey(oKey))
			return true;

		TableAbstractOffsetInfo info = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
			return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Resize(info.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), os.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("GuildWarTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			GuildWarCfg info1 = new GuildWarCfg();
			// The record begins with its own key, which must be consumed before the config data
			// and overwrites oKey.
			os.UnMarshal(ref oKey);
			os.UnMarshal(info1);

			m_oMapCfg.Add(oKey, info1);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("GuildWarTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Loads the index at most once and only for binary files while HasTableAbstract is set. On
	/// success m_oFileStream is kept open for later per-key reads.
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
			return false;

		if ("" == strFilePath)
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);

			if (m_oFileStream == null)
				return false;

			uint nCurPos = 0;
			GuildWarTableAbstract pTableAbstract = new GuildWarTableAbstract();

			os.Clear();
			// The first uint gives the length of the rest of the header, which is read next
			// starting right after it.
			os.Resize(sizeof(uint));
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nCurPos, os.Data(), 0, sizeof(uint)) != sizeof(uint))
			{
				CLogProcessor.Instance().LOG_CRI("GuildWarTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint size = 0;
			os.UnMarshal(ref size);

			os.Clear();
			os.Resize(size);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(nCurPos + sizeof(uint)), os.Data(), 0, (int)size) != size)
			{
				CLogProcessor.Instance().LOG_CRI("GuildWarTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			// The first value after the length is the data start offset; the remaining values are
			// repeated key, offset and size entries until the buffer ends.
			os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				uint key = 0;
				TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref info.m_dwOffset);
				os.UnMarshal(ref info.m_dwSize);
				pTableAbstract.m_oMapKey2OffsetInfo.Add(key, info);
			}

			m_oTableAbstract = pTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("GuildWarTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	FileStream m_oFileStream = null;
	/// <summary>
	/// Closes the stream kept for per-key reads; clearing the field makes a second call do nothing.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public GuildWarTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
