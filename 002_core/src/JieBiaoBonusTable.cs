/*
 * Holds a byte-keyed table of JieBiaoBonus rows read either from a tab-separated text file or from
 * a binary octets file, and can write the binary form from the text form. Load only records the
 * manager, reader and file name; data is read by RealLoad, or on first use through the getters.
 * Each read tries the given file name first and then a variant with the manager's suffix inserted,
 * and remembers whichever worked as the real file name. When the static HasTableAbstract is set,
 * binary files begin with an index of key to offset and size, so single rows can be read on demand
 * through a file stream kept open until UnInit.
 */
using System;
using System.IO;
using System.Text;
using OBBENOR;
using System.Collections.Generic;

public class JieBiaoBonusTable 
{
    private CTableMgr							m_oTableMgr;
    private string								m_strFileName;	// 基本文件名，如Item.txt, Item.octets, Item.bytes
    private string								m_strRealFileName;		// 实际文件名，如Item.txt, Item.octets, Item_Simple.bytes
    private bool								m_bRealLoad;		//是否已经真正加载
    private bool								m_bIsTabFile;
    /// <summary>
    /// Rows by ID; in indexed mode it holds only the rows decoded so far, so its Count can be below
    /// the index count.
    /// </summary>
    private SortedDictionary<byte, JieBiaoBonus>	m_oMapCfg = new SortedDictionary<byte, JieBiaoBonus>();

    private IFileReader                         m_pFileReader;

    /// <summary>
    /// Opened by _RealLoadTableAbstract and used by later per-key reads; UnInit closes it through
    /// the reader.
    /// </summary>
    FileStream                                  m_oFileStream = null;

    private JieBiaoBonusTableAbstract          m_oTableAbstract;

    /// <summary>
    /// Static, so it switches the binary layout and lookup strategy for every instance at once.
    /// </summary>
    public static bool                          HasTableAbstract; //是否有摘要

