/*
 * Loads a table of RankSeasonCfg records keyed by a uint, either from a tab-separated text file or
 * from a binary octets file, and can write the binary form back out. Load records the manager,
 * reader and file name, and either loads at once or waits until a getter needs the data. When the
 * static HasTableAbstract is set and the source is binary, an index at the file's start maps each
 * key to an offset and size. GetRankSeasonCfg can then read single records on demand through
 * m_oFileStream, which stays open until UnInit. Most binary reads and writes reuse the manager's
 * shared octets stream as scratch, so its contents never survive between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class RankSeasonTable
{
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private OBBENOR.IFileReader m_pFileReader;
	private FileStream m_oFileStream;
	/// <summary>
	/// Sorted by key, so CreateOctetsFile writes records and index entries in ascending key order.
	/// </summary>
	private SortedDictionary<uint, RankSeasonCfg> m_oMapCfg = new SortedDictionary<uint, RankSeasonCfg>();
	private RankSeasonTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so one setting picks the binary layout for every instance.
	/// </summary>
	public static bool HasTableAbstract = false;
	/// <summary>
	/// Loads only the key index, using the same two-name fallback as RealLoad and recording
	/// whichever name worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string text = "";
		int num = m_strFileName.LastIndexOf('.');
		if (num >= 0)
		{
			// A trailing "bytes" extension moves the insertion point back one more dot, e.g.
			// "rank.txt.bytes" with suffix "en" becomes "rank_en.txt.bytes"; "rank" with no dot
			// becomes "rank_en".
			if (m_strFileName.Substring(num + 1) == "bytes")
			{
				int num2 = m_strFileName.Substring(0, num).LastIndexOf('.');
				if (num2 >= 0)
				{
					num = num2;
				}
			}
			text = m_strFileName.Substring(0, num) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(num);
		}
		else
		{
			text = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(text))
		{
			m_strRealFileName = text;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Tries the configured name first, then the suffixed name; m_strRealFileName is later the base
	/// of the file CreateOctetsFile writes.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string text = "";
		int num = m_strFileName.LastIndexOf('.');
		if (num >= 0)
		{
			if (m_strFileName.Substring(num + 1) == "bytes")
			{
				int num2 = m_strFileName.Substring(0, num).LastIndexOf('.');
				if (num2 >= 0)
				{
					num = num2;
				}
			}
			text = m_strFileName.Substring(0, num) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(num);
		}
		else
		{
			text = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(text))
		{
			m_strRealFileName = text;
			return true;
		}
		return false;
	}
	public void ProfileLoaded(StringBuilder sb)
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
	/// Once m_bRealLoad is set this returns true whatever name is passed, so the fallback in
	/// RealLoad never reloads.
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
				// Without an index the whole map is stored as one marshalled block and read in one
				// call.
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
					OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os2 = m_oTableMgr.os;
					os2.Clear();
					// m_dwBeginDataOffset is where the records start in the file, so the rest of
					// the file is the record data.
					uint num = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os2.Clear();
					os2.Resize(num);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os2.Data(), 0, (int)num) != num)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// Records are key/record pairs back to back; a repeated key keeps its first
					// record.
					while (!os2.eos())
					{
						uint key = 0u;
						RankSeasonCfg rankSeasonCfg = new RankSeasonCfg();
						((OBBENOR.IOctetsStream)os2).UnMarshal(ref key);
						((OBBENOR.IOctetsStream)os2).UnMarshal((OBBENOR.CData)rankSeasonCfg);
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, rankSeasonCfg);
						}
					}
				}
				catch (Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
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
		// Text path: one row per record, columns looked up by header name.
		string text = m_pFileReader.ReadFile(strFileName);
		if (text == null || text.Equals(string.Empty))
		{
			return false;
		}
		OBBENOR.TxtTabFile txtTabFile = new OBBENOR.TxtTabFile(false);
		if (!txtTabFile.LoadContent(text))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		uint num2 = 0u;
		for (int i = 0; i < txtTabFile.GetRowCount(); i++)
		{
			// The key is read both as text, to tell an empty cell from zero, and as a number.
			txtTabFile.GetUtf16StringWithoutEmpty(i, "RankGameSeq", "", out string value);
			txtTabFile.GetUInt32(i, "RankGameSeq", 0u, out uint value2);
			// An empty key on the first row means an empty table, which still counts as loaded.
			if (value == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			RankSeasonCfg rankSeasonCfg2 = null;
			// A row starts a new record on the first row or when its key is non-empty and differs
			// from the row before; rows that repeat or leave out the key add nothing. Keys 1,1,2,1
			// fail at the fourth row, because key 1 already exists and is not the previous key;
			// the log shows the row index plus 3.
			if (value != "" && num2 != value2 || i == 0)
			{
				if (_GetRankSeasonCfg(value2) != null)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, value2);
					return false;
				}
				rankSeasonCfg2 = new RankSeasonCfg();
				rankSeasonCfg2.m_dwRankGameSeq = value2;
				txtTabFile.GetDouble(i, "LowLimitRate", 0.0, out rankSeasonCfg2.m_dLowLimitRate);
				txtTabFile.GetDouble(i, "UpLimitRate", 0.0, out rankSeasonCfg2.m_dUpLimitRate);
				txtTabFile.GetDouble(i, "WinAddSoreRate", 0.0, out rankSeasonCfg2.m_dWinAddSoreRate);
				m_oMapCfg[rankSeasonCfg2.m_dwRankGameSeq] = rankSeasonCfg2;
			}
			else
			{
				value2 = num2;
			}
			// num2 carries the previous row's key so the next row can be compared with it.
			rankSeasonCfg2 = _GetRankSeasonCfg(value2);
			num2 = rankSeasonCfg2.m_dwRankGameSeq;
		}
		m_bRealLoad = true;
		return true;
	}
	/// <summary>
	/// With bRealLoad false nothing is read until a getter calls RealLoad.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
	/// Converts a loaded text table into binary; it returns false for a binary source.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream.Write(os.Data(), 0, (int)os.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		else
		{
			// Layout: a uint giving the index length, the begin offset, then a key, offset and
			// size for each record, then the record data.
			RankSeasonTableAbstract rankSeasonTableAbstract = new RankSeasonTableAbstract();
			COctetsStream os2 = m_oTableMgr.os;
			os2.Clear();
			FileStream fileStream2 = null;
			foreach (KeyValuePair<uint, RankSeasonCfg> item in m_oMapCfg)
			{
				TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the record data, not to the start of the
				// file.
				tableAbstractOffsetInfo.m_dwOffset = os2.Size();
				((OBBENOR.IOctetsStream)os2).Marshal(item.Key);
				((OBBENOR.IOctetsStream)os2).Marshal((OBBENOR.CData)item.Value);
				tableAbstractOffsetInfo.m_dwSize = os2.Size() - tableAbstractOffsetInfo.m_dwOffset;
				rankSeasonTableAbstract.m_oMapKey2OffsetInfo[item.Key] = tableAbstractOffsetInfo;
			}
			COctetsStream cOctetsStream = new COctetsStream();
			uint num = 0u;
			((OBBENOR.IOctetsStream)cOctetsStream).Marshal(num);
			uint num2 = cOctetsStream.Size();
			((OBBENOR.IOctetsStream)cOctetsStream).Marshal(num);
			foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item2 in rankSeasonTableAbstract.m_oMapKey2OffsetInfo)
			{
				((OBBENOR.IOctetsStream)cOctetsStream).Marshal(item2.Key);
				((OBBENOR.IOctetsStream)cOctetsStream).Marshal(item2.Value.m_dwOffset);
				((OBBENOR.IOctetsStream)cOctetsStream).Marshal(item2.Value.m_dwSize);
			}
			// Patches the two placeholders: index length after the first uint, then total header
			// size as the data start. With 4-byte uints and two keys the header is 4+4+2*12=32
			// bytes, so it stores 28 and 32.
			cOctetsStream.Set(num2 - 4, cOctetsStream.Size() - num2);
			cOctetsStream.Set(num2, cOctetsStream.Size());
			cOctetsStream.PushBack(os2.Data(), os2.Size());
			fileStream2 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream2.Write(cOctetsStream.Data(), 0, (int)cOctetsStream.Size());
			fileStream2.Flush();
			fileStream2.Close();
		}
		return true;
	}
	/// <summary>
	/// A cache hit returns at once; otherwise it loads the whole file, or, in index mode with a
	/// binary source, reads only this key's record.
	/// </summary>
	public RankSeasonCfg GetRankSeasonCfg(uint key)
	{
		if (m_oMapCfg.TryGetValue(key, out RankSeasonCfg value) && value != null)
		{
			return value;
		}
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
			// A key missing from the index returns null without reading the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out TableAbstractOffsetInfo _))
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
	/// Plain lookup that never triggers loading; the text parser uses it to find duplicates.
	/// </summary>
	private RankSeasonCfg _GetRankSeasonCfg(uint key)
	{
		if (!m_oMapCfg.TryGetValue(key, out RankSeasonCfg value))
		{
			return null;
		}
		return value;
	}
	/// <summary>
	/// Returns the internal map itself, so a caller's changes alter the table.
	/// </summary>
	public SortedDictionary<uint, RankSeasonCfg> GetAllRankSeasonCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}
	/// <summary>
	/// In index mode this counts index entries without reading any records.
	/// </summary>
	public uint GetCount()
	{
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0u;
			}
			return (uint)m_oMapCfg.Count;
		}
		if (!_LoadTableAbstract())
		{
			return 0u;
		}
		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}
	public bool HasRealLoad => m_bRealLoad;
	public string GetFileName()
	{
		return m_strFileName;
	}
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}
	/// <summary>
	/// Reads the record's bytes at the data start plus its offset; the key stored in the record
	/// replaces oKey before the record is added.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out TableAbstractOffsetInfo value))
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(value.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + value.m_dwOffset), os.Data(), 0, (int)value.m_dwSize) != value.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			RankSeasonCfg rankSeasonCfg = new RankSeasonCfg();
			((OBBENOR.IOctetsStream)os).UnMarshal(ref oKey);
			((OBBENOR.IOctetsStream)os).UnMarshal((OBBENOR.CData)rankSeasonCfg);
			m_oMapCfg.Add(oKey, rankSeasonCfg);
		}
		catch (Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Builds the index once; after success the file stream stays open for per-key reads.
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
			uint num = 0u;
			RankSeasonTableAbstract rankSeasonTableAbstract = new RankSeasonTableAbstract();
			os.Clear();
			// The first 4 bytes give the length of the rest of the header, which is then read from
			// offset 4.
			os.Resize(4u);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)num, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint num2 = 0u;
			((OBBENOR.IOctetsStream)os).UnMarshal(ref num2);
			os.Clear();
			os.Resize(num2);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)num + 4, os.Data(), 0, (int)num2) != num2)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			((OBBENOR.IOctetsStream)os).UnMarshal(ref rankSeasonTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				uint key = 0u;
				TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				((OBBENOR.IOctetsStream)os).UnMarshal(ref key);
				((OBBENOR.IOctetsStream)os).UnMarshal(ref tableAbstractOffsetInfo.m_dwOffset);
				((OBBENOR.IOctetsStream)os).UnMarshal(ref tableAbstractOffsetInfo.m_dwSize);
				rankSeasonTableAbstract.m_oMapKey2OffsetInfo.Add(key, tableAbstractOffsetInfo);
			}
			m_oTableAbstract = rankSeasonTableAbstract;
		}
		catch (Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Releases the stream kept open for per-key reads.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	public RankSeasonTableAbstract TableAbstract => m_oTableAbstract;
	/// <summary>
	/// In-memory form of the binary index: where the record data starts and each key's offset and
	/// size within it.
	/// </summary>
	public class RankSeasonTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
}
