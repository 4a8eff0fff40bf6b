/*
 * Loads a table of SkillGroupConf entries keyed by a 16-bit group id, either by parsing a
 * tab-separated text file or by reading a binary file written by CreateOctetsFile. Callers run
 * Load first, which sets up the reader and file name. Unless Load asks for an immediate load, the
 * getters pull data in lazily, either through RealLoad or, for binary files with an abstract, by
 * reading only the requested record. That abstract is an index of key, offset and size triples at
 * the head of the file, read through a file stream kept open until UnInit. Binary reads and writes
 * share the table manager's octets stream, which is cleared before each use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;

public class SkillGroupTable
{
	/// <summary>
	/// Cache of loaded entries; sorted by key, so CreateOctetsFile writes records in ascending key
	/// order.
	/// </summary>
	private SortedDictionary<UInt16, SkillGroupConf> m_oMapCfg = new SortedDictionary<UInt16, SkillGroupConf>();
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// Whichever of the plain or suffixed file name actually loaded; CreateOctetsFile appends
	/// ".bytes" to it.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set only after a full load; a table filled record by record through the abstract keeps this
	/// false.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader = null;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so _ReadLoadByKey can read single records
	/// later.
	/// </summary>
	private FileStream m_oFileStream = null;
	/// <summary>
	/// Null until an abstract has been read; once set, _RealLoadTableAbstract returns true without
	/// reading any file.
	/// </summary>
	private SkillGroupTableAbstract m_oTableAbstract;

	/// <summary>
	/// Static, so it switches the binary format for every table at once; the format used to write a
	/// file must match the one used to read it.
	/// </summary>
	public static bool HasTableAbstract = true;
	public bool HasRealLoad { get { return m_bRealLoad; } }

	public SkillGroupTableAbstract TableAbstract { get { return m_oTableAbstract; } }

	//加载表摘要
	private bool _LoadTableAbstract()
	{
		// The plain name is tried first; the suffixed name below is only a fallback.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileNameEx = "";
		// The suffix goes before the last extension, or before the one in front of a trailing
		// ".bytes". With suffix "xx", "SkillGroup.txt" becomes "SkillGroup_xx.txt",
		// "SkillGroup.txt.bytes" becomes "SkillGroup_xx.txt.bytes", and a name without a dot just
		// gets "_xx" appended.
		Int32 dotIndex = m_strFileName.LastIndexOf('.');
		if (dotIndex >= 0)
		{
			if (m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				Int32 bytesIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if (bytesIndex >= 0)
				{
					dotIndex = bytesIndex;
				}
			}
			strFileNameEx = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
		}
		else
		{
			strFileNameEx = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strFileNameEx))
		{
			m_strRealFileName = strFileNameEx;
			return true;
		}

		return false;
	}

	//强制加载
	public bool RealLoad()
	{
		// Same plain-then-suffixed lookup as _LoadTableAbstract, but this one loads the whole
		// table.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileNameEx = "";
		Int32 dotIndex = m_strFileName.LastIndexOf('.');
		if (dotIndex >= 0)
		{
			if (m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				Int32 bytesIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if (bytesIndex >= 0)
				{
					dotIndex = bytesIndex;
				}
			}
			strFileNameEx = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
		}
		else
		{
			strFileNameEx = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strFileNameEx))
		{
			m_strRealFileName = strFileNameEx;
			return true;
		}
		return false;
	}

	//分析加载情况
	public void ProfileLoaded(StringBuilder sb)
	{
		// Tab tables never build an abstract, so they write nothing here.
		if (m_oTableAbstract == null) return;
		if (HasTableAbstract)
		{
			// Total is the number of keys in the abstract, while Loaded counts only the records
			// fetched so far.
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
		}
	}

	//强制加载
	public bool _RealLoad(string strFileName)
	{
		// Repeat calls are no-ops once a full load has succeeded, so RealLoad's second file name
		// is never read after the first succeeds.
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
            // Without an abstract, the binary file is one marshalled map that is decoded in a
            // single pass.
            if (!HasTableAbstract)
            {
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                if (m_pFileReader.ReadOctetsFile(strFileName, os) == false)
                {
                    return false;
                }
                
                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    if (_RealLoadTableAbstract(strFileName) == false)
                    {
                        return false;
                    }
                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
                    // Everything from the data offset to the end of the file is record data; the
                    // index before it is skipped.
                    var iSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(iSize);
                    if ((long)iSize != m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)iSize))
                    {
                        CLogProcessor.Instance().LOG_CRI("SkillGroupTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }
                    while(os.eos() == false)
                    {
                        UInt16 key = 0;
                        SkillGroupConf oCfgVal = new SkillGroupConf();
                        os.UnMarshal(ref key);
                        os.UnMarshal(oCfgVal);
                        // Records already fetched one at a time by _ReadLoadByKey are kept, and
                        // the copies read here are dropped.
                        if (false == m_oMapCfg.ContainsKey(key))
                        {
                            m_oMapCfg.Add(key, oCfgVal);
                        }
                    }
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }

            // The stream is only needed for per-key reads, which a full load makes unnecessary.
            if (m_oFileStream != null)
            {
                m_oFileStream.Close();
            }
            m_bRealLoad = true;
        }
        else
        {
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

            UInt16 wForeignKey = 0;
            for (int i = 0; i < oTabFile.GetRowCount(); i++)
            {
                //忽略无效行
                string columnValue = null;
                oTabFile.GetUtf16StringWithoutEmpty(i, "GroupID", "", out columnValue);
                UInt16 key = 0;
                oTabFile.GetUInt16(i, "GroupID", 0, out key);
                // An empty GroupID in the first row marks the table as empty, and it still counts
                // as loaded.
                if (columnValue == "" && i == 0)
                {
                    m_bRealLoad = true;
                    return true;
                }

                SkillGroupConf oSkillGroupConf = null;
                // && binds tighter than ||, so a row starts a new group when it is the first row,
                // or when its GroupID is non-empty and differs from the previous row's. For
                // GroupIDs 5, "", 5, 7, only the rows holding 5 and 7 (the first and fourth)
                // create entries, and the second and third are treated as continuation rows of
                // group 5.
                if (columnValue != "" && wForeignKey != key || i == 0)
                {
                    // A key repeated after another group has started is an error; only consecutive
                    // rows may share a key.
                    if (null != _GetSkillGroupConf(key))
                    {
                        CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                        return false;
                    }
                    oSkillGroupConf = new SkillGroupConf();
                    oSkillGroupConf.m_wGroupID = key;
                    string strSkillIDs;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "SkillIDs", "", out strSkillIDs);

                    // The SkillIDs, BuffIDs and StrengthenID columns hold '|'-separated lists; a
                    // parse failure aborts the whole load.
                    if (false == StringUtility.ToArray(strSkillIDs, '|', oSkillGroupConf.m_oSkillIDs))
                    {
                        CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Column name 'SkillIDs' is error in Row {0}!", i + 3);
                        return false;
                    }

                    string strBuffIDs;
                    oTabFile.GetUtf16StringWithoutEmpty(i, "BuffIDs", "", out strBuffIDs);
                    if (false == StringUtility.ToArray(strBuffIDs, '|', oSkillGroupConf.m_oBuffIDs))
                    {
                        CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Column name 'BuffIDs' is error in Row {0}!", i + 3);
                        return false;
                    }

					oTabFile.GetBoolean(i, "IsBuff", false, out oSkillGroupConf.m_bIsBuff);
					oTabFile.GetUInt16(i, "ShowID", 0, out oSkillGroupConf.m_wShowID);

				    string strStrengthenID;
				    oTabFile.GetUtf16StringWithoutEmpty(i, "StrengthenID", "", out strStrengthenID);
				    if (false == StringUtility.ToArray(strStrengthenID, '|', oSkillGroupConf.m_oStrengthenID))
				    {
					    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Column name 'StrengthenID' is error in Row {0}!", i + 3);
					    return false;
				    }

				    m_oMapCfg[oSkillGroupConf.m_wGroupID] = oSkillGroupConf;
                }
                else
                {
                    // Continuation rows add no data; they only carry the current group id forward.
                    key = wForeignKey;
                }
                oSkillGroupConf = _GetSkillGroupConf(key);
                // Tracks the group id of the latest entry so the next row can tell whether it
                // continues that group.
                wForeignKey = oSkillGroupConf.m_wGroupID;
            }
            m_bRealLoad = true;
        }
		return true;
	}

	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		// Without an immediate load, nothing is read until a getter needs the data.
		if (bRealLoad)
		{
			return RealLoad();
		}

		return true;
	}

	public bool CreateOctetsFile()
	{
		// Binary output can only be produced from a tab-file source.
		if (!m_bIsTabFile) return false;
		if (!m_bRealLoad)
		{
			if (!RealLoad()) return false;
		}

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			FileStream swFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			swFile.Write(os.Data(), 0, (int)os.Size());
			swFile.Flush();
			swFile.Close();
		}
		else
		{
			SkillGroupTableAbstract oAbstract = new SkillGroupTableAbstract();

			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			FileStream swFile = null;

			// Each record's offset is measured from the start of the record data, not from the
			// start of the file.
			foreach (var it in m_oMapCfg)
			{
				TableAbstractOffsetInfo dataOffset = new TableAbstractOffsetInfo();
				dataOffset.m_dwOffset = os.Size();

				os.Marshal(it.Key);
				os.Marshal(it.Value);

				dataOffset.m_dwSize = os.Size() - dataOffset.m_dwOffset;
				oAbstract.m_oMapKey2OffsetInfo[it.Key] = dataOffset;
			}

			{
				COctetsStream oss = new COctetsStream();

				// Two uint placeholders, later patched by Set: the abstract segment's size and the
				// data's start offset.
				uint FAKE = 0;
				oss.Marshal(FAKE);

				uint iBeginPos = oss.Size();
				oss.Marshal(FAKE);

				foreach (var it in oAbstract.m_oMapKey2OffsetInfo)
				{
					oss.Marshal(it.Key);
					oss.Marshal(it.Value.m_dwOffset);
					oss.Marshal(it.Value.m_dwSize);
				}

				// The first field gets the length of everything after it, and the second gets the
				// full header length. If the header is 44 bytes, they hold 40 and 44, and a record
				// at offset 10 sits at file position 54.
				oss.Set((uint)(iBeginPos - 4), (uint)(oss.Size() - iBeginPos));
				oss.Set((uint)iBeginPos, (uint)oss.Size());
				// Record data is appended after the header, matching what _RealLoadTableAbstract
				// and _ReadLoadByKey expect.
				oss.PushBack(os.Data(), os.Size());

				swFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				swFile.Write(oss.Data(), 0, (int)oss.Size());
				swFile.Flush();
				swFile.Close();
			}
		}

		return true;
	}
	public SkillGroupConf GetSkillGroupConf(UInt16 key)
	{
		SkillGroupConf oCfgVal = null;
		// A cached entry is returned without touching the file.
		if (m_oMapCfg.TryGetValue(key, out oCfgVal) && oCfgVal != null) return oCfgVal;
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad()) return null;
			}
		}
		else
		{
			// In binary mode with an abstract, a key missing from the index returns null without
			// reading any record.
			if (!_LoadTableAbstract()) return null;
			TableAbstractOffsetInfo dataOffset = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out dataOffset)) return null;
			_ReadLoadByKey(m_strRealFileName, key);
		}

		oCfgVal = null;
		// Null if the key is missing or the load failed.
		m_oMapCfg.TryGetValue(key, out oCfgVal);
		return oCfgVal;
	}

	/// <summary>
	/// Checks only the cache and never triggers a load; _RealLoad uses it to detect duplicate keys
	/// while parsing.
	/// </summary>
	private SkillGroupConf _GetSkillGroupConf(UInt16 key)
	{
		SkillGroupConf oSkillGroupConf = null;
		if (false == m_oMapCfg.TryGetValue(key, out oSkillGroupConf))
		{
			return null;
		}
		return oSkillGroupConf;
	}

	public SortedDictionary<UInt16, SkillGroupConf> GetAllSkillGroupConf()
	{
		if (!m_bRealLoad)
		{
			// The caller gets the live cache, not a copy.
			if (!RealLoad()) return null;
		}
		return m_oMapCfg;
	}

	public uint GetCount()
	{
        if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad()) return 0;
			}
			return (uint)m_oMapCfg.Count;
		}
		// With an abstract, the count comes from the index, so no records need to be read.
		if (!_LoadTableAbstract()) return 0;
		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}

	public string GetFileName()
	{
		return m_strFileName;
	}

	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
	{
		if (m_oTableAbstract == null) return false;
		// Already-cached keys skip the file read.
		if (m_oMapCfg.ContainsKey(oKey)) return true;
		TableAbstractOffsetInfo dataOffset = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out dataOffset)) return false;
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(dataOffset.m_dwSize);
			// The record is read from the data start plus its index offset, using the stream left
			// open by _RealLoadTableAbstract.
			if ((long)dataOffset.m_dwSize != m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + dataOffset.m_dwOffset), os.Data(), 0, (int)dataOffset.m_dwSize))
			{
				CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			SkillGroupConf oCfgVal = new SkillGroupConf();
			// oKey is overwritten with the key stored in the record, and that stored key is the
			// one the entry is cached under.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfgVal);
			m_oMapCfg.Add(oKey, oCfgVal);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null) return true;
		if (!HasTableAbstract) return false;
		if (m_bIsTabFile) return false;
		if (strFilePath == "") return false;
		try
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null)
			{
				return false;
			}

			uint dwBeginOffset = 0;
			SkillGroupTableAbstract oAbstract = new SkillGroupTableAbstract();

			os.Clear();
			os.Resize(4);
			// The first 4 bytes give the size of the abstract segment that follows them.
			if (4 != m_pFileReader.ReadFile(m_oFileStream, (int)(dwBeginOffset), os.Data(), 0, 4))
			{
				CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint iSizeOfAbstractSegment = 0;
			os.UnMarshal(ref iSizeOfAbstractSegment);

			os.Clear();
			os.Resize(iSizeOfAbstractSegment);
			if ((long)iSizeOfAbstractSegment != m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginOffset + 4, os.Data(), 0, (int)iSizeOfAbstractSegment))
			{
				CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}

			// The segment starts with the data start offset, followed by key, offset and size
			// triples until the segment ends.
			os.UnMarshal(ref oAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				UInt16 key = 0;
				TableAbstractOffsetInfo dataOffset = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref dataOffset.m_dwOffset);
				os.UnMarshal(ref dataOffset.m_dwSize);
				oAbstract.m_oMapKey2OffsetInfo.Add(key, dataOffset);
			}

			// Assigned only after the whole index is parsed, so a failed read leaves the abstract
			// null and a later call tries again.
			m_oTableAbstract = oAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	public void UnInit()
	{
		if (m_oFileStream != null)
		{
			// Nulling the field keeps a second UnInit from closing the stream again.
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	public class SkillGroupTableAbstract
	{
		/// <summary>
		/// Absolute file position where the record data begins; the offsets in the map are relative
		/// to it.
		/// </summary>
		public uint m_dwBeginDataOffset;
		public SortedDictionary<UInt16, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt16, TableAbstractOffsetInfo>();
	}
}
