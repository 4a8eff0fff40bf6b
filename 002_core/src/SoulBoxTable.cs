/*
 * Loads a keyed table of SoulBoxConf records, keyed by begin-time string, from either a
 * tab-separated text file or a binary octets file, and can write the text form back out as binary.
 * The binary form is either the whole map serialized in one piece or, when the static
 * HasTableAbstract is set, an indexed layout: a header maps each key to a byte range, and single
 * records are read on demand through a file stream kept open until UnInit. Load stores the
 * manager, reader and file name, and may defer reading until the first query. Every read or write
 * reuses the table manager's shared octets buffer, clearing it first. If loading the given name
 * fails, each loader retries with the manager's suffix inserted before the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class SoulBoxTable
{
	/// <summary>
	/// In-memory index of the indexed binary file. It holds the absolute position where record data
	/// begins, plus, for each key, that record's offset relative to the data start and its byte
	/// length.
	/// </summary>
	public class SoulBoxTableAbstract
	{
		public uint m_dwBeginDataOffset;  // 开始数据位置，用于读取优化
		public SortedDictionary<string, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<string, TableAbstractOffsetInfo>(); // 映射表
	}

	/// <summary>
	/// Static, so it applies to every table instance. It selects the indexed binary layout for both
	/// reading and writing, and tab-file tables ignore it.
	/// </summary>
	public static bool HasTableAbstract;

	/// <summary>
	/// Loads only the binary index, with the same suffix fallback as RealLoad, and records which
	/// name succeeded in m_strRealFileName.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if ( _RealLoadTableAbstract( m_strFileName ) )
		{
			m_strRealFileName	= m_strFileName;
			return true;
		}
		// Builds the fallback name by inserting "_" plus the manager suffix before the extension.
		// A trailing ".bytes" is skipped over when another dot precedes it. For example, with
		// suffix "en": "a.txt" gives "a_en.txt", "a.txt.bytes" gives "a_en.txt.bytes", "a.bytes"
		// gives "a_en.bytes", and "a" gives "a_en".
		string strFileName = "";
		int nLastDotIndex = m_strFileName.LastIndexOf( '.' );
		if ( nLastDotIndex >= 0 )
		{
			if ( m_strFileName.Substring( nLastDotIndex + 1 ) == "bytes" )
			{
				int nNewLastDotIndex = m_strFileName.Substring( 0, nLastDotIndex ).LastIndexOf( '.' );
				if ( nNewLastDotIndex >= 0 )
				{
					nLastDotIndex = nNewLastDotIndex;
				}
			}
			strFileName = m_strFileName.Substring( 0, nLastDotIndex ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nLastDotIndex );
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if ( _RealLoadTableAbstract( strFileName ) )
		{
			m_strRealFileName	= strFileName;
			return true;
		}
		return false;
	}

    /// <summary>
    /// Full load of every record. The plain name is tried first, then the suffixed name, and
    /// m_strRealFileName is set to whichever succeeded so that CreateOctetsFile writes next to it.
    /// </summary>
    public bool RealLoad()
    {
		if ( _RealLoad( m_strFileName ) )
		{
			m_strRealFileName	= m_strFileName;
			return true;
		}
		string strFileName = "";
		int nLastDotIndex = m_strFileName.LastIndexOf( '.' );
		if ( nLastDotIndex >= 0 )
		{
			if ( m_strFileName.Substring( nLastDotIndex + 1 ) == "bytes" )
			{
				int nNewLastDotIndex = m_strFileName.Substring( 0, nLastDotIndex ).LastIndexOf( '.' );
				if ( nNewLastDotIndex >= 0 )
				{
					nLastDotIndex = nNewLastDotIndex;
				}
			}
			strFileName = m_strFileName.Substring( 0, nLastDotIndex ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nLastDotIndex );
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if ( _RealLoad( strFileName ) )
		{
			m_strRealFileName	= strFileName;
			return true;
		}
		return false;
    }
	
	/// <summary>
	/// Appends one profiling line. Nothing is appended until the index has been loaded. With the
	/// index, the line shows total keys against records already pulled into memory.
	/// </summary>
	public void ProfileLoaded( StringBuilder sb )
	{
		if ( m_oTableAbstract == null )
		{
			return;
		}
		if ( HasTableAbstract )
		{
			sb.Append( "FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n" );
		}
		else
		{
			sb.Append( "FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n" );
		}
	}
	
    /// <summary>
    /// Does the actual full load from one path and sets m_bRealLoad on success, so later calls
    /// return at once. It branches on text versus binary source, and for binary on plain versus
    /// indexed layout.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName.Equals(string.Empty))
            return false;

		if ( !m_bIsTabFile )
		{
        // Plain binary layout: the whole file is the serialized map and is unmarshaled in a single
        // call.
        if (!HasTableAbstract)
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
            }
            catch (System.Exception)
            {
                CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                return false;
            }
        }
        else
        {
			// Indexed layout: reads the header first, which also opens m_oFileStream. Then every
			// record is read sequentially from the data region.
			if ( !_RealLoadTableAbstract( strFileName ) )
			{
				return false;
			}
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The data region runs from the begin offset to the end of the file. For example, a
			// 1000-byte file with begin offset 48 gives 952 bytes to read.
			uint dwFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
			os.Clear();
			os.Resize( dwFileSize );
			if ( m_pFileReader.ReadFile( m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwFileSize ) != dwFileSize )
			{
				CLogProcessor.Instance().LOG_CRI("SoulBoxTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
				return false;
			}
            // Each record is a key string followed by a SoulBoxConf. If a key repeats, the first
            // copy is kept and later copies are parsed but dropped.
            while (!os.eos())
            {
				string key = "";
				SoulBoxConf cfg = new SoulBoxConf();
                try
                {
				    os.UnMarshal( ref key );
				    os.UnMarshal( cfg );
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
				if ( !m_oMapCfg.ContainsKey( key ) )
				{
					m_oMapCfg.Add( key, cfg );
				}
            }
			if ( m_oFileStream != null )
			{
				m_oFileStream.Close();
			}
            }
		}
		else
		{
			// Tab-file source: a null or empty file content counts as failure.
			string strContent = m_pFileReader.ReadFile( strFileName );
			if ( strContent == null || strContent.Equals( string.Empty ) )
				return false;

			TxtTabFile _TableFile = new TxtTabFile(false);
			if (false == _TableFile.LoadContent(strContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			string strLastBeginTime = "";
			for (int rowIndex = 0; rowIndex < _TableFile.GetRowCount(); ++rowIndex)
			{
				//取得主键
				string oKey = "";
				// BeginTime is the key column. If the first row has no key, the table is treated
				// as empty and marked loaded.
				_TableFile.GetUtf16String(rowIndex, "BeginTime", "", out oKey);
                if (string.IsNullOrEmpty(oKey) && rowIndex == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

				SoulBoxConf _tempSoulBoxConf = null;
				// A new record starts on row 0 or when the key is non-empty and differs from the
				// previous row's key. Any other row, with an empty or repeated key, continues the
				// previous record, and none of its other columns are read. A key already present
				// in the map is an error, and the log reports the row index plus three.
				if(  ( oKey != "" && strLastBeginTime != oKey ) || rowIndex == 0)
				{

					if (_GetSoulBoxConf(oKey) != null)
					{
						CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Error in line {0}, Key '{1}' already exists!", rowIndex + 3, oKey);
						return false;
					}

					_tempSoulBoxConf = new SoulBoxConf();
					_tempSoulBoxConf.m_strBeginTime = oKey;

					_TableFile.GetUInt32(rowIndex, "WeekDropID", 0, out _tempSoulBoxConf.m_dwWeekDropID);
					
					_TableFile.GetUInt16(rowIndex, "WeekProb", 0, out _tempSoulBoxConf.m_wWeekProb);
					string _TempoWeekHot;
					_TableFile.GetUtf16StringWithoutEmpty(rowIndex, "WeekHot", "", out _TempoWeekHot);
					// Pipe-separated list columns are parsed into the record's collections, and a
					// parse failure aborts the whole load.
					if (!StringUtility.ToArray(_TempoWeekHot, '|', _tempSoulBoxConf.m_oWeekHot))
					{
						CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Column name 'WeekHot' is error in Row {0}!", rowIndex + 3);
						return false;
					}
					string _TempoNextWeekHot;
					_TableFile.GetUtf16StringWithoutEmpty(rowIndex, "NextWeekHot", "", out _TempoNextWeekHot);
					if (!StringUtility.ToArray(_TempoNextWeekHot, '|', _tempSoulBoxConf.m_oNextWeekHot))
					{
						CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Column name 'NextWeekHot' is error in Row {0}!", rowIndex + 3);
						return false;
					}
					_TableFile.GetUInt32(rowIndex, "DayDropID", 0, out _tempSoulBoxConf.m_dwDayDropID);					

					string _TempoDayHot;
					_TableFile.GetUtf16StringWithoutEmpty(rowIndex, "DayHot", "", out _TempoDayHot);
					if (!StringUtility.ToArray(_TempoDayHot, '|', _tempSoulBoxConf.m_oDayHot))
					{
						CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Column name 'DayHot' is error in Row {0}!", rowIndex + 3);
						return false;
					}
					_TableFile.GetUInt16(rowIndex, "VipLevel", 0, out _tempSoulBoxConf.m_wVipLevel);
					_TableFile.GetUInt32(rowIndex, "OnceCost", 0, out _tempSoulBoxConf.m_dwOnceCost);
					_TableFile.GetUInt32(rowIndex, "TenCost", 0, out _tempSoulBoxConf.m_dwTenCost);
					_TableFile.GetUInt16(rowIndex, "CycleCount", 0, out _tempSoulBoxConf.m_wCycleCount);
					_TableFile.GetUInt32(rowIndex, "CycleLibID", 0, out _tempSoulBoxConf.m_dwCycleLibID);
					_TableFile.GetUInt32(rowIndex, "CycleLibID2", 0, out _tempSoulBoxConf.m_dwCycleLibID2);
					_TableFile.GetUInt32(rowIndex, "DropItemID", 0, out _tempSoulBoxConf.m_dwDropItemID);
					_TableFile.GetUInt16(rowIndex, "DropItemCount", 0, out _tempSoulBoxConf.m_wDropItemCount);
					_TableFile.GetUInt32(rowIndex, "ShowLibID", 0, out _tempSoulBoxConf.m_dwShowLibID);
				
					m_oMapCfg[_tempSoulBoxConf.m_strBeginTime] = _tempSoulBoxConf;

				}
				else
				{
					oKey = strLastBeginTime;
				}
				// Carries the current key forward so the next row can tell whether it continues
				// this record.
				_tempSoulBoxConf = _GetSoulBoxConf(oKey);

				strLastBeginTime = _tempSoulBoxConf.m_strBeginTime;
            }
		}

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the collaborators for the lazy loaders. When bRealLoad is false, no file is touched
    /// and the first query triggers the load.
    /// </summary>
    public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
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
	/// Converts a loaded tab-file table to binary at m_strRealFileName plus ".bytes". For example,
	/// "a.txt" is written as "a.txt.bytes". A table whose source is already binary returns false.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if ( !m_bIsTabFile )
		{
			return false;
		}
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

		if ( !HasTableAbstract )
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal( m_oMapCfg );
			FileStream fStream = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );
			fStream.Write( os.Data(), 0, (int)os.Size() );
			fStream.Flush();
			fStream.Close();
		}
		else
		{
			// Indexed write: records are serialized back to back in sorted key order, and each
			// key's offset and size are recorded relative to the start of the data.
			SoulBoxTableAbstract tableAbstract = new SoulBoxTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream fStream = null;
			foreach ( KeyValuePair< string, SoulBoxConf > kvp in m_oMapCfg )
			{
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				offsetInfo.m_dwOffset = os.Size();
				os.Marshal( kvp.Key );
				os.Marshal( kvp.Value );
				offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
				tableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = offsetInfo;
			}
            {
                COctetsStream osOctets = new COctetsStream();
				{
					// Reserves a 4-byte slot for the header length. dwGuidMapIdSize then marks
					// where the begin-offset field starts.
					uint dwTableAbstractSize = 0;
					osOctets.Marshal( dwTableAbstractSize );
				}
                uint dwGuidMapIdSize = osOctets.Size();
                osOctets.Marshal(tableAbstract.m_dwBeginDataOffset);
		        foreach ( KeyValuePair< string, TableAbstractOffsetInfo > kvp in tableAbstract.m_oMapKey2OffsetInfo )
		        {
					osOctets.Marshal( kvp.Key );
					osOctets.Marshal( kvp.Value.m_dwOffset );
					osOctets.Marshal( kvp.Value.m_dwSize );
				}
				// Back-patches the two header fields. The first slot receives the header length
				// after that slot, and the begin-offset field receives the full header length. For
				// example, 40 bytes of entries give a header length of 44 and a begin offset of
				// 48, which matches how _RealLoadTableAbstract reads them back.
				osOctets.Set( dwGuidMapIdSize - 4, osOctets.Size() - dwGuidMapIdSize );
				osOctets.Set( dwGuidMapIdSize, osOctets.Size() );
				osOctets.PushBack( os.Data(), os.Size() );
				fStream = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );
				fStream.Write( osOctets.Data(), 0, (int)osOctets.Size() );
				fStream.Flush();
				fStream.Close();
            }
		}
		return true;
	}
	
	/// <summary>
	/// Returns a cached record if present. Otherwise it loads everything in full mode, or, in
	/// indexed mode, loads the index and reads just this key. It returns null for unknown keys or
	/// on failure.
	/// </summary>
	public SoulBoxConf GetSoulBoxConf( string key )
	{
		SoulBoxConf result = null;
		if ( m_oMapCfg.TryGetValue( key, out result ) && result != null )
		{
			return result;
		}
		if ( !HasTableAbstract || m_bIsTabFile )
		{
			if ( !m_bRealLoad && !RealLoad() )
			{
				return null;
			}

		}
		else
		{
			if ( !_LoadTableAbstract() )
			{
				return null;
			}
			TableAbstractOffsetInfo offsetInfo = null;
			if ( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( key, out offsetInfo ) )
			{
				return null;
			}
			_ReadLoadByKey( m_strRealFileName, key );
		}
		result = null;
		m_oMapCfg.TryGetValue( key, out result );
		return result;
	}

	/// <summary>
	/// Lookup in memory only, with no loading. Used during the tab parse to detect duplicate keys.
	/// </summary>
	private SoulBoxConf _GetSoulBoxConf( string key )
	{
		SoulBoxConf result = null;
		if ( !m_oMapCfg.TryGetValue( key, out result ) )
		{
			return null;
		}
		return result;
	}

    /// <summary>
    /// Triggers a full load if needed. In indexed mode, this reads every record instead of relying
    /// on on-demand reads.
    /// </summary>
    public SortedDictionary<string, SoulBoxConf> GetAllSoulBoxConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

	/// <summary>
	/// In indexed mode, the count comes from the index, so no record needs to be read.
	/// </summary>
	public uint GetCount()
	{
		if ( !HasTableAbstract || m_bIsTabFile )
		{
			if ( !m_bRealLoad && !RealLoad() )
			{
				return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{
			if ( !_LoadTableAbstract() )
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
	/// Reads one record from the open stream at begin offset plus entry offset. A key already in
	/// memory returns true without reading.
	/// </summary>
	private bool _ReadLoadByKey( string strFilePath, string oKey )
	{
		if ( m_oTableAbstract == null )
		{
			return false;
		}
		if ( m_oMapCfg.ContainsKey( oKey ) )
		{
			return true;
		}
		TableAbstractOffsetInfo offsetInfo = null;
		if ( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( oKey, out offsetInfo ) )
		{
			return false;
		}
        SoulBoxConf cfg = null;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
            }
            cfg = new SoulBoxConf();
            // The stored record repeats its key, so oKey is overwritten with the stored value
            // before the record is added to the map.
            os.UnMarshal( ref oKey );
            os.UnMarshal( cfg );
            m_oMapCfg.Add( oKey, cfg );
		}
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
		return true;
	}
	
	/// <summary>
	/// Reads the index at most once; once m_oTableAbstract is set, later calls return true whatever
	/// path is passed. It opens m_oFileStream and leaves it open for later record reads. The file
	/// starts with a 4-byte header length, followed by that many bytes holding the begin offset and
	/// then key, offset and size triples until the buffer ends.
	/// </summary>
	private bool _RealLoadTableAbstract( string strFilePath )
	{
		if ( m_oTableAbstract != null )
		{
			return true;
		}

		if ( !HasTableAbstract )
		{
			return false;
		}
		if ( m_bIsTabFile )
		{
			return false;
		}
        if (strFilePath == "")
            return false;

        try
        {
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile( strFilePath );
			if ( m_oFileStream == null )
			{
				return false;
			}
			uint dwBeginDataOffset = 0;
			SoulBoxTableAbstract tableAbstract = new SoulBoxTableAbstract();
            {
                os.Clear();
                os.Resize(4);
				if ( m_pFileReader.ReadFile( m_oFileStream, (int)dwBeginDataOffset, os.Data(), 0, 4 ) != 4 )
				{
					CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
					return false;
				}

				uint dwTableAbstractSize = 0;
				os.UnMarshal( ref dwTableAbstractSize );
				os.Clear();
				os.Resize( dwTableAbstractSize );
				if ( m_pFileReader.ReadFile( m_oFileStream, (int)dwBeginDataOffset + 4, os.Data(), 0, (int)dwTableAbstractSize ) != dwTableAbstractSize )
				{
					CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
					return false;
				}
				os.UnMarshal( ref tableAbstract.m_dwBeginDataOffset );
				while ( !os.eos() )
				{
					string key = "";
					TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
					os.UnMarshal( ref key );
					os.UnMarshal( ref offsetInfo.m_dwOffset );
					os.UnMarshal( ref offsetInfo.m_dwSize );
					tableAbstract.m_oMapKey2OffsetInfo.Add( key, offsetInfo );
				}
            }
			
			
            m_oTableAbstract	= tableAbstract;
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
		return true;
	}
	
	/// <summary>
	/// Releases the stream kept open for on-demand reads. After this, records not yet cached cannot
	/// be read through the same index.
	/// </summary>
	public void UnInit()
	{
        if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile( m_oFileStream );
			m_oFileStream = null;
		}
	}
	
	public SoulBoxTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	
	/// <summary>
	/// Supplies the shared octets buffer and the file-name suffix.
	/// </summary>
	private CTableMgr m_oTableMgr;
    /// <summary>
    /// Records loaded so far: in full mode every record, in indexed mode only those requested.
    /// </summary>
    private SortedDictionary<string, SoulBoxConf> m_oMapCfg = new SortedDictionary<string,SoulBoxConf>();
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either the plain name or the suffixed one; it is also the
    /// base name for CreateOctetsFile output.
    /// </summary>
    private string m_strRealFileName;
    private bool m_bRealLoad = false;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so single records can be read by offset.
	/// </summary>
	private FileStream m_oFileStream;
	private SoulBoxTableAbstract m_oTableAbstract;
}
