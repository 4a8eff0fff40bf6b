/*
 * Loads a table of DoubleDropConf records keyed by ushort, reads them on first use, and can write
 * a binary ".bytes" copy of them. Load must be called first: it stores the table manager, the file
 * reader, the file name and whether the source is a tab text file. The source can be a tab text
 * file parsed row by row, a binary dump of the whole map, or, when the static HasTableAbstract is
 * set, a binary file with a key index so that single records are read on demand. All paths share
 * the table manager's COctetsStream buffer and clear it before each use. Every loaded record ends
 * up in one sorted map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBBENOR;

/// <summary>
/// 双旦活动掉落关系
/// </summary>
///数据表初始化：加载tab文件
public class DoubleDropTable
{
		/// <summary>
		/// Writes a one-line load summary to sb, but only once an index has been read; the total
		/// key count is added only while HasTableAbstract is set.
		/// </summary>
		public void ProfileLoaded( StringBuilder sb )
		{
			if( m_oTableAbstract == null ) return;
			if( HasTableAbstract )
			sb.Append( "FileName="+m_strFileName+" Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count .ToString()+ "\n" );
			else
			sb.Append( "FileName="+m_strFileName+" Loaded="+m_oMapCfg.Count .ToString()+ "\n" );
		}
#region LoadFileLogic_Member

	/// <summary>
	/// Cache of every record read so far, whether by a full load or one key at a time from the
	/// index; the getters read only from here.
	/// </summary>
	private SortedDictionary<ushort, DoubleDropConf> m_oMapCfg = new SortedDictionary<ushort, DoubleDropConf>();

#endregion

#region FileInfoVariable

	private CTableMgr m_oTableMgr;

	private string m_strFileName;	// Tab文件名字
	/// <summary>
	/// Name that actually loaded: either m_strFileName or its language-suffixed form.
	/// CreateOctetsFile appends ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;	// Tab文件真实名字

	/// <summary>
	/// Set once a full load succeeds; _RealLoad then returns at once, so later calls never read the
	/// file again.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;

	private IFileReader m_pFileReader;

	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can seek into it; released
	/// by UnInit.
	/// </summary>
	private System.IO.FileStream m_oFileStream;

#endregion

#region ReadIndexVariable

	/// <summary>
	/// In-memory form of the file header: where record data starts, and each key's offset and size
	/// counted from that start.
	/// </summary>
	public class DoubleDropTableAbstract
	{
		/// <summary>
		/// Absolute file position of the first record, equal to the total header length.
		/// </summary>
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}

	/// <summary>
	/// Static, so one setting selects the indexed binary layout for every instance.
	/// </summary>
	public static bool HasTableAbstract = false;

	private DoubleDropTableAbstract m_oTableAbstract;



	/// <summary>
	/// Reads the index from the plain file name first, then from the language-suffixed name, and
	/// records whichever succeeded.
	/// </summary>
	private bool _LoadTableAbstract()
	{		
		if( _RealLoadTableAbstract( m_strFileName ) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strLangFileName = "";
		int dot = m_strFileName.LastIndexOf('.');
		if(dot >= 0)
		{
			// For a ".bytes" name the suffix goes before the previous extension as well, so with
			// suffix S "a.txt.bytes" becomes "a_S.txt.bytes".
			if("bytes" == m_strFileName.Substring(dot + 1))
			{
				//在bytes文件的情景下寻找两次“.”
				int preDot = m_strFileName.Substring(0, dot).LastIndexOf('.');
				if(preDot >= 0)
				{
					dot = preDot;
				}
			}
			// Example: with suffix S, "a.txt" becomes "a_S.txt"; a name with no dot, "a", becomes
			// "a_S" in the else branch.
			strLangFileName = m_strFileName.Substring(0, dot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dot);
		}
		else
		{
			strLangFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoadTableAbstract( strLangFileName ) )
		{
			m_strRealFileName = strLangFileName;
			return true;
		}
		else
		{
			return false;
		}
	}
#endregion

	/// <summary>
	/// Same two-name fallback as _LoadTableAbstract, but for a full load of all records.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad( m_strFileName ) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strLangFileName = "";
		int dot = m_strFileName.LastIndexOf('.');
		if(dot >= 0)
		{
			if("bytes" == m_strFileName.Substring(dot + 1))
			{
				//在bytes文件的情景下寻找两次“.”
				int preDot = m_strFileName.Substring(0, dot).LastIndexOf('.');
				if(preDot >= 0)
				{
					dot = preDot;
				}
			}
			strLangFileName = m_strFileName.Substring(0, dot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dot);
		}
		else
		{
			strLangFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoad( strLangFileName ) )
		{
			m_strRealFileName = strLangFileName;
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Returns true with no work once a load has succeeded. An empty name fails. Binary sources end
	/// in the first branch, while tab text is parsed below it.
	/// </summary>
	public bool _RealLoad( string strFileName )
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
				// Plain binary layout: the whole file is one marshalled map, read in a single
				// UnMarshal.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if( false == m_pFileReader.ReadOctetsFile( strFileName, os ) )
				{
					return false;
				}

				try
				{
					os.UnMarshal( m_oMapCfg );
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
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
					// The data section runs from the index's begin offset to the end of the file,
					// so the header bytes are skipped.
					uint DataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize( DataSize );
					if( m_pFileReader.ReadFile( m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)DataSize )!= DataSize )
					{
						CLogProcessor.Instance().LOG_CRI( "DoubleDropTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName );
						return false;
					}

					// Records are stored as key then value until the stream ends; if a key
					// repeats, its first record is kept.
					while( !os.eos() )
					{
						ushort key = 0;
						DoubleDropConf value = new DoubleDropConf();
						os.UnMarshal( ref key );
						os.UnMarshal( value );
						if( !m_oMapCfg.ContainsKey( key ) )
						{
							m_oMapCfg.Add( key, value );
						}
					}
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName );
					return false;
				}
			}

			// Only the indexed path opens this stream; closing it here ends per-key reads from it.
			if( m_oFileStream != null )
			{
				m_oFileStream.Close();
			}

			m_bRealLoad = true;

			return true;
		}


		// A missing or empty text file counts as a failed load.
		string stbContent = m_pFileReader.ReadFile(strFileName);
		if (stbContent == null || stbContent.Equals(string.Empty))
			return false;
		TxtTabFile tabFile = new TxtTabFile(false);
		if( !tabFile.LoadContent( stbContent ) )
		{
			CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName );
			return false;
		}


		// Tracks the previous row's ID so that continuation rows can be told apart from new
		// entries.
		ushort _DoubleDropConfLastID = 0;

		for( int i = 0 ; i < tabFile.GetRowCount() ; ++ i )
		{
			string strID;
			tabFile.GetUtf16StringWithoutEmpty( i, "ID", "", out strID );
			ushort ID = 0;
			tabFile.GetUInt16( i, "ID", 0, out ID );
			// A blank ID in the very first row is taken as an empty table, and the load still
			// succeeds.
			if( "" == strID && 0 == i )
			{
				m_bRealLoad = true;
				break;
			}

			DoubleDropConf oItem=null;
			// A new entry starts on row 0 or on a row whose nonblank ID differs from the previous
			// one. A blank ID, or one repeating the previous row, adds nothing.
			if ( ( "" != strID && _DoubleDropConfLastID != ID ) || 0 == i )
			{
				// An ID that reappears after other IDs is rejected. The logged row is i+3, so row
				// index 0 is reported as 3.
				if( _GetDoubleDropConf( ID ) != null )
				{
					CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::Load, Error in line {0}, Key '{1}' already exists!", ( i + 3 ), ID );
					return false;
				}

				oItem = new DoubleDropConf();
				oItem.m_wID = ID;

				string strItemType;
				tabFile.GetUtf16StringWithoutEmpty( i, "ItemType", "ITEMTYPE_NONE", out strItemType );
				try
				{
					// An ItemType value not found in EItemType leaves the field at its default,
					// and loading continues.
					oItem.m_eItemType = (EItemType)Enum.Parse(typeof(EItemType), strItemType);
				}
				catch(Exception)
				{
				}

				string strSetItemID;
				tabFile.GetUtf16StringWithoutEmpty( i, "SetItemID", "", out strSetItemID );
				// SetItemID is a '|' separated list, and a value that will not parse aborts the
				// whole load.
				if( !StringUtility.ToArray( strSetItemID, '|', oItem.m_oSetItemID ) )
				{
					CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::Load, Column name 'SetItemID' is error in Row {0}!", ( i + 3 ) );
					return false;
				}

				tabFile.GetUInt16( i, "BeginYear", 0, out oItem.m_oBeginDate.m_wYear );
				tabFile.GetUInt16( i, "BeginMonth", 0, out oItem.m_oBeginDate.m_wMonth );
				tabFile.GetUInt16( i, "BeginDay", 0, out oItem.m_oBeginDate.m_wDay );
				tabFile.GetUInt16( i, "EndYear", 0, out oItem.m_oEndDate.m_wYear );
				tabFile.GetUInt16( i, "EndMonth", 0, out oItem.m_oEndDate.m_wMonth );
				tabFile.GetUInt16( i, "EndDay", 0, out oItem.m_oEndDate.m_wDay );
				tabFile.GetUInt16( i, "ShowYear", 0, out oItem.m_oShowDate.m_wYear );
				tabFile.GetUInt16( i, "ShowMonth", 0, out oItem.m_oShowDate.m_wMonth );
				tabFile.GetUInt16( i, "ShowDay", 0, out oItem.m_oShowDate.m_wDay );
				tabFile.Getbyte( i, "Gold", 0, out oItem.m_btGold );
				m_oMapCfg[ oItem.m_wID ] = oItem;
			}
			else
			{
				// Continuation rows inherit the previous entry's ID.
				ID = _DoubleDropConfLastID;
			}

			oItem = _GetDoubleDropConf( ID );

			_DoubleDropConfLastID = oItem.m_wID;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores what later lazy loads need. With bRealLoad false, nothing is read until a getter asks
	/// for data.
	/// </summary>
	public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if( bRealLoad && !RealLoad() )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Converts a loaded tab file into "&lt;real name&gt;.bytes"; binary sources return false.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if( !m_bIsTabFile )
		{
			return false;
		}

		if( !m_bRealLoad && !RealLoad() )
		{
			return false;
		}
		// Without an index the output is the marshalled map alone, the layout that _RealLoad's
		// plain binary branch reads back.
		if( !HasTableAbstract )
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal( m_oMapCfg );
			string stbFile = m_strRealFileName + ".bytes";
			System.IO.FileStream oFileTemp = new System.IO.FileStream(stbFile,
			System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFileTemp.Write( os.Data(), 0, (int)os.Size() );
			oFileTemp.Flush();
			oFileTemp.Close();
		}
		else
		{

			DoubleDropTableAbstract ta = new DoubleDropTableAbstract();

			COctetsStream osData = m_oTableMgr.os;
			osData.Clear();
			System.IO.FileStream oFileTemp = null;
			// Marshals every record into osData and notes each record's offset and length inside
			// that data block.
			foreach(KeyValuePair<ushort, DoubleDropConf> pair in m_oMapCfg )
			{
				TableAbstractOffsetInfo oSubItem = new TableAbstractOffsetInfo();
				oSubItem.m_dwOffset = osData.Size();
				osData.Marshal( pair.Key );
				osData.Marshal( pair.Value );
				oSubItem.m_dwSize = osData.Size() - oSubItem.m_dwOffset;
				ta.m_oMapKey2OffsetInfo[pair.Key] = oSubItem;
			}
			{
				// Header layout: a uint index length, a uint data start, then key/offset/size
				// triples, followed by the data block.
				COctetsStream xos = new COctetsStream();
				{
					uint a = 0;
					xos.Marshal( a );
					{
						uint posa = xos.Size();
						xos.Marshal( a );

						foreach( KeyValuePair<ushort, TableAbstractOffsetInfo> item in ta.m_oMapKey2OffsetInfo )
						{
							xos.Marshal( item.Key );
							xos.Marshal( item.Value.m_dwOffset );
							xos.Marshal( item.Value.m_dwSize );
						}
						// Both placeholders are filled once the header size is known. Example: if
						// the triples take 20 bytes, the header ends at 28, so the index length is
						// 28−4=24 and the data start is 28.
						xos.Set( posa - 4, xos.Size() - posa );
						xos.Set( posa, xos.Size() );

						xos.PushBack( osData.Data(), osData.Size() );

						string stbFile = m_strRealFileName + ".bytes";
						oFileTemp = new System.IO.FileStream(stbFile,
						System.IO.FileMode.Create, System.IO.FileAccess.Write);
						oFileTemp.Write( xos.Data(), 0, (int)xos.Size() );
						oFileTemp.Flush();
						oFileTemp.Close();
					}

				}
			}

		}

		return true;
	}

	/// <summary>
	/// Returns a cached record. Otherwise it does a full load, or, in indexed binary mode, reads
	/// just this key. An unknown key gives null.
	/// </summary>
	public DoubleDropConf GetDoubleDropConf( ushort key )
	{
		DoubleDropConf conf = null;
		if( m_oMapCfg.TryGetValue( key, out conf ) )
		{
			if( conf != null )
			{
				return conf;
			}
		}
		// A tab source always takes the full load, even when HasTableAbstract is set.
		if( !HasTableAbstract||m_bIsTabFile )
		{

			if( !m_bRealLoad && !RealLoad() )
			{
				return null;
			}

		}
		else
		{

			if( !_LoadTableAbstract() )
			{
				return null;
		    }

			TableAbstractOffsetInfo os = null;
			if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( key, out os ) )
			{
				return null;
		    }


			// Its result is not checked: the map lookup below gives null if the read failed.
			_ReadLoadByKey( m_strRealFileName, key );
		}


		conf = null;
		m_oMapCfg.TryGetValue( key, out conf );
		return conf;
	}

	/// <summary>
	/// Cache-only lookup, used while parsing, that never triggers a load.
	/// </summary>
	private DoubleDropConf _GetDoubleDropConf( ushort key )
	{
		DoubleDropConf conf = null;
		if( !m_oMapCfg.TryGetValue( key, out conf ) )
		{
			return null;
		}
		return conf;
	}

	/// <summary>
	/// Forces a full load and returns the live map itself, so changes made by callers affect this
	/// table.
	/// </summary>
	public SortedDictionary<ushort, DoubleDropConf> GetAllDoubleDropConf()
	{
		if( !m_bRealLoad && !RealLoad() )
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed mode the count comes from the index alone, without reading any record.
	/// </summary>
	public uint GetCount()
	{
		if( !HasTableAbstract||m_bIsTabFile )
		{

			if( !m_bRealLoad && !RealLoad() )
			{
				return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		else
		{

			if( !_LoadTableAbstract() )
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

	#region LoadFileLogic

	/// <summary>
	/// Reads one record from the open stream at data start plus the key's offset. Keys already
	/// cached, or missing from the index, skip the read.
	/// </summary>
	private bool _ReadLoadByKey( string strFilePath, ushort oKey )
	{

		if( m_oTableAbstract == null )
		{
			return false;
		}

		if( m_oMapCfg.ContainsKey( oKey ) )
		{
			return true;
		}

		TableAbstractOffsetInfo os = null;
		if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( oKey, out os ) )
		{
			return false;
		}


		try
		{
			COctetsStream ois = m_oTableMgr.os;
			ois.Clear();
			ois.Resize( os.m_dwSize );
			if( m_pFileReader.ReadFile( m_oFileStream,
					(int)( m_oTableAbstract.m_dwBeginDataOffset + os.m_dwOffset ),
					ois.Data(),
					0, (int)os.m_dwSize ) != os.m_dwSize )
			{
				CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath );
				return false;
			}

			DoubleDropConf item = new DoubleDropConf();

			// The key stored in the record overwrites oKey, and Add throws if it is already
			// cached.
			ois.UnMarshal( ref oKey );
			ois.UnMarshal( item );
			m_oMapCfg.Add( oKey, item );

		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Runs at most once, since a loaded index is kept. It works only for binary sources while
	/// HasTableAbstract is set.
	/// </summary>
	private bool _RealLoadTableAbstract( string strFilePath )
	{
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

			// The stream stays open on success so that later per-key reads can use it.
			m_oFileStream = m_pFileReader.OpenFile( strFilePath );
			if( m_oFileStream == null )
			{
				return false;
			}
			uint posBegin = 0;

			DoubleDropTableAbstract ta = new DoubleDropTableAbstract();
			os.Clear();
			os.Resize( 4 );

			if( m_pFileReader.ReadFile( m_oFileStream,
					(int)posBegin,
					os.Data(),
					0, (int)4 ) != 4 )
			{
				CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath );
				return false;
			}
			// The first 4 bytes give the byte count of the rest of the header, which starts at
			// offset 4.
			uint IndexLength = 0;
			os.UnMarshal( ref IndexLength );
			os.Clear();
			os.Resize( IndexLength );

			if( m_pFileReader.ReadFile( m_oFileStream,
					(int)posBegin + 4,
					os.Data(),
					0, (int)IndexLength ) != IndexLength )
			{
				CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath );
				return false;
			}

			os.UnMarshal( ref ta.m_dwBeginDataOffset );
			// After the data start, the header holds only triples until its end; Add throws on a
			// repeated key, which makes the index load fail.
			while( !os.eos() )
			{
				ushort _tmpKey = 0;
				TableAbstractOffsetInfo _tmpValue = new TableAbstractOffsetInfo();
				os.UnMarshal( ref _tmpKey );
				os.UnMarshal( ref _tmpValue.m_dwOffset );
				os.UnMarshal( ref _tmpValue.m_dwSize );
				ta.m_oMapKey2OffsetInfo.Add( _tmpKey, _tmpValue );
			}

			m_oTableAbstract = ta;
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI( "DoubleDropTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath );
			return false;
		}
		return true;
	}

	#endregion
	/// <summary>
	/// Releases the stream kept for per-key reads; after this, uncached keys can no longer be read
	/// from the index.
	/// </summary>
	public void UnInit()
	{
		if( m_oFileStream != null )
		{
			m_pFileReader.CloseFile( m_oFileStream );
			m_oFileStream = null;
		}
	}

	/// <summary>
	/// Null until an index has been read.
	/// </summary>
	public DoubleDropTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
}
