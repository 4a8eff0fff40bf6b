/*
 * Loads revive-cost records keyed by a ushort revive count from one of three sources: a
 * tab-separated text table, a binary file holding the whole marshalled map, or a binary file that
 * starts with a key-to-offset index so records can be read one key at a time. The static
 * HasTableAbstract picks between the two binary layouts for every instance, and m_bIsTabFile picks
 * text or binary. Load only stores settings, and records are read on the first accessor call or at
 * once when bRealLoad is set. CreateOctetsFile turns a loaded text table into the binary layout
 * that the other paths read back.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using OBBENOR;

public class GuildWarHeroReviveTable
{
    /// <summary>
    /// Records found so far; in indexed mode it can hold only the keys fetched lazily, so its Count
    /// is not always the table size.
    /// </summary>
    private SortedDictionary<ushort, GuildWarHeroReviveCfg> m_oMapCfg = new SortedDictionary<ushort, GuildWarHeroReviveCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    /// <summary>
    /// Shared buffer m_oTableMgr.os is cleared before every use below, so its contents never carry
    /// over between calls.
    /// </summary>
    private IFileReader m_pFileReader;
    /// <summary>
    /// Opened by _RealLoadTableAbstract and kept open for per-key reads until a full load or UnInit
    /// closes it.
    /// </summary>
    private FileStream m_oFileStream;
    private GuildWarHeroReviveTableAbstract m_oTableAbstract;

    /// <summary>
    /// Static, so one setting governs how every instance reads and writes binary files.
    /// </summary>
    public static bool HasTableAbstract = false;
    
    /// <summary>
    /// Tries the configured name first, then the same suffixed fallback name that RealLoad builds;
    /// m_strRealFileName records whichever one opened.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        string strNewName = "";
        int nSuffixIndex = m_strFileName.LastIndexOf('.');
        if (nSuffixIndex >= 0)
        {
            if (m_strFileName.Substring(nSuffixIndex + 1) == "bytes")
            {
                int nSuffixIndex2 = m_strFileName.Substring(0, nSuffixIndex).LastIndexOf('.');
                if (nSuffixIndex2 >= 0)
                {
                    nSuffixIndex = nSuffixIndex2;
                }
            }
            
            // Suffix goes before the last extension, or before the one ahead of ".bytes": with
            // suffix "en", "revive.txt.bytes" becomes "revive_en.txt.bytes", and "revive.bytes"
            // becomes "revive_en.bytes" because "revive" has no dot.
            strNewName = m_strFileName.Substring(0, nSuffixIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSuffixIndex);
        }
        else 
        {
            strNewName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoadTableAbstract(strNewName))
        {
            m_strRealFileName = strNewName;
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// The CreateOctetsFile output path is built from m_strRealFileName, so it follows whichever
    /// name loaded here.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        string strNewName = "";
        int nSuffixIndex = m_strFileName.LastIndexOf('.');
        if (nSuffixIndex >= 0)
        {
            if (m_strFileName.Substring(nSuffixIndex + 1) == "bytes")
            {
                int nSuffixIndex2 = m_strFileName.Substring(0, nSuffixIndex).LastIndexOf('.');
                if (nSuffixIndex2 >= 0)
                {
                    nSuffixIndex = nSuffixIndex2;
                }
            }
            
            strNewName = m_strFileName.Substring(0, nSuffixIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSuffixIndex);
        }
        else 
        {
            strNewName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoad(strNewName))
        {
            m_strRealFileName = strNewName;
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Appends nothing until the index has been loaded, so only the indexed binary mode reports;
    /// Total is the number of keys in the index and Loaded is the number of records read so far.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
        {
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
    /// Loads every record once; after m_bRealLoad is set, later calls return true without reading
    /// the file again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {        
	    if(m_bRealLoad)
	    {
            return true;
        }
	    
	    if(strFileName == "")
	    {
            return false;
	    }
	    
        if (!m_bIsTabFile)
        {            
            if (!HasTableAbstract)
            {
                // Whole-map layout: the entire file is one marshalled SortedDictionary.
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
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Indexed layout: the index also supplies the byte offset where record data
                    // begins.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    
                    // Reads from the end of the index to the end of the file, which holds key and
                    // record pairs written back to back.
                    uint length = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(length);
                    if(m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)(length)) != length)
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    
                    while(!os.eos())
                    {
                        ushort reviveCount = 0;
                        var cfg = new GuildWarHeroReviveCfg();
                        
                        os.UnMarshal(ref reviveCount);
                        os.UnMarshal(cfg);
                        // On a repeated key the first record is kept and later ones are dropped
                        // without an error.
                        if (!m_oMapCfg.ContainsKey(reviveCount))
                        {
                            m_oMapCfg.Add(reviveCount, cfg);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            
            // The file is fully read at this point, so the stream kept for lazy reads is closed.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            
            m_bRealLoad = true;
            return true;
        }
        
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if(strFileContent == null || strFileContent.Equals(string.Empty))
        {
            return false;
        }
        
        // Text path: each row is parsed by column name, not by column position.
        TxtTabFile oTabFile = new TxtTabFile(false);
        if(!oTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
	    //  Load Value
	    
	    ushort i0 = 0;
	    for (int i = 0; i < oTabFile.GetRowCount(); i++ )
	    {
		    //  Load Key Value
		    string strColValue;
		    oTabFile.GetUtf16StringWithoutEmpty(i, "ReviveCount", "", out strColValue);
		    ushort uColValue = 0;
		    oTabFile.GetUInt16(i, "ReviveCount", 0, out uColValue);
		    // A blank key in the first row is treated as an empty table and counts as a successful
		    // load.
		    if (strColValue == "" && i == 0)
		    {
			    m_bRealLoad = true;
			    return true;
		    }
		    
		    GuildWarHeroReviveCfg kCfg = null;
		    // Because && binds tighter than ||, a row starts a new record when its key is
		    // non-blank and differs from the previous row's key, or when it is the first row; for
		    // keys 1, blank, 2, 2 only the first and third rows create records.
		    if ((strColValue != "") && (i0 != uColValue) || i == 0)
		    {
			    GuildWarHeroReviveCfg c = _GetGuildWarHeroReviveCfg(uColValue);
			    if(c != null)
			    {
				    CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, uColValue);
				    return false;
			    }
			    else
			    {
				    kCfg = new GuildWarHeroReviveCfg();
				    kCfg.m_wReviveCount = uColValue;
				    oTabFile.GetUInt32(i, "CostYuanbao", 0, out kCfg.m_dwCostYuanbao);
				    m_oMapCfg[kCfg.m_wReviveCount] = kCfg;
			    }
		    }
		    else
		    {
			    // Continuation rows take the previous row's key and add no fields to it.
			    uColValue = i0;
		    }
		    
		    // The record always exists here, either just added or created by an earlier row, so i0
		    // tracks the key of the current record.
		    kCfg = _GetGuildWarHeroReviveCfg(uColValue);	
		    i0 = kCfg.m_wReviveCount;
	    }
	    
	    m_bRealLoad = true;
	    return true;
    }
    
    /// <summary>
    /// With bRealLoad false nothing is read and the call returns true, so a missing file only shows
    /// up on first access.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return !bRealLoad || RealLoad();
    }

    /// <summary>
    /// Only a text source can be converted; the table is loaded first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        
        if (!HasTableAbstract)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            
            // Output is the resolved name plus ".bytes", which _RealLoad reads back whole when
            // HasTableAbstract is false.
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(os.Data(), 0, (int)os.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            GuildWarHeroReviveTableAbstract tableAbstract = new GuildWarHeroReviveTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream fileStream = null;
            // Each record's offset and size are measured within the data block only; the reader
            // adds m_dwBeginDataOffset to get the file position.
            foreach (var cfg in m_oMapCfg)
            {
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                offsetInfo.m_dwOffset = os.Size();
                os.Marshal(cfg.Key);
                os.Marshal(cfg.Value);
                offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
                tableAbstract.m_oMapKey2OffsetInfo[cfg.Key] = offsetInfo;
            }

            COctetsStream abstractOs = new COctetsStream();
            {
                // Two uint placeholders start the header: the index length and the data start
                // offset, both filled in once the entries are written.
                uint key = 0;
                abstractOs.Marshal(key);
                uint beginIdx = abstractOs.Size();
                abstractOs.Marshal(key);
                foreach (var kv in tableAbstract.m_oMapKey2OffsetInfo)
                {
                    abstractOs.Marshal(kv.Key);
                    abstractOs.Marshal(kv.Value.m_dwOffset);
                    abstractOs.Marshal(kv.Value.m_dwSize);
                }
                // The first word holds the header length after itself and the second holds the
                // full header length; for a 28-byte header they become 24 and 28, matching how
                // _RealLoadTableAbstract reads 4 bytes and then 24 more.
                abstractOs.Set(beginIdx - 4, abstractOs.Size() - beginIdx);
                abstractOs.Set(beginIdx, abstractOs.Size());
                abstractOs.PushBack(os.Data(), os.Size());
                
                fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(abstractOs.Data(), 0, (int)abstractOs.Size());
                fileStream.Flush();
                fileStream.Close();
            }
        }
        
        return true;

    }

    /// <summary>
    /// Returns a cached record at once; otherwise the text and whole-map modes load the full table,
    /// while the indexed mode reads only this key's bytes.
    /// </summary>
    public GuildWarHeroReviveCfg GetGuildWarHeroReviveCfg(ushort key)
    {
        GuildWarHeroReviveCfg kCfg = null;
        
        if (m_oMapCfg.TryGetValue(key, out kCfg) && kCfg != null)
        {
            return kCfg;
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
            if (!_LoadTableAbstract())
            {
                return null;
            }
            
            // Keys missing from the index return null without touching the file.
            TableAbstractOffsetInfo offsetInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out offsetInfo))
            {
                return null;
            }
            
            _ReadLoadByKey(m_strRealFileName, key);
        }
        
        kCfg = null;
        m_oMapCfg.TryGetValue(key, out kCfg);

	    return kCfg;	    
    }
    
    /// <summary>
    /// Plain map lookup with no loading, so the text parser can check for keys it has already
    /// added.
    /// </summary>
    private GuildWarHeroReviveCfg _GetGuildWarHeroReviveCfg(ushort key)
    {
        GuildWarHeroReviveCfg kCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out kCfg))
        {
            return null;
        }

	    return kCfg;	    
    }

    /// <summary>
    /// Forces a full load, which in indexed mode reads every record and closes the stream.
    /// </summary>
    public SortedDictionary<ushort, GuildWarHeroReviveCfg> GetAllGuildWarHeroReviveCfg()
    {
        if (!m_bRealLoad)
	    {	     
		    if (!RealLoad())
            {
                return null;
            }
	    }

        return m_oMapCfg;
    }

    /// <summary>
    /// In indexed mode the count comes from the index, so no records need to be read.
    /// </summary>
    public uint GetCount()
    {
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
            
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (!_LoadTableAbstract())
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
    /// Needs the index and the open stream from _RealLoadTableAbstract; a key already cached counts
    /// as success.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null)
        {
            return false;
        }
        
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        
        TableAbstractOffsetInfo offsetInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
        {
            return false;
        }
        
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(offsetInfo.m_dwSize);
            // Seeks to the data start plus the record's offset and reads exactly the size stored
            // for that key.
            if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), os.Data(), 0, (int)(offsetInfo.m_dwSize)) != offsetInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            
            var cfg = new GuildWarHeroReviveCfg();
            
            // The key stored in the record overwrites oKey; Add throws if that key is already in
            // the map, and the catch below turns that into a failure.
            os.UnMarshal(ref oKey);
            os.UnMarshal(cfg);
            m_oMapCfg.Add(oKey, cfg);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Reads only the header index; it returns false in text mode or when HasTableAbstract is off,
    /// so m_oTableAbstract stays null there.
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
        
	    if(strFilePath == "")
	    {
            return false;
	    }

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            
            // The stream is kept in the field before any header read, so UnInit can still close it
            // if the reads below fail.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            
            uint nBeginOffset = 0;
            
            GuildWarHeroReviveTableAbstract tableAbstract = new GuildWarHeroReviveTableAbstract();
            
            os.Clear();
            os.Resize(4);
            if(m_pFileReader.ReadFile(m_oFileStream, (int)nBeginOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            
            uint tableAbstractSize = 0;
            // The first 4 bytes give the length of the remaining index bytes, which start at
            // offset 4.
            os.UnMarshal(ref tableAbstractSize);
            os.Clear();
            os.Resize(tableAbstractSize);
            if(m_pFileReader.ReadFile(m_oFileStream, (int)nBeginOffset + 4, os.Data(), 0, (int)(tableAbstractSize)) != tableAbstractSize)
            {
                CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            
            // The first value inside the index is the data start offset; the entries after it run
            // to the end of the index bytes.
            os.UnMarshal(ref tableAbstract.m_dwBeginDataOffset);
            while(!os.eos())
            {
                ushort key = 0;
                TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref offsetInfo.m_dwOffset);
                os.UnMarshal(ref offsetInfo.m_dwSize);
                // Add throws on a repeated key, which the catch reports as a failed load.
                tableAbstract.m_oMapKey2OffsetInfo.Add(key, offsetInfo);
            }
            
            m_oTableAbstract = tableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("GuildWarHeroReviveTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        
        return true;
    }
	
	/// <summary>
	/// Closes the stream kept open for lazy reads; nulling the field makes a second call do
	/// nothing.
	/// </summary>
	public void UnInit()
	{		
		if (m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}
    
    public GuildWarHeroReviveTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

/// <summary>
/// m_dwBeginDataOffset equals the full header length, and each entry maps a key to an offset
/// measured from that point and a byte size.
/// </summary>
public class GuildWarHeroReviveTableAbstract
{
    public uint m_dwBeginDataOffset;
    public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
}
}
