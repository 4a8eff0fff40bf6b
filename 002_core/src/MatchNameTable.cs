/*
 * Loads a table of MatchName records keyed by uint from either a tab-separated text file or a
 * binary octets file, and caches them in a sorted dictionary. Load stores the manager, reader and
 * file name and may defer reading; GetMatchName, GetAllMatchName and GetCount then load on first
 * use. When the static HasTableAbstract flag is set and the file is binary, an index at the head
 * of the file maps each key to an offset and size. Single records are then read on demand from a
 * file stream that stays open until UnInit or a full read. CreateOctetsFile turns a loaded text
 * table into that binary form, with or without the index, and all binary work goes through the
 * table manager's shared octets stream, which each step clears first.
 */
using System;

using System.IO;



using OBBENOR;





public class MatchNameTable

{

    /// <summary>
    /// Records loaded so far. With the index in use this fills one key at a time; otherwise it
    /// holds the whole table after a real load.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<uint, MatchName> m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, MatchName>();



    private CTableMgr			m_oTableMgr;

    private string				m_strFileName;

	/// <summary>
	/// Name that actually loaded: either m_strFileName or its suffixed variant, as chosen by
	/// RealLoad or _LoadTableAbstract. CreateOctetsFile writes its output next to it.
	/// </summary>
	private string				m_strRealFileName;

	/// <summary>
	/// Set once the whole table is in m_oMapCfg; while it is true, _RealLoad returns at once
	/// without reading.
	/// </summary>
	private bool				m_bRealLoad;

    private bool				m_bIsTabFile;

    private IFileReader us;



	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so that _ReadLoadByKey can read single
	/// records later. _RealLoad closes it after a full read, and UnInit closes it and clears the
	/// field.
	/// </summary>
	private FileStream			m_oFileStream = null;



	/// <summary>
	/// Index read from the head of a binary file. It holds where the record data starts and, for
	/// each key, the offset of its record (relative to that start) and the record's size.
	/// </summary>
	public class MatchNameTableAbstract

	{

		public uint m_dwBeginDataOffset;

		public System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo>();

	}

	private MatchNameTableAbstract	m_oTableAbstract = null;	

	/// <summary>
	/// Static, so a single setting governs every table instance; it selects the indexed binary
	/// layout both for reading and for CreateOctetsFile.
	/// </summary>
	public static bool		HasTableAbstract = false;





    /// <summary>
    /// Loads the index from the configured name, or failing that from the suffixed name built the
    /// same way as in RealLoad, and remembers which name worked.
    /// </summary>
    private bool _LoadTableAbstract()

	{

		if (_RealLoadTableAbstract(m_strFileName))

		{

			m_strRealFileName = m_strFileName;

			return true;

		}



		//cfg\amend\map_InstanceRule_Amend.bytes

		string strRealName = "";

		int nDotIndex = m_strFileName.LastIndexOf('.');

		if (nDotIndex >= 0)

		{

			if (m_strFileName.Substring(nDotIndex+1) == "bytes")

			{

				int nDotIndex2 = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');

				if (nDotIndex2 >= 0)

				{

					nDotIndex = nDotIndex2;

				}

			}

			strRealName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);

		}

		else

		{

			strRealName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

		}



		if (_RealLoadTableAbstract(strRealName))

		{

			m_strRealFileName = strRealName;

			return true;

		}



