/*
 * Holds NeidanMaterialsCfg records keyed by item ID, read either from a tab-separated text table
 * or from a binary octets file produced by CreateOctetsFile. Load stores the reader, manager and
 * file name, and loads at once only when asked; otherwise the getters call RealLoad the first time
 * they need data. When the static HasTableAbstract is set, binary files start with an index (key
 * to offset and size), so single records can be read one by one through the open m_oFileStream.
 * All methods reuse the manager's shared COctetsStream buffer and clear it before use, so these
 * calls must not overlap.
 */
using System;

using System.IO;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public partial class NeidanMaterialsTable
{
	/// <summary>
	/// Loaded records keyed by item ID. The sorted order also fixes the order of records when
	/// CreateOctetsFile writes them.
	/// </summary>
	private System.Collections.Generic.SortedDictionary< uint, NeidanMaterialsCfg > m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, NeidanMaterialsCfg>();
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds. After that, _RealLoad returns true without reading anything.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into the file for
	/// single records.
	/// </summary>
	private FileStream m_oFileStream;

	/// <summary>
	/// Index read from the head of a binary file. The begin offset is where the record data starts,
	/// and each entry's offset is relative to it.
	/// </summary>
	public class NeidanMaterialsTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public System.Collections.Generic.SortedDictionary< uint, TableAbstractOffsetInfo > m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo>();
	};

	private NeidanMaterialsTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so this switch applies to every instance and decides both the file layout written
	/// and the one expected on read.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Tries the configured name first, then the suffixed name built the same way as in RealLoad,
	/// and remembers whichever name worked in m_strRealFileName.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strRealFileName = "";
		var dotPos = m_strFileName.LastIndexOf('.');
		if (dotPos >= 0)
		{
			// For a name ending in ".bytes", the suffix goes before the inner extension. For
			// example, "Neidan.txt.bytes" with suffix S becomes "Neidan_S.txt.bytes", "Neidan.txt"
			// becomes "Neidan_S.txt", and a name with no dot becomes "Neidan_S".
			if (m_strFileName.Substring(dotPos + 1) == "bytes")
			{
				var secondDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
				if (secondDotPos >= 0)
					dotPos = secondDotPos;
			}
			strRealFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
			
		}
		else
		{
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strRealFileName))
		{
			m_strRealFileName = strRealFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Loads the whole table from the configured name, or failing that from the suffixed variant,
	/// and records which name succeeded so CreateOctetsFile writes next to it.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strRealFileName = "";
		var dotPos = m_strFileName.LastIndexOf('.');
		if (dotPos >= 0)
		{
			if (m_strFileName.Substring(dotPos + 1) == "bytes")
			{
				var secondDotPos = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
				if (secondDotPos >= 0)
					dotPos = secondDotPos;
			}
			strRealFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);

		}
		else
		{
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strRealFileName))
		{
			m_strRealFileName = strRealFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Appends one line of load statistics. Nothing is written until the index has been loaded.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if ( m_oTableAbstract == null)
		{
			return;
		}

		if ( HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}

	/// <summary>
	/// Full load of one file, in one of three layouts: a tab text table, a plain marshalled map, or
	/// an indexed binary file.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if ( m_bRealLoad)
			return true;

		if ( strFileName == "")
			return false;

		if (m_bIsTabFile)
		{
			string szContent = m_pFileReader.ReadFile(strFileName);
			if( szContent == null || szContent.Equals(string.Empty))
				return false;
			TxtTabFile file = new TxtTabFile(false);
			if (!file.LoadContent(szContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			// Key of the previous row. Rows whose ItemID is blank or repeats this key continue
			// that record instead of starting a new one.
			uint lastKey = 0;
			for (int i = 0; i < file.GetRowCount(); i++)
			{
				string szStr;
				file.GetUtf16StringWithoutEmpty(i, "ItemID", "", out szStr);
				uint dwItemID = 0;
				file.GetUInt32(i, "ItemID", 0, out dwItemID);

				// A blank ItemID on the first row counts as an empty table and is a successful
				// load.
				if (szStr == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				NeidanMaterialsCfg pTemp = null;

				// The first row always starts a record. Otherwise a new record starts only for a
				// non-blank ItemID that differs from lastKey. A non-adjacent repeat of a key fails
				// the whole load.
				if ((szStr != "" && lastKey != dwItemID) || i == 0)
				{
					if ( _GetNeidanMaterialsCfg(dwItemID) != null)
					{
						CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwItemID);
						return false;
					}

					pTemp = new NeidanMaterialsCfg();
					pTemp.m_dwItemID=dwItemID;
					file.GetUtf16String(i, "Name", "", out pTemp.m_strName);
					file.GetUInt16(i, "ShopID", 0, out pTemp.m_wShopID);
					file.GetUInt16(i, "GoodID", 0, out pTemp.m_wGoodID);
					m_oMapCfg[pTemp.m_dwItemID] = pTemp;
				}
				else
				{
					// Continuation row: points back at the previous record so lastKey stays
					// unchanged.
					dwItemID = lastKey;
				}

				pTemp = _GetNeidanMaterialsCfg(dwItemID);


				lastKey = pTemp.m_dwItemID;
			}
			m_bRealLoad = true;
			return true;
		}

		if ( !HasTableAbstract )
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			if (!m_pFileReader.ReadOctetsFile(strFileName, os))
			{
				return false;
			}

			try
			{
				// The whole map is unmarshalled in one call, into m_oMapCfg as it stands.
				os.UnMarshal(m_oMapCfg);
			}
			catch (Exception )
			{
				CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
				return false;
			}
		}else
		{
			try
			{
				if ( !_RealLoadTableAbstract(strFileName))
					return false;

				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				// Reads everything from the data start to the end of the file. The index size was
				// already consumed by _RealLoadTableAbstract.
				uint dwFileLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
				os.Clear();
				os.Resize(dwFileLength);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwFileLength) != dwFileLength)
				{
					CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
					return false;
				}

				// Each record is stored as its key followed by its config, matching what
				// CreateOctetsFile writes.
				while (!os.eos())
				{
					uint dwKey = 0;
					NeidanMaterialsCfg pCfg = new NeidanMaterialsCfg();
					os.UnMarshal(ref dwKey);
					os.UnMarshal(pCfg);

					// Records already fetched one at a time by _ReadLoadByKey are kept and not
					// replaced.
					if ( !m_oMapCfg.ContainsKey(dwKey))
						m_oMapCfg.Add(dwKey, pCfg);
				}
			}
			catch (Exception )
			{
				CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
				return false;
			}
		}

		if (m_oFileStream != null)
		{
			m_oFileStream.Close();
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Setting bRealLoad false defers all reading until a getter first needs data. bIsTabFile
	/// selects text parsing over binary.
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
	/// Converts a loaded tab table into "&lt;real name&gt;.bytes". It is refused for binary
	/// sources, and the layout follows HasTableAbstract.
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

			FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			file.Write(os.Data(), 0, (int)os.Size());
			file.Flush();
			file.Close();
		}else{
			NeidanMaterialsTableAbstract pTableAbstract = new NeidanMaterialsTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream file = null;

			foreach ( var it in m_oMapCfg)
			{
				TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are taken relative to the start of the record data, not the start of the
				// file, which is why readers add m_dwBeginDataOffset.
				pOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(it.Key);
				os.Marshal(it.Value);
				pOffsetInfo.m_dwSize = os.Size() - pOffsetInfo.m_dwOffset;
				pTableAbstract.m_oMapKey2OffsetInfo[it.Key] = pOffsetInfo;
			}
			{
				// Header layout: [index length][data start][key, offset, size]..., then the
				// records. Both leading values are written as zero placeholders and patched once
				// the index size is known.
				COctetsStream osTotal = new COctetsStream();
				{
					uint dwBeginPos = 0;
					osTotal.Marshal(dwBeginPos);
					{
						uint dwAbstractBeginPos = osTotal.Size();
						osTotal.Marshal(dwBeginPos);
						foreach ( var it in pTableAbstract.m_oMapKey2OffsetInfo)
						{
							osTotal.Marshal(it.Key);
							osTotal.Marshal(it.Value.m_dwOffset);
							osTotal.Marshal(it.Value.m_dwSize);
						}

						// dwAbstractBeginPos is the size of the first value, so this patches the
						// first value with the length of everything after it in the header. If
						// each value takes 4 bytes, two entries give 4 + 4 + 24 = 32 bytes of
						// header and a stored length of 28.
						osTotal.Set(dwAbstractBeginPos - 4, osTotal.Size() - dwAbstractBeginPos);
						// The second value becomes the full header size (32 in that example),
						// which readers use as the data start offset.
						osTotal.Set(dwAbstractBeginPos, osTotal.Size());
						osTotal.PushBack(os.Data(), os.Size());

						file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
						file.Write(osTotal.Data(), 0, (int)osTotal.Size());
						file.Flush();
						file.Close();
					}
				}
			}

		}
	
		return true;
	}

	/// <summary>
	/// Returns the cached record if present. Otherwise it either fully loads the table, or, in
	/// indexed binary mode, reads only this key's bytes. The result is null when the key does not
	/// exist.
	/// </summary>
	public NeidanMaterialsCfg GetNeidanMaterialsCfg(uint key)
	{
		NeidanMaterialsCfg value = null;
		// A key mapped to a null value falls through and is looked up again.
		if (m_oMapCfg.TryGetValue(key, out value) && value != null)
		{
			return value;
		}

		
		if ( !HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return null;
				}
			}
		}else
		{
			// In indexed mode, a key missing from the index returns null without touching the
			// file.
			if ( !_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractOffsetInfo pOffsetInfo = null;
			if ( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
			{
				return null;
			}

			_ReadLoadByKey(m_strRealFileName, key);
		}

		value = null;

		m_oMapCfg.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// Cache-only lookup used during parsing to detect duplicate keys. It never triggers a load.
	/// </summary>
	private NeidanMaterialsCfg _GetNeidanMaterialsCfg(uint key)
	{
		NeidanMaterialsCfg value = null;
		if (!m_oMapCfg.TryGetValue(key, out value))
		{
			return null;
		}

		return value;
	}


	/// <summary>
	/// Returns the live map, not a copy, after forcing a full load. The result is null if loading
	/// fails.
	/// </summary>
	public System.Collections.Generic.SortedDictionary< uint, NeidanMaterialsCfg > GetAllNeidanMaterialsCfg()
	{
		if ( !m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed binary mode, only the index is read, so the count covers every record in the file
	/// even if few are loaded.
	/// </summary>
	public uint GetCount()
	{

		if ( !HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return 0;
				}
			}
			return (uint)m_oMapCfg.Count;
		}else{
			if ( !_LoadTableAbstract())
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
	/// Reads one record at its indexed position through m_oFileStream. It needs
	/// _RealLoadTableAbstract to have opened the file and read the index first.
	/// </summary>
	bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if ( m_oTableAbstract == null)
		{
			return false;
		}

		if ( m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo pOffsetInfo = null;
		if ( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(pOffsetInfo.m_dwSize);
			// The absolute position is the data start plus the record's relative offset, and
			// exactly m_dwSize bytes must come back.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			NeidanMaterialsCfg pCfg = new NeidanMaterialsCfg();
			// The stored key is read into oKey, so the record is added under the key found in the
			// file.
			os.UnMarshal(ref oKey);
			os.UnMarshal(pCfg);
			m_oMapCfg.Add(oKey, pCfg);
		}
		catch (Exception )
		{
			CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}


		return true;
	}

	/// <summary>
	/// Opens the file, keeps the stream open, and reads only the index. It succeeds only in binary
	/// mode with HasTableAbstract set, and only once, because a loaded index is reused.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
	{
		if ( m_oTableAbstract != null)
		{
			return true;
		}

		if ( !HasTableAbstract)
		{
			return false;
		}

		if ( m_bIsTabFile)
		{
			return false;
		}


		if ( strFilePath == "")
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


			uint dwBeginPos = 0;
			NeidanMaterialsTableAbstract pTableAbstract = new NeidanMaterialsTableAbstract();

			// The first 4 bytes hold the length of the rest of the header.
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint dwFileLength = 0;
			os.UnMarshal(ref dwFileLength);
			os.Clear();

			os.Resize(dwFileLength);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos + 4, os.Data(), 0, (int)dwFileLength) != dwFileLength)
			{
				CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			// The header body starts with the data start offset, followed by index entries until
			// the buffer runs out.
			os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				uint dwKey = 0;
				TableAbstractOffsetInfo pOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref dwKey);
				os.UnMarshal(ref pOffsetInfo.m_dwOffset);
				os.UnMarshal(ref pOffsetInfo.m_dwSize);
				pTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, pOffsetInfo);
			}

			m_oTableAbstract = pTableAbstract;
		}
		catch (Exception )
		{
			CLogProcessor.Instance().LOG_CRI("NeidanMaterialsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Releases the stream kept open for single-record reads. Later single-record reads through
	/// _ReadLoadByKey need it reopened.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public NeidanMaterialsTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

};
