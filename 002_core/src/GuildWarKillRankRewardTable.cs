/*
 * Loads guild-war kill-rank reward rows keyed by a uint rank, either from a tab-separated text
 * file or from a binary octets file, and can write the binary form from the text form. The binary
 * form is either one marshalled map read whole, or, when the static HasTableAbstract is set, an
 * index of key, offset and size followed by the records, so that single records can be read on
 * demand through a file stream kept open. Every load path first tries the configured file name,
 * then a variant carrying the table manager's suffix, and records whichever succeeded. All reads
 * and writes share the table manager's octets buffer and clear it first, and m_bRealLoad stops a
 * full load from running twice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

public class GuildWarKillRankRewardTable
{
	/// <summary>
	/// Index read from the head of a binary file written in index mode.
	/// </summary>
	public class GuildWarKillRankRewardTableAbstract 
	{
		/// <summary>
		/// Absolute file position where record data starts; each index offset is relative to it.
		/// </summary>
		public uint m_dwBeginDataOffset = 0;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
	
	CTableMgr m_oTableMgr = null;
	string m_strFileName;
	string m_strRealFileName;
	bool m_bRealLoad = false;
	bool m_bIsTabFile = false;
	/// <summary>
	/// Static, so it switches the binary format for every instance at once; it has to match how the
	/// .bytes file was written.
	/// </summary>
	public static bool HasTableAbstract = false;
	OBBENOR.IFileReader m_pFileReader = null;
	/// <summary>
	/// Held open after the index is read so that _ReadLoadByKey can read single records from it;
	/// UnInit releases it.
	/// </summary>
	FileStream m_oFileStream = null;
	GuildWarKillRankRewardTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Cache of loaded records; in index mode it fills one key at a time.
	/// </summary>
	SortedDictionary<uint, GuildWarKillRankRewardCfg> m_oMapCfg = new SortedDictionary<uint, GuildWarKillRankRewardCfg>();

	/// <summary>
	/// Index-only counterpart of RealLoad with the same name fallback; once an index is loaded,
	/// later calls succeed at once whatever the path.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = "";
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0)
		{
			if (m_strFileName.Substring(pos + 1) == "bytes")
			{
				int p = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if (p >= 0)
				{
					pos = p;
				}
			}
			
			strFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix
				+ m_strFileName.Substring(pos);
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
	
	/// <summary>
	/// 实际加载Table
	/// </summary>
	/// <returns></returns>
	public bool RealLoad()
	{
		// Tries the configured name first, then the suffixed variant, and stores the one that
		// loaded as the real file name.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		// The suffix goes before the extension, and for a name ending in ".bytes" it goes before
		// the dot ahead of that; with suffix "en", "reward.txt.bytes" becomes
		// "reward_en.txt.bytes", "reward.bytes" becomes "reward_en.bytes" and "reward" becomes
		// "reward_en".
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0)
		{
			if (m_strFileName.Substring(pos + 1) == "bytes")
			{
				int p = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if (p >= 0)
				{
					pos = p;
				}
			}
			
			strFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix
				+ m_strFileName.Substring(pos);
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
	
	/// <summary>
	/// Appends nothing until an index has been read; Total counts the keys in the index and Loaded
	/// counts the cached records.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{
			return;
		}
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + (int)m_oTableAbstract.m_oMapKey2OffsetInfo.Count
				+ " Loaded=" + (int)m_oMapCfg.Count + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + (int)m_oMapCfg.Count + "\n");
		}
	}

	/// <summary>
	/// Loads every record from one concrete path; it returns true at once if a load already
	/// succeeded, so only the first successful path fills the cache.
	/// </summary>
	public bool _RealLoad( string strFileName )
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
			if (HasTableAbstract == false)
			{
				// Whole-map binary: the file is one marshalled SortedDictionary.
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
					OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// 读表摘要
				try
				{
					if (!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// Everything from the data offset to the end of the file is record data, and
					// it is read in one call.
					uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize)
						!= (int)dwSize)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// Records are stored as key-then-config pairs back to back, so reading repeats
					// until the buffer is used up.
					while (!os.eos())
					{
						uint key = 0;
						GuildWarKillRankRewardCfg pGuildWarKillRankRewardCfg = new GuildWarKillRankRewardCfg();
						os.UnMarshal(ref key);
						os.UnMarshal(pGuildWarKillRankRewardCfg);
						// Keys already cached by an earlier single-record read keep their cached
						// object, and their bytes are skipped.
						if (!m_oMapCfg.ContainsKey(key))
						{
							m_oMapCfg.Add(key, pGuildWarKillRankRewardCfg);
						}
					}
				}
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// The stream is no longer needed once every record is in memory.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
		}
		else
		{
			string strContent = m_pFileReader.ReadFile(strFileName);
			if (strContent == null || strContent.Equals(string.Empty))
			{
				return false;
			}
			OBBENOR.TxtTabFile txtTabFile = new OBBENOR.TxtTabFile(false);
			if (!txtTabFile.LoadContent(strContent))
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			// Key of the record the previous row belonged to, used to group consecutive rows.
			uint dwLastKey = 0;
			for (int i = 0; i < txtTabFile.GetRowCount(); i++)
			{
			//!!! 生成代码, 请勿修改!!!{{{
				string strTemp;
				txtTabFile.GetUtf16StringWithoutEmpty(i, "Rank", "", out strTemp);
				UInt32 key = 0U;
				txtTabFile.GetUInt32( i, "Rank", 0U, out key);
				
				// An empty Rank on the first row means an empty table, which still counts as
				// loaded.
				if (strTemp == "" && i == 0)
				{
					// End
					m_bRealLoad = true;
					return true;
				}
				
				GuildWarKillRankRewardCfg pGuildWarKillRankRewardCfg = null;
				// A row starts a new record when its Rank is filled and differs from the previous
				// row's, or when it is the first row; otherwise it continues the previous record.
				// For Ranks 1, 1, 2, rows 0 and 1 form record 1 and row 2 forms record 2.
				if ((strTemp != "" && dwLastKey != key) || i == 0)
				{
					if (_GetGuildWarKillRankRewardCfg(key) != null)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
						return false;
					}
					pGuildWarKillRankRewardCfg = new GuildWarKillRankRewardCfg();
					pGuildWarKillRankRewardCfg.m_dwRank = key;
					txtTabFile.GetUInt32(i, "DropID0", 0U, out pGuildWarKillRankRewardCfg.m_dwDropID0);
					txtTabFile.GetUInt32(i, "DropID1", 0U, out pGuildWarKillRankRewardCfg.m_dwDropID1);
					txtTabFile.GetUInt32(i, "DropID2", 0U, out pGuildWarKillRankRewardCfg.m_dwDropID2);
					txtTabFile.GetUInt32(i, "DropID3", 0U, out pGuildWarKillRankRewardCfg.m_dwDropID3);
					txtTabFile.GetUInt32(i, "DropID4", 0U, out pGuildWarKillRankRewardCfg.m_dwDropID4);
					
					//!!! 生成代码, 请勿修改!!!}}}
					m_oMapCfg[pGuildWarKillRankRewardCfg.m_dwRank] = pGuildWarKillRankRewardCfg;
				}
				else
				{
					// Continuation rows take the key of the record they extend.
					key = dwLastKey;
				}

				pGuildWarKillRankRewardCfg = _GetGuildWarKillRankRewardCfg(key);
				dwLastKey = pGuildWarKillRankRewardCfg.m_dwRank;
			}
			m_bRealLoad = true;
		}
		return true;
	}
	
	/// <summary>
	/// 加载数值平衡结果表
	/// </summary>
	/// <param name="strFileName">结果表的文件名</param>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// Only stores the inputs unless bRealLoad is set; otherwise loading waits for the first
		// access. Text input is the default.
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Converts a table read from a tab file into a binary file named after the resolved file name
	/// plus ".bytes", loading the text first if needed; it returns false when the table itself came
	/// from binary.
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
		if (HasTableAbstract == false)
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
			GuildWarKillRankRewardTableAbstract tableAbstract = new GuildWarKillRankRewardTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			FileStream fs = null;
			// Records are marshalled in key order into the shared buffer, noting where each starts
			// relative to the data start and how many bytes it took.
			foreach (KeyValuePair<uint, GuildWarKillRankRewardCfg> item in m_oMapCfg)
			{
				TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				tableAbstractOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(item.Key);
				os.Marshal(item.Value);
				tableAbstractOffsetInfo.m_dwSize = os.Size() - tableAbstractOffsetInfo.m_dwOffset;
				tableAbstract.m_oMapKey2OffsetInfo[item.Key] = tableAbstractOffsetInfo;
			}
			
			{
				// Layout: a length prefix, the data start offset, then a key, offset and size for
				// each key, followed by the data. Both leading values are written as zero
				// placeholders and filled in once the index is complete.
				COctetsStream osAbstract = new COctetsStream();
				uint dwPos = 0;
				osAbstract.Marshal(dwPos);
				uint dwBeginOffset = osAbstract.Size();
				
				osAbstract.Marshal(dwPos);
				foreach (KeyValuePair<uint, TableAbstractOffsetInfo> item in tableAbstract.m_oMapKey2OffsetInfo)
				{
					osAbstract.Marshal(item.Key);
					osAbstract.Marshal(item.Value.m_dwOffset);
					osAbstract.Marshal(item.Value.m_dwSize);
				}
				// The prefix gets the length of what follows it, and the data offset gets the full
				// header size. With two keys and 4-byte uints, that is 4 + 2 × 12 = 28 and 32, so
				// the data starts at byte 32.
				osAbstract.Set(dwBeginOffset - 4, osAbstract.Size() - dwBeginOffset);
				osAbstract.Set(dwBeginOffset, osAbstract.Size());
				osAbstract.PushBack(os.Data(), os.Size());

				fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(osAbstract.Data(), 0, (int)osAbstract.Size());
				fs.Flush();
				fs.Close();
			}
		}
		return true;
	}
	
	/// <summary>
	/// 根据key获取GuildWarKillRankRewardCfg
	/// </summary>
	/// <param name="key">主键</param>
	/// <returns>GuildWarKillRankRewardCfg</returns>
	public GuildWarKillRankRewardCfg GetGuildWarKillRankRewardCfg(uint key)
	{
		// Returns the cached record if there is one. In index mode with a binary source, it loads
		// only the index and then the single record; otherwise it loads the whole table. A key
		// missing from the index returns null without reading any record.
		GuildWarKillRankRewardCfg pGuildWarKillRankRewardCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pGuildWarKillRankRewardCfg))
		{
			if (pGuildWarKillRankRewardCfg != null)
			{
				return pGuildWarKillRankRewardCfg;
			}
		}
		if (HasTableAbstract && m_bIsTabFile == false)
		{
			// 读表摘要
			if (!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo tableAbstractOffsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tableAbstractOffsetInfo))
			{
				return null;
			}
			// 读单条
			_ReadLoadByKey(m_strRealFileName, key);
		}
		else
		{
			// 全读
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return null;
				}
			}
		}
		// 这里直接读缓存（若不是table摘要的形式，总是能读到缓存，哪怕是空，上面的RealLoad已经做过了）
		pGuildWarKillRankRewardCfg = null;
		m_oMapCfg.TryGetValue(key, out pGuildWarKillRankRewardCfg);
		return pGuildWarKillRankRewardCfg;
	}
	/// <summary>
	/// Cache lookup only, which never triggers loading; the tab-file parser uses it to detect
	/// repeated keys.
	/// </summary>
	private GuildWarKillRankRewardCfg _GetGuildWarKillRankRewardCfg(uint key)
	{
		GuildWarKillRankRewardCfg pGuildWarKillRankRewardCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pGuildWarKillRankRewardCfg))
		{
			return null;
		}
		return pGuildWarKillRankRewardCfg;
	}
	/// <summary>
	/// Forces a full load, so in index mode this reads every record.
	/// </summary>
	public SortedDictionary<uint, GuildWarKillRankRewardCfg> GetAllGuildWarKillRankRewardCfg()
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
	/// In index mode with a binary source, the count comes from the index without loading any
	/// record; otherwise the full table is loaded first.
	/// </summary>
	public uint GetCount()
	{
		if (HasTableAbstract == false || m_bIsTabFile)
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
		// 读表摘要
		if (!_LoadTableAbstract())
		{
			return 0;
		}
		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
	/// Reads one record through the stream left open by the index read, at the data start plus the
	/// record's offset and for exactly its stored size. The stored key is unmarshalled over oKey
	/// before the record.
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
		TableAbstractOffsetInfo tableAbstractOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out tableAbstractOffsetInfo))
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(tableAbstractOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + tableAbstractOffsetInfo.m_dwOffset),
				os.Data(), 0, (int)tableAbstractOffsetInfo.m_dwSize) != (int)tableAbstractOffsetInfo.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			GuildWarKillRankRewardCfg pGuildWarKillRankRewardCfg = new GuildWarKillRankRewardCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(pGuildWarKillRankRewardCfg);
			m_oMapCfg.Add(oKey, pGuildWarKillRankRewardCfg);
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Reads the first 4 bytes as the header length, then that many bytes from offset 4: the data
	/// start offset, followed by key, offset and size triples until the buffer ends.
	/// m_oTableAbstract is set only after the whole index has been parsed, so a failure leaves it
	/// null and a later call tries again.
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
			UInt32 dwPos = 0;
			GuildWarKillRankRewardTableAbstract tableAbstract = new GuildWarKillRankRewardTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			UInt32 dwBeginOffsetPos = 0;
			os.UnMarshal(ref dwBeginOffsetPos);
			os.Clear();
			os.Resize(dwBeginOffsetPos);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPos + 4, os.Data(), 0, (int)dwBeginOffsetPos)
				!= dwBeginOffsetPos)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				uint oKey = 0;
				TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref oKey);
				os.UnMarshal(ref tableAbstractOffsetInfo.m_dwOffset);
				os.UnMarshal(ref tableAbstractOffsetInfo.m_dwSize);
				tableAbstract.m_oMapKey2OffsetInfo.Add(oKey, tableAbstractOffsetInfo);
			}
			m_oTableAbstract = tableAbstract;
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildWarKillRankRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Releases the stream kept for single-record reads through the same file reader that opened
	/// it.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	
	public GuildWarKillRankRewardTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
