/*
 * Loads a table of ChargeRankRewardCfg records, keyed by uint, from either a tab-separated text
 * file or a binary octets file, and can write the binary form back out. Load records the settings
 * and can defer reading; the getters call RealLoad on first use. When HasTableAbstract is set and
 * the source is binary, a header that maps each key to an offset and size is read first, the file
 * stream stays open, and each record is read only when it is first looked up. All marshaling goes
 * through the table manager's shared COctetsStream, which is cleared before every use.
 */
using System;
using System.IO;
using System.Collections.Generic;

#pragma warning disable 414, 168

public class ChargeRankRewardTable
{
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set only when a whole file has been read; per-key reads in abstract mode leave it false.
	/// </summary>
	private bool m_bRealLoad;
	/// <summary>
	/// Selects text parsing or binary unmarshaling in _RealLoad; CreateOctetsFile works only when
	/// this is true.
	/// </summary>
	private bool m_bIsTabFile;

	private OBBENOR.IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it; UnInit
	/// releases it.
	/// </summary>
	private System.IO.FileStream m_oFileStream = null;

	/// <summary>
	/// Cache of loaded records, filled all at once by a full load or one key at a time by
	/// _ReadLoadByKey.
	/// </summary>
	SortedDictionary<uint, ChargeRankRewardCfg> m_oMapCfg = new SortedDictionary<uint, ChargeRankRewardCfg>();