		return false;	

	}



	// 根据加载时保存的 filename 真实地加载所有配置内容

	public bool RealLoad()

	{

		// The configured name is tried first; the suffixed name is tried only if that fails.
		if (_RealLoad(m_strFileName))

		{

			m_strRealFileName = m_strFileName;

			return true;

		}



		//cfg\amend\map_InstanceRule_Amend.bytes

		string strRealName = "";

		// Inserts '_' plus the manager's suffix before the extension, and skips over a trailing
		// 'bytes' extension to the dot before it. With suffix X, 'a.txt.bytes' becomes
		// 'a_X.txt.bytes', 'a.txt' becomes 'a_X.txt' and 'a' becomes 'a_X'.
		int nDotIndex = m_strFileName.LastIndexOf('.');

		if (nDotIndex >= 0)

		{

			if (m_strFileName.Substring(nDotIndex+1) == "bytes")

			{

				int nDotIndex2 = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');

				if (nDotIndex2 >= 0)

				{

					nDotIndex = nDotIndex2;

				}

			}

			strRealName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);

		}

		else

		{

			strRealName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

		}



		if (_RealLoad(strRealName))

		{

			m_strRealFileName = strRealName;

			return true;

		}

		return false;

	}



	/// <summary>
	/// Writes a status line only after the index has been loaded. With the index it shows the total
	/// indexed keys against the records read so far.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)

	{

		if (m_oTableAbstract == null)

			return;



		if (HasTableAbstract)

		{

			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");

		}

		else

		{

			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");

		}

	}







    /// <summary>
    /// Reads the whole table from strFileName. Binary files are unmarshalled either as a single map
    /// or, with the index, as every key/value pair after the index; text files are parsed row by
    /// row.
    /// </summary>
    public bool _RealLoad(string strFileName)

    {

        if (m_bRealLoad)

            return true;



        if (strFileName == "")

            return false;





        if (!m_bIsTabFile)

        {

            // Without the index, the binary file is one marshalled dictionary.
            if (!HasTableAbstract)

            {

                COctetsStream os = m_oTableMgr.os;

                os.Clear();

                if (!us.ReadOctetsFile(strFileName, os))

                {

                    return false;

                }



                try

                {

                    os.UnMarshal(m_oMapCfg);

                }

                catch (Exception)

                {

                    CLogProcessor.Instance().LOG_CRI("MatchNameTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);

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



                    COctetsStream os = m_oTableMgr.os;

                    os.Clear();



                    // Everything from the data start to the end of the file is record data, and
                    // each record is a key followed by its value.
                    uint nDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

                    os.Clear();

                    os.Resize(nDataSize);

                    if (us.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nDataSize) != nDataSize)

                    {

                        CLogProcessor.Instance().LOG_CRI("MatchNameTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);

                        return false;

                    }



                    do

                    {

                        uint dwKey = 0;

                        MatchName value = new MatchName();

                        os.UnMarshal(ref dwKey);

                        os.UnMarshal(value);



                        // Keys already fetched singly by GetMatchName are kept and their copies in
                        // the file are skipped, so the Add cannot throw on a duplicate.
                        if (!m_oMapCfg.ContainsKey(dwKey))

                        {

                            m_oMapCfg.Add(dwKey, value);

                        }

                    } while(!os.eos());

                }

                catch (Exception)

                {

                    CLogProcessor.Instance().LOG_CRI("MatchNameTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);

                    return false;

                }

            }



            // After a full read, the per-key stream is no longer needed.
            if (m_oFileStream != null)

            {

                m_oFileStream.Close();

            }

            m_bRealLoad = true;

            return true;

        }



        string strText = us.ReadFile(strFileName);

        if ((null == strText) || (strText.Equals(string.Empty)))

        {

            return false;

        }



        TxtTabFile tabfile = new TxtTabFile(false);

        if (!tabfile.LoadContent(strText))

        {

            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);

            return false;

        }



        uint preKey = 0;

        for (int i = 0; i < tabfile.GetRowCount(); i++)

        {

            string strMatchName;

            tabfile.GetUtf16StringWithoutEmpty(i, "MatchCount", "", out strMatchName);

            uint key = 0;

            tabfile.GetUInt32(i, "MatchCount", 0, out key);



            // An empty MatchCount in the first row means the table has no records, and this still
            // counts as a successful load.
            if ((strMatchName == "") && (i == 0))

            {

            	m_bRealLoad = true;

                return true;

            }



            MatchName matchName = null;

            // A row starts a new record when its MatchCount is non-empty and differs from the
            // previous row's, and row 0 always starts one. Other rows, such as one with an empty
            // MatchCount or a repeat of the previous key, continue the previous record and add
            // nothing. For keys 5, 5, 7 the second row is absorbed and two records result.
            if ((strMatchName != "" && preKey != key) || (i == 0))

            {

                // A key that appears again after a different key in between is a duplicate and
                // fails the whole load. The logged line is the row index plus 3.
                if (_GetMatchName(key) != null)

                {

                    CLogProcessor.Instance().LOG_CRI("MatchNameTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);

                    return false;

                }

                matchName = new MatchName();

                matchName.m_dwMatchCount = key;

                tabfile.GetUtf16String(i, "MatchName", "", out matchName.m_strMatchName);

                m_oMapCfg[matchName.m_dwMatchCount] = matchName;

            }

            else

            {

                key = preKey;

            }

            // preKey follows the record that the current row belongs to, so the next row is
            // compared against it.
            matchName = _GetMatchName(key);



            preKey = matchName.m_dwMatchCount;

        }



    	m_bRealLoad = true;

        return true;

    }



    /// <summary>
    /// Only stores the manager, reader and name. With bRealLoad false, reading waits until the
    /// first lookup; bIsTabFile chooses text or binary format.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)

    {

        m_oTableMgr = oTableMgr;

        m_strFileName = strFileName;

        us = pFileReader;

        m_bIsTabFile = bIsTabFile;



        if (bRealLoad)

        {

            return RealLoad();

        }

        return true;

    }



    /// <summary>
    /// Writes the loaded text table as the binary file m_strRealFileName + '.bytes'. Tables that
    /// were loaded from binary return false.
    /// </summary>
    public bool CreateOctetsFile()

    {

        if (!m_bIsTabFile)

            return false;



        if (!m_bRealLoad && !RealLoad())

            return false;



        if (!HasTableAbstract)

        {

            COctetsStream os = m_oTableMgr.os;

            os.Clear();

            os.Marshal(m_oMapCfg);



            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            fs.Write(os.Data(), 0, (int)os.Size());

            fs.Flush();

            fs.Close();

        }

        else

        {

            //内容

			MatchNameTableAbstract oTableAbstract = new MatchNameTableAbstract();

            COctetsStream os = m_oTableMgr.os;

            os.Clear();



			FileStream fs = null;

            // Marshals the records back to back, noting each record's start and length relative to
            // the data start.
            foreach(System.Collections.Generic.KeyValuePair<uint, MatchName> kvp in m_oMapCfg)

            {

            	TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

            	oOffsetInfo.m_dwOffset = os.Size();



                os.Marshal(kvp.Key);

                os.Marshal(kvp.Value);



            	oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;

            	oTableAbstract.m_oMapKey2OffsetInfo[kvp.Key] = oOffsetInfo;

            }



	        COctetsStream osOutter = new COctetsStream();



	        // The header is a uint abstract size, then the data start offset, then key/offset/size
	        // triples, then the records. Both header values are first written as placeholders and
	        // patched once the sizes are known.
	        uint DATA_VERSION = 0;

	        osOutter.Marshal(DATA_VERSION);



			{

		        uint nBeginPos = osOutter.Size();

		        osOutter.Marshal(DATA_VERSION); //一个DATA_VERSION是写abstract的size



		        //内容abstract

		        foreach(System.Collections.Generic.KeyValuePair<uint, TableAbstractOffsetInfo> kvp in oTableAbstract.m_oMapKey2OffsetInfo)

		        {

		            osOutter.Marshal(kvp.Key);

		            osOutter.Marshal(kvp.Value.m_dwOffset);

		            osOutter.Marshal(kvp.Value.m_dwSize);

		        }



				// Patches in the size of everything after the first field and the absolute start
				// of the records. With four-byte fields and two records, nBeginPos is 4 and the
				// index takes 4 + 2*12 = 28 bytes, so 28 is stored at offset 0 and 32 at offset 4.
				osOutter.Set(nBeginPos-4, osOutter.Size()-nBeginPos);

				osOutter.Set(nBeginPos, osOutter.Size());

		      	osOutter.PushBack(os.Data(), os.Size());



		      	fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            	fs.Write(osOutter.Data(), 0, (int)osOutter.Size());

            	fs.Flush();

            	fs.Close();

          	}

        }



        return true;

    }



    /// <summary>
    /// Returns a cached record at once. Otherwise text tables and unindexed binaries load the whole
    /// table, while indexed binaries load the index and read just this key. Returns null when
    /// loading fails or the key is absent.
    /// </summary>
    public MatchName GetMatchName(uint key)

    {

        MatchName ret = null;

        if (m_oMapCfg.TryGetValue(key, out ret)
            && (ret != null))
        {

            return ret;

        }



        if (!HasTableAbstract || m_bIsTabFile)

        {

            if (!m_bRealLoad && !RealLoad())

                return null;

        }

        else

        {

            if (!_LoadTableAbstract())

                return null;



            TableAbstractOffsetInfo oOffsetInfo = null;

            if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))

            	return null;



            _ReadLoadByKey(m_strRealFileName, key);

        }



		ret = null;

        m_oMapCfg.TryGetValue(key, out ret);

        return ret;

    }



    /// <summary>
    /// Looks only in the cache and never loads; the text parser uses it to detect duplicate keys.
    /// </summary>
    private MatchName _GetMatchName(uint key)

    {

        MatchName ret = null;

        if (!m_oMapCfg.TryGetValue(key, out ret))

            return null;

        return ret;

    }





	/// <summary>
	/// Forces a full load, then returns the dictionary itself, so changes made by the caller affect
	/// this table.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<uint, MatchName> GetAllMatchName()

	{

		if (!m_bRealLoad && !RealLoad())

			return null;



		return m_oMapCfg;

	}



	/// <summary>
	/// With the index, counts the indexed keys without reading any records; otherwise loads the
	/// whole table and counts it.
	/// </summary>
	public uint GetCount()

    {

        if (!HasTableAbstract || m_bIsTabFile)

        {

	        if (!m_bRealLoad && !RealLoad())

	            return 0;



	        return (uint)m_oMapCfg.Count;

        }

        else

        {

	        if (!_LoadTableAbstract())

	        	return 0;



			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;

		}

    }



	public bool HasRealLoad

	{

		get

		{

			return this.m_bRealLoad;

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
    /// Reads one record from the open stream at m_dwBeginDataOffset plus the record's offset.
    /// Returns true without reading if the key is already cached, and false if the index is missing
    /// or lacks the key.
    /// </summary>
    private bool _ReadLoadByKey(string strFilePath, uint oKey)

	{

		if (m_oTableAbstract == null)

			return false;



		if (m_oMapCfg.ContainsKey(oKey))

			return true;



    	TableAbstractOffsetInfo oOffsetInfo = null;

		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oOffsetInfo))

			return false;



		try

		{

		    COctetsStream os = m_oTableMgr.os;

		    os.Clear();



		    os.Resize(oOffsetInfo.m_dwSize);

		    if (us.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset+oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)

		    {

		        CLogProcessor.Instance().LOG_CRI("MatchNameTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);

		        return false;

		    }



            {

            	MatchName matchName = new MatchName();

                // Each record repeats its key, which is read back into oKey before the value.
                os.UnMarshal(ref oKey);

                os.UnMarshal(matchName);

                m_oMapCfg.Add(oKey, matchName);

            }

		}

		catch (Exception)

		{

			CLogProcessor.Instance().LOG_CRI("MatchNameTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);

			return false;

		}

		return true;

    }



	/// <summary>
	/// Parses the index once and caches it. It refuses when the static flag is off, the table is
	/// text or the path is empty. It reads a four-byte size at offset 0, then that many bytes from
	/// offset 4: the data start followed by key/offset/size triples until the stream ends.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)

	{

		if (m_oTableAbstract != null)

			return true;



		if (!HasTableAbstract)

			return false;



        if (m_bIsTabFile)

            return false;



		if (strFilePath == "")

			return false;



        try

        {

	        COctetsStream os = m_oTableMgr.os;

	        os.Clear();



	        m_oFileStream = us.OpenFile(strFilePath);

	        if (m_oFileStream == null)

	            return false;



	        uint dwBeginPos = 0;

	        MatchNameTableAbstract oTableAbstract = new MatchNameTableAbstract();



	        os.Clear();

	        os.Resize(4);

	        if (us.ReadFile(m_oFileStream, (int)dwBeginPos, os.Data(), 0, 4) != 4)

	        {

	            CLogProcessor.Instance().LOG_CRI("MatchNameTableRoleTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);

	            return false;

	        }



	        uint dwAbstractSize = 0;

	        os.UnMarshal(ref dwAbstractSize);



	        os.Clear();

	        os.Resize(dwAbstractSize);

	        if (us.ReadFile(m_oFileStream, (int)dwBeginPos+4, os.Data(), 0, (int)dwAbstractSize) != dwAbstractSize)

	        {

	            CLogProcessor.Instance().LOG_CRI("MatchNameTableRoleTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);

	            return false;

	        }



	        os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);



	        while (!os.eos())

	        {

	            uint dwKey = 0;

	            TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();



	            os.UnMarshal(ref dwKey);

	            os.UnMarshal(ref value.m_dwOffset);

	            os.UnMarshal(ref value.m_dwSize);



	            // A key repeated in the index makes Add throw, and the catch turns that into a
	            // failed load.
	            oTableAbstract.m_oMapKey2OffsetInfo.Add(dwKey, value);

	        }



			// The index is stored only after it has been fully parsed, so a failed parse leaves no
			// partial index behind.
			m_oTableAbstract = oTableAbstract;

        }

        catch (Exception)

        {

            CLogProcessor.Instance().LOG_CRI("MatchNameTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);

            return false;

        }



        return true;

	}





    /// <summary>
    /// Closes the per-key stream that was kept open for indexed lookups.
    /// </summary>
    public void UnInit()

    {

        if (m_oFileStream != null)

        {

			us.CloseFile(m_oFileStream);

            m_oFileStream = null;

        }

    }



    public MatchNameTableAbstract	TableAbstract 

    {

        get

        {

		    return m_oTableAbstract;

	    }

    }

}
