/*
 * Loads a table of EliteMatchDivisionCfg records keyed by a UInt16 division ID, either from a
 * tab-separated text file or from a binary ".bytes" file. It can also write that binary form from
 * a loaded text table. When the static HasTableAbstract flag is set, the binary file starts with
 * an index of key, offset and size entries, and single records are read from an open FileStream as
 * they are asked for. Without that flag the whole table is read in one pass. All parsing goes
 * through the COctetsStream owned by the CTableMgr, which is cleared before each use, so loads on
 * tables sharing that manager must not interleave.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;
using System.IO;

public class EliteMatchDivisionTable
{
	private CTableMgr							m_oTableMgr = null;
	// Name of the file
	private string						m_strFileName;
	// The name of the file to read
	private string						m_strRealFileName;
	// Has it been loaded	
	private bool							m_bRealLoad = false;
	// Whether it is a tab file
	private bool							m_bIsTabFile;
	// File read handler
	private IFileReader					m_pFileReader = null;
	
	/// <summary>
	/// Sorted by key, so the index and data that CreateOctetsFile writes come out in ascending key
	/// order. In indexed mode this map can hold only the records read so far.
	/// </summary>
	private SortedDictionary< UInt16, EliteMatchDivisionCfg >	m_oMapCfg = new SortedDictionary< UInt16, EliteMatchDivisionCfg >();

	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open for per-key reads until _RealLoad or UnInit
	/// closes it.
	/// </summary>
	private FileStream					m_oFileStream = null;
	private EliteMatchDivisionTableAbstract				m_oTableAbstract = null;
	/// <summary>
	/// Static, so it switches indexed loading on or off for every instance at once, including those
	/// already loaded.
	/// </summary>
	static public bool					HasTableAbstract = false;

	// Loads the abstract 
	private bool _LoadTableAbstract()
	{
		// Tries the configured name first and then the suffixed name, the same way RealLoad does,
		// and records in m_strRealFileName whichever one worked.
		if( _RealLoadTableAbstract( m_strFileName ) )
		{
			m_strRealFileName =	m_strFileName;
			return true;
		}

		string strFileName = "";
		// Puts "_" plus the manager's suffix before the extension. With suffix S, "a.txt" becomes
		// "a_S.txt" and "a.txt.bytes" becomes "a_S.txt.bytes", because a trailing "bytes"
		// extension moves the cut back to the previous dot. "a" becomes "a_S".
		int nIndex = m_strFileName.LastIndexOf( '.' );
		if( nIndex >= 0 )
		{
			if( m_strFileName.Substring( 
				nIndex + 1 ) == "bytes" )
			{
				int nIndex2 = m_strFileName.Substring( 0, nIndex ).LastIndexOf( '.' );
				if( nIndex2 >= 0 )
				{
					nIndex = nIndex2;
				}
			}
			strFileName = m_strFileName.Substring( 0, nIndex ) + "_" 
				+ m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nIndex );
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if( _RealLoadTableAbstract( strFileName ) )
		{
			m_strRealFileName =	strFileName;
			return true;
		}

		return false;
	}
	/// <summary>
	/// Full load. The result of the fallback name is kept in m_strRealFileName, which
	/// CreateOctetsFile later uses as the base of its output path.
	/// </summary>
	public bool							RealLoad()
	{
		if( _RealLoad( m_strFileName ) )
		{
			m_strRealFileName =	m_strFileName;
			return true;
		}

		string strFileName = "";
		int nIndex = m_strFileName.LastIndexOf( '.' );
		if( nIndex >= 0 )
		{
			if( m_strFileName.Substring( 
				nIndex + 1 ) == "bytes" )
			{
				int nIndex2 = m_strFileName.Substring( 0, nIndex ).LastIndexOf( '.' );
				if( nIndex2 >= 0 )
				{
					nIndex = nIndex2;
				}
			}
			strFileName = m_strFileName.Substring( 0, nIndex ) + "_" 
				+ m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nIndex );
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if( _RealLoad( strFileName ) )
		{
			m_strRealFileName =	strFileName;
			return true;
		}	
		
		return false;
	}
	/// <summary>
	/// Writes nothing until the index has been read. Total is the number of keys in the index, and
	/// Loaded is the number of records held in memory.
	/// </summary>
	public void							ProfileLoaded( StringBuilder sb )
	{
		if( m_oTableAbstract == null )
		{
			return;
		}
		if( HasTableAbstract )
		{
			sb.Append( "FileName=" + m_strFileName 
				+ " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count
				+ " Loaded=" + m_oMapCfg.Count + "\n" );
		}
		else
		{
			sb.Append( "FileName=" + m_strFileName 
				+ " Loaded=" + m_oMapCfg.Count + "\n" );
		}
	}
	/// <summary>
	/// Returns at once after a successful load, so later calls and the lazy getters never parse
	/// twice.
	/// </summary>
	public bool							_RealLoad( string strFileName )
	{
		if( m_bRealLoad )
		{
			return true;
		}

		if( strFileName == "" )
		{
			return false;
		}


		if( !m_bIsTabFile )
		{
			if( !HasTableAbstract )
			{	
				// Without an index, the file holds the whole marshalled dictionary, which is
				// unmarshalled in a single call.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if( !m_pFileReader.ReadOctetsFile( strFileName, os ) )
				{
					return false;
				}
				try
				{
					os.UnMarshal( m_oMapCfg );
				}
			    catch( Exception  )
			    {
					CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::Load, " + 
			            "Load file '{0}' fail, UnMarshal Error", strFileName );
			        return false;
			    }
			}
			else
			{
				try
				{
					if( !_RealLoadTableAbstract( strFileName ) )
					{
						return false;
					}

					COctetsStream os = m_oTableMgr.os;
					os.Clear();

					// The data section runs from the offset stored in the index to the end of the
					// file, so everything after the header is read in one block.
					UInt32 dwBufferSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize( dwBufferSize );
					if( m_pFileReader.ReadFile( m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, 
						os.Data(), 0, (int)dwBufferSize ) != dwBufferSize )
					{
						CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTableRoleTable::_RealLoad, Load file '{0}' fail", 
							strFileName );
						return false;
					}
					while( !os.eos() )
					{
						UInt16 oKey = 0; //EliteMatchDivisionID
						EliteMatchDivisionCfg oData = new EliteMatchDivisionCfg();
						
						os.UnMarshal( ref oKey );	
						os.UnMarshal( oData );	
					
						// Records already pulled in by _ReadLoadByKey are kept, and the copy read
						// here is dropped instead of throwing on a duplicate Add.
						if( !m_oMapCfg.ContainsKey( oKey ) )
						{ 
							m_oMapCfg.Add( oKey, oData );
						}
					}
				}
				catch( Exception  )
				{
					CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::_RealLoad, " + 
						"Load file '{0}' fail, UnMarshal Error", strFileName );
					return false;
				}
			}
			
			if( m_oFileStream != null )
			{
				m_oFileStream.Close();
			}
			
			m_bRealLoad = true;
			return true;
		}


		// A missing or empty text file counts as a failed load, not as an empty table.
		String strBufferContent = m_pFileReader.ReadFile( strFileName );
		if ( strBufferContent == null || strBufferContent.Equals( String.Empty ) )
		{
			return false;
		}

		TxtTabFile	oDataModule = new TxtTabFile(false);
		if( !oDataModule.LoadContent( strBufferContent ) )
		{
			CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", 
    			strFileName );
			return false;
		}

		// Tracks the key of the current record, so that rows without their own key count as
		// continuation rows of it.
		UInt16 wLastKey = 0; 
		for( int i = 0; i < oDataModule.GetRowCount(); i++ )
		{
			String strKey;
			oDataModule.GetUtf16StringWithoutEmpty( i, "DivisionID", "", out strKey );

			UInt16 wKey = 0; 
			oDataModule.GetUInt16( i, "DivisionID", 0, out wKey );
			// An empty DivisionID in the first row means the table has no data, and that still
			// counts as a successful load.
			if( strKey == "" && i == 0 )
			{
				m_bRealLoad = true;
				return true;
			}

			EliteMatchDivisionCfg oCfG = null;
			// A new record starts on the first row or on any row with a non-empty key that differs
			// from the previous key. A repeated key on the next row is treated as a continuation
			// and not as a duplicate.
			if( ( strKey != "" && wLastKey != wKey ) || i == 0 )
			{
				if( _GetEliteMatchDivisionCfg( wKey ) != null )
				{
					// The reported line is i+3, which offsets the data row index by three lines.
					CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::Load, " + 
		                "Error in line {0}, Key '{1}' already exists!", (i+3), wKey );

		            return false;
				}

				oCfG = new EliteMatchDivisionCfg();

				oCfG.m_wDivisionID = wKey;
			
				String strZoneIDList;
				oDataModule.GetUtf16StringWithoutEmpty( i, "ZoneIDList", "", out strZoneIDList );
				// ZoneIDList is split on '|' into m_oZoneIDList, and a failed conversion aborts
				// the whole load.
				if ( !OBBENOR.StringUtility.ToArray( strZoneIDList, '|', oCfG.m_oZoneIDList ) )
				{
					CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::Load, " + 
			            "Column name 'ZoneIDList' is error in Row {0}!", (i+3) );

			        return false;
				}
				oDataModule.GetUtf16String( i, "Description", "", out oCfG.m_strDescription );
			
				m_oMapCfg[oCfG.m_wDivisionID] = oCfG;
			}
			else
			{
				// Continuation rows fill no fields and keep the current key.
				wKey = wLastKey;			
			}
			
			oCfG = _GetEliteMatchDivisionCfg( wKey );
			
			wLastKey = oCfG.m_wDivisionID;
		}

		m_bRealLoad = true;
		return true;
	}
	/// <summary>
	/// With bRealLoad false, this only stores the settings, and reading waits until the first
	/// getter call.
	/// </summary>
	public bool								Load( CTableMgr oTableMgr, IFileReader pFileReader, 
			string strFileName, bool bRealLoad, bool bIsTabFile = true )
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
	/// Converts a loaded text table into binary form. It refuses when the source is already binary.
	/// </summary>
	public bool							CreateOctetsFile()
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

		if( !HasTableAbstract )
		{			
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			
			os.Marshal( m_oMapCfg );
			
			// The output is named after the file that actually loaded, plus ".bytes", and replaces
			// any existing file.
			FileStream fs = new FileStream( m_strRealFileName + ".bytes",
		    	FileMode.Create, FileAccess.Write);
			fs.Write( os.Data(), 0, (int)os.Size() );
			fs.Flush();
			fs.Close();
		}
		else
		{
			EliteMatchDivisionTableAbstract oTableAbstract = new EliteMatchDivisionTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			foreach( KeyValuePair< UInt16, EliteMatchDivisionCfg > item in m_oMapCfg )
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data section, not to the file, and each
				// size covers the marshalled key plus the record.
				oOffsetInfo.m_dwOffset = os.Size();

				os.Marshal( item.Key );
				
				os.Marshal( item.Value );

				oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oOffsetInfo;
			}
		
			{
				// Header layout: a UInt32 length, a UInt32 data offset, then key, offset and size
				// for each entry. Both UInt32 slots start as placeholders.
				COctetsStream os2 = new COctetsStream();
				UInt32 dwTemp = 0;
				os2.Marshal( dwTemp );
				UInt32 dwTemp2 = os2.Size();
				os2.Marshal( dwTemp );
				foreach( KeyValuePair< UInt16, TableAbstractOffsetInfo > item in oTableAbstract.m_oMapKey2OffsetInfo )
				{
					os2.Marshal( item.Key );
					os2.Marshal( item.Value.m_dwOffset );
					os2.Marshal( item.Value.m_dwSize );
				}
				
				// Patches the placeholders. Slot 0 gets the header length after its own 4 bytes,
				// and slot 4 gets the full header size, which is where the data starts. With E
				// bytes of entries these are 4+E and 8+E.
				os2.Set( dwTemp2 - 4, os2.Size() - dwTemp2 );
				os2.Set( dwTemp2, os2.Size() );
				os2.PushBack( os.Data(), os.Size() );

				FileStream fs = new FileStream( m_strRealFileName + ".bytes",
			    	FileMode.Create, FileAccess.Write);
				fs.Write( os2.Data(), 0, (int)os2.Size() );
				fs.Flush();
				fs.Close();
			}
			
		}
		
		return true;
	}
	/// <summary>
	/// Returns null when the key is absent or loading fails.
	/// </summary>
	public EliteMatchDivisionCfg			GetEliteMatchDivisionCfg( UInt16 key )
	{
		EliteMatchDivisionCfg oCfg = null;
		if( m_oMapCfg.TryGetValue( key, out oCfg ) )
		{
			if( oCfg != null )
			{
				return oCfg;
			}
		}
		// In indexed binary mode, only the requested record is read from disk. Other modes fall
		// back to a full load.
		if( HasTableAbstract && (!m_bIsTabFile) )
		{
			if( !_LoadTableAbstract() )
			{
				return null;
			}

			TableAbstractOffsetInfo oOffsetInfo = null;
			if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( key, out oOffsetInfo ) )
			{
				return null;
			}

			_ReadLoadByKey( m_strRealFileName, key );
		}
		else
		{
			if( !m_bRealLoad && !RealLoad() )
			{
				return null;
			}			
		}
		
		oCfg = null;
		m_oMapCfg.TryGetValue( key, out oCfg );
		return oCfg;
	}
	// Gets the element
	private EliteMatchDivisionCfg			_GetEliteMatchDivisionCfg( UInt16 key )
	{
		EliteMatchDivisionCfg oCfg = null;
		if( !m_oMapCfg.TryGetValue( key, out oCfg ) )
		{
			return null;
		}

		return oCfg;
	}

	public SortedDictionary< UInt16, EliteMatchDivisionCfg >		GetAllEliteMatchDivisionCfg()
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
	/// <summary>
	/// In indexed binary mode the count comes from the index, so no records are read.
	/// </summary>
	public UInt32						GetCount()
	{
		if( !HasTableAbstract || m_bIsTabFile )
		{
			if( !m_bRealLoad )
			{
				if( !RealLoad() )
				{
					return 0;
				}
			}
			return (UInt32)m_oMapCfg.Count;
		}
		
		if( !_LoadTableAbstract() )
		{
			return 0;
		}
		return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}
	public bool							HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}
	public string						GetFileName()
	{
		return m_strFileName;	
	}
	public string						GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// Reads one record using its index entry. A key already in memory returns true without
	/// touching the file.
	/// </summary>
	private bool							_ReadLoadByKey( string strFilePath, UInt16 oKey )
	{
		if( m_oTableAbstract == null )
		{
			return false;
		}

		try
		{
			if( m_oMapCfg.ContainsKey( oKey ) )
			{
				return true;
			}
			
			TableAbstractOffsetInfo oOffsetInfo = null;
			if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( oKey, out oOffsetInfo ) )
			{
				return false;
			}
		
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Resize(oOffsetInfo.m_dwSize);
			// Seeks to data offset plus entry offset and reads exactly the entry's size. A short
			// read fails.
			if( m_pFileReader.ReadFile( m_oFileStream,(int)( m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset ), 
				os.Data(), 0, (int)oOffsetInfo.m_dwSize ) != oOffsetInfo.m_dwSize )
			{
				CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::_ReadLoadByKey, Load file '{0}' fail", 
					strFilePath );
				return false;
			}
			EliteMatchDivisionCfg oData = new EliteMatchDivisionCfg();						

			// The stored key is read back first because each record's bytes begin with it, and it
			// then overwrites oKey.
			os.UnMarshal( ref oKey );	
			os.UnMarshal( oData );		
			m_oMapCfg.Add( oKey, oData );
		}
	    catch( Exception  )
	    {
			CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::_ReadLoadByKey, " + 
	            "Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey );
	        return false;
	    }
	
		return true;
	}

	// Loading a summary table
	private bool							_RealLoadTableAbstract( string strFilePath )
	{
		// The index is read only once, and its stream stays open for later per-key reads.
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
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			m_oFileStream = m_pFileReader.OpenFile( strFilePath );
			if( m_oFileStream == null )
			{
				return false;	
			}
			
			UInt32 dwBufferSize = 0;
			UInt32 uiCurPos = 0;

			EliteMatchDivisionTableAbstract oTableAbstract = new EliteMatchDivisionTableAbstract();
			os.Clear();
			// The first 4 bytes hold the length of the rest of the header, which is read next from
			// position 4.
			os.Resize( 4 );
			if( m_pFileReader.ReadFile( m_oFileStream, (int)uiCurPos, os.Data(), 0, (int)4 ) != 4 )
			{
				CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::_LoadTableAbstract4, Load file '{0}' fail", 
					strFilePath );
				return false;
			}
			os.UnMarshal( ref dwBufferSize );
			
			os.Clear();
			os.Resize(dwBufferSize );
			if( m_pFileReader.ReadFile( m_oFileStream, (int)uiCurPos + 4, os.Data(), 0, (int)dwBufferSize ) !=dwBufferSize )
			{
				CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::_LoadTableAbstract5, Load file '{0}' fail", 
					strFilePath );
				return false;
			}
			os.UnMarshal( ref oTableAbstract.m_dwBeginDataOffset );
		
			// After the data offset, the header holds only index entries, read until the buffer
			// ends. A duplicate key throws and fails the load.
			while( !os.eos() )
			{
				UInt16 oKey = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
			
				os.UnMarshal( ref oKey );	
				os.UnMarshal( ref oOffsetInfo.m_dwOffset );
				os.UnMarshal( ref oOffsetInfo.m_dwSize );
				
				oTableAbstract.m_oMapKey2OffsetInfo.Add( oKey,oOffsetInfo );
			}	

			m_oTableAbstract = oTableAbstract;
		}
	    catch( Exception  )
	    {
			CLogProcessor.Instance().LOG_CRI( "EliteMatchDivisionTable::_LoadTableAbstract6, " + 
	            "Load file '{0}' fail, UnMarshal Error", strFilePath );
	        return false;
	    }
	
		return true;
	}
	/// <summary>
	/// Closes the per-key read stream through the reader and clears it. Records already loaded stay
	/// in memory.
	/// </summary>
	public void								UnInit()
	{
		if( m_oFileStream != null )
		{
			m_pFileReader.CloseFile( m_oFileStream );
			m_oFileStream = null;
		}
	}
	public EliteMatchDivisionTableAbstract			TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	/// <summary>
	/// The parsed header. m_dwBeginDataOffset is where the data section starts in the file, and
	/// each offset in the map is relative to it.
	/// </summary>
	public class EliteMatchDivisionTableAbstract
	{
		public UInt32				m_dwBeginDataOffset;
		public SortedDictionary< UInt16, TableAbstractOffsetInfo > m_oMapKey2OffsetInfo 
			= new SortedDictionary< UInt16, TableAbstractOffsetInfo >();
	}

}
