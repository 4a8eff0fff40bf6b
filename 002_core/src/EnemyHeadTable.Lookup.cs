/*
 * Holds the enemy head table as a byte-keyed sorted map of EnemyHeadConfig and serves lookups from
 * it, either after a full load through RealLoad or lazily. When the static HasTableAbstract flag
 * is set and the source is not a tab file, a header of key, offset and size entries is read first.
 * Single records are then read on demand from the file stream, which stays open. Otherwise the
 * whole table is loaded on first access. CreateOctetsFile turns a tab-sourced table into the
 * binary forms the loaders read. Every read and write goes through the table manager's shared
 * stream buffer, so each step clears it first and its contents never outlive the call.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public partial class EnemyHeadTable
{
    /// <summary>
    /// Appends one summary line, and writes nothing for tables whose header was never parsed. Total
    /// counts header entries, while Loaded counts the records parsed so far.
    /// </summary>
    public void ProfileLoaded(System.Text.StringBuilder sb)
    {
	    if(m_oTableAbstract == null)
		    return;
	    if (HasTableAbstract)
	    {
		    sb.Append("FileName=" + m_strFileName + " Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
	    }
	    else
	    {
		    sb.Append("FileName="+m_strFileName+" Loaded=" + m_oMapCfg.Count + "\n");
	    }
    }
    public EnemyHeadTable()
    {
    }

    /// <summary>
    /// Only stores the arguments. With bRealLoad false nothing is read here; the first lookup,
    /// count or conversion triggers the load instead, so Load must run before any of them.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return RealLoad();
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Converts only tab-sourced tables. The output file is the name RealLoad succeeded with, plus
    /// ".bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (m_bRealLoad == false && RealLoad() == false)
        {
            return false;
        }

        // Without the header flag, the whole map is marshalled as one block, which _RealLoad reads
        // back with a single UnMarshal.
        if(!HasTableAbstract)
        {
	        COctetsStream oStream = m_oTableMgr.os;
	        oStream.Clear();
	        oStream.Marshal(m_oMapCfg);
            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oStream.Data(), 0, (int)oStream.Size());
            stream.Flush();
	        stream.Close();
        }
        else
        {
	        EnemyHeadTableAbstract pTableAbstract = new EnemyHeadTableAbstract();
	        COctetsStream os=m_oTableMgr.os;
	        os.Clear();
            FileStream stream= null;
	        // Each record is its key followed by its value. The offset is relative to the start of
	        // this data block, so readers add m_dwBeginDataOffset to seek to it.
	        foreach (var i in m_oMapCfg)
	        {
		        TableAbstractOffsetInfo offset=new TableAbstractOffsetInfo();
		        offset.m_dwOffset = os.Size();
		        os.Marshal(i.Key);
		        os.Marshal(i.Value);
		        offset.m_dwSize = os.Size()-offset.m_dwOffset;
		        pTableAbstract.m_oMapKey2OffsetInfo[i.Key]=offset;
	        }
	        {
		        COctetsStream header=new COctetsStream();
		        {
			        // Header layout: a uint giving the byte count that follows it, a uint giving
			        // the total header size, then key, offset and size for each record. Both uints
			        // start as zero placeholders and are patched once the entries are written.
			        uint ZERO=0;
			        header.Marshal(ZERO);
			        uint header_end = header.Size();
			        header.Marshal(ZERO);//占坑记录header长度
			        foreach (var i in pTableAbstract.m_oMapKey2OffsetInfo)
			        {
				        header.Marshal(i.Key);
				        header.Marshal(i.Value.m_dwOffset);
				        header.Marshal(i.Value.m_dwSize);
			        }
			        // header_end - 4 is where the first uint starts. For example, a 40-byte header
			        // stores 36 there and 40 in the next slot; the 40 is read back as
			        // m_dwBeginDataOffset.
			        header.Set(header_end - 4, (header.Size() - header_end));
			        header.Set(header_end, header.Size());
			        header.PushBack(os.Data(), os.Size());
                    stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                    stream.Write(header.Data(), 0, (int)header.Size());
                    stream.Flush();
			        stream.Close();
		        }
	        }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record if there is one. Otherwise, tab files and header-less tables are
    /// fully loaded, while header tables load the header once and read only this key's bytes.
    /// Returns null for an unknown key or a failed load.
    /// </summary>
    public EnemyHeadConfig GetEnemyHeadConfig(byte key)
    {
        EnemyHeadConfig pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg;
            }
        }

        if (HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return null;
            }
        }
        else
        {
            //这里延时加载，加载数据表摘要和不加载数据表摘要是互斥的，不能同时进行
            if(!_LoadTableAbstract())
            {
                return null;
            }
            //检查key是否存在
            TableAbstractOffsetInfo offsetinfo=null;
            // A key absent from the header is rejected here without touching the file.
            if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key,out offsetinfo))
            {
                return null;
            }
            _ReadLoadByKey(m_strRealFileName,key);
        }

        pCfg = null;
	    m_oMapCfg.TryGetValue(key,out pCfg);
	    return pCfg;
    }

    private EnemyHeadConfig _GetEnemyHeadConfig(byte key)
    {
        EnemyHeadConfig pCfg=null;
        if (!m_oMapCfg.TryGetValue(key,out pCfg))
            return null;
        return pCfg;
    }
    /// <summary>
    /// Forces a full load, then returns the live internal map rather than a copy; returns null if
    /// loading fails.
    /// </summary>
    public SortedDictionary<byte, EnemyHeadConfig> GetAllEnemyHeadConfig()
    {
	    if (!m_bRealLoad && !RealLoad())
		    return null;
	    return m_oMapCfg;
    }
    /// <summary>
    /// In header mode the count comes from the header entries, so it can exceed the number of
    /// records loaded so far.
    /// </summary>
    public uint GetCount()
    {
        if(HasTableAbstract == false || m_bIsTabFile)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return 0;
            }

            return (uint)m_oMapCfg.Count;
        }

        if(!_LoadTableAbstract())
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

    CTableMgr	m_oTableMgr;
    string		m_strFileName;			//file path + file name
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed variant. It is used for
    /// lazy record reads and for the .bytes output.
    /// </summary>
    string m_strRealFileName;
    bool		m_bRealLoad;
    bool		m_bIsTabFile;
    IFileReader m_pFileReader;
	/// <summary>
	/// Left open after the header read so _ReadLoadByKey can read records from it; UnInit closes
	/// it.
	/// </summary>
	FileStream m_oFileStream;
	EnemyHeadTableAbstract m_oTableAbstract;
    SortedDictionary<byte, EnemyHeadConfig> m_oMapCfg = new SortedDictionary<byte, EnemyHeadConfig>();

    /// <summary>
    /// Static, so the binary format choice applies to every EnemyHeadTable at once.
    /// </summary>
    public static bool HasTableAbstract=false;

    /// <summary>
    /// Reads exactly the entry's size at m_dwBeginDataOffset plus the entry's offset, then caches
    /// the result. A key that is already cached returns true without reading. Each record carries
    /// its key again, so the key is unmarshalled before the value.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath,byte oKey)
    {
	    if (m_oTableAbstract == null)
		    return false;
	    if(m_oMapCfg.ContainsKey(oKey))
		    return true;
	    //检查key是否存在
	    TableAbstractOffsetInfo offsetinfo=null;
	    if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey,out offsetinfo))
	    {
		    return false;
	    }

        try
        {
            COctetsStream os = m_oTableMgr.os;
	        os.Clear();
	        os.Resize(offsetinfo.m_dwSize);
	        if(m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+offsetinfo.m_dwOffset), os.Data(), 0, (int)offsetinfo.m_dwSize)
		        !=offsetinfo.m_dwSize)
	        {
		        CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_ReadLoadByKey, Load file '{0}' fail",strFilePath);
		        return false;
	        }
	        EnemyHeadConfig pEnemyHeadConfig = new EnemyHeadConfig();
	        os.UnMarshal(ref oKey);
	        os.UnMarshal(pEnemyHeadConfig);
	        m_oMapCfg.Add(oKey,pEnemyHeadConfig);
        }
        catch (System.Exception)
        {
	        CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error",strFilePath,oKey);
	        return false;
        }
        return true;
    }

    /// <summary>
    /// Tries the configured name, then the variant with the table manager's suffix inserted, the
    /// same way RealLoad does. On success the chosen name goes into m_strRealFileName.
    /// </summary>
    bool _LoadTableAbstract()
    {
        string strConvertFileName="";
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            int p = m_strFileName.LastIndexOf('.');
            if (p >= 0)
            {
                if (m_strFileName.Substring(p + 1) == "bytes")
                {
                    int l = m_strFileName.Substring(0, p).LastIndexOf('.');
                    if (l >= 0)
                    {
                        p = l;
                    }
                }
                strConvertFileName = m_strFileName.Substring(0, p) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(p);
            }
            else
            {
                strConvertFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strConvertFileName))
            {
                m_strRealFileName = strConvertFileName;
                return true;
            }
        }
	    return false;
    }

    /// <summary>
    /// Closes the stream left open for lazy record reads.
    /// </summary>
    public void UnInit()
    {
	    if(m_oFileStream != null)
	    {
		    m_pFileReader.CloseFile(m_oFileStream);
		    m_oFileStream=null;
	    }
    }

    public EnemyHeadTableAbstract TableAbstract
    {
        get
        {
		    return m_oTableAbstract;
	    }
    }

    /// <summary>
    /// The parsed header: where the data block starts and, for each key, the record's offset within
    /// that block and its length.
    /// </summary>
    public class EnemyHeadTableAbstract
    {
        public uint m_dwBeginDataOffset;
        public SortedDictionary<byte, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<byte, TableAbstractOffsetInfo>();
    }
}