    /// <summary>
    /// Loads only the binary index, with the same two-name fallback as RealLoad; on success the
    /// name that worked becomes the real file name used by per-key reads.
    /// </summary>
    private bool _LoadTableAbstract()//载入表格摘要信息
    {
		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// The suffix goes before the extension, and for .bytes before the previous extension too:
		// with suffix Simple, Item.txt.bytes becomes Item_Simple.txt.bytes, Item.bytes becomes
		// Item_Simple.bytes, and Item becomes Item_Simple.
		string strFileName = "";
		int nPosIndex = m_strFileName.LastIndexOf('.');
		if(nPosIndex >= 0)
		{
			if(m_strFileName.Substring(nPosIndex +1) == "bytes")		//bytes文件
			{
				int nPosIndex2 = m_strFileName.Substring(0, nPosIndex).LastIndexOf('.');
				if(nPosIndex2 >= 0)
				{
					nPosIndex = nPosIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, nPosIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosIndex);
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

	public bool RealLoad()
	{
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = "";
		int nPosIndex = m_strFileName.LastIndexOf('.');
		if(nPosIndex >= 0)
		{
			if(m_strFileName.Substring(nPosIndex +1) == "bytes")		//bytes文件
			{
				int nPosIndex2 = m_strFileName.Substring(0, nPosIndex).LastIndexOf('.');
				if(nPosIndex2 >= 0)
				{
					nPosIndex = nPosIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, nPosIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Appends one line only once an index has been loaded; Total is the indexed row count and
	/// Loaded the rows decoded so far.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
        }
	}

	/// <summary>
	/// Returns true at once after any earlier success, so a second name or a later call never
	/// reloads.
	/// </summary>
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
				// The manager's stream is cleared before use, so whatever it held before is
				// discarded.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if(m_pFileReader.ReadOctetsFile(strFileName, os) == false)
					return false;
				try
				{
					os.UnMarshal(m_oMapCfg);
				}
				catch(Exception)
				{
                    CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
                    if (!_RealLoadTableAbstract(strFileName))
						return false;

                    COctetsStream oStream = m_oTableMgr.os;
					oStream.Clear();

					// Everything after the index is read in one pass; each record is a key
					// followed by its value, and when a key repeats the first record is kept.
					uint dwReadLength = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					oStream.Clear();
					oStream.Resize(dwReadLength);

					if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oStream.Data(), 0, (int)dwReadLength) != dwReadLength)
					{
                        CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while(!oStream.eos())
					{
						Byte key = 0;
                        JieBiaoBonus value = new JieBiaoBonus();
						oStream.UnMarshal(ref key);
						oStream.UnMarshal(value);

						if(!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, value);
					}
				}
				catch(Exception)
				{
                    CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			if(m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}

		// Text path: the file must be non-empty and parse as a tab file.
		string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
            return false;
		TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

		byte btMyID = 0;

		// The ID is also read as a string so an empty cell can be told apart from 0; an empty ID
		// in the first row counts as an empty table and ends loading with success, even if more
		// rows follow.
		for(int i = 0; i < oTabFile.GetRowCount(); ++i)
		{
			string strIgnoreKey;
			oTabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strIgnoreKey);

            byte cKey = 0;
			oTabFile.Getbyte(i, "ID", 0, out cKey);
			if(strIgnoreKey == "" && i == 0)
			{
				m_bRealLoad = true;
				return true; //OK
			}
			
			JieBiaoBonus pTableCfg = null;
			
			// && binds tighter than ||: row 0 always starts a new entry, and a later row starts
			// one only when its ID is non-empty and differs from the previous row's. Rows with an
			// empty ID or the same ID as the row above add nothing; an ID that reappears after a
			// different ID is rejected as a duplicate.
			if (strIgnoreKey != "" && btMyID != cKey || i == 0)
			{
				if(_GetJieBiaoBonus(cKey) != null)
				{
                    CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, cKey);
					return false;
				}

				pTableCfg = new JieBiaoBonus();
				pTableCfg.m_btID = cKey;

				oTabFile.GetInt32(i, "MinFightingDelta", 0, out pTableCfg.m_nMinFightingDelta);
				oTabFile.GetInt32(i, "MaxFightingDelta", 0, out pTableCfg.m_nMaxFightingDelta);
				oTabFile.GetInt32(i, "MinGoldFloat", 0, out pTableCfg.m_nMinGoldFloat);
				oTabFile.GetInt32(i, "MaxGoldFloat", 0, out pTableCfg.m_nMaxGoldFloat);
				oTabFile.GetInt32(i, "MinItemFloat", 0, out pTableCfg.m_nMinItemFloat);
				oTabFile.GetInt32(i, "MaxItemFloat", 0, out pTableCfg.m_nMaxItemFloat);
				m_oMapCfg[pTableCfg.m_btID] = pTableCfg;			
			}
			else
			{
				cKey = btMyID;
			}
			// Both branches leave cKey naming an existing entry, so the lookup is non-null and its
			// ID becomes the value the next row is compared against.
			pTableCfg = _GetJieBiaoBonus(cKey);
			btMyID = pTableCfg.m_btID;
		}

		m_bRealLoad = true;
		return true; //OK   
	}

	/// <summary>
	/// bRealLoad false defers all reading to the first getter call.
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
    /// Only converts text tables: it loads the table if needed and writes the binary form to the
    /// real file name plus .bytes, so Item.txt yields Item.txt.bytes.
    /// </summary>
    public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
		{
			return false;
		}

		if(!m_bRealLoad)
		{
			if(!RealLoad())
				return false;
		}

		if(!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			// Without an index the whole map is marshalled as one block, which _RealLoad reads
			// back with a single UnMarshal.
			os.Marshal(m_oMapCfg);

			FileStream oFileSteam = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileSteam.Write(os.Data(), 0, (int)(os.Size()));
			oFileSteam.Flush();
			oFileSteam.Close();
		}
		else
		{
			JieBiaoBonusTable.JieBiaoBonusTableAbstract	pTableAbstract = new JieBiaoBonusTable.JieBiaoBonusTableAbstract();

			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream oFileStream = null;
			// Each offset is relative to the start of the data block, not the file, and each size
			// covers the key plus the value.
			foreach(KeyValuePair<byte, JieBiaoBonus> pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo	oOffsetInfo = new TableAbstractOffsetInfo();
				oOffsetInfo.m_dwOffset = os.Size();

				//Key
				os.Marshal(pair.Key);

				//Value
				os.Marshal(pair.Value);

				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
				pTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
			}

			//写入文件
			{
				// Header layout: a uint with the header length after itself, a uint with the data
				// start, then key, offset and size for each row in key order.
				COctetsStream os2 = new COctetsStream();

				uint dwTempOffset = 0;
				os2.Marshal(dwTempOffset); //摘要长度

				uint dwTempOffset2 = os2.Size();
				os2.Marshal(dwTempOffset); //数据起始位置

				foreach(KeyValuePair<byte, TableAbstractOffsetInfo> pair in pTableAbstract.m_oMapKey2OffsetInfo)
				{
					//Key
					os2.Marshal(pair.Key);

					//Value
					os2.Marshal(pair.Value.m_dwOffset);
					os2.Marshal(pair.Value.m_dwSize);
				}

				// Back-fills both placeholders: the first gets the byte count after it, which
				// _RealLoadTableAbstract reads starting at offset 4; the second gets the full
				// header size, which is where the appended data begins.
				os2.Set(dwTempOffset2 - 4, os2.Size() - dwTempOffset2);
				os2.Set(dwTempOffset2, os2.Size()); //BeginData
				os2.PushBack(os.Data(), os.Size());

				oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				oFileStream.Write(os2.Data(), 0, (int)(os2.Size()));
				oFileStream.Flush();
				oFileStream.Close();
			}
		}

        return true;
    }

	public JieBiaoBonus GetJieBiaoBonus(byte key)
    {
		JieBiaoBonus pCfg = null;
		if(m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			return pCfg;
		}

		// Text tables and unindexed binaries can only be loaded whole; indexed binaries load the
		// index and then just the requested record.
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
					return null;
			}
		}
		else
		{
			if(!_LoadTableAbstract())
				return null;

			TableAbstractOffsetInfo pOffsetInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo))
			{
				return null;
			}
			// Its result is not checked; the map lookup below yields null when the record was not
			// added.
			_ReadLoadByKey(m_strRealFileName, key);
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
    }

	/// <summary>
	/// Map-only lookup that never triggers a load; the text parser uses it to detect duplicate IDs.
	/// </summary>
	private JieBiaoBonus _GetJieBiaoBonus(byte key)
	{
		JieBiaoBonus pCfg = null;
		if(!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}

		return pCfg;
	}

	/// <summary>
	/// Forces a full load; in indexed mode this decodes every record through _RealLoad.
	/// </summary>
	public SortedDictionary<byte, JieBiaoBonus> GetAllJieBiaoBonus()
	{
		if(!m_bRealLoad)
		{
			if(!RealLoad())
				return null;
		}
		return m_oMapCfg;
	}

    /// <summary>
    /// For indexed binaries the count comes from the index alone, without decoding any rows.
    /// </summary>
    public uint GetCount()
    {
		if(!HasTableAbstract || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
					return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if(!_LoadTableAbstract())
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

	//根据Key加载
	private bool _ReadLoadByKey(string strFilePath, byte oKey)
	{
		if(m_oTableAbstract == null)
			return false;

		if(m_oMapCfg.ContainsKey(oKey))
			return true;

		TableAbstractOffsetInfo pOffsetInfo = null;
		if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pOffsetInfo))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Resize(pOffsetInfo.m_dwSize);

			if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pOffsetInfo.m_dwOffset), os.Data(), 0, (int)pOffsetInfo.m_dwSize) != pOffsetInfo.m_dwSize)
			{
                CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}

            JieBiaoBonus value = new JieBiaoBonus();
			os.UnMarshal(ref oKey);
			os.UnMarshal(value);

			// Add throws on a key already present, which the catch turns into a logged false.
			m_oMapCfg.Add(oKey, value);
		}
		catch(Exception)
		{
            CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Any index already loaded returns true whatever name is passed; with indexing off or for text
	/// files it returns false.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}

		if(!HasTableAbstract)
			return false;

		if(m_bIsTabFile)
		{
			return false;
		}
		if (strFilePath == "")
            return false;

		try
		{
			COctetsStream oStream = m_oTableMgr.os;
			oStream.Clear();

			// The stream stays in m_oFileStream for later per-key reads.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if(m_oFileStream == null)
				return false;

			uint dwReadOffset = 0;

			JieBiaoBonusTable.JieBiaoBonusTableAbstract	pTableAbstract = new JieBiaoBonusTable.JieBiaoBonusTableAbstract();

			oStream.Clear();
			// First reads 4 bytes as the header length L, then L bytes from offset 4: the data
			// start followed by index entries until the buffer ends.
			oStream.Resize(4);
			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwReadOffset, oStream.Data(), 0, 4) != 4)
			{
                CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint dwReadOffset2 = 0;
			oStream.UnMarshal(ref dwReadOffset2);

			oStream.Clear();
			oStream.Resize(dwReadOffset2);

			if(m_pFileReader.ReadFile(m_oFileStream, (int)dwReadOffset + 4, oStream.Data(), 0, (int)dwReadOffset2) != dwReadOffset2)
			{
                CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			oStream.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);

			while(!oStream.eos())
			{
				Byte cKey = 0;
				TableAbstractOffsetInfo	oOffsetInfo = new TableAbstractOffsetInfo();

				oStream.UnMarshal(ref cKey);
				oStream.UnMarshal(ref oOffsetInfo.m_dwOffset);
				oStream.UnMarshal(ref oOffsetInfo.m_dwSize);

				// Add throws on a repeated key, which the catch reports as a failed load.
				pTableAbstract.m_oMapKey2OffsetInfo.Add(cKey, oOffsetInfo);
			}

			// Assigned only after the whole index parsed, so a failure leaves no partial index and
			// the next call retries.
			m_oTableAbstract = pTableAbstract;
		}
		catch(Exception)
		{
            CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	public void UnInit()
	{
		// Safe to call repeatedly; the field is nulled after closing.
		if(m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

    public JieBiaoBonusTable.JieBiaoBonusTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Maps each row key to where its record sits in the data block, plus where that block starts
    /// in the file.
    /// </summary>
    public class JieBiaoBonusTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    };
}
