/*
 * Loads a table of hero entries keyed by hero ID from either a tab-separated text file or a binary
 * file, and can write the binary form back out. Entries live in one sorted map. RealLoad fills it
 * all at once. When the static HasTableAbstract flag is set and the source is binary, entries are
 * instead read one key at a time, using a header index of offsets that _RealLoadTableAbstract
 * reads and GetPK2V2HeroListCfg consults. Load only records the reader, file name and mode;
 * loading happens then or lazily on first access. Each method clears and reuses the table
 * manager's shared octets stream as scratch space.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using OBBENOR;

public class PK2V2HeroListTable {
    #region Interface
    /// <summary>
    /// With bRealLoad false nothing is read here; the getters below trigger RealLoad or the index
    /// load on first use. bIsTabFile selects text parsing (true) or binary unmarshalling (false)
    /// for every later load.
    /// </summary>
    public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // Returns false only when an eager load was requested and neither the plain nor the
        // suffixed file name could be loaded.
        if( bRealLoad && !RealLoad() )
            return false;
        return true;
    }
    public bool CreateOctetsFile()
    {
        // Binary output is produced only from a text source, so a table opened from a binary file
        // refuses to write.
        if( !m_bIsTabFile )
            return false;
        if( !m_bRealLoad && !RealLoad() )
            return false;
        if( !HasTableAbstract )
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            oOs.Marshal( m_oMapCfg );
            // The output is written beside whichever file name actually loaded, so a suffixed
            // source yields a suffixed .bytes file.
            FileStream oFs = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );
            oFs.Write( oOs.Data(), 0, ( int )oOs.Size() );
            oFs.Flush();
            oFs.Close();
        }
        else
        {
            PK2V2HeroListTableAbstract kTableAbstract = new PK2V2HeroListTableAbstract();
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            FileStream oFs = null;
            // Each record is the key followed by its value, and its offset is measured from the
            // start of the record block, not from the start of the file. _ReadLoadByKey adds the
            // header size back when reading.
            foreach( KeyValuePair<uint, PK2V2HeroListCfg> _pair in m_oMapCfg)
            {
                TableAbstractOffsetInfo kOffsetInfo = new TableAbstractOffsetInfo();
                kOffsetInfo.m_dwOffset = oOs.Size();

                {
                    oOs.Marshal(_pair.Key);
                    oOs.Marshal(_pair.Value);
                }

                kOffsetInfo.m_dwSize = oOs.Size() - kOffsetInfo.m_dwOffset;
                kTableAbstract.m_oMapKey2OffsetInfo[_pair.Key] = kOffsetInfo;
            }

            {
                COctetsStream oTmp = new COctetsStream();
                {
                    // Two 4-byte placeholders are reserved: the first becomes the byte count of
                    // the header after itself, the second the total header size, which is where
                    // the record block starts.
                    uint nTemp = 0;
                    oTmp.Marshal(nTemp);
                    uint nPosV2 = oTmp.Size();
                    oTmp.Marshal(nTemp);

                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> _pair in kTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oTmp.Marshal(_pair.Key);
                        oTmp.Marshal(_pair.Value.m_dwOffset);
                        oTmp.Marshal(_pair.Value.m_dwSize);
                    }

                    // Example with two keys: two placeholders plus two 12-byte triples make 32
                    // bytes and nPosV2 is 4, so offset 0 gets 28 and offset 4 gets 32. A reader
                    // reads 4 bytes, then 28 more, and finds records beginning at byte 32.
                    oTmp.Set(nPosV2 - 4, oTmp.Size() - nPosV2);
                    oTmp.Set(nPosV2, oTmp.Size());

                    // The record block built earlier in oOs is appended after the index, so the
                    // file layout is header then records.
                    oTmp.PushBack(oOs.Data(), oOs.Size());

                    oFs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    oFs.Write(oTmp.Data(), 0, (Int32)oTmp.Size());
                    oFs.Flush();
                    oFs.Close();
                }
            }

        }
        return true;
    }
    public PK2V2HeroListCfg GetPK2V2HeroListCfg( uint key )
    {
        PK2V2HeroListCfg kCfg = null;
        // A cached entry returns immediately without touching any file.
        if( m_oMapCfg.TryGetValue( key, out kCfg ) )
        {
            if( kCfg != null )
                return kCfg;
        }

        if( !HasTableAbstract || m_bIsTabFile )
        {
            // 二进制格式并没有完整表格，不能为单个key单独解析
            if( !m_bRealLoad && !RealLoad() )
                return null;
        }
        else
        {
            // In indexed binary mode only the header index is loaded; a key absent from the index
            // returns null without reading any record.
            if( !_LoadTableAbstract() )
                return null;
            TableAbstractOffsetInfo kOffsetInfo = null;
            if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( key, out kOffsetInfo ) )
            {
                return null;
            }
            // The result is not checked here; a failed read just leaves the key out of the map, so
            // the lookup below returns null.
            _ReadLoadByKey( m_strRealFileName, key );
        }

        kCfg = null;
        // After a full load, a key that does not exist also ends up here and yields null.
        m_oMapCfg.TryGetValue( key, out kCfg );
        return kCfg;
    }

    // 只用于当前解析过的key，不会去延迟解析
    private PK2V2HeroListCfg _GetPK2V2HeroListCfg( uint key )
    {
        // Unlike the public getter, a miss never triggers file access, which lets the text parser
        // detect duplicate keys against only what it has already built.
        PK2V2HeroListCfg kValue = null;
        if( !m_oMapCfg.TryGetValue( key, out kValue ) )
            return null;
        return kValue;
    }

    public SortedDictionary<uint, PK2V2HeroListCfg> GetAllPK2V2HeroListCfg()
    {
        // Forces a full load even in indexed mode. The returned dictionary is the internal map
        // itself, so changes made through it alter this table.
        if( !m_bRealLoad && !RealLoad() )
            return null;
        return m_oMapCfg;
    }

    public uint GetCount()
    {
        // Text or non-indexed tables must be fully loaded to be counted. An indexed binary table
        // is counted from its index entries without reading any records.
        if( !HasTableAbstract || m_bIsTabFile )
        {
            if( !m_bRealLoad && !RealLoad() )
                return 0;
            return ( uint )m_oMapCfg.Count;
        }

        if( !_LoadTableAbstract() )
            return 0;
        return ( uint )m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
    #endregion
    
    #region Variables
    private CTableMgr m_oTableMgr;

    private string m_strFileName;
    /// <summary>
    /// Holds the name that actually loaded, plain or suffixed; empty until a load succeeds.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load completes; _RealLoad then short-circuits, so the map is filled at most
    /// once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    /// <summary>
    /// The header index of an indexed binary file: where records begin and, per key, each record's
    /// offset and byte size.
    /// </summary>
    public class PK2V2HeroListTableAbstract
    {


        /// <summary>
        /// Total header size in bytes, i.e. the file position of the first record.
        /// </summary>
        public UInt32 m_dwBeginDataOffset;
        public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
    }
    /// <summary>
    /// Static, so the setting is shared by every instance and chooses both the written layout and
    /// the read path; it must be set before any load.
    /// </summary>
    public static bool HasTableAbstract = false;

    private bool _LoadTableAbstract()
    {
        // The unsuffixed name is tried first; only if that fails is the manager's suffix inserted
        // into the name.
        if( _RealLoadTableAbstract( m_strFileName ) )
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int nDotIdx = m_strFileName.LastIndexOf( '.' );
        if( nDotIdx >= 0 )
        {
            // A trailing .bytes extension is skipped so the suffix goes before the inner
            // extension. If the suffix were "en", "hero.txt.bytes" becomes "hero_en.txt.bytes",
            // "hero.bytes" becomes "hero_en.bytes" and "hero" becomes "hero_en".
            if( m_strFileName.Substring( nDotIdx + 1 ) == "bytes" )
            {
                int nDot2Idx = m_strFileName.Substring( 0, nDotIdx ).LastIndexOf( '.' );
                if( nDot2Idx >= 0 )
                {
                    nDotIdx = nDot2Idx;
                }
            }
            strRealFileName = m_strFileName.Substring( 0, nDotIdx ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nDotIdx );
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoadTableAbstract( strRealFileName ) )
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    public bool RealLoad()
    {
        // Uses the same two-name fallback as _LoadTableAbstract, but for a full load.
        if( _RealLoad( m_strFileName ) )
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = "";
        int nDotIdx = m_strFileName.LastIndexOf( '.' );
        if( nDotIdx >= 0 )
        {
            if( m_strFileName.Substring( nDotIdx + 1 ) == "bytes" )
            {
                int nDot2Idx = m_strFileName.Substring( 0, nDotIdx ).LastIndexOf( '.' );
                if( nDot2Idx >= 0 )
                {
                    nDotIdx = nDot2Idx;
                }
            }
            strRealFileName = m_strFileName.Substring( 0, nDotIdx ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nDotIdx );
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoad( strRealFileName ) )
        {
            m_strRealFileName = strRealFileName;
            return true;
        }
        return false;
    }

    public void ProfileLoaded(StringBuilder sb)
    {
        // Reports nothing unless an index has been loaded, so fully loaded tables without an index
        // produce no line.
        if( m_oTableAbstract == null )
            return;
        if( HasTableAbstract )
            sb.Append( "FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n" );
        else
            sb.Append( "FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n" );
    }
    #endregion

    #region Options
    public bool _RealLoad( string strFileName )
    {
        if( m_bRealLoad )
            return true;
        if( strFileName == "" )
            return false;

        // Binary source: either the whole map unmarshals in one call, or, in indexed mode, the
        // index is read first and then every record from the data start to the end of the file.
        if( !m_bIsTabFile )
        {
            if( !HasTableAbstract )
            {
                COctetsStream oOs = m_oTableMgr.os;
                oOs.Clear();
                if( false == m_pFileReader.ReadOctetsFile( strFileName, oOs ) )
                    return false;
                try
                {
                    oOs.UnMarshal( m_oMapCfg );
                }
                catch( Exception e )
                {
                    CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
                    return false;
                }
            }
            else
            {
                try
                {
                    if( !_RealLoadTableAbstract( strFileName ) )
                        return false;
                    COctetsStream oOs = m_oTableMgr.os;
                    oOs.Clear();
                    // The record block runs from the header end to the end of the file, so its
                    // size is the file length minus the begin offset.
                    uint nResSize = ( uint )m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    oOs.Clear();
                    oOs.Resize( nResSize );
                    if( m_pFileReader.ReadFile( m_oFileStream, ( Int32 )m_oTableAbstract.m_dwBeginDataOffset, oOs.Data(), 0, ( Int32 )nResSize ) != nResSize )
                    {
                        CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName );
                        return false;
                    }
                    while( !oOs.eos() )
                    {
                        uint nKey = 0;
                        PK2V2HeroListCfg kValue = new PK2V2HeroListCfg();
                        oOs.UnMarshal( ref nKey );
                        oOs.UnMarshal( kValue );
                        // If a key appears twice in the data, the first record wins and later ones
                        // are dropped.
                        if( !m_oMapCfg.ContainsKey( nKey ) )
                        {
                            m_oMapCfg.Add( nKey, kValue );
                        }
                    }
                }
                catch( Exception e )
                {
                    CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName );
                    return false;
                }
            }
            // The stream opened while loading the index is no longer needed once every record is
            // in memory.
            if( m_oFileStream != null )
                m_oFileStream.Close();
            m_bRealLoad = true;
        }
        else
        {
            string contents = m_pFileReader.ReadFile( strFileName );
            if( contents == null || contents.Equals( string.Empty ) )
                return false;

            TxtTabFile oTable = new TxtTabFile( false );
            if( false == oTable.LoadContent( contents ) )
            {
                CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName );
                return false;
            }

            // last_key tracks the previous row's record so that rows without a new key attach to
            // it instead of starting a new entry.
            uint last_key = 0;
            for( int i = 0; i != oTable.GetRowCount(); ++i )
            {
                string strKey;
                oTable.GetUtf16StringWithoutEmpty( i, "HeroID", "", out strKey );
                UInt32 dwKey = 0;
                oTable.GetUInt32( i, "HeroID", 0, out dwKey );
                // An empty HeroID on the very first row counts as an empty table and succeeds with
                // no entries.
                if( strKey == "" && i == 0 )
                {
                    m_bRealLoad = true;
                    return true;
                }

                PK2V2HeroListCfg pstValue = null;
                // && binds tighter than ||, so a new entry starts on row 0 or when the key is
                // non-empty and differs from the previous row. Keys 5,5 make the second row a
                // continuation, while 5,7,5 fails at the third row as a duplicate.
                if( strKey != "" && last_key != dwKey || i == 0 )
                {
                    if( _GetPK2V2HeroListCfg( dwKey ) != null )
                    {
                        CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::Load, Error in line {0}, Key \'{1}\' already exists!", i + 3, dwKey );
                        return false;
                    }
                    pstValue = new PK2V2HeroListCfg();
                    pstValue.m_dwHeroID = dwKey;
                    string str;
                    // An empty HeroQuality cell falls back to the named default. A value that
                    // fails to parse is ignored, leaving the field at whatever the new object
                    // holds.
                    oTable.GetUtf16StringWithoutEmpty( i, "HeroQuality", "EHQ_HERO_S", out str );
                    try {
                        pstValue.m_eHeroQuality = ( E2V2HeroQuality )E2V2HeroQuality.Parse(typeof(E2V2HeroQuality),  str );
                    }
                    catch( Exception ex ){ }
                    oTable.GetUInt32( i, "Probability", 0, out pstValue.m_dwProbability );
                    m_oMapCfg[pstValue.m_dwHeroID] = pstValue;
                }
                else
                    dwKey = last_key;

                // In both branches this fetches the current row's entry, which always exists by
                // now, so last_key can advance.
                pstValue = _GetPK2V2HeroListCfg( dwKey );
                last_key = pstValue.m_dwHeroID;
            }
        }
        m_bRealLoad = true;
        return true;
    }
    private bool _ReadLoadByKey( string strFilePath, uint oKey )
    {
        if( m_oTableAbstract == null )
            return false;
        // Already-loaded keys return true without reading, which also keeps the Add below from
        // throwing on a duplicate.
        if( m_oMapCfg.ContainsKey( oKey ) )
            return true;

        TableAbstractOffsetInfo kOffsetInfo = null;
        if( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue( oKey, out kOffsetInfo ) )
            return false;

        try
        {
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            oOs.Resize( kOffsetInfo.m_dwSize );
            // Reads through the stream kept open by _RealLoadTableAbstract; record offsets are
            // relative to the data start, hence the addition.
            if( m_pFileReader.ReadFile( m_oFileStream, ( Int32 )( m_oTableAbstract.m_dwBeginDataOffset + kOffsetInfo.m_dwOffset ), oOs.Data(), 0, ( Int32 )kOffsetInfo.m_dwSize ) != kOffsetInfo.m_dwSize )
            {
                CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath );
                return false;
            }

            {
                PK2V2HeroListCfg kValue = new PK2V2HeroListCfg();
                // Each record starts with its own key, as written by CreateOctetsFile, and that
                // key is read before the value.
                oOs.UnMarshal( ref oKey );
                oOs.UnMarshal( kValue );

                m_oMapCfg.Add( oKey, kValue );
            }
        }
        catch( Exception e )
        {
            CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey );
            return false;
        }
        return true;
    }
    private bool _RealLoadTableAbstract( string strFilePath )
    {
        // The index is loaded at most once. It exists only for indexed binary files, so text mode
        // or a cleared flag returns false.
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
            COctetsStream oOs = m_oTableMgr.os;
            oOs.Clear();
            
            // The stream stays open after this method so _ReadLoadByKey can seek into it later.
            m_oFileStream = m_pFileReader.OpenFile( strFilePath );
            if( m_oFileStream == null )
                return false;

            uint nDataBeginOffset = 0;
            PK2V2HeroListTableAbstract kValue = new PK2V2HeroListTableAbstract();

            oOs.Clear();
            oOs.Resize( 4 );
            if( m_pFileReader.ReadFile( m_oFileStream, ( Int32 )nDataBeginOffset, oOs.Data(), 0, 4 ) != 4 )
            {
                CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath );
                return false;
            }
            uint nDataSize = 0;
            oOs.UnMarshal( ref nDataSize );
            oOs.Clear();
            // The first 4 bytes give the length of the rest of the header, which is read in one
            // piece and then parsed until it is exhausted.
            oOs.Resize( nDataSize );
            if( m_pFileReader.ReadFile( m_oFileStream, ( Int32 )nDataBeginOffset + 4, oOs.Data(), 0, ( Int32 )nDataSize ) != nDataSize )
            {
                CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath );
                return false;
            }
            // The header's first value is the record start offset; the key, offset and size
            // triples follow it.
            oOs.UnMarshal( ref kValue.m_dwBeginDataOffset );
            while( !oOs.eos() )
            {
                uint nKey = 0;
                TableAbstractOffsetInfo kOffsetInfo = new TableAbstractOffsetInfo();
                oOs.UnMarshal( ref nKey );
                oOs.UnMarshal( ref kOffsetInfo.m_dwOffset );
                oOs.UnMarshal( ref kOffsetInfo.m_dwSize );
                kValue.m_oMapKey2OffsetInfo.Add( nKey, kOffsetInfo );
            }
            m_oTableAbstract = kValue;
        }
        catch( Exception e )
        {
            CLogProcessor.Instance().LOG_CRI( "PK2V2HeroListTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath );
            return false;
        }

        return true;
    }
    public void UnInit()
    {
        // Nulling the field after closing lets UnInit be called more than once without a second
        // close.
        if( m_oFileStream != null )
        {
            m_pFileReader.CloseFile( m_oFileStream );
            m_oFileStream = null;
        }
    }
    #endregion

    #region Members
    /// <summary>
    /// The single store for entries, keyed by hero ID. Sorted order makes both the written index
    /// and the record block follow ascending keys.
    /// </summary>
    private SortedDictionary<uint, PK2V2HeroListCfg> m_oMapCfg = new SortedDictionary<uint, PK2V2HeroListCfg>();
    public PK2V2HeroListTableAbstract TableAbstract { get { return m_oTableAbstract; } }
    #endregion
    private IFileReader m_pFileReader;
    /// <summary>
    /// Open handle into an indexed binary file, kept between per-key reads.
    /// </summary>
    private FileStream m_oFileStream;
    /// <summary>
    /// Null until the header index is loaded; its presence marks indexed mode as active.
    /// </summary>
    private PK2V2HeroListTableAbstract m_oTableAbstract = null;
}
