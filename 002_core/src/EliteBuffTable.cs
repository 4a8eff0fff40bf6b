/*
 * Loads a table of EliteBuff records keyed by a 16-bit ID, either from a tab-separated text file
 * or from a binary octets file, and can write the binary form. The static HasTableAbstract chooses
 * between two binary layouts: one marshalled map, or a header of per-key offsets and sizes
 * followed by key/value records, which lets GetEliteBuff read single records on demand through a
 * file stream kept open in m_oFileStream. Load only stores the manager, reader and name; lookups,
 * counts and listings load lazily. When a name fails, the loaders retry with the manager's suffix
 * inserted before the extension and record the name that worked in m_strRealFileName. Every read
 * and write clears and reuses the manager's shared stream m_oTableMgr.os.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using OBBENOR;

public class EliteBuffTable
{
	/// <summary>
	/// Binary header: m_dwBeginDataOffset is where record data starts in the file, and each entry's
	/// offset is relative to that start.
	/// </summary>
	public class EliteBuffTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}
    /// <summary>
    /// Records loaded so far; in header mode this can hold only the keys asked for, so its Count
    /// may be below the header's entry count.
    /// </summary>
    private SortedDictionary<UInt16, EliteBuff> m_oMapCfg = new SortedDictionary<UInt16, EliteBuff>();
    
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load (tab, single map or all header records) has succeeded, so later
    /// _RealLoad calls return at once.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;

    private FileStream m_oFileStream;
    private EliteBuffTable.EliteBuffTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Static, so it sets the binary layout for every table instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;

    /// <summary>
    /// Reads the binary header from the configured name, then from the suffixed name; the name
    /// rules match RealLoad, e.g. suffix "en" turns "Elite.txt.bytes" into "Elite_en.txt.bytes".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = "";
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                // For a ".bytes" name the suffix goes before the inner extension, so "a.txt.bytes"
                // keeps ".txt.bytes" together after the suffix.
                int iTemp = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iTemp >= 0)
                    iPos = iTemp;
            }
            strFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoadTableAbstract(strFileName) == true)
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The header is cached, so once any path has loaded it, later calls succeed without
        // reading whatever path they were given.
        if (m_oTableAbstract != null)
            return true;
        if (HasTableAbstract == false)
            return false;
        if (m_bIsTabFile == true)
            return false;
        if (strFilePath == "")
            return false;

        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            // The stream stays open in the field for later per-key reads in _ReadLoadByKey and is
            // closed by UnInit or after a full load.
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwOffset = 0;
            EliteBuffTableAbstract oTableAbstract = new EliteBuffTableAbstract();
            uint dwSize = 0;
            os.Clear();
            os.Resize(sizeof(uint));
            // The first 4 bytes hold the byte count of the rest of the header, which
            // CreateOctetsFile writes as total header size minus 4.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset, os.Data(), 0, sizeof(uint)) != sizeof(uint))
            {
                CLogProcessor.Instance().LOG_CRI("EliteBuffTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            os.UnMarshal(ref dwSize);
            os.Clear();
            os.Resize(dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwOffset + sizeof(uint), os.Data(), 0, (int)dwSize) != dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteBuffTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // The remaining header bytes are the data-start offset followed by (key, offset, size)
            // triples read until the stream is empty.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
            while (os.eos() != true)
            {
                UInt16 dwKey = 0;
                TableAbstractOffsetInfo oTableOffset = new TableAbstractOffsetInfo();
                os.UnMarshal(ref dwKey);
                os.UnMarshal(ref oTableOffset.m_dwOffset);
                os.UnMarshal(ref oTableOffset.m_dwSize);
                oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, oTableOffset);
            }
            m_oTableAbstract = oTableAbstract;
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("EliteBuffTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        return true;
    }

    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }

    /// <summary>
    /// Writes nothing until a header has been loaded; in header mode it reports total keys against
    /// records actually loaded.
    /// </summary>
    public void ProfileLoaded(StringBuilder sb)
    {
        if (m_oTableAbstract == null)
            return;
        if (HasTableAbstract == true)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        else
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
    }

    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad == true)
            return true;
        if (strFileName == "")
            return false;

        // Binary source: either one marshalled map (no header) or every record that follows the
        // header.
        if (m_bIsTabFile == false)
        {
            if (HasTableAbstract == false)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                    return false;

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteBuffTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                
                try
                {
                    if (_RealLoadTableAbstract(strFileName) == false)
                        return false;
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // The data section runs from the header end to end of file, so its size is
                    // file length minus the begin offset.
                    uint dwSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteBuffTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (os.eos() != true)
                    {
                        UInt16 key = 0;
                        EliteBuff value = new EliteBuff();
                        os.UnMarshal(ref key);
                        os.UnMarshal(value);
                        // The first record for a key is kept; later duplicates are skipped without
                        // an error.
                        if (m_oMapCfg.ContainsKey(key) == false)
                            m_oMapCfg.Add(key, value);
                    }
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteBuffTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            if (m_oFileStream != null)
                m_oFileStream.Close();
            m_bRealLoad = true;
            return true;
        }

        
        // Tab source: rows sharing an ID form one record, and only the first row of a run supplies
        // Support and DropID.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (oTabFile.LoadContent(strContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        ushort wKey = 0;
        for (int wLineIdx = 0; wLineIdx < oTabFile.GetRowCount(); ++wLineIdx)
        {
            string strVal;
            oTabFile.GetUtf16StringWithoutEmpty(wLineIdx, "ID", "", out strVal);
            ushort wID = 0;
            oTabFile.GetUInt16(wLineIdx, "ID", (UInt16)0, out wID);
            // An empty ID on the first row counts as an empty table and succeeds with no records.
            if (strVal == "" && wLineIdx == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            EliteBuff pEliteBuff = null;
            // A row starts a new record when its ID is non-empty and differs from the previous
            // record's ID; row 0 always starts one, so a first ID of 0 is not mistaken for the
            // initial wKey of 0.
            if ((strVal != "" && wKey != wID) || wLineIdx == 0)
            {
                // An ID that reappears after other IDs is reported as a duplicate and fails the
                // whole load.
                if (_GetEliteBuff(wID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteBuffTable::Load, Error in line {0}, Key '{1}' already exists!", (wLineIdx + 3), wID);
                    return false;
                }

                pEliteBuff = new EliteBuff();
                pEliteBuff.m_wID = wID;
                oTabFile.GetUInt16(wLineIdx, "Support", (UInt16)0, out pEliteBuff.m_wSupport);
                oTabFile.GetUInt32(wLineIdx, "DropID", 0, out pEliteBuff.m_dwDropID);
                m_oMapCfg[pEliteBuff.m_wID] = pEliteBuff;
            }
            else
                wID = wKey;
            pEliteBuff = _GetEliteBuff(wID);
            wKey = pEliteBuff.m_wID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Tries the configured name, then the suffixed name, e.g. "Elite.txt" with suffix "en" becomes
    /// "Elite_en.txt" and a name with no dot becomes "Elite_en".
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strSuffixedName = "";
        int iDot = m_strFileName.LastIndexOf('.');
        if (iDot >= 0)
        {
            if (m_strFileName.Substring(iDot + 1) == "bytes")
            {
                int iInnerDot = m_strFileName.Substring(0, iDot).LastIndexOf('.');
                if (iInnerDot >= 0)
                    iDot = iInnerDot;
            }
            strSuffixedName = m_strFileName.Substring(0, iDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iDot);
        }
        else
            strSuffixedName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoad(strSuffixedName) == false)
            return false;
        m_strRealFileName = strSuffixedName;
        return true;
    }

    public bool Load(
        CTableMgr oTableMgr,
        OBBENOR.IFileReader pFileReader,
        string strFileName,
        bool bRealLoad,
        bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // With bRealLoad false this returns true without reading anything; loading then happens on
        // first access.
        return bRealLoad == false || RealLoad();
    }

    /// <summary>
    /// Converts a tab source into a ".bytes" file named after the real file name, loading the tab
    /// file first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
            return false;
        if (m_bRealLoad == false && RealLoad() == false)
            return false;

        if (HasTableAbstract == false)
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);
            FileStream oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFile.Write(os.Data(), 0, (int)os.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            // Records are marshalled first so each key's offset and size within the data section
            // are known before the header is built.
            EliteBuffTableAbstract oTableAbstract = new EliteBuffTableAbstract();
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            FileStream oFile = null;
            foreach (var oItem in m_oMapCfg)
            {
                TableAbstractOffsetInfo oTableOffset = new TableAbstractOffsetInfo();
                // Offsets are measured from the start of the data-only stream, not from the file
                // start.
                oTableOffset.m_dwOffset = os.Size();
                os.Marshal(oItem.Key);
                os.Marshal(oItem.Value);
                oTableOffset.m_dwSize = os.Size() - oTableOffset.m_dwOffset;
                oTableAbstract.m_oMapKey2OffsetInfo[oItem.Key] = oTableOffset;
            }
            
            COctetsStream osTable = new COctetsStream();
            {// 表摘要
                // Two uint placeholders are written: a size prefix at 0 and the data-start offset
                // at 4, both filled after the entries are known.
                uint dwCheck = 0;
                osTable.Marshal(dwCheck);
                {
                    uint dwOffset = osTable.Size();
                    osTable.Marshal(dwCheck);
                    foreach (var oItem in oTableAbstract.m_oMapKey2OffsetInfo)
                    {
                        osTable.Marshal(oItem.Key);
                        osTable.Marshal(oItem.Value.m_dwOffset);
                        osTable.Marshal(oItem.Value.m_dwSize);
                    }
                    // With a header of H bytes, position 0 gets H - 4 (the size the reader reads
                    // next) and position 4 gets H, which becomes m_dwBeginDataOffset because the
                    // data is appended right after.
                    osTable.Set(dwOffset - sizeof(uint), osTable.Size() - dwOffset);
                    osTable.Set(dwOffset, osTable.Size());
                }
            }
            osTable.PushBack(os.Data(), os.Size());
            oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFile.Write(osTable.Data(), 0, (int)osTable.Size());
            oFile.Flush();
            oFile.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached record if present; otherwise loads the whole table in tab or single-map
    /// mode, or reads just this key's record in header mode; returns null when the key is absent or
    /// loading fails.
    /// </summary>
    public EliteBuff GetEliteBuff(UInt16 key)
    {
        EliteBuff pEliteBuff = null;
        if (m_oMapCfg.TryGetValue(key, out pEliteBuff) == true && pEliteBuff != null)
            return pEliteBuff;
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return null;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return null;
            TableAbstractOffsetInfo oTemp = null;
            // A key missing from the header means no such record, so no file read is attempted.
            if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTemp) == false)
                return null;
            _ReadLoadByKey(m_strRealFileName, key);
        }
        pEliteBuff = null;
        m_oMapCfg.TryGetValue(key, out pEliteBuff);
        return pEliteBuff;
    }

    private EliteBuff _GetEliteBuff(UInt16 key)
    {
        EliteBuff pEliteBuff = null;
        if (m_oMapCfg.TryGetValue(key, out pEliteBuff) == false)
            return null;
        return pEliteBuff;
    }

    /// <summary>
    /// Forces a full load; in header mode this reads every record, not just the header.
    /// </summary>
    public SortedDictionary<ushort, EliteBuff> GetAllEliteBuff()
    {
        if (m_bRealLoad == false && RealLoad() == false)
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In header mode the count comes from header entries alone, without reading any records.
    /// </summary>
    public uint GetCount()
    {
        if (HasTableAbstract == false || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
            return (uint)m_oMapCfg.Count;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return 0;
            return (uint)(m_oTableAbstract.m_oMapKey2OffsetInfo.Count);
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
    /// Reads one record at begin offset plus the entry's offset and adds it to the cache; relies on
    /// the header being loaded and m_oFileStream being open.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
    {
        if (m_oTableAbstract == null)
            return false;

        if (m_oMapCfg.ContainsKey(oKey) == true)
            return true;

        TableAbstractOffsetInfo oData = null;
        if (m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oData) == false)
            return false;
        try
        {
            COctetsStream os = m_oTableMgr.os;
            os.Clear();
            os.Resize(oData.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset + (int)oData.m_dwOffset, os.Data(), 0, (int)oData.m_dwSize) != oData.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("EliteBuffTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
            EliteBuff oValue = new EliteBuff();
            // Each stored record begins with its key, so the key is read back before the value.
            os.UnMarshal(ref oKey);
            os.UnMarshal(oValue);
            m_oMapCfg.Add(oKey, oValue);
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("EliteBuffTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Null until a binary header has been loaded.
    /// </summary>
    public EliteBuffTable.EliteBuffTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

}
