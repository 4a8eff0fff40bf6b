/*
 * Holds boss configuration records keyed by a 16-bit boss ID, filled from a tab-separated text
 * table or from a binary octets file. Load records the source and the reader and can defer
 * reading, and the getters call RealLoad on demand. When the static HasTableAbstract flag is set,
 * the binary form starts with an index of key, offset and size entries, so GetZhengBaBossCfg reads
 * only the record asked for, from a file stream kept open until UnInit. CreateOctetsFile turns a
 * loaded text table into either binary form. Reads and writes reuse the table manager's shared
 * stream buffer, clearing it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using OBBENOR;

public class ZhengBaBossTable
{
	/// <summary>
	/// Builds the fallback name by inserting an underscore and the manager's suffix before the
	/// extension, or before a double extension ending in bytes. With suffix en, boss.txt gives
	/// boss_en.txt, boss.txt.bytes gives boss_en.txt.bytes, and boss gives boss_en.
	/// </summary>
	private string _GetSuffixedFileName()
	{
		string strSuffixedName = "";
		int iDotPos = m_strFileName.LastIndexOf('.');
		if (iDotPos >= 0)
		{
			if (m_strFileName.Substring(iDotPos + 1) == "bytes")
			{
				int iPrevDotPos = m_strFileName.Substring(0, iDotPos).LastIndexOf('.');
				if (iPrevDotPos >= 0)
					iDotPos = iPrevDotPos;
			}
			strSuffixedName = m_strFileName.Substring(0, iDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iDotPos);
		}
		else
		{
			strSuffixedName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		return strSuffixedName;
	}

	/// <summary>
	/// Tries the given name first, then the suffixed one, and stores whichever worked in
	/// m_strRealFileName.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strSuffixedName = _GetSuffixedFileName();
		if (_RealLoadTableAbstract(strSuffixedName))
		{
			m_strRealFileName = strSuffixedName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Uses the same fallback as _LoadTableAbstract, but for a full load. The name that worked also
	/// names the output of CreateOctetsFile.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strSuffixedName = _GetSuffixedFileName();
		if (_RealLoad(strSuffixedName))
		{
			m_strRealFileName = strSuffixedName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// With an index, Total counts every key in the file and Loaded counts only the records read so
	/// far. Nothing is written while the index has not been read.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (HasTableAbstract)
		{
			if (m_oTableAbstract == null)
				return;

			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
			return;
		}

		sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
	}

	public bool _RealLoad(string strFileName)
	{
		// Once a load has succeeded, later calls return at once, so the fallback in RealLoad never
		// loads twice.
		if (m_bRealLoad)
			return true;

		if (strFileName == "")
			return false;

		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)  
			{
				COctetsStream os = m_oTableMgr.os;
				os.Clear();

				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
					return false;

				try
				{
					os.UnMarshal(this.m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				 try
				 {

					 // Reads the index header. This also opens m_oFileStream and gives the offset
					 // where record data begins.
					 if (!this._RealLoadTableAbstract(strFileName))
						 return false;

					 COctetsStream os = m_oTableMgr.os;
					 os.Clear();

					 // The data section runs from that offset to the end of the file. For example,
					 // a 1000-byte file with data starting at 40 yields 960 bytes to read.
					 uint uiFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

					 os.Clear();
					 os.Resize(uiFileSize);

					 if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)uiFileSize) != uiFileSize)
					 {
						 CLogProcessor.Instance().LOG_CRI("ZhengBaBossTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						 return false;
					 }

                      // Records are key-then-config pairs placed back to back. When a key repeats,
                      // the first copy is kept.
                      while (!os.eos())
                      {
                        ushort key1 = 0;
                        ZhengBaBossCfg cfg = new ZhengBaBossCfg();
                        os.UnMarshal(ref key1);
                        os.UnMarshal(cfg);
                        if (!m_oMapCfg.ContainsKey(key1))
                        {
                        m_oMapCfg.Add(key1, cfg);
                        }
                      }

				 }
				 catch (System.Exception)
				 {
					CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				 }
			}

			// Closes the stream opened by _RealLoadTableAbstract, if any, because the full load
			// has already read every record.
			if( m_oFileStream != null )
				m_oFileStream.Close();

			m_bRealLoad = true;
			return true;
		}

		string buffer = m_pFileReader.ReadFile(strFileName);
		if (buffer == null || buffer.Equals(string.Empty))
			return false;

		TxtTabFile oTab = new TxtTabFile(false);
		if (!oTab.LoadContent(buffer))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		UInt16 curkey = 0;
		for (int i = 0; i < oTab.GetRowCount(); ++i)
		{
			string strValue;
			oTab.GetUtf16StringWithoutEmpty(i, "BossID", "", out strValue);

			UInt16 lineFirstField = 0;
			oTab.GetUInt16(i, "BossID", 0, out lineFirstField);

			// An empty BossID in the first row means the table has no records, and this counts as
			// a successful load.
			if (strValue == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			ZhengBaBossCfg node = null;
			// A row starts a new record when it names a BossID different from the current one. Row
			// 0 always starts one, which matters when its key is 0 and so equals the initial
			// curkey. Other rows only continue the current record: with BossID cells 3, blank, 3,
			// 7, rows 0 to 2 form record 3 and row 3 starts record 7. Only the first row of a
			// record supplies LifeCoef.
			if ((strValue != "" && curkey != lineFirstField) || i == 0)
			{
				if (_GetZhengBaBossCfg(lineFirstField) != null)
				{
					// A key seen again after a different record in between fails the whole load.
					// For example, BossID cells 3, 7, 3 fail on the third row. The logged line is
					// the row index plus 3.
					CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, lineFirstField);
					return false;
				}
				node = new ZhengBaBossCfg();
				node.m_wBossID = lineFirstField;
                oTab.GetUInt16(i, "LifeCoef", 0, out node.m_wLifeCoef);
				m_oMapCfg[node.m_wBossID] = node;
			}
            else
            {
                lineFirstField = curkey;
            }


			// Looks the node up again so that continuation rows also keep curkey. The key is
			// always in the map here, because it was added on this row or an earlier one.
			node = _GetZhengBaBossCfg(lineFirstField);
			curkey = node.m_wBossID;
		}

		m_bRealLoad = true;
		return true;
	}

	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		// When bRealLoad is false nothing is read here, and the getters load on first use.
		if (bRealLoad && !RealLoad())
			return false;

		return true;
	}

	public bool CreateOctetsFile()
	{
		// Only text tables are converted, so a table that was read from binary returns false.
		if (!m_bIsTabFile)
			return false;

		if (!m_bRealLoad && !RealLoad())
			return false;

		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;
			os.Clear();

			os.Marshal(m_oMapCfg);

			// The output name is the name that actually loaded plus .bytes, so boss.txt becomes
			// boss.txt.bytes.
			FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			stream.Write(os.Data(), 0, (int)os.Size());
			stream.Flush();
			stream.Close();
		}
		else
		{
			ZhengBaBossTableAbstract oTableAbstract = new ZhengBaBossTableAbstract();

			COctetsStream osdata = m_oTableMgr.os;
			osdata.Clear();

			FileStream datastream = null;

            // Entries are written in ascending key order, each as the key followed by the config.
            // Each offset is relative to the start of the data section.
            foreach (var item in m_oMapCfg)
            {
                TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

				oOffsetInfo.m_dwOffset = osdata.Size();
				osdata.Marshal (item.Key);
				osdata.Marshal(item.Value);
				oOffsetInfo.m_dwSize = osdata.Size() - oOffsetInfo.m_dwOffset;

				oTableAbstract.m_oMapKey2OffsetInfo[item.Key] = oOffsetInfo;
            }

			{
				COctetsStream osoffset = new COctetsStream();

				{
					// The header holds a uint with the length of the rest of the header, a uint
					// with the data start, then one key, offset and size entry per record. Both
					// uints are written as zero first and patched once the entries are known.
					uint dw = 0;
					osoffset.Marshal(dw);

					{
						uint tag = osoffset.Size();

						osoffset.Marshal (dw);

						foreach (var item in oTableAbstract.m_oMapKey2OffsetInfo)
						{
							osoffset.Marshal(item.Key);
							osoffset.Marshal(item.Value.m_dwOffset);
							osoffset.Marshal(item.Value.m_dwSize);
						}

						// tag is the position of the second uint, so the first uint receives the
						// byte count after itself and the second receives the full header size,
						// which is where data begins once osdata is appended. For example, with
						// tag 4 and a header ending at byte 108, they store 104 and 108.
						osoffset.Set(tag - 4, osoffset.Size() - tag);
						osoffset.Set(tag, osoffset.Size());
					}

					osoffset.PushBack (osdata.Data(), osdata.Size());

					datastream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
					datastream.Write(osoffset.Data(), 0, (int)osoffset.Size());
					datastream.Flush();
					datastream.Close();
				}
			}
		}

		return true;
	}

	public ZhengBaBossCfg GetZhengBaBossCfg(ushort key)
	{
		ZhengBaBossCfg node = null;

		// A null map entry is treated as missing and loaded again.
		if (m_oMapCfg.TryGetValue(key, out node) && null != node)
			return node;

		// Indexed binary tables read only this key's record, while other tables load every record
		// once.
		if (HasTableAbstract && !m_bIsTabFile)
		{
			if (!_LoadTableAbstract())
				return null;

			TableAbstractOffsetInfo oOffsetInfo = null;
			// A key that is absent from the index returns null without reading the file.
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
				return null;

			_ReadLoadByKey(m_strRealFileName, key);
		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
				return null;
		}

		node = null;
		m_oMapCfg.TryGetValue(key, out node);

		return node;
	}

	private ZhengBaBossCfg _GetZhengBaBossCfg(ushort key)
	{
		ZhengBaBossCfg node = null;
		if (!m_oMapCfg.TryGetValue(key, out node))
			return null;

		return node;
	}

	public SortedDictionary<ushort, ZhengBaBossCfg> GetAllZhengBaBossCfg()
	{
		if (!m_bRealLoad && !RealLoad())
			return null;

		return this.m_oMapCfg;
	}

	public uint GetCount()
	{
		if (HasTableAbstract && !m_bIsTabFile)
		{
			if (!_LoadTableAbstract())
				return 0;

			// Counts index entries, so no record needs to be read.
			return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
				return 0;

			return (uint)m_oMapCfg.Count;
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

	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (this.m_oTableAbstract == null)
			return false;

		// Keys that are already loaded skip the file read.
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

			// The record sits at the data start plus its stored offset, and exactly its stored
			// size is read.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oOffsetInfo.m_dwOffset), os.Data(), 0, (int)oOffsetInfo.m_dwSize) != oOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}


            ZhengBaBossCfg tmp_ZhengBaBossCfg = new ZhengBaBossCfg();
			// Each stored record repeats its key ahead of the config, so the key must be read back
			// first.
			os.UnMarshal(ref oKey);
            os.UnMarshal(tmp_ZhengBaBossCfg);

			m_oMapCfg.Add(oKey, tmp_ZhengBaBossCfg);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}

		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (this.m_oTableAbstract != null)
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

			// The stream stays in m_oFileStream for later per-key reads. It is closed by UnInit or
			// after a full load.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if( m_oFileStream == null)
				return false;

			uint uiFileBegin = 0;
			ZhengBaBossTableAbstract oTableAbstract = new ZhengBaBossTableAbstract();

			os.Clear();
			os.Resize(4);
			// The first uint gives the length of the rest of the header, which is then read in one
			// go from offset 4.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)uiFileBegin, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}

			uint uiFileSize = 0;
			os.UnMarshal(ref uiFileSize);


			os.Clear();
			os.Resize(uiFileSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)uiFileBegin + 4, os.Data(), 0, (int)uiFileSize) != uiFileSize)
			{
				CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			// The header continues with the data start, followed by key, offset and size entries
			// until the buffer ends.
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			while (!os.eos())
			{
				ushort key = 0;
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();

				os.UnMarshal(ref key);
				os.UnMarshal(ref oOffsetInfo.m_dwOffset);
				os.UnMarshal(ref oOffsetInfo.m_dwSize);

				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
			}

			// The index is assigned only after the whole header has parsed, so a failed parse
			// leaves it null and a later call tries again.
			m_oTableAbstract = oTableAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		return true;
	}

	public void UnInit()
	{
		if( m_oFileStream != null )
		{
			m_pFileReader.CloseFile( m_oFileStream );
			m_oFileStream = null;
		}
	}

	public ZhengBaBossTableAbstract TableAbstract
	{
		get
		{
			return this.m_oTableAbstract;
		}
	}
				
	/// <summary>
	/// Because the flag is static, it switches every instance to the indexed binary format at once.
	/// </summary>
	public static bool HasTableAbstract = false;

	public class ZhengBaBossTableAbstract
	{
		public uint m_dwBeginDataOffset;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}


	private SortedDictionary<UInt16, ZhengBaBossCfg> m_oMapCfg = new SortedDictionary<UInt16, ZhengBaBossCfg>();

	private CTableMgr m_oTableMgr;
	private string m_strFileName;		/*用户提供文件路径*/
	private string m_strRealFileName;	/*真正加载文件路径*/
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Kept open by _RealLoadTableAbstract so that single records can be read later by offset.
	/// </summary>
	private System.IO.FileStream m_oFileStream;	//索引类型才用；非索引类型请勿使用

	private ZhengBaBossTableAbstract m_oTableAbstract;
}
