/*
 * Holds byte-keyed DefendKaiFengConfig records and loads them from one of three formats: a
 * tab-separated text table, a binary dump of the whole sorted map, or an indexed binary file whose
 * header maps each key to a record's offset and size. Load stores the manager, reader and file
 * name, then either loads at once or defers to the getters. In indexed mode the getters read only
 * the header and then the requested record, from a file stream kept open until UnInit. The static
 * HasTableAbstract flag selects which binary format is used, and CreateOctetsFile converts a
 * loaded tab table into that format. Every file lookup tries the given name first and then a name
 * with the manager's suffix inserted.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using OBBENOR;
public class DefendKaiFengTable
{
    /// <summary>
    /// Decoded header of the indexed binary format: m_dwBeginDataOffset is the absolute file
    /// position where record data begins, and each index entry's offset is relative to that
    /// position.
    /// </summary>
    public class DefendKaiFengTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        //定义偏移表,key为索引，固定字段为数组开始偏移，长度
        public SortedDictionary<Byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<Byte, TableAbstractOffsetInfo>();
    };

    /// <summary>
    /// Owning manager; supplies the shared octets stream, which each step clears before use, and
    /// the file-name suffix used for the fallback name.
    /// </summary>
    private CTableMgr	    m_oTableMgr;			// Belong
	/// <summary>
	/// Loaded records by key; in indexed mode it holds only the records requested so far, so it may
	/// be partial.
	/// </summary>
	private	SortedDictionary<Byte, DefendKaiFengConfig>	m_oMapCfg = new SortedDictionary<Byte, DefendKaiFengConfig>();
    private string	        m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed form; CreateOctetsFile
    /// writes its output next to it.
    /// </summary>
    private string          m_strRealFileName;
    /// <summary>
    /// Set once a whole-table load succeeds; later load calls then return at once.
    /// </summary>
    private bool	        m_bRealLoad;
	private bool			m_bIsTabFile;		// 是否是TAB文件
	private IFileReader		m_pFileReader;
    /// <summary>
    /// Opened when the index header is read and kept open so _ReadLoadByKey can read from it later;
    /// released by UnInit.
    /// </summary>
    private FileStream      m_oFileStream = null;
    private DefendKaiFengTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Reads the index header from the plain name, falling back to the suffixed name, and records
	/// the name that worked; once the header is cached, the first attempt returns true immediately.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

        String s = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            // A trailing 'bytes' extension is kept together with the one before it, so the suffix
            // goes before both: with suffix S, 'a.txt.bytes' becomes 'a_S.txt.bytes' while 'a.txt'
            // becomes 'a_S.txt'.
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            s = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            // No dot at all: the suffix is simply appended, so 'a' becomes 'a_S'.
            s = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

		if (_RealLoadTableAbstract(s))
        {
            m_strRealFileName = s;
            return true;
        }

        return false;
	}

    /// <summary>
    /// Full load using the same plain-then-suffixed name fallback as _LoadTableAbstract; returns
    /// false only when both names fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String s = "";
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            s = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            s = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(s))
        {
            m_strRealFileName = s;
            return true;
        }

        return false;
    }

	/// <summary>
	/// Appends one summary line to sb, but writes nothing until the index header has been read;
	/// Total counts keys in the index and Loaded counts records decoded so far.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb) 
	{
		if (m_oTableAbstract == null)
			return ;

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
	/// Loads every record into m_oMapCfg in the format chosen by m_bIsTabFile and HasTableAbstract;
	/// an earlier success makes it a no-op, and an empty name fails before any read.
	/// </summary>
	public bool _RealLoad(string strFileName)	
	{
		if( m_bRealLoad )
			return true ;
		if( strFileName == "" )
			return false ;

        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Whole-map format: the file is exactly one marshalled SortedDictionary, as
                // written by the first branch of CreateOctetsFile.
                COctetsStream os = m_oTableMgr.os;
                os.Clear();

                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed format: the header gives where record data starts, and everything
                    // from there to the end of the file is read in one pass.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();

                    // Data size is file length minus header length; a 100-byte file whose data
                    // starts at 26 yields 74 bytes to read.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != (long)dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("DefendKaiFengTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    // Records lie back to back as key then config, the order CreateOctetsFile
                    // marshals them; decoding stops at the end of the stream.
                    while (!os.eos())
                    {
                        byte key = new Byte();
                        DefendKaiFengConfig oInstance = new DefendKaiFengConfig();
                        os.UnMarshal(ref key);
                        os.UnMarshal(oInstance);

                        // Records already fetched one by one through _ReadLoadByKey are kept, and
                        // a repeated key keeps its first copy.
                        if (!m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, oInstance);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is closed once everything is in memory, because a full load needs no
            // later per-key reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }

		// Tab format: an unreadable or empty file fails the load.
		string strContent = m_pFileReader.ReadFile(strFileName);
		if( strContent == null || strContent.Equals( string.Empty ) )
			return false;
		TxtTabFile oTabFile= new TxtTabFile(false);

		if( oTabFile.LoadContent( strContent ) == false )
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false ;
		}
		// Key of the record the previous row belonged to, so continuation rows can be attributed
		// to it.
		Byte pre_key = 0;
		for( int i = 0; i < oTabFile.GetRowCount(); i++ )
		{
            String strCheck = "";
            oTabFile.GetUtf16StringWithoutEmpty(i, "DayOfWeek", "", out strCheck);
            Byte key = 0;
            oTabFile.Getbyte(i, "DayOfWeek", 0, out key);
            // An empty DayOfWeek on the first row is treated as an empty table and counts as a
            // successful load.
            if (strCheck == "" && i == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            DefendKaiFengConfig oInstance = null;
            // Because && binds tighter than ||, a row starts a new record when it is the first
            // row, or when its DayOfWeek is non-empty and differs from the previous key; keys 1,
            // 1, (empty), 2 give records 1 and 2, with the second and third rows folded into
            // record 1.
            if (strCheck != "" && pre_key != key || i == 0)
            {
                if (_GetDefendKaiFengConfig(key) != null)
                {
                    // A key that reappears after a different key has started is rejected; the log
                    // reports the row as line i + 3.
                    CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                // Add One
                oInstance = new DefendKaiFengConfig();

                oInstance.m_btDayOfWeek = key;
                oTabFile.GetUInt32(i, "BossID", 0, out	oInstance.m_dwBossID);
                oTabFile.GetUInt32(i, "GuildContribution", 0, out	oInstance.m_dwGuildContribution);
                oTabFile.GetUInt32(i, "ExtraContribution", 0, out	oInstance.m_dwExtraContribution);
                oTabFile.GetUInt32(i, "GuildExp", 0, out	oInstance.m_dwGuildExp);
                oTabFile.GetUInt32(i, "SpecialRewardDropID", 0, out	oInstance.m_dwSpecialRewardDropID);
                oTabFile.GetUInt32(i, "SpecialGuildExp", 0, out	oInstance.m_dwSpecialGuildExp);
                oTabFile.GetUInt32(i, "QueueCfgID", 0, out oInstance.m_dwQueueCfgID);
                m_oMapCfg[oInstance.m_btDayOfWeek] = oInstance;
            }
            else
            {
                // Continuation rows add no fields here; they only carry the previous key forward.
                key = pre_key;
            }

            oInstance = _GetDefendKaiFengConfig(key);
            pre_key = oInstance.m_btDayOfWeek;
        }

		m_bRealLoad = true ;
		return true ;
	}

	/// <summary>
	/// With bRealLoad false nothing is read now, and the first getter that needs data triggers the
	/// load; bIsTabFile defaults to the text format.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) 
	{
        m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
        if( bRealLoad )
            return RealLoad() ;
		return true ;
	}

	/// <summary>
	/// Writes a '.bytes' file next to m_strRealFileName in the layout HasTableAbstract selects;
	/// binary-mode instances return false, and a tab table is fully loaded first if needed.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
			return false;
		else if (!m_bRealLoad && !RealLoad ())
			return false;

        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            FileStream out_file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            out_file.Write(os.Data(), 0, (int)os.Size());
            out_file.Flush();
            out_file.Close();
            return true;
        }

        // Indexed layout: all records are first marshalled into one buffer, noting each record's
        // start and length relative to the buffer start.
        DefendKaiFengTableAbstract oTableAbstract = new DefendKaiFengTableAbstract();
        COctetsStream osCfg = m_oTableMgr.os;
        osCfg.Clear();
        FileStream out_file2 = null;
        foreach (var it in m_oMapCfg)
        {
            TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
            // Offset is taken before and size after marshalling the key and value, so each index
            // entry spans exactly one key+config pair.
            oOffsetInfo.m_dwOffset = osCfg.Size();
            osCfg.Marshal(it.Key);
            osCfg.Marshal(it.Value);
            oOffsetInfo.m_dwSize = osCfg.Size() - oOffsetInfo.m_dwOffset;
            oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oOffsetInfo;
        }

        // Header: a uint for the length of the rest of the header, a uint for the absolute start
        // of record data, then one key/offset/size entry per record in key order; both uints start
        // as placeholders and are patched once the entries are written.
        COctetsStream os2 = new COctetsStream();
        uint dwBeginMarkeOffset = 0;
        os2.Marshal(dwBeginMarkeOffset);
        uint dwBeginDataOffset = os2.Size();
        os2.Marshal(dwBeginMarkeOffset);
        foreach (var it in oTableAbstract.m_oMapKey2OffsetInfo)
        {
            os2.Marshal(it.Key);
            os2.Marshal(it.Value.m_dwOffset);
            os2.Marshal(it.Value.m_dwSize);
        }
        // Patches the uint at position 0 with the count of header bytes after it, which
        // _RealLoadTableAbstract reads as dwDataSize.
        os2.Set(dwBeginDataOffset - 4, os2.Size() - dwBeginDataOffset);
        // Patches the second uint with the full header length, which is where record data starts
        // after PushBack; with k bytes per index entry and two records, position 0 holds 4 + 2k
        // and position 4 holds 8 + 2k.
        os2.Set(dwBeginDataOffset, os2.Size());
        os2.PushBack(osCfg.Data(), osCfg.Size());
        out_file2 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
        out_file2.Write(os2.Data(), 0, (int)os2.Size());
        out_file2.Flush();
        out_file2.Close();
        return true;
	}

	/// <summary>
	/// A cached hit returns at once; tab files and the whole-map format do a full load; the indexed
	/// format reads the header and then only this key's record. Returns null when loading fails or
	/// the key is absent.
	/// </summary>
	public DefendKaiFengConfig GetDefendKaiFengConfig( Byte key )
	{
		DefendKaiFengConfig oInstance = null;
		if( m_oMapCfg.TryGetValue(key, out oInstance) && oInstance != null)
			return oInstance ;

        // Tab files take the full-load path even when HasTableAbstract is set, because only binary
        // files carry an index.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo oOffsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
            {
                return null;
            }
            // The result is not checked; the lookup below returns null if this read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }

        oInstance = null;
        m_oMapCfg.TryGetValue(key, out oInstance);
        return oInstance;
	}

	/// <summary>
	/// Plain map lookup that never triggers loading, used during tab parsing to spot repeated keys.
	/// </summary>
	private DefendKaiFengConfig _GetDefendKaiFengConfig( Byte key )
	{
		DefendKaiFengConfig oInstance = null ;
		if ( !m_oMapCfg.TryGetValue( key, out oInstance ) )
			return null ;

		return oInstance;
	}

	/// <summary>
	/// Forces a full load and returns the live map itself, so callers share the dictionary the
	/// getters use; returns null if loading fails.
	/// </summary>
	public SortedDictionary<Byte, DefendKaiFengConfig> GetAllDefendKaiFengConfig()
	{
        if (!m_bRealLoad && !RealLoad())
            return null;

		return m_oMapCfg;
	}

	/// <summary>
	/// In indexed binary mode the count comes from the header alone, without decoding any record;
	/// otherwise it needs a full load and gives 0 if that fails.
	/// </summary>
	public uint GetCount() 
	{
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract())
            return 0;

        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}

	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad ;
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
    /// Reads one record from the stream left open by _RealLoadTableAbstract at m_dwBeginDataOffset
    /// plus the entry offset, so data start 26 and entry offset 40 read from byte 66; a cached key
    /// returns true without any read.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, Byte oKey)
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
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            os.Resize(oOffsetInfo.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != (long)oOffsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            DefendKaiFengConfig oInstance = new DefendKaiFengConfig();
            // The key is decoded again from the record bytes and overwrites oKey, so the map is
            // keyed by what the record itself stores.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oInstance);

            m_oMapCfg.Add(oKey, oInstance);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reads and caches the index header; for tab files, or when HasTableAbstract is false, it
    /// returns false. The opened stream stays in m_oFileStream for later per-key reads.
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
			return false;

        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();

            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }

            uint dwBeginReadOffset = 0;
            DefendKaiFengTableAbstract oTableAbstract = new DefendKaiFengTableAbstract();
            os.Clear();
            os.Resize(4);
            // The first 4 bytes hold the length of the rest of the header, which is then read
            // starting at position 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginReadOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }

            uint dwDataSize = 0;
            os.UnMarshal(ref dwDataSize);

            os.Clear();
            os.Resize(dwDataSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginReadOffset + 4, os.Data(), 0, (int)dwDataSize) != (long)dwDataSize)
            {
                CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }

            // The header body begins with the data offset, followed by key/offset/size entries
            // until the buffer ends.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);

            while (!os.eos())
            {
                Byte key = new Byte();
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

                os.UnMarshal(ref key);
                os.UnMarshal(ref oOffsetInfo.m_dwOffset);
                os.UnMarshal(ref oOffsetInfo.m_dwSize);

                // Add throws on a repeated key, and the catch below turns that into a failed load.
                oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
            }

            // Assigned only after the whole header decodes, so a failed parse leaves no partial
            // index cached.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Releases the stream held for per-key reads; records already in m_oMapCfg stay available.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public DefendKaiFengTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Static, so one setting selects the binary layout for every instance, and it must match the
    /// layout the '.bytes' file was written with.
    /// </summary>
    public static bool HasTableAbstract = false;
}
