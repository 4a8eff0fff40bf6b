/*
 * Loads a table of HeroDecomposeCfg records keyed by a uint fragment ID, from either a
 * tab-separated text file or a binary octets file. RealLoad and _LoadTableAbstract first try the
 * configured file name and then a variant with the table manager's suffix, and record whichever
 * name worked in m_strRealFileName. When the static HasTableAbstract flag is set, binary files
 * start with a key-to-offset header, so GetHeroDecomposeCfg can read single records on demand
 * instead of loading the whole table. CreateOctetsFile turns a loaded tab table into that binary
 * form. The scratch stream belongs to the table manager and is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class HeroDecomposeTable
{
    /// <summary>
    /// Fills m_oMapCfg from one candidate file. It returns true at once if a load already
    /// succeeded, and false for an empty name so that RealLoad can move on to the suffixed name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == "")
        {
            return false;
        }
        // Binary source: either the whole map was marshalled as one object, or the file has a
        // header followed by records.
        if (!m_bIsTabFile)
        {
            if (!HasTableAbstract)
            {
                // Without a header, the file body is a single marshalled SortedDictionary, so one
                // UnMarshal rebuilds the whole map.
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
                    CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::Load, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }
            
            else
            {
                try
                {
                    // This opens m_oFileStream and parses the header, which gives the byte offset
                    // where the records begin.
                    if (!_RealLoadTableAbstract(strFileName))
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from the end of the header to the end of the file; for
                    // example, a 100-byte file with data starting at 32 leaves 68 bytes to read.
                    uint length = ((uint)m_oFileStream.Length) - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(length);
                    if (((long)m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)length)) != length)
                    {
                        CLogProcessor.Instance().LOG_CRI("HeroDecomposeTableRoleTable::_RealLoad, Load file '{0}' fail", new object[] { strFileName });
                        return false;
                    }
                    // Records are stored back to back as a key followed by a config. If a key
                    // appears twice, the first record is kept.
                    while (!os.eos())
                    {
                        uint num2 = 0;
                        HeroDecomposeCfg oInfo = new HeroDecomposeCfg();
                        os.UnMarshal(ref num2);
                        os.UnMarshal(oInfo);
                        if (!m_oMapCfg.ContainsKey(num2))
                        {
                            m_oMapCfg.Add(num2, oInfo);
                        }
                    }
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }
            // Every record is now in memory, so the block stream is no longer needed for per-key
            // reads.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
            return true;
        }
        // Tab source: an empty or missing text counts as a failed load, so RealLoad will try the
        // suffixed name.
        string content = m_pFileReader.ReadFile(strFileName);
        if (((content == null) || content.Equals(string.Empty)))
        {
            return false;
        }
        TxtTabFile file = new TxtTabFile(false);
        if (!file.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[] { strFileName });
            return false;
        }
        // Holds the fragment ID of the group the previous row belonged to. Rows that don't start a
        // new group are folded into it.
        uint fragmentId = 0;
        for (int i = 0; i < file.GetRowCount(); i++)
        {
            string item;
            uint num5;
            file.GetUtf16StringWithoutEmpty(i, "FragmentID", "", out item);
            num5 = 0;
            file.GetUInt32(i, "FragmentID", 0, out num5);
            // An empty FragmentID on the very first row means the table has no data, which still
            // counts as a successful load.
            if (((item == "") && (i == 0)))
            {
                m_bRealLoad = true;
                return true;
            }
            HeroDecomposeCfg config2 = null;
            // A row starts a new config when its ID is non-empty and differs from the previous
            // row's ID, or when it is the first row. For example, IDs 5, 5, empty, 7 give two
            // configs, 5 and 7, and rows 1 and 2 belong to 5.
            if ((((item != "") && (fragmentId != num5)) || (i == 0)))
            {
                if (_GetHeroDecomposeCfg(num5) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::Load, Error in line {0}, Key '{1}' already exists!", new object[] { (int)(i + 3), num5 });
                    return false;
                }
                config2 = new HeroDecomposeCfg();
                config2.m_dwFragmentID = num5;
                // ItemCount is read only from a group's first row, so values on continuation rows
                // are ignored.
                file.GetUInt16(i, "ItemCount", 0, out config2.m_wItemCount);
                m_oMapCfg[config2.m_dwFragmentID] = config2;
            }
            else
            {
                // Continuation row: the group's ID is reused so the lookup below finds the config
                // that is already open.
                num5 = fragmentId;
            }
            config2 = _GetHeroDecomposeCfg(num5);
            fragmentId = config2.m_dwFragmentID;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Stores the sources for later use. When bRealLoad is false, the actual read is deferred to
    /// the first accessor that needs data, and the method returns true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        return ((!bRealLoad || RealLoad()));
    }

    /// <summary>
    /// Only a table read from a tab file can be written out. The output goes next to the name that
    /// actually loaded, with ".bytes" appended.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if ((!m_bRealLoad && !RealLoad()))
        {
            return false;
        }
        if (!HasTableAbstract)
        {
            COctetsStream oOctetsStream = m_oTableMgr.os;
            oOctetsStream.Clear();
            oOctetsStream.Marshal(m_oMapCfg);
            // FileMode.Create replaces any existing file of that name.
            FileStream stream = new FileStream((m_strRealFileName + ".bytes"), FileMode.Create, FileAccess.Write);
            stream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            // Marshals every record into oData and remembers where each one starts and how many
            // bytes it takes, so the header can point at it.
            HeroDecomposeTableAbstract oTableAbstract = new HeroDecomposeTableAbstract();
            COctetsStream oData = m_oTableMgr.os;
            oData.Clear();
            FileStream fileStream = null;
            foreach (KeyValuePair<uint, HeroDecomposeCfg> entry in m_oMapCfg)
            {
                TableAbstractOffsetInfo info = new TableAbstractOffsetInfo();
                // Offsets are relative to the start of the data section, not the file; readers add
                // m_dwBeginDataOffset.
                info.m_dwOffset = oData.Size();
                oData.Marshal(entry.Key);
                oData.Marshal(entry.Value);
                info.m_dwSize = oData.Size() - info.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[entry.Key] = info;
            }
            COctetsStream oOctetsStream = new COctetsStream();
            {
                // Header layout: a uint with the header's byte length after this field, a uint
                // with the data start offset, then a key, offset and size triple per record. Two
                // placeholders are written first and patched once the sizes are known.
                uint num2 = 0;
                oOctetsStream.Marshal(num2);
                {
                    uint num3 = oOctetsStream.Size();
                    oOctetsStream.Marshal(num2);
                    foreach (KeyValuePair<uint, TableAbstractOffsetInfo> entry2 in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        oOctetsStream.Marshal(entry2.Key);
                        oOctetsStream.Marshal(entry2.Value.m_dwOffset);
                        oOctetsStream.Marshal(entry2.Value.m_dwSize);
                    }
                    // The code treats each uint as four bytes. With two records, the header ends
                    // at 8 + 24 = 32, so the first field becomes 28 and the second becomes 32,
                    // which is where the appended data begins.
                    oOctetsStream.Set((num3 - 4), (oOctetsStream.Size() - num3));
                    oOctetsStream.Set(num3, oOctetsStream.Size());
                    oOctetsStream.PushBack(oData.Data(), oData.Size());
                    fileStream = new FileStream((m_strRealFileName + ".bytes"), FileMode.Create, FileAccess.Write);
                    fileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns a cached config if one exists. Otherwise it loads either just this key (block mode
    /// on a binary source) or the whole table, and returns null if the key is still absent.
    /// </summary>
    public HeroDecomposeCfg GetHeroDecomposeCfg(uint key)
    {
        HeroDecomposeCfg value = null;
        if (((m_oMapCfg.TryGetValue(key, out value) && (value != null))))
        {
            return value;
        }
        // Block mode reads only the requested record, using the offsets in the header.
        if ((HasTableAbstract && !m_bIsTabFile))
        {
            if (!_LoadTableAbstract())
            {
                return (null);
            }
            TableAbstractOffsetInfo info = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out info))
            {
                return null;
            }
            // The result is not checked; the map lookup below returns null if the read failed.
            _ReadLoadByKey(m_strRealFileName, key);
        }
        else
        {
            if ((!m_bRealLoad && !RealLoad()))
            {
                return null;
            }
        }
        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }
    /// <summary>
    /// Lookup in the in-memory map only. It never triggers a load, which _RealLoad needs while it
    /// is still filling the map.
    /// </summary>
    private HeroDecomposeCfg _GetHeroDecomposeCfg(uint key)
    {
        HeroDecomposeCfg value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }
        return value;
    }
    /// <summary>
    /// Returns the live map rather than a copy, and forces a full load first. In block mode, the
    /// map may hold only the keys read so far if a header was loaded earlier.
    /// </summary>
    public SortedDictionary<uint, HeroDecomposeCfg> GetAllHeroDecomposeCfg()
    {
        if ((!m_bRealLoad && !RealLoad()))
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In block mode the count comes from the header's key list, so no record has to be read.
    /// Otherwise the table is fully loaded and the map is counted.
    /// </summary>
    public uint GetCount()
    {
        if ((!HasTableAbstract || m_bIsTabFile))
        {
            if ((!m_bRealLoad && !RealLoad()))
            {
                return (uint)0;
            }
            return (uint)m_oMapCfg.Count;
        }
        if (!_LoadTableAbstract())
        {
            return (uint)0;
        }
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
    /// Reads one record from the already open block stream. It returns true without reading if the
    /// key is already cached.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)
    {
        COctetsStream oData;
        if ((m_oTableAbstract == null))
        {
            return false;
        }
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }
        TableAbstractOffsetInfo info = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
        {
            return false;
        }
        try
        {
            oData = m_oTableMgr.os;
            oData.Clear();
            oData.Resize(info.m_dwSize);
            // Absolute position = data start from the header + the record's relative offset.
            if (((long)m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), oData.Data(), 0, (int)info.m_dwSize)) != info.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_ReadLoadByKey, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            HeroDecomposeCfg instance = new HeroDecomposeCfg();
            // The key is taken from the record itself, since CreateOctetsFile stores it before
            // each config.
            oData.UnMarshal(ref oKey);
            oData.UnMarshal(instance);
            m_oMapCfg.Add(oKey, instance);
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[] { strFilePath, oKey });
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens the file, keeps the stream in m_oFileStream for later per-key reads, and parses the
    /// header. This works only in block mode on a binary source.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        COctetsStream oData;
        uint num;
        HeroDecomposeTableAbstract oTableAbstract;
        uint num2;
        TableAbstractOffsetInfo info;
        if ((m_oTableAbstract != null))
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
        if ((strFilePath == ""))
        {
            return false;
        }
        try
        {
            oData = m_oTableMgr.os;
            oData.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if ((m_oFileStream == null))
            {
                return false;
            }
            num = 0;
            oTableAbstract = new HeroDecomposeTableAbstract();
            oData.Clear();
            oData.Resize((uint)4);
            // The first four bytes give the length of the rest of the header, which is then read
            // in one piece starting at position 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)num, oData.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_LoadTableAbstract4, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            uint cb = 0;
            oData.UnMarshal(ref cb);
            oData.Clear();
            oData.Resize(cb);
            if (((long)m_pFileReader.ReadFile(m_oFileStream, (int)(num + 4), oData.Data(), 0, (int)cb)) != cb)
            {
                CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_LoadTableAbstract5, Load file '{0}' fail", new object[] { strFilePath });
                return false;
            }
            // The header body begins with the data start offset, and the remaining bytes are
            // key/offset/size triples until the buffer runs out.
            oData.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (!oData.eos())
            {
                num2 = 0;
                info = new TableAbstractOffsetInfo();
                oData.UnMarshal(ref num2);
                oData.UnMarshal(ref info.m_dwOffset);
                oData.UnMarshal(ref info.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(num2, info);
            }
            // The header is published only after it has been fully parsed, so a failure leaves it
            // null and a later call tries again.
            m_oTableAbstract = oTableAbstract;
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[] { strFilePath });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the block stream through the same reader that opened it. Clearing the reference
    /// lets UnInit be called more than once.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    public HeroDecomposeTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Parsed header of a block-mode file, kept so records can be found without scanning the data
    /// section.
    /// </summary>
    public class HeroDecomposeTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;            // Beginning position of HeroDecomposeCfg data
        /// <summary>
        /// Maps each key to its record's position relative to m_dwBeginDataOffset and its byte
        /// length.
        /// </summary>
        public SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<uint, TableAbstractOffsetInfo>();
    }
    
    private CTableMgr m_oTableMgr;							// Parent table manager
    private string m_strFileName = "";                      // The name of the file to read
    private string m_strRealFileName = "";                  // The real name of loaded file
    private bool m_bRealLoad = false;                       // Whether it has been real loaded
    private bool m_bIsTabFile;                              // Whether it is tab file
    private IFileReader m_pFileReader;						// File read Object pointer
    private FileStream m_oFileStream = null;                // File Stream(For reading block file)
    /// <summary>
    /// Being sorted, the map is iterated in ascending key order, so CreateOctetsFile writes records
    /// and header entries in that order.
    /// </summary>
    private SortedDictionary<uint, HeroDecomposeCfg> m_oMapCfg = new SortedDictionary<uint, HeroDecomposeCfg>(); // The container of config data
    private HeroDecomposeTableAbstract m_oTableAbstract = null; // Table Abstract
	/// <summary>
	/// Static, so it switches block mode for every instance of this table at once.
	/// </summary>
	public static bool HasTableAbstract = false; // Enabled block flag 

    /// <summary>
    /// Same two-name fallback as RealLoad, but it loads only the block header. On success it
    /// records which name opened.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // from origin file
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNameNoExt = "";
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            // find *.client.tab.bytes or client.bytes, we must be add suffix fore .tab
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }
            // The suffix goes before the extension, or before both extensions when the file ends
            // in ".bytes". With suffix X, "hero.client.tab.bytes" becomes
            // "hero.client_X.tab.bytes", "hero.tab" becomes "hero_X.tab", and a name without a dot
            // just gets "_X" appended.
            strNameNoExt = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strNameNoExt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strNameNoExt))
        {
            m_strRealFileName = strNameNoExt;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with fallback: the configured name first, then the suffixed variant. The name that
    /// succeeds is what CreateOctetsFile later writes next to.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNameNoExt = "";
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            // find *.client.tab.bytes or client.bytes, we must be add suffix fore .tab
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }
            strNameNoExt = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strNameNoExt = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strNameNoExt))
        {
            m_strRealFileName = strNameNoExt;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Appends one summary line, but only once a block header has been loaded. In block mode it
    /// also shows how many of the header's keys have been read so far.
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
}
