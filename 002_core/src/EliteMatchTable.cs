/*
 * Loads EliteMatchCfg records keyed by a uint, either from a tab-separated text table or from a
 * binary octets file, and can turn a loaded text table into the binary file. The static
 * HasTableAbstract flag picks the binary layout. Without it, the whole map is marshalled in one
 * piece. With it, a header index maps each key to an offset and size, so GetEliteMatchCfg can read
 * single records on demand from a stream kept open until UnInit. Load only records the manager,
 * reader and file name. RealLoad, or the first getter that needs data, does the actual reading,
 * and every read reuses the manager's shared os buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class EliteMatchTable
{
    /// <summary>
    /// Header index of the keyed binary layout. m_dwBeginDataOffset is the absolute file position
    /// where record data starts, which equals the header size. The offsets in the map are relative
    /// to that position, and each record span covers the marshalled key followed by its config.
    /// </summary>
    public class EliteMatchTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    
    CTableMgr m_oTableMgr;
    
    string m_strFileName;
    
    string m_strRealFileName;
    
    /// <summary>
    /// Set once a full load has succeeded; after that _RealLoad returns true at once without
    /// reading again.
    /// </summary>
    bool m_bRealLoad;
    
    bool m_bIsTabFile;
    
    IFileReader m_pFileReader;
    
    /// <summary>
    /// Stays open after the index is read so _ReadLoadByKey can seek into it for later per-key
    /// reads.
    /// </summary>
    FileStream m_oFileStream;
    
    EliteMatchTableAbstract m_oTableAbstract;
    
    /// <summary>
    /// Cache for both full loads and single records read by key; lookups check here first.
    /// </summary>
    SortedDictionary<uint, EliteMatchCfg> m_oMapCfg = new SortedDictionary<uint, EliteMatchCfg>();
    
    /// <summary>
    /// Static, so it switches the binary layout for every instance at once and must match how the
    /// .bytes files were written.
    /// </summary>
    public static bool HasTableAbstract = false;
    
    /// <summary>
    /// Uses the same name fallback as RealLoad, but only reads the index, and remembers whichever
    /// name succeeded.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if( _RealLoadTableAbstract( m_strFileName ) )
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string new_Name = "";
        // Builds the fallback name by inserting "_" plus the manager's suffix before the
        // extension. With suffix "x": "a.txt" becomes "a_x.txt", "a.txt.bytes" becomes
        // "a_x.txt.bytes" (the ".bytes" pass steps back one more dot), and "a" becomes "a_x".
        int nPos = m_strFileName.LastIndexOf( '.' );
        if( nPos >= 0 )
        {
            if( m_strFileName.Substring( nPos + 1 ) == "bytes" )
            {
                int nPos2 = m_strFileName.Substring( 0, nPos ).LastIndexOf( '.' );
                if( nPos2 >= 0 )
                {
                    nPos = nPos2;
                }
            }
			new_Name = m_strFileName.Substring( 0, nPos ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nPos );
        }
        else
        {
            new_Name = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoadTableAbstract( new_Name ) )
        {
            m_strRealFileName = new_Name;
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Tries the configured name first, then the suffixed variant; m_strRealFileName records the
    /// one that loaded, and CreateOctetsFile later writes beside it.
    /// </summary>
    public bool RealLoad()
    {
        if( _RealLoad( m_strFileName ) )
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string new_Name = "";
        int nPos = m_strFileName.LastIndexOf( '.' );
        if( nPos >= 0 )
        {
            if( m_strFileName.Substring( nPos + 1 ) == "bytes" )
            {
                int nPos2 = m_strFileName.Substring( 0, nPos ).LastIndexOf( '.' );
                if( nPos2 >= 0 )
                {
                    nPos = nPos2;
                }
            }
			new_Name = m_strFileName.Substring( 0, nPos ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nPos );
        }
        else
        {
            new_Name = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoad( new_Name ) )
        {
            m_strRealFileName = new_Name;
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Appends nothing until an index has been read, since m_oTableAbstract is only set by
    /// _RealLoadTableAbstract. In the keyed layout it reports the index size as Total against the
    /// records cached so far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
        if( m_oTableAbstract == null )
            return;
        // 如果文件有分表
        if (HasTableAbstract)
        {
            sb.Append("FileName=" + this.m_strFileName + " Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
            return;
        }
        else
        {
            sb.Append("FileName=" + this.m_strFileName + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
        }
    }
    
    /// <summary>
    /// Fills m_oMapCfg from one candidate file. An empty name fails without trying to read.
    /// </summary>
    public bool _RealLoad( string strFileName )
    {
        if( m_bRealLoad )
            return true;
        if( strFileName == "" )
            return false;
		if( !m_bIsTabFile )
        {
            // 如果文件没有分表
            if( !HasTableAbstract )
            {
                // Non-keyed layout: the whole file is a single marshalled SortedDictionary.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if( !m_pFileReader.ReadOctetsFile( strFileName, os ) )
                    return false;
                try
                {
                    os.UnMarshal( m_oMapCfg );
                }
                catch( System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
                    return false;
                }
            }
            // 如果文件有分表
            else
            {
                try
                {
                    // Keyed layout: read the index first (this opens m_oFileStream), then read
                    // everything after the header in one block.
                    if( !_RealLoadTableAbstract( strFileName ) )
                        return false;
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data block runs from the header end to the end of the file. For example,
                    // a 200-byte file with a 32-byte header gives 168 bytes.
                    uint nAllContentStreamSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize( nAllContentStreamSize );
                    if( m_pFileReader.ReadFile( m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nAllContentStreamSize ) != nAllContentStreamSize )
                    {
                        CLogProcessor.Instance().LOG_CRI( "EliteMatchTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName );
                        return false;
                    }
                    // Records are key and config pairs packed back to back; if a key occurs twice,
                    // the first copy is kept.
                    while( !os.eos() )
                    {
                        uint nKey = 0;
                        EliteMatchCfg oSingleConfig = new EliteMatchCfg();
                        os.UnMarshal( ref nKey );
                        os.UnMarshal( oSingleConfig );
                        if( m_oMapCfg.ContainsKey( nKey ) == false )
                        {
                            m_oMapCfg.Add( nKey, oSingleConfig );
                        }
                    }
                }
                catch( System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName );
                    return false;
                }
            }
            // The full table is now in memory, so the per-key stream is no longer needed.
            if( m_oFileStream != null )
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }
        // Text source: an unreadable or empty file counts as failure.
        string strContent = m_pFileReader.ReadFile( strFileName );
        if( strContent == null || strContent.Equals( string.Empty ) )
            return false;
        TxtTabFile oTabFile = new TxtTabFile( true );
        if( !oTabFile.LoadContent( strContent ) )
        {
            CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName );
            return false;
        }
        // Enable value of the row group being built. Consecutive rows with a blank or unchanged
        // Enable add schedule entries to the same config.
        uint nlastEnable = 0;
        for( int i = 0; i < oTabFile.GetRowCount(); ++ i )
        {
            string strEnable;
            oTabFile.GetUtf16StringWithoutEmpty( i, "Enable", "", out strEnable );
            uint enable_temp = 0;
            oTabFile.GetUInt32( i, "Enable", 0, out enable_temp );
            // A blank Enable on the first row is read as an empty table and reported as success.
            if( strEnable == "" && i == 0 )
            {
                m_bRealLoad = true;
                return true;
            }
            EliteMatchCfg oSingleConfig = null;
            // && binds tighter than ||, so a row starts a new config when its Enable is non-blank
            // and differs from the previous group, and the first row always does. For Enable cells
            // 1, blank, 2, rows 0–1 build config 1 and row 2 builds config 2.
            if( strEnable != "" && nlastEnable != enable_temp || i == 0 )
            {
                // An Enable value that returns after another group is rejected. The reported line
                // is i + 3, counting the table's header rows.
                if( _GetEliteMatchCfg( enable_temp ) != null )
                {
                    CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), enable_temp );
                    return false;
                }
                oSingleConfig = new EliteMatchCfg();
                oSingleConfig.m_dwEnable = enable_temp;
				oTabFile.GetUInt16( i, "MapID", 0, out oSingleConfig.m_wMapID );
                oTabFile.GetUInt32( i, "RedTeamID", 0, out oSingleConfig.m_dwRedTeamID );
                oTabFile.GetUInt32( i, "BlueTeamID", 0, out oSingleConfig.m_dwBlueTeamID );
                oTabFile.GetUInt16( i, "PayRespectLimit", 0, out oSingleConfig.m_wPayRespectLimit );
                oTabFile.GetUInt32( i, "PayRespectReward", 0, out oSingleConfig.m_dwPayRespectReward );
                oTabFile.GetUInt32( i, "GameSeconds", 0, out oSingleConfig.m_dwGameSeconds );
                oTabFile.GetUInt32( i, "GameBreakSeconds", 0, out oSingleConfig.m_dwGameBreakSeconds );
                oTabFile.GetUInt32( i, "TitleCD", 0, out oSingleConfig.m_dwTitleCD );
                oTabFile.GetUInt16( i, "RewardLevel", 0, out oSingleConfig.m_wRewardLevel );
                oTabFile.GetUInt32( i, "FakeFollowMinSeconds", 0, out oSingleConfig.m_dwFakeFollowMinSeconds );
                oTabFile.GetUInt32( i, "FakeFollowMaxSeconds", 0, out oSingleConfig.m_dwFakeFollowMaxSeconds );
                oTabFile.GetUInt32( i, "FakeFollowMinNumber", 0, out oSingleConfig.m_dwFakeFollowMinNumber );
                oTabFile.GetUInt32( i, "FakeFollowMaxNumber", 0, out oSingleConfig.m_dwFakeFollowMaxNumber );
                oTabFile.GetUtf16String( i, "UnqualifiedMailTitle", "", out oSingleConfig.m_strUnqualifiedMailTitle );
                oTabFile.GetUtf16String( i, "UnqualifiedMailTemplate", "", out oSingleConfig.m_strUnqualifiedMailTemplate );
                oTabFile.GetUtf16String( i, "UnqualifiedMailSender", "", out oSingleConfig.m_strUnqualifiedMailSender );
                oTabFile.GetUtf16String( i, "MatchStartMailTitle", "", out oSingleConfig.m_strMatchStartMailTitle );
                oTabFile.GetUtf16String( i, "MatchStartMailTemplate", "", out oSingleConfig.m_strMatchStartMailTemplate );
                oTabFile.GetUtf16String( i, "MatchStartMailSender", "", out oSingleConfig.m_strMatchStartMailSender );
                m_oMapCfg[oSingleConfig.m_dwEnable] = oSingleConfig;
            }
            else
            {
                // A continuation row attaches to the previous group's config, whose key is
                // nlastEnable.
                enable_temp = nlastEnable;
            }
            // Fetched again so that new and continuation rows both reach the schedule code below
            // through the same variable.
            oSingleConfig = _GetEliteMatchCfg( enable_temp );

            bool bExist = false;

            // 初始化开启-其RegisterOpen
            byte tempRegisterOpenDay = 0;
            bExist = false;
            {
                string strRegisterOpenDay;
                oTabFile.GetUtf16StringWithoutEmpty( i, "RegisterOpenDay", "", out strRegisterOpenDay );
                bExist = strRegisterOpenDay != "";
            }
            if( bExist == true )
            {
                oTabFile.Getbyte( i, "RegisterOpenDay", 0, out tempRegisterOpenDay );
                string strRegisterOpenClock = "";
                oTabFile.GetUtf16String( i, "RegisterOpenClock", "", out strRegisterOpenClock );
                oSingleConfig.m_oRegisterOpen[tempRegisterOpenDay] = strRegisterOpenClock;
            }

            // 初始化开启-其RegisterClose
            byte tempRegisterCloseDay = 0;
            bExist = false;
            {
                string strRegisterCloseDay;
                oTabFile.GetUtf16StringWithoutEmpty( i, "RegisterCloseDay", "", out strRegisterCloseDay );
                bExist = strRegisterCloseDay != "";
            }
            if( bExist == true )
            {
                oTabFile.Getbyte( i, "RegisterCloseDay", 0, out tempRegisterCloseDay );
                string strRegisterCloseClock = "";
                oTabFile.GetUtf16String( i, "RegisterCloseClock", "", out strRegisterCloseClock );
                oSingleConfig.m_oRegisterClose[tempRegisterCloseDay] = strRegisterCloseClock;
            }

            // 初始化开启-其DivisionOpen
            byte tempDivisionOpenDay = 0;
            bExist = false;
            {
                string strDivisionOpenDay;
                oTabFile.GetUtf16StringWithoutEmpty( i, "DivisionOpenDay", "", out strDivisionOpenDay );
                bExist = strDivisionOpenDay != "";
            }
            if( bExist == true )
            {
                oTabFile.Getbyte( i, "DivisionOpenDay", 0, out tempDivisionOpenDay );
                string strDivisionOpenClock = "";
                oTabFile.GetUtf16String( i, "DivisionOpenClock", "", out strDivisionOpenClock );
                oSingleConfig.m_oDivisionOpen[tempDivisionOpenDay] = strDivisionOpenClock;
            }

            // 初始化开启-其MatchOpen
            byte tempMatchOpenDay = 0;
            bExist = false;
            {
                string strMatchOpenDay;
                oTabFile.GetUtf16StringWithoutEmpty( i, "MatchOpenDay", "", out strMatchOpenDay );
                bExist = strMatchOpenDay != "";
            }
            if( bExist == true )
            {
                oTabFile.Getbyte( i, "MatchOpenDay", 0, out tempMatchOpenDay );
                string strMatchOpenClock = "";
                oTabFile.GetUtf16String( i, "MatchOpenClock", "", out strMatchOpenClock );
                oSingleConfig.m_oMatchOpen[tempMatchOpenDay] = strMatchOpenClock;
            }

            // Remembers this row's group so the next row can tell whether it continues it.
            nlastEnable = oSingleConfig.m_dwEnable;
        }
        m_bRealLoad = true;
        return true;
    }
    
    // 读取文件
	public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
        if( bRealLoad && !RealLoad() )
            return false;
        return true;
    }
    
    /// <summary>
    /// Converts a text table to binary, so it refuses binary sources. It forces a full load first
    /// and writes to the resolved name plus ".bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if ( !m_bIsTabFile )
        {
            return false;
        }
        if( !m_bRealLoad && !RealLoad() )
            return false;
        if( !HasTableAbstract )
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal( m_oMapCfg );

            FileStream fs = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );
            fs.Write( os.Data(), 0, (int)os.Size() );
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Keyed layout: first marshal every record into the shared buffer, in ascending key
            // order, and note where each one starts and how long it is.
            EliteMatchTableAbstract oTableAbstract = new EliteMatchTableAbstract();
            COctetsStream oStream = m_oTableMgr.os;
            oStream.Clear();
            FileStream fs = null;
            foreach( KeyValuePair<uint, EliteMatchCfg> it in m_oMapCfg )
            {
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                // The offset is taken before the key is written, so a record span includes its
                // key, which _ReadLoadByKey unmarshals first.
                oInfo.m_dwOffset = oStream.Size();
                oStream.Marshal( it.Key );
                oStream.Marshal( it.Value );
                oInfo.m_dwSize = oStream.Size() - oInfo.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oInfo;
            }
            {
                // The header is built in a separate stream because the shared buffer still holds
                // the record data.
                COctetsStream oStream2 = new COctetsStream();
                {
                    uint dummy = 0;
                    // Placeholder for the header-block size. The Set at nBeginDataOffsetPos - 4
                    // assumes a uint marshals to 4 bytes.
                    oStream2.Marshal( dummy );
                    {
                        uint nBeginDataOffsetPos = oStream2.Size();
                        // Placeholder for the data start offset, patched once the index length is
                        // known.
                        oStream2.Marshal( dummy );
                        foreach( KeyValuePair<uint, TableAbstractOffsetInfo> it in oTableAbstract.m_oMapKey2OffsetInfo )
                        {
                            oStream2.Marshal( it.Key );
                            oStream2.Marshal( it.Value.m_dwOffset );
                            oStream2.Marshal( it.Value.m_dwSize );
                        }
                        // Patches the two placeholders. With two keys, each index entry is 12
                        // bytes: the header is 4 + 4 + 24 = 32, so the first field is 28 (bytes
                        // after it) and the data offset is 32.
                        oStream2.Set( nBeginDataOffsetPos - 4, oStream2.Size() - nBeginDataOffsetPos );
                        oStream2.Set( nBeginDataOffsetPos, oStream2.Size() );
                        // The record data follows the header directly, so record offsets become
                        // file positions by adding m_dwBeginDataOffset.
                        oStream2.PushBack( oStream.Data(), oStream.Size() );
                        fs = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );
                        fs.Write( oStream2.Data(), 0, (int)oStream2.Size() );
                        fs.Flush();
                        fs.Close();
                    }
                }
            }
        }

        return true;
    }
    
    /// <summary>
    /// Returns a cached record if present. Otherwise a non-keyed or text source triggers a full
    /// load, and a keyed binary source reads the index and then only this key's record. Null means
    /// the load failed or the key is absent.
    /// </summary>
    public EliteMatchCfg GetEliteMatchCfg( uint key )
    {
	    EliteMatchCfg pCfg;
	    if( m_oMapCfg.TryGetValue( key, out pCfg ) && pCfg != null )
            return pCfg;

        if( !HasTableAbstract || m_bIsTabFile )
        {
            if( !m_bRealLoad && !RealLoad() )
                return null;
        }
        else
        {
            if( !_LoadTableAbstract() )
                return null;
            TableAbstractOffsetInfo tempOffsetInfo;
            // Keys not in the index return null without touching the file.
            if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( key, out tempOffsetInfo ) )
                return null;
            _ReadLoadByKey( m_strRealFileName, key );
        }

	    // A record may have been added above, so the cache is checked again.
	    pCfg = null;
	    m_oMapCfg.TryGetValue( key, out pCfg );
	    return pCfg;
    }
    
    // 读取EliteMatchCfg
    EliteMatchCfg _GetEliteMatchCfg( uint key )
    {
        EliteMatchCfg pCfg;
        if( !m_oMapCfg.TryGetValue( key, out pCfg ) )
            return null;
        return pCfg;
    }
    
    /// <summary>
    /// Always forces a full load, even in the keyed layout, and returns the live map, so changes
    /// made by callers affect later lookups.
    /// </summary>
    public SortedDictionary<uint, EliteMatchCfg> GetAllEliteMatchCfg()
    {
        if( !m_bRealLoad && !RealLoad() )
            return null;
        return m_oMapCfg;
    }
    
    // 读取个数
    public uint GetCount()
    {
        if( !HasTableAbstract || m_bIsTabFile )
        {
            if( !m_bRealLoad && !RealLoad() )
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        if( !_LoadTableAbstract() )
            return 0;
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    /// Reads one record from the open stream at m_dwBeginDataOffset plus its offset. For example,
    /// offset 0 and size 40 with a 32-byte header reads file bytes 32–71. An already cached key
    /// returns true straight away.
    /// </summary>
    bool _ReadLoadByKey( string strFilePath, uint oKey )
    {
        if( m_oTableAbstract == null )
            return false;
        if( m_oMapCfg.ContainsKey( oKey ) )
            return true;
        TableAbstractOffsetInfo oOffsetInfo;
        if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( oKey, out oOffsetInfo ) )
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize( oOffsetInfo.m_dwSize );
            if( m_pFileReader.ReadFile( m_oFileStream, (int)( m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset ), os.Data(), 0, (int)oOffsetInfo.m_dwSize ) != oOffsetInfo.m_dwSize )
            {
                CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath );
                return false;
            }
            EliteMatchCfg oSingleConfig = new EliteMatchCfg();
            // The span begins with the key, which is read back into oKey before the config itself.
            os.UnMarshal( ref oKey );
            os.UnMarshal( oSingleConfig );
            m_oMapCfg.Add( oKey, oSingleConfig );
        }
        catch( System.Exception )
        {
            CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey );
            return false;
        }
        return true;
    }

    /// <summary>
    /// Parses the header written by CreateOctetsFile. The first 4 bytes give the size of the block
    /// that follows, which holds m_dwBeginDataOffset and then key, offset and size triples until
    /// the block ends. It fails in the non-keyed layout and for text sources, and does nothing once
    /// an index is loaded.
    /// </summary>
    bool _RealLoadTableAbstract( string strFilePath )
    {
        if( m_oTableAbstract != null )
            return true;
        if( !HasTableAbstract )
            return false;
        if( m_bIsTabFile )
            return false;
        if( strFilePath == "" )
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The opened stream is kept in the field and reused by later per-key and full reads.
            m_oFileStream = m_pFileReader.OpenFile( strFilePath );
            if( m_oFileStream == null )
                return false;
            uint nBeginPos = 0;
            EliteMatchTableAbstract oTableAbstract = new EliteMatchTableAbstract();
            os.Clear();
            os.Resize( 4 );
            if( m_pFileReader.ReadFile( m_oFileStream, (int)nBeginPos, os.Data(), 0, (int)4 ) != 4 )
            {
                CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath );
                return false;
            }
            uint nFirstBlockSize = 0;
            os.UnMarshal( ref nFirstBlockSize );
            os.Clear();
            os.Resize( nFirstBlockSize );
            if( m_pFileReader.ReadFile( m_oFileStream, (int)nBeginPos + 4, os.Data(), 0, (int)nFirstBlockSize ) != nFirstBlockSize )
            {
                CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath );
                return false;
            }
            os.UnMarshal( ref oTableAbstract.m_dwBeginDataOffset );
            while( !os.eos() )
            {
                uint nKey = 0;
                TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
                os.UnMarshal( ref nKey );
                os.UnMarshal( ref oInfo.m_dwOffset );
                os.UnMarshal( ref oInfo.m_dwSize );
                // Add throws on a repeated key, which the catch below reports as a load failure.
                oTableAbstract.m_oMapKey2OffsetInfo.Add( nKey, oInfo );
            }
            // Assigned only after the whole header has parsed, so a partial index is never kept.
            m_oTableAbstract = oTableAbstract;
        }
        catch( System.Exception )
        {
            CLogProcessor.Instance().LOG_CRI( "EliteMatchTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath );
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the per-key stream through the reader and clears the field; call it when the table
    /// is no longer used.
    /// </summary>
    public void UnInit()
    {
        if( m_oFileStream != null )
        {
            m_pFileReader.CloseFile( m_oFileStream );
            m_oFileStream = null;
        }
    }

    public EliteMatchTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

}