	/// <summary>
	/// m_dwBeginDataOffset is the file position where record data begins, and every offset in the
	/// map counts from there.
	/// </summary>
	public class ChargeRankRewardTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	};

	private ChargeRankRewardTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so it picks the binary layout for every table at once.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Tries the configured name first, then a name with the manager's suffix before the extension,
	/// e.g. "a.txt.bytes" with suffix "x" gives "a_x.txt.bytes", "a.bytes" gives "a_x.bytes" and
	/// "a" gives "a_x".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if( _RealLoadTableAbstract(m_strFileName) )
		{
			// The name that worked is kept because CreateOctetsFile and the per-key reads use it.
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int nFind = m_strFileName.LastIndexOf('.');
		if( nFind>=0 )
		{
			if( m_strFileName.Substring(nFind+1)=="bytes" )
			{
				int nFind2 = m_strFileName.Substring(0,nFind).LastIndexOf('.');
				if( nFind2 >= 0 )
					nFind = nFind2;
			}
			strFileName = m_strFileName.Substring(0,nFind)+"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nFind);
		}
		else
		{
			strFileName = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoadTableAbstract(strFileName) )
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract, but for a full load.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int nFind = m_strFileName.LastIndexOf('.');
		if( nFind>=0 )
		{
			if( m_strFileName.Substring(nFind+1)=="bytes" )
			{
				int nFind2 = m_strFileName.Substring(0,nFind).LastIndexOf('.');
				if( nFind2 >= 0 )
					nFind = nFind2;
			}
			strFileName = m_strFileName.Substring(0,nFind)+"_"+m_oTableMgr.m_strTableFileNameSuffix+m_strFileName.Substring(nFind);
		}
		else
		{
			strFileName = m_strFileName+"_"+m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoad(strFileName) )
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		// Only tables whose header has been read produce a line.
		if( m_oTableAbstract == null )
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

	public bool _RealLoad(string strFileName)
	{
		if( m_bRealLoad )
			return true;
		if( strFileName == "" )
			return false;

		if( !m_bIsTabFile )
		{
			// Without an abstract, the whole file is one marshaled map.
			if (!HasTableAbstract)
			{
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
				catch (Exception )
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// This reads the header and opens m_oFileStream; the rest of the file is a run
					// of key/record pairs.
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// E.g. a 1000-byte file whose data begins at 200 yields an 800-byte read.
					uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (Int32)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (Int32)dwDataSize) != dwDataSize)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!os.eos())
					{
						uint key = 0;
						ChargeRankRewardCfg oValue = new ChargeRankRewardCfg();
						os.UnMarshal(ref key);
						os.UnMarshal(oValue);
						// On a repeated key the first record wins, and records cached earlier by
						// per-key reads are not replaced.
						if( !m_oMapCfg.ContainsKey(key) )
							m_oMapCfg.Add(key, oValue);
					}
				}
				catch (Exception )
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			if( m_oFileStream != null )
				m_oFileStream.Close();
			m_bRealLoad = true;
		}
		else
		{
			string strContent = m_pFileReader.ReadFile(strFileName);
			if( strContent == null || strContent.Equals(string.Empty) )
			{
				return false;
			}
			OBBENOR.TxtTabFile pTxtFile = new OBBENOR.TxtTabFile(false);
			if (!pTxtFile.LoadContent(strContent))
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			uint dwLastKey = 0;
			for (int i=0; i<pTxtFile.GetRowCount(); i++)
			{
				string strKey;
				pTxtFile.GetUtf16StringWithoutEmpty(i, "ID","",out strKey);
				uint dwKey=0;
				pTxtFile.GetUInt32(i, "ID", 0, out dwKey);
				// An empty ID in the first row means an empty table, which still counts as loaded.
				if( strKey=="" && i==0 )
				{
					m_bRealLoad = true;
					return true;
				}
				ChargeRankRewardCfg oCfg = null;
				// && binds tighter than ||, so a new record starts on row 0 or when the ID is
				// non-empty and differs from the previous row's; rows with an empty or equal ID
				// add entries to the previous record.
				if( strKey!="" && dwLastKey!=dwKey || i==0 )
				{
					if( null != _GetChargeRankRewardCfg(dwKey) )
					{
						// The logged line is the row index plus 3; a key that comes back after a
						// different key is rejected.
						OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), dwKey);
						return false;
					}
					oCfg = new ChargeRankRewardCfg();
					oCfg.m_dwID= dwKey;
					pTxtFile.GetUtf16String(i,  "BeginTime", "", out oCfg.m_strBeginTime);
					pTxtFile.GetUtf16String(i,  "EndTime", "", out oCfg.m_strEndTime);
					pTxtFile.GetUInt32(i,  "DelayDay", 0, out oCfg.m_dwDelayDay);
					m_oMapCfg[oCfg.m_dwID] = oCfg;
				}
				else
				{
					// Continuation rows keep adding to the record of the last key.
					dwKey = dwLastKey;
				}

				// Fetched again so both branches work on the stored instance.
				oCfg = _GetChargeRankRewardCfg(dwKey);
				bool bHasInited = false;

				// Each of the four column pairs is optional per row: only when the rank or count
				// cell is non-empty is its drop ID stored, keyed by that value, and a repeated
				// value overwrites.
				UInt32 ChargeRank=0;
				string strChargeRank;
				pTxtFile.GetUtf16StringWithoutEmpty(i, "ChargeRank", "", out strChargeRank);
				bHasInited = strChargeRank!="";
				if( bHasInited )
				{
					pTxtFile.GetUInt32(i, "ChargeRank", 0, out ChargeRank);
					UInt32 ChargeDropID = 0;
					pTxtFile.GetUInt32(i, "ChargeDropID", 0, out ChargeDropID);
					oCfg.m_oChargeReward[ChargeRank]=ChargeDropID;
				}
				UInt32 CostRank=0;
				string strCostRank;
				pTxtFile.GetUtf16StringWithoutEmpty(i, "CostRank", "", out strCostRank);
				bHasInited = strCostRank!="";
				if( bHasInited )
				{
					pTxtFile.GetUInt32(i, "CostRank", 0, out CostRank);
					UInt32 CostDropID = 0;
					pTxtFile.GetUInt32(i, "CostDropID", 0, out CostDropID);
					oCfg.m_oCostReward[CostRank]=CostDropID;
				}
				UInt32 ChargeBoxCount=0;
				string strChargeBoxCount;
				pTxtFile.GetUtf16StringWithoutEmpty(i, "ChargeBoxCount", "", out strChargeBoxCount);
				bHasInited = strChargeBoxCount!="";
				if( bHasInited )
				{
					pTxtFile.GetUInt32(i, "ChargeBoxCount", 0, out ChargeBoxCount);
					UInt32 ChargeBoxDrop = 0;
					pTxtFile.GetUInt32(i, "ChargeBoxDrop", 0, out ChargeBoxDrop);
					oCfg.m_oChargeBox[ChargeBoxCount]=ChargeBoxDrop;
				}
				UInt32 CostBoxCount=0;
				string strCostBoxCount;
				pTxtFile.GetUtf16StringWithoutEmpty(i, "CostBoxCount", "", out strCostBoxCount);
				bHasInited = strCostBoxCount!="";
				if( bHasInited )
				{
					pTxtFile.GetUInt32(i, "CostBoxCount", 0, out CostBoxCount);
					UInt32 CostBoxDrop = 0;
					pTxtFile.GetUInt32(i, "CostBoxDrop", 0, out CostBoxDrop);
					oCfg.m_oCostBox[CostBoxCount]=CostBoxDrop;
				}
				dwLastKey = oCfg.m_dwID;
			}
			m_bRealLoad = true;
		}

		return true;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here; the first getter call loads the data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if( bRealLoad )
		{
			return RealLoad();
		}

		return true;
	}

	/// <summary>
	/// Converts only a text source, writing m_strRealFileName plus ".bytes".
	/// </summary>
	public bool CreateOctetsFile()
	{
		if( !m_bIsTabFile )
		{
			return false;
		}

		if( !m_bRealLoad )
		{
			if( !RealLoad() )
			{
				return false;
			}
		}

		System.IO.FileStream oFileStream;
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Marshal(m_oMapCfg);

			oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFileStream.Write(os.Data(), 0, (Int32)os.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			// The file is laid out as [abstract size][data begin offset][key, offset,
			// size]...[records], with each uint taking 4 bytes as the nPos1 - 4 step assumes.
			ChargeRankRewardTableAbstract oTableAbstract = new ChargeRankRewardTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			foreach (KeyValuePair<uint, ChargeRankRewardCfg> elem in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				// The offset is measured from the start of the record block, not from the start of
				// the file.
				oInfo.m_dwOffset = os.Size();
				os.Marshal(elem.Key);
				os.Marshal(elem.Value);
				oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[elem.Key] = oInfo;
			}
			{
				COctetsStream osAbstract = new COctetsStream();
				uint dwDummy = 0;
				osAbstract.Marshal(dwDummy);
				uint nPos1 = osAbstract.Size();
				osAbstract.Marshal(dwDummy);
				foreach (KeyValuePair<uint, TableAbstractOffsetInfo> elem in oTableAbstract.m_oMapKey2OffsetInfo)
				{
					osAbstract.Marshal(elem.Key);
					osAbstract.Marshal(elem.Value.m_dwOffset);
					osAbstract.Marshal(elem.Value.m_dwSize);
				}
				// The first field holds the header length after itself, and the second holds the
				// total header length, i.e. where the data begins; with 2 keys these are 28 and
				// 32.
				osAbstract.Set(nPos1 - 4, osAbstract.Size() - nPos1);
				osAbstract.Set(nPos1, osAbstract.Size());
				osAbstract.PushBack(os.Data(), os.Size());
				oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oFileStream.Write(osAbstract.Data(), 0, (Int32)osAbstract.Size());
				oFileStream.Flush();
				oFileStream.Close();
			}
		}
		return true;
	}

	/// <summary>
	/// Checks the cache first, then loads either the whole file or just this key's record,
	/// depending on the mode.
	/// </summary>
	public ChargeRankRewardCfg GetChargeRankRewardCfg(uint key)
	{
		ChargeRankRewardCfg oCfg = null;
		if (m_oMapCfg.TryGetValue(key, out oCfg))
		{
			if (null != oCfg)
			{
				return oCfg;
			}
		}

		// In full-load mode, once the file is loaded a key that is still missing simply gives
		// null.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if( !RealLoad() )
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

			// Its return value is ignored; the cache lookup below decides the result.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		oCfg = null;
		m_oMapCfg.TryGetValue(key, out oCfg);
		return oCfg;
	}

	/// <summary>
	/// Looks only in the cache and never triggers loading, so the text parser can use it to detect
	/// duplicate keys.
	/// </summary>
	ChargeRankRewardCfg _GetChargeRankRewardCfg(uint key)
	{
		ChargeRankRewardCfg oCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out oCfg))
		{
			return null;
		}
		return oCfg;
	}
	/// <summary>
	/// In abstract mode this reads every record into memory.
	/// </summary>
	public SortedDictionary<uint, ChargeRankRewardCfg> GetAllChargeRankRewardCfg()
	{
		if( !m_bRealLoad )
		{
			if( !RealLoad() )
			{
				return null;
			}
		}

		return m_oMapCfg;
	}

	public uint GetCount()
	{
		// In abstract mode the count comes from the header entries, so no records need to be read.
		if( !HasTableAbstract || m_bIsTabFile )
		{
			if( !m_bRealLoad )
			{
				if( !RealLoad() )
				{
					return 0;
				}
			}

			return (uint)m_oMapCfg.Count;
		}

		if( !_LoadTableAbstract() )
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

	/// <summary>
	/// Needs m_oFileStream and m_oTableAbstract from _RealLoadTableAbstract, and reads exactly
	/// m_dwSize bytes at the data start plus the key's offset.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if( m_oTableAbstract == null )
		{
			return false;
		}
		if( m_oMapCfg.ContainsKey(oKey) )
		{
			return true;
		}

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
			if (m_pFileReader.ReadFile(m_oFileStream, (Int32)(m_oTableAbstract.m_dwBeginDataOffset + oInfo.m_dwOffset), os.Data(), 0, (Int32)oInfo.m_dwSize) != oInfo.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

			ChargeRankRewardCfg oValue = new ChargeRankRewardCfg();
			// The key stored in the record overwrites oKey before the record is added to the
			// cache.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oValue);
			m_oMapCfg.Add(oKey, oValue);
		}
		catch (Exception )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// Once a header is loaded it is reused whatever path is passed, so a second call never
		// reopens the file.
		if( m_oTableAbstract != null )
		{
			return true;
		}
		if( !HasTableAbstract )
		{
			return false;
		}
		if( m_bIsTabFile )
		{
			return false;
		}

		if( strFilePath == "" )
			return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if( m_oFileStream == null )
				return false;

			uint dwAbstractOffset = 0;

			ChargeRankRewardTableAbstract oTableAbstract = new ChargeRankRewardTableAbstract();

			os.Clear();
			os.Resize(4);
			// The first 4 bytes give the length of the rest of the header that follows them.
			if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwAbstractOffset, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwAbstractSize = 0;
			os.UnMarshal(ref dwAbstractSize);

			os.Clear();
			os.Resize(dwAbstractSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (Int32)dwAbstractOffset + 4, os.Data(), 0, (Int32)dwAbstractSize) != dwAbstractSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			// Every remaining header entry is a key, offset and size triple; Add throws on a
			// duplicate key, and the catch below turns that into a failure.
			while (!os.eos())
			{
				uint key = 0;
				TableAbstractOffsetInfo oValue = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oValue.m_dwOffset);
				os.UnMarshal(ref oValue.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oValue);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (Exception )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("ChargeRankRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	public void UnInit()
	{
		if( m_oFileStream != null )
		{
			// Clearing the field afterwards stops a second UnInit from closing the stream again.
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public ChargeRankRewardTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
