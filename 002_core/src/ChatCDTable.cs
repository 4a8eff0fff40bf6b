/*
 * Loads a table of chat cooldown settings keyed by a byte VIP level and keeps them in a sorted
 * map. The source is either a tab-separated text file or a binary file, and the table can write
 * its binary form back out. In binary mode with the static HasTableAbstract flag set, a header
 * that maps each key to an offset and size is read first, and records are then read one at a time
 * from a file stream that stays open. Load stores the settings and can load at once; otherwise the
 * getters load on first use, first trying the given name and then a suffixed one. Binary reads and
 * writes share the table manager's octet buffer, which is cleared before each use, and UnInit
 * closes the kept stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class ChatCDTable
{


	/// <summary>
	/// Loaded configs keyed by VIP level. Text and whole-map modes fill it completely, while header
	/// mode fills it one key at a time as keys are requested.
	/// </summary>
	private SortedDictionary<byte,ChatCDCfg> m_oMapCfg = new SortedDictionary<byte,ChatCDCfg>();
	private CTableMgr           m_oTableMgr;
	private string              m_strFileName;
	private string              m_strRealFileName;
	/// <summary>
	/// Set after a full load succeeds, so later _RealLoad calls return true without touching the
	/// file.
	/// </summary>
	private bool                m_bRealLoad;
	private bool                m_bIsTabFile;
	private OBBENOR.IFileReader  m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it later.
	/// </summary>
	private FileStream          m_oFileStream;
	/// <summary>
	/// Null until a header has been parsed; once it is set, _RealLoadTableAbstract returns at once.
	/// </summary>
	private ChatCDTableAbstract  m_oTableAbstract;
	/// <summary>
	/// Static, so it switches the binary layout for every instance at once.
	/// </summary>
	static public bool HasTableAbstract = false;


    /// <summary>
    /// Tries the configured name first, then a suffixed one. For "chat.txt.bytes" with suffix "cn",
    /// the trailing "bytes" moves the cut to the earlier dot, giving "chat_cn.txt.bytes"; a name
    /// with no dot such as "chat" becomes "chat_cn".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string AbstractFileName = "";
        int nLen = m_strFileName.LastIndexOf('.');
        if (nLen >= 0)
        {
            if (m_strFileName.Substring(nLen + 1) == "bytes")
            {
                // Steps back over a double extension so the suffix goes before ".txt.bytes" rather
                // than before ".bytes".
                int nLenBytes = m_strFileName.Substring(0, nLen).LastIndexOf('.');
                if (nLenBytes >= 0)
                {
                    nLen = nLenBytes;
                }
            }
            AbstractFileName = m_strFileName.Substring(0, nLen) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLen);
        }
        else
        {
            AbstractFileName = m_strFileName+ "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(AbstractFileName))
        {
            m_strRealFileName = AbstractFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same name fallback as _LoadTableAbstract. m_strRealFileName records the name that
    /// worked, and CreateOctetsFile writes next to that name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int nLen = m_strFileName.LastIndexOf('.');
        if (nLen >= 0)
        {
            if (m_strFileName.Substring(nLen + 1) == "bytes")
            {
                int nLenBytes = m_strFileName.Substring(0, nLen).LastIndexOf('.');
                if (nLenBytes >= 0)
                {
                    nLen = nLenBytes;
                }
            }
            strFileName = m_strFileName.Substring(0, nLen) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLen);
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
    /// Appends nothing while no header has been loaded. With a header, it reports both the total
    /// number of keys and how many have been read so far.
    /// </summary>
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
	/// Returns true at once if a full load already happened, so the fallback in RealLoad stops at
	/// the first name that loaded.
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
				// Shared buffer; clearing it drops whatever the previous read left in it.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
				try
				{
					// Reads the whole-map format that CreateOctetsFile writes when no header is
					// used.
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ChatCDTable::Load, Load file '{0}' fail, UnMarshal Error", new object[]{ strFileName });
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

					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// The data region runs from the header's begin offset to the end of the file;
					// for a 100-byte file beginning at 28, 72 bytes are read.
					uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(dwDataSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != (int)dwDataSize)
					{
						CLogProcessor.Instance().LOG_CRI("ChatCDTableRoleTable::_RealLoad, Load file '{0}' fail", new object[]{ strFileName });
						return false;
					}
					// Reads key/record pairs in sequence. Keys already read by a per-key lookup
					// are kept, and on a duplicate the first entry wins.
					while (!os.eos())
					{
						byte Key = 0;
						ChatCDCfg pCfg = new ChatCDCfg();
						os.UnMarshal(ref Key);
						os.UnMarshal(pCfg);
						if (!m_oMapCfg.ContainsKey(Key))
						{
							m_oMapCfg.Add(Key, pCfg);
						}
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ChatCDTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[]{ strFileName });
					return false;
				}
			}
			// Every record is now in memory, so the stream kept for per-key reads is no longer
			// needed.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}
		string tabContent = m_pFileReader.ReadFile(strFileName);
		if (tabContent == null || tabContent.Equals(string.Empty))
		{
			return false;
		}
		OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
		if (!oTxtTabFile.LoadContent(tabContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[]{ strFileName });
			return false;
		}
		// Holds the VIP level of the config built from the previous row. Rows whose VipLevel cell
		// is empty, or the same as that level, are merged into it instead of adding a new entry.
		byte MergyKey = 0;
		for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
		{
			string Temp;
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "VipLevel", "", out Temp);
			byte VipLevel = 0;
			oTxtTabFile.Getbyte(i, "VipLevel", 0, out VipLevel);
			// An empty VipLevel cell on the first row means the table has no entries, and it still
			// counts as loaded.
			if (Temp == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}

			ChatCDCfg pCfg = null;
			// Example: VipLevel cells 0, 1, "", 2 give three configs, with the empty row folded
			// into 1. Repeating a level in adjacent rows also merges, but a level that comes back
			// later, as in 1, 2, 1, fails as a duplicate.
			if ((Temp != "" && MergyKey != VipLevel) || i == 0)
			{
				if (_GetChatCDCfg(VipLevel) != null)
				{
					CLogProcessor.Instance().LOG_CRI("ChatCDTable::Load, Error in line {0}, Key '{1}' already exists!", new object[]{ i + 3, VipLevel });
					return false;
				}
				pCfg = new ChatCDCfg();
				pCfg.m_btVipLevel = VipLevel;
				oTxtTabFile.GetUInt32(i, "ChatCD", 0, out pCfg.m_dwChatCD);
				oTxtTabFile.GetUInt32(i, "AllServerChatCD", 0, out pCfg.m_dwAllServerChatCD);
				m_oMapCfg[pCfg.m_btVipLevel] = pCfg;
			}
			else
			{
				VipLevel = MergyKey;
			}
			// This is never null: VipLevel is either the key just inserted or MergyKey, which came
			// from an earlier insert.
			pCfg = _GetChatCDCfg(VipLevel);
			MergyKey = pCfg.m_btVipLevel;
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here, and the first getter call loads on demand. The
	/// default source is a tab file.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad && !RealLoad())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Converts a tab-loaded table to binary; it refuses when the source was already binary. The
	/// output goes to the real file name with ".bytes" appended.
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
			// Each record offset is taken relative to the start of the data region, not the start
			// of the file.
			ChatCDTableAbstract oTemp = new ChatCDTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream fs = null;
			foreach (KeyValuePair<byte, ChatCDCfg> p in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(p.Key);
				os.Marshal(p.Value);
				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
				oTemp.m_oMapKey2OffsetInfo[p.Key] = oOffsetInfo;
			}
			COctetsStream oContext = new COctetsStream();

			// Layout: a uint with the header length after itself, a uint data-begin offset, one
			// (key, offset, size) entry per record, and then the records.
			uint nNull = 0;
			oContext.Marshal(nNull);					
			uint nBeginTotal = oContext.Size();
			oContext.Marshal(nNull);					
			foreach(KeyValuePair<byte, TableAbstractOffsetInfo> p in oTemp.m_oMapKey2OffsetInfo)
			{
				oContext.Marshal(p.Key);
				oContext.Marshal(p.Value.m_dwOffset);
				oContext.Marshal(p.Value.m_dwSize);
			}			
			// Back-fills the placeholders. If the header is H bytes in total, the first field gets
			// H - 4 and the second gets H. The reader takes H - 4 as the size to read from offset
			// 4, so the data starts at H.
			oContext.Set(nBeginTotal - 4, oContext.Size() - nBeginTotal);
			oContext.Set(nBeginTotal, oContext.Size());
			oContext.PushBack(os.Data(), os.Size());			
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oContext.Data(), 0, (int)oContext.Size());
			fs.Flush();
			fs.Close();			
		}
		return true;
	}

	/// <summary>
	/// A cached entry is returned first. Otherwise text or non-header tables are loaded in full,
	/// while header mode loads the header and reads only this key's record. Unknown keys return
	/// null.
	/// </summary>
	public ChatCDCfg GetChatCDCfg(byte key)
	{
		ChatCDCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg))
		{
            if (pCfg != null)
            {
                return pCfg;
            }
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
			TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo))
			{
				return null;
			}
			// The result is ignored because the map lookup below decides what is returned.
			_ReadLoadByKey(m_strRealFileName, key);
		}

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    private ChatCDCfg _GetChatCDCfg(byte key)
    {
        ChatCDCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return pCfg;
        }
        return null;
    }

	/// <summary>
	/// Forces a full load, even in header mode, and returns the live map rather than a copy.
	/// </summary>
	public SortedDictionary<byte, ChatCDCfg> GetAllChatCDCfg()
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
	/// In header mode this counts the header's entries, so it includes keys that have not been read
	/// yet.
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
		if (!_LoadTableAbstract())
		{
			return 0;
		}
		return (uint)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
	}


	public bool HasRealLoad
	{
		get { return m_bRealLoad; }
	}

	public string  GetFileName()
    {
		return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

	/// <summary>
	/// The record's absolute file position is the header's data-begin offset plus the entry offset.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, byte oKey)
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
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != (int)oTableAbstractOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("ChatCDTable::_ReadLoadByKey, Load file '{0}' fail", new object[]{ strFilePath });
				return false;
			}

			ChatCDCfg pCfg = new ChatCDCfg();
			// The key stored in the record is read back into oKey, and that value becomes the map
			// key.
			os.UnMarshal(ref oKey);
			os.UnMarshal(pCfg);
			m_oMapCfg.Add(oKey, pCfg);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ChatCDTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[]{ strFilePath ,oKey});
			return false;
		}
		return true;
	}

	/// <summary>
	/// Applies only to binary files when HasTableAbstract is set. The stream opened here stays open
	/// for later per-key reads.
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

			uint nBegin = 0;
			ChatCDTableAbstract oTableAbstract = new ChatCDTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nBegin, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("ChatCDTable::_LoadTableAbstract4, Load file '{0}' fail", new object[]{ strFilePath });
				return false;
			}
			uint dwMarshalSize = 0;
			// The first four bytes give the length of the rest of the header, which is read next
			// starting at offset 4.
			os.UnMarshal(ref dwMarshalSize);					
			os.Clear();
			os.Resize(dwMarshalSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nBegin + 4, os.Data(), 0, (int)dwMarshalSize) != (int)dwMarshalSize)
			{
				CLogProcessor.Instance().LOG_CRI("ChatCDTable::_LoadTableAbstract5, Load file '{0}' fail", new object[]{ strFilePath });
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				byte Key = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref Key);
				os.UnMarshal(ref oOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oOffsetInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(Key, oOffsetInfo);
			}

			// Published only after the whole header has parsed, so a header that fails partway is
			// never kept.
			m_oTableAbstract = oTableAbstract;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ChatCDTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[]{ strFilePath });
			return false;
		}
		return true;
	}


	/// <summary>
	/// Releases the stream through the reader and nulls the field so a second call does nothing.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}



	public ChatCDTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}


	// <summary>
	// 缓冲表抽象
	// </summary>
	public class ChatCDTableAbstract
	{
		/// <summary>
		/// The file position where record data starts; every entry offset is counted from here.
		/// </summary>
		public uint m_dwBeginDataOffset;
		/// <summary>
		/// Sorted by key, matching the order in which CreateOctetsFile writes the entries.
		/// </summary>
		public SortedDictionary<byte,TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte,TableAbstractOffsetInfo>();
	}

}
