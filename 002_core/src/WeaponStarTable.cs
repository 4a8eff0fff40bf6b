/*
 * Loads a table of WeaponStarRate records keyed by a ushort star value, either from a
 * tab-separated text file or from a binary octets file. The binary form may carry a leading key
 * index when the static HasTableAbstract is set, so records can be read one key at a time instead
 * of all at once. Load must run first because it stores the manager, reader and file name that
 * every other method uses. All parsing and writing goes through the manager's shared os stream,
 * which each step clears before use. CreateOctetsFile turns a loaded text table into the binary
 * form that the other paths read back.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;


////-----------------------------------------Source---------------------------------------////
public class WeaponStarTable
{
	/// <summary>
	/// Supplies the shared os stream and the file name suffix used when the plain file name fails
	/// to load.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	/// <summary>
	/// Set by Load; every read, open and close goes through this reader.
	/// </summary>
	private IFileReader m_pFileReader;
    // 表索引文件
    private FileStream m_oFileStream;
    /// <summary>
    /// Stays null until the index has been read, and is then kept for later lookups by key;
    /// ProfileLoaded writes nothing while it is null.
    /// </summary>
    private WeaponStarTableAbstract m_oTableAbstract;

    /// <summary>
    /// Reads only the index, first under the plain file name and then under the suffixed name, and
    /// records whichever name worked in m_strRealFileName; it uses the same name rules as RealLoad.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
        }
        else
        {
            // 先尝试 xxx_bone.bytes
            string strNewFileName = "";
            int nIndex = m_strFileName.LastIndexOf('.');
            if (nIndex >= 0)
            {
                // When the name ends in ".bytes", the suffix goes before the extension in front of
                // it, so "a.txt.bytes" becomes "a_S.txt.bytes" for a suffix S, while "a.txt"
                // becomes "a_S.txt".
                if (m_strFileName.Substring(nIndex + 1) == "bytes") ///是否是.Bytes结尾 如是 往下找"."
                {
                    int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                    if (nIndex2 >= 0)
                    {
                        nIndex = nIndex2;
                    }
                }
                strNewFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                                 m_strFileName.Substring(nIndex);
            }
            else
            {
                // A name with no dot simply gets "_" and the suffix appended.
                strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            // 再尝试 xxx_bone_death.bytes
            if (_RealLoadTableAbstract(strNewFileName))
            {
                m_strRealFileName = strNewFileName;
            }
            else
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// Loads the whole table, first under the plain file name and then under the suffixed one, and
    /// remembers the name that succeeded so CreateOctetsFile writes next to it.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
        }
        else
        {
            // 先尝试 xxx_bone.bytes
            string strNewFileName = "";
            int nIndex = m_strFileName.LastIndexOf('.');
            if (nIndex >= 0)
            {
                if (m_strFileName.Substring(nIndex + 1) == "bytes") ///是否是.Bytes结尾 如是 往下找"."
                {
                    int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                    if (nIndex2 >= 0)
                    {
                        nIndex = nIndex2;
                    }
                }
                strNewFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                                 m_strFileName.Substring(nIndex);
            }
            else
            {
                strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            // 再尝试 xxx_bone_death.bytes
            if (_RealLoad(strNewFileName))
            {
                m_strRealFileName = strNewFileName;
            }
            else
            {
                return false;
            }
        }

        return true;
    }
    // 表管理器日志接口
    public void ProfileLoaded(StringBuilder sb)
    {
        // The index exists only on the binary path with HasTableAbstract set, so in practice text
        // tables and plain binary tables write nothing here.
        if (m_oTableAbstract == null)
        {
            return;
        }
        if (HasTableAbstract)
        {
            // Total is the key count in the index and Loaded is the number of records read so far,
            // which can be lower after lookups by key.
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
        else
        {
            sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
        }
    }
	/// <summary>
	/// Once loading has succeeded, any later call returns true at once, whatever file name it is
	/// given.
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

        if (!m_bIsTabFile)
        {
            // A binary file with no index holds the whole SortedDictionary in one serialized
            // block.
            if (!HasTableAbstract)
            {
                var os = m_oTableMgr.os;
                os.Clear();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("WeaponStarTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                    var os = m_oTableMgr.os;
                    os.Clear();
                    // The data block runs from the begin offset stored in the index to the end of
                    // the file.
                    uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
                    if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwDataSize) != (long)dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("WeaponStarTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while (!os.eos())
                    {
                        ushort Key = default(ushort);
                        var Value = new WeaponStarRate();
                        os.UnMarshal(ref Key);
                        os.UnMarshal(Value);
                        // Keys already read through _ReadLoadByKey are left as they are rather
                        // than added twice, which would throw.
                        if (!m_oMapCfg.ContainsKey(Key))
                        {
                            m_oMapCfg.Add(Key, Value);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("WeaponStarTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }

            }

            // The stream opened while reading the index is closed here, once the whole table is in
            // memory.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close(); ;
            }

            m_bRealLoad = true;

            return true;
        }

        // Text path: a null or empty file counts as a failure, not as an empty table.
        var str = m_pFileReader.ReadFile(strFileName);
        if (str == null || str.Equals(string.Empty))
        {
            return false;
        }

        var oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(str))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the star of the previous row, so rows with the same or an empty Star are taken as
        // continuations of the record above.
        ushort _Star = 0;

		for(int _nRowIndex = 0; _nRowIndex < oTabFile.GetRowCount(); ++_nRowIndex)
		{
            string strKey;
            oTabFile.GetUtf16StringWithoutEmpty(_nRowIndex, "Star", /*NO_TRANSLATE*/"",  out strKey);
            ushort newKey;
            newKey = 0;
            oTabFile.GetUInt16(_nRowIndex, "Star", 0, out newKey);
            // An empty Star on the first row means the table has no records; it is marked loaded
            // and succeeds.
            if (strKey == "" && _nRowIndex == 0)
            {
                m_bRealLoad = true;
                return true;
            }

            WeaponStarRate _Cfg = null;
            // A new record starts on the first row or when Star changes. Rows 0..2 with stars 1,
            // 1, 2 give two records, because row 1 repeats star 1. If star 1 comes back after star
            // 2, the duplicate check fails.
            if ((strKey != "" && _Star != newKey) || _nRowIndex == 0)
            {
                if (_GetWeaponStarRate(newKey) != null)
                {
					// The reported line is the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("WeaponStarTable::Load, Error in line {0}, Key '{1}' already exists!", _nRowIndex+3, newKey);
                    return false;
                }
                _Cfg = new WeaponStarRate();
                _Cfg.m_wStar = newKey;
        		oTabFile.GetUInt32(_nRowIndex, "Rate",(uint)0, out _Cfg.m_dwRate);
        		m_oMapCfg[_Cfg.m_wStar] = _Cfg;
            }
            else
            {
                // Continuation rows reuse the previous star and add nothing to the map.
                newKey = _Star;
            }
            _Cfg = _GetWeaponStarRate(newKey);
            _Star = _Cfg.m_wStar;
		}

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the arguments unless bRealLoad asks for the table to be loaded now. With
    /// bRealLoad false, loading waits until the first accessor needs it.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        return bRealLoad ? RealLoad() : true;

    }
    /// <summary>
    /// Only works from a text table. It writes the loaded records to m_strRealFileName + ".bytes",
    /// with or without an index depending on HasTableAbstract.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        if (!HasTableAbstract)
        {
            var os = m_oTableMgr.os;
            os.Clear();
            os.Marshal(m_oMapCfg);

            var fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(os.Data(), 0, (int)os.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            var pTableAbstract = new WeaponStarTableAbstract();
            var os = m_oTableMgr.os;
            os.Clear();
            FileStream fs = null;

            // Each record is serialized as key then value into one data buffer. Its offset and
            // size within that buffer are kept for the index.
            foreach (var ItrMy in m_oMapCfg)
            {
                var o = new TableAbstractOffsetInfo();
                o.m_dwOffset = os.Size();
                os.Marshal(ItrMy.Key);
                os.Marshal(ItrMy.Value);
                o.m_dwSize = os.Size() - o.m_dwOffset;

                pTableAbstract.m_oMapKey2OffsetInfo[ItrMy.Key] = o;
            }

            // Index layout: a 4-byte index size, then the data start offset, then key, offset and
            // size for each entry, followed by the data. The first two fields are written as 0 and
            // filled in below.
            var osIdx = new COctetsStream();
            uint dwBeginDataOffset = 0;
            osIdx.Marshal(dwBeginDataOffset);
            var nSize1 = osIdx.Size();
            osIdx.Marshal(dwBeginDataOffset);
            {
                foreach (var Itr in pTableAbstract.m_oMapKey2OffsetInfo)
                {
                    osIdx.Marshal(Itr.Key);
                    osIdx.Marshal(Itr.Value.m_dwOffset);
                    osIdx.Marshal(Itr.Value.m_dwSize);

                }
                // The size field counts the bytes after itself. If the entries take E bytes, it
                // becomes 4 + E, which is what _RealLoadTableAbstract reads from offset 4.
                osIdx.Set(nSize1 - 4, osIdx.Size() - nSize1);
                // The data start becomes the full header length, 8 + E in the example above. Entry
                // offsets are relative to this point.
                osIdx.Set(nSize1, osIdx.Size());
                osIdx.PushBack(os.Data(), os.Size());

                fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(osIdx.Data(), 0, (int)osIdx.Size());
                fs.Flush();
                fs.Close();
            }

        }


        return true;
    }
    /// <summary>
    /// Serves from the in-memory map first. On a miss it either loads the whole table or, when an
    /// index is available, reads just this key from the file.
    /// </summary>
    public WeaponStarRate GetWeaponStarRate(ushort key)
    {
        WeaponStarRate Record = null;
        if (m_oMapCfg.TryGetValue(key, out Record)) if (Record != null) return Record;

        // Text tables and binary files without an index have no per-key access, so they fall back
        // to a full load.
        if (!HasTableAbstract || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractOffsetInfo pInfo = null;
            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pInfo))
            {
                return null;
            }
            // The result is ignored; the lookup below returns null if the read did not add the
            // key.
            _ReadLoadByKey(m_strRealFileName, key);

        }
        Record = null;
        m_oMapCfg.TryGetValue(key, out Record);
        return Record;
    }
    private WeaponStarRate _GetWeaponStarRate(ushort key)
    {
        WeaponStarRate Record = null;
        if (!m_oMapCfg.TryGetValue(key, out Record))
        {
            return null;
        }
        return Record;
    }
    public SortedDictionary<ushort, WeaponStarRate> GetAllWeaponStarRate()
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
    /// With an index, the count comes from the index and no records are loaded.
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
        if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
    }
    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    /// <summary>
    /// Sorted by key, so GetAllWeaponStarRate and CreateOctetsFile go through records in ascending
    /// star order.
    /// </summary>
    private SortedDictionary<ushort, WeaponStarRate> m_oMapCfg = new SortedDictionary<ushort,WeaponStarRate>();


    /// <summary>
    /// Static, so this switch applies to every WeaponStarTable instance at once.
    /// </summary>
    public static bool HasTableAbstract = false;
    /// <summary>
    /// Reads one record using its offset and size in the index, through the stream left open by
    /// _RealLoadTableAbstract.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, ushort oKey)
    {
        if (m_oTableAbstract == null) {
            return false;
        }
        // A key already in memory needs no second read, so Add below cannot meet a duplicate.
        if (m_oMapCfg.ContainsKey(oKey))
        {
            return true;
        }

        TableAbstractOffsetInfo pInfo = null;
        if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out pInfo))
        {
            return false;
        }
        try
        {
            var os = m_oTableMgr.os;
            os.Clear();
            os.Resize(pInfo.m_dwSize);
            // The file position is the data start plus the entry's offset relative to the data
            // block.
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + pInfo.m_dwOffset), os.Data(), 0, (int)pInfo.m_dwSize) != (long)pInfo.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("WeaponStarTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }

            var Value = new WeaponStarRate();
            // The key is read back from the record bytes into oKey, so it is the stored key that
            // gets used.
            os.UnMarshal(ref oKey);
            os.UnMarshal(Value);
            m_oMapCfg.Add(oKey, Value);

        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("WeaponStarTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
            return false;
        }

        return true;
    }
    /// <summary>
    /// The parsed index: where the data block starts in the file, and each key's offset and size
    /// within that block.
    /// </summary>
    public class WeaponStarTableAbstract
    {
        public uint m_dwBeginDataOffset = 0;
        public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
    }

    /// <summary>
    /// Opens the file and parses only its index. It fails when HasTableAbstract is off or the table
    /// is a text file. The stream stays open for later reads by key.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once parsed, the index is kept for good and the file path is not checked again.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (!HasTableAbstract) {
            return false;
        }
        if (m_bIsTabFile) {
            return false;
        }

        if (strFilePath == "")
        {
            return false;
        }
        try
        {
            var os = m_oTableMgr.os;
            os.Clear();
            m_oFileStream = m_pFileReader.OpenFile(strFilePath);
            if (m_oFileStream == null)
            {
                return false;
            }
            uint dwIndexOffset = 0;
            var TableAbstract = new WeaponStarTableAbstract();

            os.Clear();
            os.Resize((uint)4);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwIndexOffset, os.Data(), 0, 4) != 4)
            {
                CLogProcessor.Instance().LOG_CRI("WeaponStarTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
                return false;
            }
            uint dwIndexSize = 0;
            // The first 4 bytes give the length of the index that follows, not counting these 4
            // bytes.
            os.UnMarshal(ref dwIndexSize);
            os.Clear();
            os.Resize((uint)dwIndexSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)dwIndexOffset + 4, os.Data(), 0, (int)dwIndexSize) != (long)dwIndexSize)
            {
                CLogProcessor.Instance().LOG_CRI("WeaponStarTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
                return false;
            }
            // Entries are read until the index buffer runs out. A key that appears twice makes Add
            // throw, and the catch reports it as a load failure.
            os.UnMarshal(ref TableAbstract.m_dwBeginDataOffset);
            while (!os.eos())
            {
                ushort key = new ushort();
                var _OffsetInfo = new TableAbstractOffsetInfo();
                os.UnMarshal(ref key);
                os.UnMarshal(ref _OffsetInfo.m_dwOffset);
                os.UnMarshal(ref _OffsetInfo.m_dwSize);
                TableAbstract.m_oMapKey2OffsetInfo.Add(key, _OffsetInfo);
            }
            m_oTableAbstract = TableAbstract;

        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("WeaponStarTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        return true;
    }



    /// <summary>
    /// Releases the file stream kept open for reads by key; the loaded records are left in memory.
    /// </summary>
    public void UnInit()
    {
        if (m_oFileStream != null)
        {
            m_pFileReader.CloseFile(m_oFileStream);
            m_oFileStream = null;
        }
    }


    /// <summary>
    /// Null until an index has been read.
    /// </summary>
    public WeaponStarTableAbstract TableAbstract {
        get {
            return this.m_oTableAbstract;
        }
    }
}
