/*
 * Loads a table of GemstoneHeroCfg records keyed by an int pool ID from one of three sources: a
 * tab-separated text file, a binary file holding the whole marshalled map, or an indexed binary
 * file read one record at a time. Load stores the reader, the manager and the file name, and can
 * defer the actual read. Lookups and counts then start a full load or an index load on demand.
 * CreateOctetsFile turns a loaded tab file into either binary layout, and the indexed reader
 * parses exactly the header it writes. All reads and writes reuse the manager's shared stream,
 * clearing it first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

public class GemstoneHeroTable
{
	#region 表抽象类
	/// <summary>
	/// 表抽象类
	/// </summary>
	public class GemstoneHeroTableAbstract
	{
		/// <summary>
		/// Byte position where record data starts in the indexed binary file; each record offset in
		/// the map is relative to it.
		/// </summary>
		public uint m_dwBeginDataOffset;
		/// <summary>
		/// Maps each key to its record's offset and size, sorted by key, so GetCount can report
		/// totals without decoding records.
		/// </summary>
		public SortedDictionary<int, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<int, TableAbstractOffsetInfo>();
	}
	#endregion

	#region Ms数据

	/// <summary>
	/// Records decoded so far; in indexed mode it fills one key at a time as GetGemstoneHeroCfg
	/// misses.
	/// </summary>
	SortedDictionary<int, GemstoneHeroCfg> m_oMapCfg = new SortedDictionary<int, GemstoneHeroCfg>();
	private CTableMgr                                 m_oTableMgr;
	private string			  m_strFileName;
	/// <summary>
	/// The name that actually loaded, either the given name or its suffixed variant;
	/// CreateOctetsFile writes its output beside this name.
	/// </summary>
	private string			  m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds, after which _RealLoad returns true at once.
	/// </summary>
	private bool			  m_bRealLoad = false;
	private bool			  m_bIsTabFile;
	private IFileReader    m_pFileReader;
	/// <summary>
	/// Left open after the index is read so _ReadLoadByKey can read single records; UnInit closes
	/// it.
	/// </summary>
	private FileStream m_oFileStream = null;
	private GemstoneHeroTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so it switches every instance between the whole-map and indexed binary formats; tab
	/// files ignore it.
	/// </summary>
	public static bool HasTableAbstract = false;
	#endregion

	#region 表抽象函数
	/// <summary>
	/// 表抽象类的加载
	/// </summary>
	/// <returns></returns>
	private bool _LoadTableAbstract()
	{
		// Tries the name as given first, then the manager-suffixed variant built the same way as
		// in RealLoad.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true; 
		}

		string strRealFileName = "";
		int nIdx = m_strFileName.LastIndexOf('.');
		if (nIdx >= 0)
		{
			// 以某些数据格式
			if (m_strFileName.Substring(nIdx + 1) == "bytes")
			{
				// 找.
				int nIdx1 = m_strFileName.Substring(0, nIdx).LastIndexOf('.');
				if (nIdx1 >= 0)
				{
					nIdx = nIdx1;
				}
			}
			strRealFileName = m_strFileName.Substring(0, nIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIdx);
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
		else
		{
			return false;
		}
	}
	#endregion

	#region 实现细节
	/// <summary>
	/// Tries the name as given, then inserts "_" plus the manager's suffix before the extension.
	/// With suffix "en": "hero.txt" becomes "hero_en.txt", "hero" becomes "hero_en", and
	/// "hero.txt.bytes" becomes "hero_en.txt.bytes", because for .bytes files the previous dot is
	/// used.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strRealFileName = "";
		int nIdx = m_strFileName.LastIndexOf('.');
		if (nIdx >= 0)
		{
			// 以某些数据格式
			if (m_strFileName.Substring(nIdx + 1) == "bytes")
			{
				// 找.
				int nIdx1 = m_strFileName.Substring(0, nIdx).LastIndexOf('.');
				if (nIdx1 >= 0)
				{
					nIdx = nIdx1;
				}
			}
			strRealFileName = m_strFileName.Substring(0, nIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIdx);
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
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Appends nothing unless an index has been loaded; otherwise it reports the indexed total next
	/// to how many records have been decoded.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null)
		{
			return;
		}
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()
				+ " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}

	/// <summary>
	/// Does nothing once loaded. It reads binary input either as one whole map or as the record
	/// area after the index, and it reads text input row by row.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if(m_bRealLoad) {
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
				// The stream is shared through the manager, so it is cleared before each use.
				COctetsStream oSrcStream = m_oTableMgr.os;
				oSrcStream.Clear();
				if(!m_pFileReader.ReadOctetsFile(strFileName, oSrcStream)) {
					return false;
				}
				try
				{
					oSrcStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception e)
				{
					CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
					COctetsStream oSrcStream = m_oTableMgr.os;
					oSrcStream.Clear();
					// Everything after the header is record data, read in one go and decoded as
					// repeated key/record pairs.
					uint dwHasReadSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					oSrcStream.Clear();
					oSrcStream.Resize(dwHasReadSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oSrcStream.Data(), 0, (int)dwHasReadSize) != dwHasReadSize)
					{
						CLogProcessor.Instance().LOG_CRI("GemstoneHeroTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					while (!oSrcStream.eos())
					{
						int nKey = 0;
						GemstoneHeroCfg oInfo = new GemstoneHeroCfg();
						oSrcStream.UnMarshal(ref nKey);
						oSrcStream.UnMarshal(oInfo);
						// When a key is repeated, the first occurrence is kept.
						if (!m_oMapCfg.ContainsKey(nKey))
						{
							m_oMapCfg.Add(nKey, oInfo);
						}
					}
				}
				catch (Exception e)
				{
					CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			// The full read no longer needs the file opened for the index.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			m_bRealLoad = true;
			return true;
		}

		string  strData = m_pFileReader.ReadFile(strFileName);
		if (strData == null || strData.Equals(string.Empty))
		{
			return false;
		}
		TxtTabFile	oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(strData))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Holds the pool ID of the previous row, so rows with a blank HeroPoolID can attach to it.
		int i = 0;
			// 每条记录
		for (int nRowIdx = 0; nRowIdx < oTabFile.GetRowCount(); nRowIdx++)
		{
			string strTemp;

			/// 唯一健
			oTabFile.GetUtf16StringWithoutEmpty(nRowIdx, "HeroPoolID", "",out strTemp);
			int _nHeroPoolID = 0;
			oTabFile.GetInt32(nRowIdx, "HeroPoolID", 0, out _nHeroPoolID);
			// A blank HeroPoolID in the first row is treated as an empty table and counts as a
			// successful load.
			if (strTemp == "" && nRowIdx == 0)
			{
				m_bRealLoad = true;
				return true;
			}


			GemstoneHeroCfg oGemstoneHeroCfg = null;
			// A new pool starts when the ID cell is filled and differs from the previous row, or
			// on the first row. Rows "5,H1", "(blank),H2", "7,H3" give pool 5 the heroes H1 and
			// H2, and pool 7 the hero H3. A 5 directly after 5 continues the pool and is not
			// reported as a duplicate.
			if ((strTemp != "" && i != _nHeroPoolID) || nRowIdx == 0)
			{
				if (_GetGemstoneHeroCfg(_nHeroPoolID) != null)
				{
					// A pool ID that repeats later, not on the next row, fails the whole load; the
					// reported line number is the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::Load, Error in line {0}, Key '{1}' already exists!", nRowIdx + 3, _nHeroPoolID);
					return false;
				}
				oGemstoneHeroCfg = new GemstoneHeroCfg();


				oGemstoneHeroCfg.m_nHeroPoolID = _nHeroPoolID;
				oTabFile.GetBoolean(nRowIdx, "RealRandom", false, out oGemstoneHeroCfg.m_bRealRandom);					

				m_oMapCfg[oGemstoneHeroCfg.m_nHeroPoolID] = oGemstoneHeroCfg;
			}
			else
			{
				_nHeroPoolID = i;
			}
			oGemstoneHeroCfg = _GetGemstoneHeroCfg(_nHeroPoolID);

			bool bIsSubTable = false;
			GemstoneHeroSuitCfg HeroCfgVar =  new GemstoneHeroSuitCfg();
			oTabFile.GetUtf16StringWithoutEmpty(nRowIdx, "HeroID",  "",out strTemp);
			// A row with a blank HeroID still sets the current pool but adds no suit entry.
			bIsSubTable = strTemp != "";
			if(bIsSubTable)
			{
				oTabFile.GetUInt32(nRowIdx, "HeroID", 0,out HeroCfgVar.m_dwHeroID);
				oTabFile.GetInt32(nRowIdx, "SuitID", 0, out HeroCfgVar.m_nSuitID);
				oTabFile.GetUInt32(nRowIdx, "Prob", 0, out HeroCfgVar.m_dwProb);
				oGemstoneHeroCfg.m_oHeroCfg.Add(HeroCfgVar);
			}
			i = oGemstoneHeroCfg.m_nHeroPoolID;
		}
		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// Only records the parameters unless bRealLoad is set. Files are treated as tab text unless
	/// bIsTabFile is false.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile =true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if(bRealLoad) {
			return RealLoad();
		} else {
			return true;
		}
	}

	/// <summary>
	/// Only tab-loaded tables can be converted. Output goes to the real file name plus ".bytes" and
	/// replaces any existing file.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile) {
			return false;
		}
		if(!m_bRealLoad && !RealLoad()) {
			return false;
		}

		if(!HasTableAbstract) {
			COctetsStream oSrcStream = m_oTableMgr.os;
			oSrcStream.Clear();
			oSrcStream.Marshal(m_oMapCfg);
			FileStream   fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oSrcStream.Data(), 0, (int)oSrcStream.Size());
			fs.Flush();
			fs.Close();
		} else {
			GemstoneHeroTableAbstract oTableAbstract = new GemstoneHeroTableAbstract();

			COctetsStream oSrcStream = m_oTableMgr.os;
			oSrcStream.Clear();
			FileStream   fs = null;
			foreach (KeyValuePair<int, GemstoneHeroCfg> pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				
				// Offsets are measured from the start of the record area, so they do not depend on
				// the header size.
				oOffsetInfo.m_dwOffset = oSrcStream.Size();
				oSrcStream.Marshal(pair.Key);
				oSrcStream.Marshal(pair.Value);
				oOffsetInfo.m_dwSize = oSrcStream.Size() - oOffsetInfo.m_dwOffset;

				oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
			}
			{
				COctetsStream oTemp = new COctetsStream();
					// Header layout: a uint giving the length of the rest of the header, a uint
					// giving the record-area start, then key, offset and size for each record.
					uint dwSkip = 0; oTemp.Marshal(dwSkip);
					uint nPos = oTemp.Size();
					oTemp.Marshal(dwSkip);

					foreach (KeyValuePair<int, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
					{
						oTemp.Marshal(pair.Key);
						oTemp.Marshal(pair.Value.m_dwOffset);
						oTemp.Marshal(pair.Value.m_dwSize);
					}
					// If the entries take E bytes and nPos is 4, the first slot receives 4+E and
					// the second 8+E. 8+E is the full header length, which becomes
					// m_dwBeginDataOffset when the file is read back.
					oTemp.Set(nPos - 4, oTemp.Size() - nPos);
					oTemp.Set(nPos, oTemp.Size());
					oTemp.PushBack(oSrcStream.Data(), oSrcStream.Size());

					fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(oTemp.Data(), 0, (int)oTemp.Size());
					fs.Flush();
					fs.Close();
			}
			
		}

		return true;
	}

	/// <summary>
	/// Cached records return at once. In indexed binary mode only the requested key is read; in
	/// every other mode the whole table is loaded. A key that is still absent yields null.
	/// </summary>
	public GemstoneHeroCfg GetGemstoneHeroCfg(int key)
	{
		GemstoneHeroCfg val = null;
		if(m_oMapCfg.TryGetValue(key, out val) && val != null) {
			return val;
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
			if(!_LoadTableAbstract()) {
				return null;
			}
			TableAbstractOffsetInfo oOffsetInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo)) {
				return null;
			}
			// The result is not checked; the lookup below returns null if the read failed.
			_ReadLoadByKey(m_strRealFileName, key);
		}
		val = null;
		m_oMapCfg.TryGetValue(key, out val);
		return val;
	}

	private GemstoneHeroCfg _GetGemstoneHeroCfg(int key)
	{
		GemstoneHeroCfg val = null;
		if(!m_oMapCfg.TryGetValue(key, out val)) {
			return null;
		}
		return val;
	}

	public SortedDictionary<int, GemstoneHeroCfg> GetAllGemstoneHeroCfg()
	{
		if(!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed mode this counts index entries, which may be more than the number of records
	/// decoded.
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
			if(!_LoadTableAbstract()) {
				return 0;
			}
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
	/// Reads a single record at the data start plus its offset. It fails when no index is loaded or
	/// the key is not indexed.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, int oKey)
	{
		if (m_oTableAbstract == null)
		{
			return false;
		}
		if (m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}

		TableAbstractOffsetInfo oOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))
		{
			return false;
		}

		try
		{
			COctetsStream oSrcStream = m_oTableMgr.os;
			oSrcStream.Clear();
			oSrcStream.Resize(oOffsetInfo.m_dwSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), oSrcStream.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			GemstoneHeroCfg oCfg = new GemstoneHeroCfg();
			// oKey is overwritten with the key stored inside the record, and that key is the one
			// added to the map.
			oSrcStream.UnMarshal(ref oKey);
			oSrcStream.UnMarshal(oCfg);
			m_oMapCfg.Add(oKey, oCfg);
		}
		catch (Exception e)
		{
			CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}


	/// <summary>
	/// Loads the index at most once, and only in binary mode with HasTableAbstract set. The opened
	/// stream is kept in m_oFileStream.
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
			COctetsStream oSrcStream = m_oTableMgr.os;
			oSrcStream.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}
			uint dwReadSize = 0;
			GemstoneHeroTableAbstract oTableAbstract = new GemstoneHeroTableAbstract();
			oSrcStream.Clear();
			oSrcStream.Resize(4);
			// The first 4 bytes give the length of the header that follows. That header holds the
			// data start and then key, offset and size entries until the end of the stream.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwReadSize, oSrcStream.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwSize = 0;
			oSrcStream.UnMarshal(ref dwSize);
			oSrcStream.Clear();
			oSrcStream.Resize(dwSize);
			if ((uint)m_pFileReader.ReadFile(m_oFileStream, (int)dwReadSize + 4, oSrcStream.Data(), 0, (int)dwSize) != dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			oSrcStream.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (!oSrcStream.eos())
			{
				int nKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				oSrcStream.UnMarshal(ref nKey);
				oSrcStream.UnMarshal(ref oOffsetInfo.m_dwOffset);
				oSrcStream.UnMarshal(ref oOffsetInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey, oOffsetInfo);
			}
			m_oTableAbstract = oTableAbstract;
		}
		catch (Exception e)
		{
			CLogProcessor.Instance().LOG_CRI("GemstoneHeroTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Releases the stream that the index load kept open, so a later index load can reopen it.
	/// </summary>
	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	#region 表抽象属性
	/// <summary>
	/// 用于数据表加速，表格的抽象，
	/// 用于只在内存保存主Key与偏移对应表，具体的需要的数据再加载上来
	/// </summary>
	public GemstoneHeroTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; } 
	}
	#endregion
	#endregion
}
