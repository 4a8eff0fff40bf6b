/*
 * Loads first-charge reward entries keyed by a uint charge amount, either from a tab-separated
 * text table or from a binary octets file, and can turn a loaded text table into that binary file.
 * Loading is lazy: Load only records its inputs unless asked to load at once, and each getter
 * triggers a load on first use. When the static HasTableAbstract flag is set, binary files start
 * with an index of key, offset and size, so single entries can be read on demand from a file
 * stream kept open until UnInit. Every read and write goes through the table manager's shared
 * COctetsStream, which is cleared before each use. When a file name fails to load, one retry uses
 * a name with "_" plus the manager's suffix inserted before the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class FirstChargeRewardTable
{
	/// <summary>
	/// Header of an indexed binary file: where the record data begins and, for each key, the
	/// record's offset (counted from that data start) and byte length.
	/// </summary>
	public class FirstChargeRewardTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	};

	/// <summary>
	/// Entries loaded so far, keyed by charge amount; in index mode it fills one key at a time.
	/// </summary>
	private SortedDictionary<uint, FirstChargeReward> m_oMapCfg = new SortedDictionary<uint, FirstChargeReward>();

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table has been loaded; later load calls return true at once, whatever
    /// file name they are given.
    /// </summary>
    private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and left open so that _ReadLoadByKey can seek into it
	/// later; UnInit closes it.
	/// </summary>
	private FileStream m_oFileStream = null;
	private FirstChargeRewardTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Static, so one setting applies to every instance and decides both how binary files are read
	/// and how CreateOctetsFile writes them.
	/// </summary>
	public static bool HasTableAbstract = false;
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		// If the name ends in ".bytes", the suffix goes before the previous dot. With suffix X:
		// "a.txt.bytes" becomes "a_X.txt.bytes", "a.txt" becomes "a_X.txt" and "a" becomes "a_X".
		int postStartIndex = m_strFileName.LastIndexOf('.');
		if(postStartIndex >= 0)
		{
			if(m_strFileName.Substring(postStartIndex+1) == "bytes")
			{
				int postStartIndex2 = m_strFileName.Substring(0, postStartIndex).LastIndexOf('.');
				if (postStartIndex2 >= 0)
				{
					postStartIndex = postStartIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, postStartIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(postStartIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false; 
	}

    /// <summary>
    /// Builds the same fallback name as _LoadTableAbstract, but loads every entry rather than only
    /// the index.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = "";
        int postStartIndex = m_strFileName.LastIndexOf('.');
        if (postStartIndex >= 0)
        {
            if (m_strFileName.Substring(postStartIndex + 1) == "bytes")
            {
                int postStartIndex2 = m_strFileName.Substring(0, postStartIndex).LastIndexOf('.');
                if (postStartIndex2 >= 0)
                {
                    postStartIndex = postStartIndex2;
                }
            }
            strFileName = m_strFileName.Substring(0, postStartIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(postStartIndex);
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
        // Reports nothing until an index has been read.
        if(m_oTableAbstract == null)
            return;
		if(HasTableAbstract)
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		else
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }
  
	public bool _RealLoad(string strFileName)
	{
        if (m_bRealLoad)
			return true;

        if (strFileName == "")
            return false;
		
		if(!m_bIsTabFile)
		{
			if(!HasTableAbstract)
			{
				// No index: the whole file is one marshalled map and is unmarshalled in a single
				// pass.
				COctetsStream cos = m_oTableMgr.os;
				cos.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, cos))
					return false;
				try
				{
					cos.UnMarshal(m_oMapCfg); 
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
                try
                {
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream cos = m_oTableMgr.os;
                    cos.Clear();
                    // The data section runs from the header's begin offset to the end of the file.
                    uint dwRealDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    cos.Clear();
                    cos.Resize(dwRealDataSize);
                    long lRealRead = m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, cos.Data(), 0, (int)dwRealDataSize);
                    if (lRealRead != dwRealDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    // Records are key/value pairs packed back to back. A key already in the map,
                    // for example one fetched earlier through _ReadLoadByKey, keeps its existing
                    // entry.
                    while (!cos.eos())
                    {
                        uint key = 0;
                        FirstChargeReward cfg = new FirstChargeReward();
                        cos.UnMarshal(ref key);
                        cos.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(key))
                            m_oMapCfg.Add(key, cfg);
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
			}
			if(m_oFileStream != null)
				m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
		}

        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            return false;
        }
        TxtTabFile file = new TxtTabFile(false);
        if (!file.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        // Tracks the key of the previous row, so that rows with an empty or repeated ChargeFen are
        // folded into the entry above them.
        uint LastChargeFen = 0;
		for(int i=0; i<file.GetRowCount(); i++)
        {
            // empty line break
            string strChargeFen;
            file.GetUtf16StringWithoutEmpty(i, "ChargeFen", "", out strChargeFen);
            uint dwChargeFen = 0;
            file.GetUInt32(i, "ChargeFen", 0, out dwChargeFen);
            // An empty key in the first row counts as an empty table and still succeeds.
            if(strChargeFen == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }
            FirstChargeReward cfg = null;
            // A new entry starts on the first row, or on a row whose key is non-empty and differs
            // from the previous row's key. A key that was already used and then comes back after
            // other keys fails the load. The logged line number is the row index plus 3.
            if ((strChargeFen != "" && LastChargeFen != dwChargeFen) || (i == 0))
            {
                cfg = _GetFirstChargeReward(dwChargeFen);
                if ((null != cfg))
                {
                    CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwChargeFen);
                    return false;
                }
                cfg = new FirstChargeReward();
                cfg.m_dwChargeFen = dwChargeFen;
                file.GetUInt32(i, "RewardYuanBao", 0, out cfg.m_dwRewardYuanBao);
                file.GetUInt32(i, "NormalRewardYuanBao", 0, out cfg.m_dwNormalRewardYuanBao);
                m_oMapCfg[cfg.m_dwChargeFen] = cfg;
            }
            else
            {
                // Continuation rows read no columns of their own; they only carry the previous key
                // forward.
                dwChargeFen = LastChargeFen;
            }
            cfg = _GetFirstChargeReward(dwChargeFen);
            LastChargeFen = cfg.m_dwChargeFen;    
        }
        m_bRealLoad = true;
        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false nothing is read here; the getters load on first use.
        return (bRealLoad == true) ? RealLoad() : true;
    }

    /// <summary>
    /// Only a table loaded from a text file can be written out. The output goes to the file name
    /// that actually loaded, with ".bytes" appended.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
            return false;

        if(!HasTableAbstract)
        {
            COctetsStream cos = m_oTableMgr.os;
            cos.Clear();
            cos.Marshal(m_oMapCfg);  
            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(cos.Data(), 0, (int)cos.Size());
            file.Flush();
            file.Close();
		}
		else
		{
			FirstChargeRewardTableAbstract oTableAbstract = new FirstChargeRewardTableAbstract();

			COctetsStream cos = m_oTableMgr.os;
			cos.Clear();
			FileStream file = null;

			// Each record's offset is its position within the data buffer, not within the final
			// file; readers add m_dwBeginDataOffset to it.
			foreach(KeyValuePair<uint, FirstChargeReward> kvp in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = cos.Size();
				cos.Marshal(kvp.Key);
				cos.Marshal(kvp.Value);
				oOffsetInfo.m_dwSize = cos.Size() - oOffsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oOffsetInfo;

			}
			// Header layout: a header-length uint, then the data start offset, then
			// key/offset/size for each entry. Both leading fields are written as placeholders and
			// filled in afterwards.
			COctetsStream cosTotal = new COctetsStream();

			uint dwPlaceholder = 0;
			cosTotal.Marshal(dwPlaceholder);
			uint dwStartIndex = cosTotal.Size();

			cosTotal.Marshal(dwPlaceholder);
			foreach(KeyValuePair<uint, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)
			{
                cosTotal.Marshal(kvp.Key);
				cosTotal.Marshal(kvp.Value.m_dwOffset);
				cosTotal.Marshal(kvp.Value.m_dwSize);
			}

			// The first field holds the number of header bytes that follow it, and the second
			// holds the absolute data start. With 4-byte uints and two entries: 4 + 2×12 = 28
			// bytes follow the first field, so the data starts at 32.
			cosTotal.Set(dwStartIndex - 4, cosTotal.Size() - dwStartIndex); // set header size
			cosTotal.Set(dwStartIndex, cosTotal.Size());

			cosTotal.PushBack(cos.Data(), cos.Size());
			file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			file.Write(cosTotal.Data(), 0, (int)cosTotal.Size());
			file.Flush();
			file.Close();
		}
               
        return true;
    }
	static FirstChargeRewardTable()
    {
    }
    
    public FirstChargeReward GetFirstChargeReward(uint key)
    {
        FirstChargeReward cfg = null;
        bool bExists=m_oMapCfg.TryGetValue(key, out cfg);
        if (bExists && null != cfg)
        {
            return cfg;
        }

        // A cache miss loads the whole table, unless the source is an indexed binary file. In that
        // case only the index and the one record are read, and a key missing from the index
        // returns null without any read.
        if(!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
			if(!_LoadTableAbstract())
				return null;
			TableAbstractOffsetInfo oOffsetInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
				return null;
			_ReadLoadByKey(m_strRealFileName, key);
		}
		cfg = null;

        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    /// <summary>
    /// Looks only in memory and never triggers a load.
    /// </summary>
    private FirstChargeReward _GetFirstChargeReward(uint key)
    {
        FirstChargeReward cfg = null;
        bool bExists = m_oMapCfg.TryGetValue(key, out cfg);
        if (!bExists)
        {
            return null;
        }

        return cfg;
    }

    /// <summary>
    /// In index mode this also loads every record, because it goes through RealLoad.
    /// </summary>
    public SortedDictionary<uint, FirstChargeReward> GetAllFirstChargeReward()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In index mode the count comes from the index, so no records are loaded.
    /// </summary>
    public uint GetCount()
    {
        if(!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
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
	/// Reads exactly one record's bytes at data start plus offset. The record holds its own key in
	/// front of the value, so the key is unmarshalled first.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, uint oKey)
	{
		if(m_oTableAbstract == null)
			return false;
		if(m_oMapCfg.ContainsKey(oKey))
			return true;
		TableAbstractOffsetInfo oOffsetInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
			return false;
		try
		{
			COctetsStream cos = m_oTableMgr.os;
			cos.Clear();
			cos.Resize(oOffsetInfo.m_dwSize);
			long lRealRead = m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), cos.Data(), 0, (int)oOffsetInfo.m_dwSize);
			if(lRealRead != oOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			FirstChargeReward cfg = new FirstChargeReward();
			cos.UnMarshal(ref oKey);
			cos.UnMarshal(cfg);

			m_oMapCfg.Add(oKey, cfg);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false without reading when index mode is off or the source is a text file, which
	/// makes callers use their full-load path instead. A successful load is cached, so later calls
	/// return true at once.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
			return true;
		if(!HasTableAbstract)
			return false;
		if(m_bIsTabFile)
			return false;
		if(strFilePath == "")
			return false;

		try
		{
			COctetsStream cos = m_oTableMgr.os;
			cos.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);

			if(m_oFileStream == null)
				return false;

			uint dwCheckPos = 0;
			FirstChargeRewardTableAbstract oTableAbstract = new FirstChargeRewardTableAbstract();

			cos.Clear();
			cos.Resize(4);

			// The first 4 bytes give the length of the rest of the header. That many bytes are
			// then read from offset 4, and the index entries run until the buffer is used up.
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwCheckPos, cos.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint dwTime = 0;
			cos.UnMarshal(ref dwTime);

			cos.Clear();
			cos.Resize(dwTime);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwCheckPos + 4, cos.Data(), 0, (int)dwTime) != dwTime)
			{
				CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			cos.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

			while(!cos.eos())
			{
				uint dwKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				cos.UnMarshal(ref dwKey);
				cos.UnMarshal(ref oOffsetInfo.m_dwOffset);
				cos.UnMarshal(ref oOffsetInfo.m_dwSize);
				// Add throws on a repeated key; the catch below turns that into a logged failure.
				oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oOffsetInfo);
			}
			m_oTableAbstract = oTableAbstract;

		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Releases the stream kept open for per-key reads; call this when the table is no longer used.
	/// </summary>
	public void UnInit()
	{
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public FirstChargeRewardTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
}
