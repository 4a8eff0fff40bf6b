/*
 * Loads the bonus configuration table into a sorted map keyed by bonus ID, either from a
 * tab-separated text file or from a binary octets file. The static HasTableAbstract flag picks the
 * binary layout: a single marshalled map, or an indexed file whose header maps each key to a byte
 * range so rows can be read one at a time on demand. Load only records the inputs, and RealLoad or
 * the first lookup does the reading. CreateOctetsFile turns a loaded text table into either binary
 * layout. Every read and write reuses the shared m_oTableMgr.os buffer, clearing it first.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class ZhengBaBonusTable
{
	/// <summary>
	/// Cache of parsed rows keyed by bonus ID; in indexed mode it fills one key at a time as
	/// lookups arrive.
	/// </summary>
	private  System.Collections.Generic.SortedDictionary<uint, ZhengBaBonusConf>  m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, ZhengBaBonusConf>();
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName = null;
	private string m_strRealFileName = null;
	/// <summary>
	/// Set once the whole source has been parsed; after that _RealLoad returns true without reading
	/// again.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile = false;
	private IFileReader m_pFileReader = null;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single rows later;
	/// UnInit releases it.
	/// </summary>
	private FileStream m_oFileStream = null;
	private ZhengBaBonusTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Opens only the index header, first under the given name and then under the suffixed name,
	/// and remembers which one worked in m_strRealFileName.
	/// </summary>
	private bool _LoadTableAbstract() 
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strTableAbstractFileName = "";
		int index = m_strFileName.LastIndexOf('.');
		if (index >= 0)
		{
			if (m_strFileName.Substring(index + 1) == "bytes")
			{
				// A trailing ".bytes" is skipped so the suffix goes before the inner extension:
				// with suffix "tw", "a.txt.bytes" becomes "a_tw.txt.bytes", "a.txt" becomes
				// "a_tw.txt", and "a" becomes "a_tw".
				int index0 = m_strFileName.Substring(0, index).LastIndexOf('.');
				if (index0 >= 0)
				{
					index = index0;
				}
			}
			strTableAbstractFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
		}
		else
		{
			strTableAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strTableAbstractFileName))
		{
			m_strRealFileName = strTableAbstractFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full load using the same plain-then-suffixed name fallback as _LoadTableAbstract.
	/// </summary>
	public bool RealLoad() 
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strTableFileName = "";
		int index = m_strFileName.LastIndexOf('.');
		if (index >= 0)
		{
			if (m_strFileName.Substring(index + 1) == "bytes")
			{
				int index0 = m_strFileName.Substring(0, index).LastIndexOf('.');
				if (index0 >= 0)
				{
					index = index0;
				}
			}
			strTableFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
		}
		else
		{
			strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strTableFileName))
		{
			m_strRealFileName = strTableFileName;
			return true;
		}
		return false;
	}

    /// <summary>
    /// Appends one line only once an index has been read; Total is the number of keys in the index
    /// and Loaded is the number of rows cached so far.
    /// </summary>
    public  void ProfileLoaded(StringBuilder sb)
	{
		if(m_oTableAbstract == null)
		{
			return ;
		}
    	if(HasTableAbstract)
    	{
    		sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    	}
    	else
    	{
    		sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    	}
	}

	/// <summary>
	/// Parses the whole table by one of three paths: a single marshalled map, every row of an
	/// indexed binary file, or a tab text file.
	/// </summary>
	public bool _RealLoad(string strFileName) 
	{
		if(m_bRealLoad)
		{
			return true;
		}
		if(strFileName == "")
		{
			return false;
		}
		if(!m_bIsTabFile)
		{
			if(!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					if(!_RealLoadTableAbstract(strFileName))
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// Rows fill the file from the data offset to its end, so that span is read in
					// one go and then decoded as key/value pairs.
					uint nToRead = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(nToRead);
					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nToRead) != (long)(nToRead))
					{
						CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while(!os.eos())
					{
						uint Key = 0;
						ZhengBaBonusConf Value = new ZhengBaBonusConf();
						os.UnMarshal(ref Key);
						os.UnMarshal(Value);
						// Rows already cached by earlier per-key reads are kept and not replaced.
						if (!(m_oMapCfg.ContainsKey(Key)))
						{
							m_oMapCfg.Add(Key, Value);
						}
					}
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// After a full binary load every row is in memory, so the per-key stream is closed.
			if(m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		string strText = m_pFileReader.ReadFile(strFileName);
		if(strText == null || strText.Equals(string.Empty))
		{
			return false;
		}
		TxtTabFile pTabFile = new TxtTabFile(false);
		if(!pTabFile.LoadContent(strText))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		// Holds the ID of the previous record, so a row with an empty BonusID adds its item to
		// that record and does not start a new one.
		uint dwTempKey = 0;
		for(int i=0; i<pTabFile.GetRowCount(); ++i)
		{
			{
				string str = "";
				pTabFile.GetUtf16StringWithoutEmpty(i, "BonusID", "", out str);
				uint temp = 0;
				pTabFile.GetUInt32(i, "BonusID", 0, out temp);
				// An empty BonusID on the first row counts as an empty table, and the load
				// succeeds.
				if(str == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				ZhengBaBonusConf pConf = null;
				// Parsed as (ID present and different from the previous ID) or first row. For rows
				// (5, item 100×2), (blank, item 101×1), (6, …), record 5 gets two items. An ID
				// that repeats on the very next row continues the record, while one that comes
				// back after another ID is rejected as a duplicate.
				if(str != "" && dwTempKey != temp || i == 0)
				{
					if(_GetZhengBaBonusConf(temp) != null)
					{
						CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, temp);
						return false;
					}
					pConf = new ZhengBaBonusConf();
					pConf.m_dwBonusID = temp;
					pTabFile.GetUInt32(i, "MinRank", 0, out pConf.m_dwMinRank);
					pTabFile.GetUInt32(i, "MaxRank", 0, out pConf.m_dwMaxRank);
					pTabFile.GetInt32(i, "BonusGold", 0, out pConf.m_nBonusGold);
					pTabFile.GetUInt64(i, "BonusYuanbao", 0, out pConf.m_qwBonusYuanbao);
					m_oMapCfg[pConf.m_dwBonusID] = pConf;
				}
				else 
				{
					temp = dwTempKey;
				}
				pConf = _GetZhengBaBonusConf(temp);
				bool bHasVector_BonusItem = false;
				uint BonusItemID = 0;
				pTabFile.GetUtf16StringWithoutEmpty(i, "BonusItemID", "", out str);
				bHasVector_BonusItem = str != "";
				if (bHasVector_BonusItem)
				{
					pTabFile.GetUInt32(i, "BonusItemID", 0, out BonusItemID);
					ushort BonusItemCount = 0;
					pTabFile.GetUInt16(i, "BonusItemCount", 0, out BonusItemCount);
					// If a later row of the same record repeats an item ID, its count overwrites
					// the earlier one.
					pConf.m_oBonusItem[BonusItemID] = BonusItemCount;
				}
				dwTempKey = pConf.m_dwBonusID;
			}
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here; reading waits for the first lookup, count or
	/// full-load request.
	/// </summary>
	public  bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if(bRealLoad)
		{
			return RealLoad();
		}
	    return true;
	}

	/// <summary>
	/// Works only from a text source, since it has to read the rows first; it writes to the
	/// resolved file name plus ".bytes".
	/// </summary>
	public  bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
		{
			return false;
		}
		if(!m_bRealLoad && !RealLoad())
		{
			return false;
		}
		if(!HasTableAbstract)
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
			ZhengBaBonusTableAbstract pTableAbstract = new ZhengBaBonusTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream fs = null;
			foreach (var pItem in m_oMapCfg)
			{
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data region, which follows the header.
				oInfo.m_dwOffset = os.Size();
				os.Marshal(pItem.Key);
				os.Marshal(pItem.Value);
				oInfo.m_dwSize = os.Size() - oInfo.m_dwOffset;
				pTableAbstract.m_oMapKey2OffsetInfo[pItem.Key] = oInfo;
			}
			COctetsStream os0 = new COctetsStream();
			uint dwBeginDataOffset = 0;
			// Two placeholder words that are filled in below once the header size is known.
			os0.Marshal(dwBeginDataOffset);
			uint dwBeginMapOffsetInfo = os0.Size();
			os0.Marshal(dwBeginDataOffset);
			foreach (var pItem in pTableAbstract.m_oMapKey2OffsetInfo)
			{
				os0.Marshal(pItem.Key);
				os0.Marshal(pItem.Value.m_dwOffset);
				os0.Marshal(pItem.Value.m_dwSize);
			}
			// The first 4-byte word becomes the number of header bytes after it, and the second
			// becomes the total header size, which is where the data starts.
			// _RealLoadTableAbstract reads them in that order.
			os0.Set(dwBeginMapOffsetInfo - 4, os0.Size() - dwBeginMapOffsetInfo);
			os0.Set(dwBeginMapOffsetInfo, os0.Size());
			os0.PushBack(os.Data(), os.Size());
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os0.Data(), 0, (int)os0.Size());
			fs.Flush();
			fs.Close();
		}
		return true;
	}
	/// <summary>
	/// Checks the cache first. For a text or non-indexed source it falls back to a full load; for
	/// an indexed binary it opens the index and reads only this key. Returns null for a key the
	/// source does not have.
	/// </summary>
	public  ZhengBaBonusConf GetZhengBaBonusConf(uint key)
	{
		ZhengBaBonusConf pConfItem = null;
		if(m_oMapCfg.TryGetValue(key, out pConfItem) && pConfItem != null)
		{
			return pConfItem;
		}
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo pValue = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pValue))
			{
				return null;
			}
			_ReadLoadByKey(m_strRealFileName, key);
		}
		pConfItem = null;
		m_oMapCfg.TryGetValue(key, out pConfItem);
		return pConfItem;
	}
	/// <summary>
	/// Looks only in the cache and never triggers loading; the text parser uses it to spot
	/// duplicate IDs.
	/// </summary>
	private ZhengBaBonusConf _GetZhengBaBonusConf(uint key)
	{
		ZhengBaBonusConf pConfItem = null;
		if(!m_oMapCfg.TryGetValue(key, out pConfItem))
		{
			return null;
		}
		return pConfItem;
	}
	/// <summary>
	/// Forces a full load and returns the cache map itself, not a copy.
	/// </summary>
	public  System.Collections.Generic.SortedDictionary<uint, ZhengBaBonusConf>  GetAllZhengBaBonusConf()
	{
		if(!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed binary mode it counts index entries without loading any row.
	/// </summary>
	public  uint GetCount()
	{
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		else if(_LoadTableAbstract())
		{
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
		else
		{
			return 0;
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
	/// Reads the row's bytes at data offset plus row offset through the open stream, then decodes
	/// the key and value stored there. Rows that are already cached are not read again.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if(m_oTableAbstract == null)
		{
			return false;
		}
		if(m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo pValue = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pValue))
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(pValue.m_dwSize);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pValue.m_dwOffset), os.Data(), 0, (int)pValue.m_dwSize) != (long)(pValue.m_dwSize))
			{
				CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			ZhengBaBonusConf Value = new ZhengBaBonusConf();
			os.UnMarshal(ref oKey);
			os.UnMarshal(Value);
			m_oMapCfg.Add(oKey, Value);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
	return true;
	}
	/// <summary>
	/// Reads and caches the index header. Returns false in text mode or when the indexed layout is
	/// off, and on success leaves the stream open for row reads.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}
		if(!HasTableAbstract)
		{
			return false;
		}
		if(m_bIsTabFile)
		{
			return false;
		}
		if(strFilePath == "")
		{
			return false;
		}
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null)
			{
				return false;
			}
			uint nBeginOffset = 0;
			ZhengBaBonusTableAbstract oTableAbstract = new ZhengBaBonusTableAbstract();
			os.Clear();
			// The first 4 bytes give the length of the rest of the header: the data-start word
			// followed by the key/offset/size entries.
			os.Resize(4);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)nBeginOffset, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint nBeginDataOffset = 0;
			os.UnMarshal(ref nBeginDataOffset);
			os.Clear();
			os.Resize(nBeginDataOffset);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)nBeginOffset + 4, os.Data(), 0, (int)nBeginDataOffset) != (long)(nBeginDataOffset))
			{
				CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while(!os.eos())
			{
				uint Key = 0;
				TableAbstractOffsetInfo Value = new TableAbstractOffsetInfo();
				os.UnMarshal(ref Key);
				os.UnMarshal(ref Value.m_dwOffset);
				os.UnMarshal(ref Value.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(Key, Value);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	public void UnInit()
	{
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	public class ZhengBaBonusTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo>  m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
	public ZhengBaBonusTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	/// <summary>
	/// Shared by every instance of this table, so it has to be set before any load that relies on
	/// the indexed layout.
	/// </summary>
	public static bool HasTableAbstract;
}
