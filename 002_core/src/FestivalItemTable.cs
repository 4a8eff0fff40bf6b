/*
 * Loads festival item configuration records keyed by item ID and answers lookups for them, reading
 * either a tab-separated text table or a binary octets file. Load only stores the reader, file
 * name and format; parsing happens on the first RealLoad, whether called directly or triggered by
 * a getter. When the static HasTableAbstract flag is set and the source is binary, the file begins
 * with an index of key, offset and size. GetFestivalItemCfg and GetCount can then work from that
 * index, reading single records through a file stream kept open until UnInit. CreateOctetsFile
 * writes a loaded tab table out in the matching binary layout, reusing the manager's shared stream
 * buffer m_oTableMgr.os.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class FestivalItemTable
{
	/// <summary>
	/// Index read from the binary file header: m_dwBeginDataOffset is the absolute file position
	/// where record data starts, and each entry's offset is relative to that position.
	/// </summary>
	public class FestivalItemTableAbstract
	{
		public uint	m_dwBeginDataOffset = 0;
		public SortedDictionary<uint, TableAbstractOffsetInfo>	m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
	
	private CTableMgr	m_oTableMgr = null;
	private string	m_strFileName;
	private string	m_strRealFileName;
	private bool	m_bRealLoad = false;
	private bool	m_bIsTabFile;
	private OBBENOR.IFileReader	m_pFileReader = null;
	private System.IO.FileStream m_oFileStream = null;
	private SortedDictionary<uint, FestivalItemCfg>	m_oMapCfg = new SortedDictionary<uint, FestivalItemCfg>();
	private FestivalItemTableAbstract	m_oTableAbstract = null;
	
	/// <summary>
	/// Static, so it is shared by every table instance; it selects the indexed binary layout for
	/// writing, full loading and per-key loading alike.
	/// </summary>
	public static bool HasTableAbstract = false;
	
	/// <summary>
	/// Tries the configured name first, then a name with the manager suffix inserted before the
	/// extension, recording whichever succeeds in m_strRealFileName. With suffix "cn",
	/// "fest.txt.bytes" becomes "fest_cn.txt.bytes", "fest.bytes" becomes "fest_cn.bytes", and
	/// "fest" becomes "fest_cn".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strRealFileName = "";
		int nPointIndex = m_strFileName.LastIndexOf('.');
		if (nPointIndex >= 0)
		{
			if (m_strFileName.Substring(nPointIndex + 1) == "bytes")
			{
				int nPointIndex2 = m_strFileName.Substring(0, nPointIndex).LastIndexOf('.');
				if (nPointIndex2 >= 0)
				{
					nPointIndex = nPointIndex2;
				}
			}
			strRealFileName = m_strFileName.Substring(0, nPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointIndex);
		}
		else
		{
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strRealFileName) == true)
		{
			m_strRealFileName = strRealFileName;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract, but performs a full load. Once any
	/// load has succeeded, _RealLoad returns true at once, so the first name always counts as
	/// found.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strRealFileName = "";
		int nPointIndex = m_strFileName.LastIndexOf('.');
		if (nPointIndex >= 0)
		{
			if(m_strFileName.Substring(nPointIndex + 1) == "bytes")
			{
				int nPointIndex2 = m_strFileName.Substring(0, nPointIndex).LastIndexOf('.');
				if (nPointIndex2 >= 0)
				{
					nPointIndex = nPointIndex2;
				}
			}
			strRealFileName = m_strFileName.Substring(0, nPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPointIndex);
		}
		else
		{	
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strRealFileName) == true)
		{
			m_strRealFileName = strRealFileName;	
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Writes nothing until the index has been read; Total counts index entries, while Loaded
	/// counts records parsed so far.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{
			// 未加载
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
	/// The loaded flag is checked before the name, so a second call never reloads, even when given
	/// a different file.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad == true)
		{
			return true;
		}
		if (strFileName == "")
		{
			return false;
		}
		if (m_bIsTabFile)
		{
			string strTxtTabFileContent = m_pFileReader.ReadFile(strFileName);
			if (strTxtTabFileContent == null || strTxtTabFileContent.Equals(string.Empty))
			{
				return false;
			}
			OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
			if (false == oTxtTabFile.LoadContent(strTxtTabFileContent))
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			// Rows with a blank ItemID continue the previous item and add further NeedItems
			// entries to it. For example, row 0 with ItemID 5 and row 1 with a blank ItemID and
			// NeedItems.ItemID 7 give item 5 two needed-item entries.
			uint nPreKey = (uint)0;
			for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
			{
				string strKeyCheck = "";
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID",	"", out strKeyCheck);
				uint nKey = 0;
				oTxtTabFile.GetUInt32(i, "ItemID",		 0, out nKey);
				// A blank key in the first row is treated as an empty table and still counts as a
				// successful load.
				if (strKeyCheck == "" && i == 0)
				{
					m_bRealLoad = true;
					return true;
				}
				FestivalItemCfg cell = null;
				// A new record starts when the key is non-blank and differs from the previous
				// row's key. A repeated key on adjacent rows therefore merges into one record,
				// while a repeat that is not adjacent fails the whole load; the reported line
				// number is the row index plus 3.
				if ((strKeyCheck != "" && nPreKey != nKey) || i == 0)
				{
					if (_GetFestivalItemCfg(nKey) != null)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, nKey);
						return false;
					}
					cell = new FestivalItemCfg();
					cell.m_dwItemID				= nKey;
					oTxtTabFile.GetUInt32(i, "DropID",		 0, out cell.m_dwDropID);
					oTxtTabFile.GetUInt32(i, "Price",		 0, out cell.m_dwPrice);
					m_oMapCfg[cell.m_dwItemID] = cell;
				}
				else
				{
					nKey = nPreKey;
				}
				cell = _GetFestivalItemCfg(nKey);
				bool bHasData = false;
				ItemChangeInfo oNeedItems = new ItemChangeInfo();
				string strData = "";
				// A row adds a needed-item entry only when its NeedItems.ItemID cell is non-empty.
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "NeedItems.ItemID", "", out strData);
				if (strData != "")
				{
					bHasData = true;
				}
				if (bHasData)
				{
					oTxtTabFile.GetUInt32(i, "NeedItems.ItemID", 0, out oNeedItems.m_dwItemID);
					oTxtTabFile.GetUInt16(i, "NeedItems.ItemDelta", 0, out oNeedItems.m_wItemDelta);
					cell.m_oNeedItems.Add(oNeedItems);
				}
				
				nPreKey = cell.m_dwItemID;
			}
		}
		else 
		{
			// Without an index, the whole file is a single marshalled map, unpacked in one call.
			if (HasTableAbstract == false)
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (false == m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}
				try
				{
					os.UnMarshal(m_oMapCfg);
				}catch(Exception) 
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				try
				{
					// Reads the header first, which opens m_oFileStream and fixes the data start.
					// Key and record pairs are then decoded until the buffer ends, and for a
					// duplicate key the first copy is kept.
					if (_RealLoadTableAbstract(strFileName) == false)
					{
						return false;
					}
					COctetsStream os = m_oTableMgr.os;
					os.Clear();
					// The data block runs from the begin offset to the end of the file.
					uint nFileSize = (uint)m_oFileStream.Length - (uint)m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(nFileSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nFileSize) != nFileSize)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;		
					}
					while (os.eos() == false)
					{	
						uint dwKey = 0;
						FestivalItemCfg vData = new FestivalItemCfg();
						os.UnMarshal(ref dwKey);
						os.UnMarshal(vData);
						if (!m_oMapCfg.ContainsKey(dwKey))
						{
							m_oMapCfg.Add(dwKey, vData);
						}
					}
				}catch(Exception) 
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// Closes the stream that the header read opened.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
		}
		m_bRealLoad = true;
		return true;
	}
	
	/// <summary>
	/// With bRealLoad false, nothing is read here; the first getter call triggers the load.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad == false)
		{
			return true;
		}
		return RealLoad();
	}
	
	/// <summary>
	/// Only a tab-file table can be converted. The output goes to the resolved real name plus
	/// ".bytes", so "fest.txt" is written as "fest.txt.bytes".
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (m_bIsTabFile == false)
		{
			return false;
		}
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
			{
				return false;
			}
		}
		if (HasTableAbstract == false)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			System.IO.FileStream oFileStream =
					new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			{
				oFileStream.Write(os.Data(), 0, (int)os.Size());
				oFileStream.Flush();
				oFileStream.Close();
			}
		}
		else
		{
			FestivalItemTableAbstract oTableAbstract = new FestivalItemTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			System.IO.FileStream pFileStream = null;
			
			// Each record's offset is the buffer size before marshalling its key and value, and
			// its size is the growth afterwards. If the first record takes 20 bytes, the second
			// has offset 20.
			foreach (KeyValuePair<uint, FestivalItemCfg> vData in m_oMapCfg)
			{
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				oTableAbstractOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(vData.Key);
				os.Marshal(vData.Value);
				oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[vData.Key] = oTableAbstractOffsetInfo;
			}
			{
				// Header layout: a uint giving the index length, a uint giving the data start,
				// then one key, offset and size triple per record, followed by the data.
				COctetsStream os1 = new COctetsStream();
				{
					uint dwBeginDataOffset = (uint)0;
					os1.Marshal(dwBeginDataOffset);
					uint posBegin = os1.Size();
					os1.Marshal(dwBeginDataOffset);
				
					foreach (KeyValuePair<uint, TableAbstractOffsetInfo> vData in oTableAbstract.m_oMapKey2OffsetInfo)
					{
						os1.Marshal(vData.Key);
						os1.Marshal(vData.Value.m_dwOffset);
						os1.Marshal(vData.Value.m_dwSize);
					}
					// Both placeholder fields are patched after the triples are written. With two
					// keys, the triples take 24 bytes and os1 holds 32 bytes, so the first field
					// becomes 28 and the data start becomes 32. The reader expects exactly this:
					// it reads 4 bytes, then reads 28 bytes beginning at position 4.
					os1.Set(posBegin - 4, os1.Size() - posBegin);
					os1.Set(posBegin, os1.Size());
					os1.PushBack(os.Data(), os.Size());
					pFileStream =
						new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					pFileStream.Write(os1.Data(), 0, (int)os1.Size());
					pFileStream.Flush();
					pFileStream.Close();
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Returns a cached record first. Otherwise it loads fully, or in indexed binary mode reads
	/// just this key; a key missing from the index returns null without touching the file.
	/// </summary>
	public FestivalItemCfg GetFestivalItemCfg(uint key)
	{	
		FestivalItemCfg vData = null; 
		if (m_oMapCfg.TryGetValue(key, out vData))
		{
			if (vData != null)
			{
				return vData;
			}
		}
		if (HasTableAbstract == false || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
				{
					return null;
				}
			}
		}
		else 
		{
			if (_LoadTableAbstract() == false)
			{
				return null;
			}
			TableAbstractOffsetInfo oTAOffsetInfo = null;
			if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTAOffsetInfo) == false)
			{
				return null;
			}
			// The result is not checked; if the read fails, the lookup below simply returns null.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		vData = null; 
		m_oMapCfg.TryGetValue(key, out vData);
		return vData;
	}
	
	private FestivalItemCfg _GetFestivalItemCfg(uint key)
	{	
		FestivalItemCfg vData = null; 
		if (m_oMapCfg.TryGetValue(key, out vData))
		{
			return vData;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the live internal map rather than a copy, or null if loading fails.
	/// </summary>
	public SortedDictionary<uint, FestivalItemCfg>	GetAllFestivalItemCfg()
	{
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
			{
				return null;
			}
		}
		return m_oMapCfg;
	}
	
	/// <summary>
	/// In indexed binary mode, the count comes from the index alone, without loading any records.
	/// </summary>
	public uint GetCount()
	{
		if (HasTableAbstract == false || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
				{
					return 0;
				}
			}		
			return (uint)m_oMapCfg.Count;
		}
		else 
		{
			if (_LoadTableAbstract() == false)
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
	
	public string 	GetFileName()
	{
		return m_strFileName;
	}
	
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}
	
	/// <summary>
	/// Reads one record at the data start plus the record's offset. For a data start of 32, offset
	/// 20 and size 18, it reads bytes 52 through 69. The record holds its key followed by the data,
	/// exactly as CreateOctetsFile wrote them.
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
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset)
				, os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;		
			}
			FestivalItemCfg vData = new FestivalItemCfg();
			os.UnMarshal(ref oKey);
			os.UnMarshal(vData);
			m_oMapCfg.Add(oKey, vData);
		}catch(Exception) 
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Runs at most once, since a cached index returns immediately. The opened stream stays in
	/// m_oFileStream so later per-key reads can reuse it.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}
		if (HasTableAbstract == false)
		{
			return false;
		}
		if (m_bIsTabFile == true)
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
			uint dwBeginDataOffset = 0;
			FestivalItemTableAbstract oTableAbstract = new FestivalItemTableAbstract();
			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginDataOffset, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;		
			}
			uint offsetSize = 0;
			// The first 4 bytes give the length of the index block that follows them.
			os.UnMarshal(ref offsetSize);
			os.Clear();
			os.Resize(offsetSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginDataOffset + 4, os.Data(), 0, (int)offsetSize) != offsetSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;		
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (os.eos() == false)
			{	
				uint dwKey = 0;
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref dwKey);
				os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oTableAbstractOffsetInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oTableAbstractOffsetInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch(Exception) 
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Releases the stream kept open for per-key reads and clears the field, so a repeated call
	/// does nothing.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
	
	public FestivalItemTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}	
}
