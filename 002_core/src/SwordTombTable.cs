/*
 * Holds SwordTombConf records keyed by ushort ID and can load them from a tab-separated text file
 * or a binary octets file, and can also convert a loaded text table into the binary form. Load
 * only records the settings, and RealLoad reads the data at once or on first access. When the
 * static HasTableAbstract is set and the source is binary, the file begins with an index of each
 * key's offset and size. Single records are then read on demand through m_oFileStream, which stays
 * open until a full load or UnInit. Most steps reuse the manager's shared stream m_oTableMgr.os
 * and clear it first, so callers must not hold data in it across these calls.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class SwordTombTable
{
	/// <summary>
	/// Index of the split binary format: m_dwBeginDataOffset is the absolute file position where
	/// record data starts, and each map entry gives a key's offset relative to that position plus
	/// its byte length.
	/// </summary>
	public class SwordTombTableAbstract
	{
		public uint m_dwBeginDataOffset = 0u;
		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}

	private CTableMgr m_oTableMgr = null;
	private string m_strFileName = null;
	private string m_strRealFileName = null;
	/// <summary>
	/// Set only by a full load, after which _RealLoad returns at once; records read one key at a
	/// time leave it false.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile = false;
	private IFileReader m_pFileReader = null;
	private System.IO.FileStream m_oFileStream = null;
	private SwordTombTableAbstract m_oTableAbstract = null;

	#region 新的表格加载方式

		/// <summary>
		/// Static, so it switches every table instance between the plain binary format and the
		/// indexed one, for both reading and writing.
		/// </summary>
		public static bool HasTableAbstract = false;

		/// <summary>
		/// Tries the index of m_strFileName, then a suffixed name. With suffix "en",
		/// "Sword.txt.bytes" becomes "Sword_en.txt.bytes" because a trailing "bytes" extension
		/// moves the insert point back one dot, "Sword.txt" becomes "Sword_en.txt" and "Sword"
		/// becomes "Sword_en".
		/// </summary>
		private bool _LoadTableAbstract()
		{
			if (_RealLoadTableAbstract(m_strFileName))
			{
				m_strRealFileName = m_strFileName;
				return true;
			}
			else
			{
				string strFileName = "";

				int iExtPos = m_strFileName.LastIndexOf('.');
				if (iExtPos >= 0)
				{
					if (m_strFileName.Substring(iExtPos + 1) == "bytes")
					{
						int iPos = m_strFileName.Substring(0, iExtPos).LastIndexOf('.');
						if (iPos >= 0)
						{
							iExtPos = iPos;
						}
					}

					strFileName = m_strFileName.Substring(0, iExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iExtPos);
				}
				else
				{
					strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
				}

				if (_RealLoadTableAbstract(strFileName))
				{
					m_strRealFileName = strFileName;
					return true;
				}
			}

			return false;
		}

		#endregion

	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract, but loads every record; the name that
	/// worked becomes m_strRealFileName, the base name CreateOctetsFile writes to.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		else
		{
			string strFileName = "";

			int iExtPos = m_strFileName.LastIndexOf('.');
			if (iExtPos >= 0)
			{
				if (m_strFileName.Substring(iExtPos + 1) == "bytes")
				{
					int iPos = m_strFileName.Substring(0, iExtPos).LastIndexOf('.');
					if (iPos >= 0)
					{
						iExtPos = iPos;
					}
				}

				strFileName = m_strFileName.Substring(0, iExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iExtPos);
			}
			else
			{
				strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}

			if (_RealLoad(strFileName))
			{
				m_strRealFileName = strFileName;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Writes nothing until an index exists; Total is the number of keys in the index and Loaded is
	/// how many records are cached in memory.
	/// </summary>
	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		if (m_oTableAbstract == null) return;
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
	/// Chooses one of three paths: a plain binary map read in one go, the indexed binary format
	/// read whole, or a text table parsed row by row.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}


		if (strFileName == "")
			return false;

		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// In the plain binary format the whole file is one marshalled map, so a single
				// UnMarshal fills m_oMapCfg.
				COctetsStream oStream = m_oTableMgr.os;
				oStream.Clear();

				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
					return false;

				try
				{
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				#region 分表格式加载
				try
				{
					// The data section runs from m_dwBeginDataOffset to the end of the file and is
					// read in one call, then unpacked as repeated key/value pairs; keys already
					// cached by per-key reads keep their existing object.
					if (!_RealLoadTableAbstract(strFileName)) return false;

					COctetsStream oDataStream = m_oTableMgr.os;
					oDataStream.Clear();

					// Example: a 1000-byte file whose data starts at 120 gives 880 bytes to read.
					uint dwDataSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

					oDataStream.Clear();
					oDataStream.Resize(dwDataSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, oDataStream.Data(), 0, (int)dwDataSize) != dwDataSize)
					{
						CLogProcessor.Instance().LOG_CRI("SwordTombTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while (!oDataStream.eos())
					{
						ushort key = 0;
						SwordTombConf val = new SwordTombConf();
						oDataStream.UnMarshal(ref key);
						oDataStream.UnMarshal(val);

						if (!m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, val);
					}
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
				#endregion
			}

			// After a full load no per-key reads are needed, so the index file stream is closed
			// here.
			if (m_oFileStream != null) m_oFileStream.Close();
			m_bRealLoad = true;
			return true;
		}

		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty))
		{
			return false;
		}

		TxtTabFile tabFile = new TxtTabFile(false);
		if (!tabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// wLastID is the ID of the previous row; a row with an empty ID is a continuation of that
		// record and creates nothing.
		ushort wLastID = 0;
		for (int i = 0; i < tabFile.GetRowCount(); i++)
		{
			string strValue;
			tabFile.GetUtf16StringWithoutEmpty(i, "ID", "", out strValue);
			ushort wKey = 0;
			tabFile.GetUInt16(i, "ID", ((UInt16)(0)), out wKey);

			// An empty ID in the first row means the table has no data, which counts as a
			// successful, finished load.
			if ((strValue == "" && i == 0))
			{
				m_bRealLoad = true;
				return true;
			}

			SwordTombConf pCfg = null;
			// Row 0 always starts a record, even with ID 0, which equals the initial wLastID; a
			// later row with an empty ID takes the else branch, where its default key 0 is
			// replaced by wLastID.
			if ((strValue != "" && wLastID != wKey) || (i == 0))
			{
				if (_GetSwordTombConf(wKey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKey);
					return false;
				}
				pCfg = new SwordTombConf();
				pCfg.m_wID = wKey;
				tabFile.GetUInt16(i, "CycleCount", ((UInt16)(0)), out pCfg.m_wCycleCount);
				tabFile.GetUInt32(i, "NormalLibID", ((UInt32)(0)), out pCfg.m_dwNormalLibID);
				tabFile.GetUInt32(i, "CycleLibID", ((UInt32)(0)), out pCfg.m_dwCycleLibID);
				tabFile.GetUInt32(i, "CycleLibID2", ((UInt32)(0)), out pCfg.m_dwCycleLibID2);
				tabFile.GetUInt32(i, "OnceCost", ((UInt32)(0)), out pCfg.m_dwOnceCost);
				tabFile.GetUInt32(i, "TenCost", ((UInt32)(0)), out pCfg.m_dwTenCost);
				tabFile.GetUInt32(i, "FiftyCost", ((UInt32)(0)), out pCfg.m_dwFiftyCost);
				tabFile.GetUInt32(i, "FreeRefresh", ((UInt32)(0)), out pCfg.m_dwFreeRefresh);
				tabFile.GetUInt32(i, "SwordTombOnceItemID", ((UInt32)(0)), out pCfg.m_dwSwordTombOnceItemID);
				tabFile.GetUInt32(i, "DropItemID", ((UInt32)(0)), out pCfg.m_dwDropItemID);
				tabFile.GetUInt16(i, "DropItemCount", ((UInt16)(0)), out pCfg.m_wDropItemCount);
				tabFile.GetUInt16(i, "NeedVipLevel", ((UInt16)(0)), out pCfg.m_wNeedVipLevel);
				tabFile.GetUInt32(i, "ShowLibID", ((UInt32)(0)), out pCfg.m_dwShowLibID);
				m_oMapCfg[pCfg.m_wID] = pCfg;
			}
			else
			{
				wKey = wLastID;
			}
			// Looks the record up again so wLastID follows the current record for both new and
			// continuation rows.
			pCfg = _GetSwordTombConf(wKey);
			wLastID = pCfg.m_wID;
		}
		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// bIsTabFile defaults to true; with bRealLoad false nothing is read yet and loading waits for
	/// the first lookup, count or full-table request.
	/// </summary>
	public bool Load(
		CTableMgr oTableMgr,
		IFileReader pFileReader,
		string strFileName,
		bool bRealLoad,
		bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if (bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Only text tables can be converted; the output goes to m_strRealFileName + ".bytes",
	/// replacing any file there.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile) return false;
		if (!m_bRealLoad)
		if (!RealLoad()) return false;

		if (!HasTableAbstract)
		{
			COctetsStream sOctetsStream = m_oTableMgr.os;
			sOctetsStream.Clear();

			sOctetsStream.Marshal(m_oMapCfg);

			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(sOctetsStream.Data(), 0, (int)sOctetsStream.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			#region 分表格式
			// File layout: a uint giving the byte count of the header that follows, a uint with
			// the absolute start of the data, one entry per key (key, offset, size), then the
			// data. Both uints start as zero placeholders.
			SwordTombTableAbstract oAbstract = new SwordTombTableAbstract();
			COctetsStream oDataStream = m_oTableMgr.os;
			oDataStream.Clear();

			System.IO.FileStream os = null;
			foreach (var pair in m_oMapCfg)
			{
				TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the data section, and each size covers the
				// key and the value, which _ReadLoadByKey unmarshals in that order.
				oOffsetInfo.m_dwOffset = oDataStream.Size();
				oDataStream.Marshal(pair.Key);
				oDataStream.Marshal(pair.Value);
				oOffsetInfo.m_dwSize = oDataStream.Size() - oOffsetInfo.m_dwOffset;
				oAbstract.m_oMapKey2OffsetInfo[pair.Key] = oOffsetInfo;
			}

			COctetsStream oFileStream = new COctetsStream();
			uint dwZero = (uint)(0u);
			oFileStream.Marshal(dwZero);
			uint dwBeginPos = oFileStream.Size();
			oFileStream.Marshal(dwZero);
			foreach (var pair in oAbstract.m_oMapKey2OffsetInfo)
			{
				oFileStream.Marshal(pair.Key);
				oFileStream.Marshal(pair.Value.m_dwOffset);
				oFileStream.Marshal(pair.Value.m_dwSize);
			}
			// dwBeginPos is 4, so the first placeholder gets the header length after itself, which
			// matches the read in _RealLoadTableAbstract that starts at byte 4; the second gets
			// the full header size, which is where the data begins.
			oFileStream.Set(dwBeginPos - 4, (uint)(oFileStream.Size() - dwBeginPos));
			oFileStream.Set(dwBeginPos, oFileStream.Size());
			oFileStream.PushBack(oDataStream.Data(), oDataStream.Size());

			os = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			os.Write(oFileStream.Data(), 0, (int)oFileStream.Size());
			os.Flush();
			os.Close();

			#endregion
		}


		return true;
	}

		/// <summary>
		/// A cached hit returns at once. Otherwise the indexed format reads just this key's bytes,
		/// and the other formats trigger a full load. The method returns null when the key is
		/// missing or loading fails.
		/// </summary>
		public SwordTombConf GetSwordTombConf(ushort key)
		{
			SwordTombConf value = null;
			if (m_oMapCfg.TryGetValue(key, out value) && value != null)
			{
				return value;
			}
			else
			{
			#region 分表格式加载
				if (!HasTableAbstract || m_bIsTabFile)
				{
					if (!m_bRealLoad)
					if (!RealLoad()) return null;
				}
				else
				{
					if (!_LoadTableAbstract()) return null;

					TableAbstractOffsetInfo oOffsetInfo = null;
					if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
					{
						return null;
					}

					// Its result is ignored; the lookup below shows whether the record was read.
					_ReadLoadByKey(m_strRealFileName, key);
				}
			#endregion
			}

			value = null;
			m_oMapCfg.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// Looks only in memory and never triggers loading; the text parser uses it to detect
		/// duplicate IDs.
		/// </summary>
		private SwordTombConf _GetSwordTombConf(ushort key)
		{
			SwordTombConf value = null;
			if (!m_oMapCfg.TryGetValue(key, out value))
			{
				return null;
			}
			return value;
		}

		/// <summary>
		/// Returns the live map rather than a copy, so changes by callers affect the table; in
		/// indexed mode this forces a full load.
		/// </summary>
		public SortedDictionary<ushort, SwordTombConf> GetAllSwordTombConf()
		{
			if (!m_bRealLoad)
			if (!RealLoad()) return null;
			return this.m_oMapCfg;
		}

		/// <summary>
		/// In indexed mode the count comes from the index, so no records need to be read.
		/// </summary>
		public uint GetCount()
		{
			if (!HasTableAbstract || m_bIsTabFile)
			{
				if (!m_bRealLoad)
				if (!RealLoad()) return 0;
				return (uint)this.m_oMapCfg.Count;
			}
			if (!_LoadTableAbstract()) return 0;
			return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
		}

		public bool HasRealLoad
		{
			get { return this.m_bRealLoad; }
		}

		public string GetFileName()
		{
			return this.m_strFileName;
		}

		public string GetRealFileName()
		{
			return m_strRealFileName;
		}

	#region 新的表格加载方式

		/// <summary>
		/// Needs the index and the open m_oFileStream. Example: data start 120, offset 40, size 30
		/// reads bytes 160 to 189.
		/// </summary>
		private bool _ReadLoadByKey(string strFilePath, ushort oKey)
		{
			if (m_oTableAbstract == null) return false;
			if (m_oMapCfg.ContainsKey(oKey)) return true;

			TableAbstractOffsetInfo info = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out info))
			{
				return false;
			}
			try
			{
				COctetsStream sTmpStream = m_oTableMgr.os;
				sTmpStream.Clear();
				sTmpStream.Resize(info.m_dwSize);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + info.m_dwOffset), sTmpStream.Data(), 0, (int)info.m_dwSize) != info.m_dwSize)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
					return false;
				}

				SwordTombConf val = new SwordTombConf();
				// The key stored in the record overwrites oKey, and the map entry uses that stored
				// key.
				sTmpStream.UnMarshal(ref oKey);
				sTmpStream.UnMarshal(val);

				m_oMapCfg.Add(oKey, val);
			}
			catch (System.Exception)
			{
				CLogProcessor.Instance().LOG_CRI("SwordTombTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the first 4 bytes as the header length, then that many bytes: the data start
		/// followed by index entries until the stream ends. The opened stream is kept for later
		/// per-key reads, and a duplicate key in the index throws and is reported as a failure.
		/// </summary>
		private bool _RealLoadTableAbstract(string strFilePath)
		{
			if (m_oTableAbstract != null) return true;
			if (!HasTableAbstract) return false;
			if (m_bIsTabFile) return false;
			if (strFilePath == "") return false;

			try
			{
				COctetsStream sTmpStream = m_oTableMgr.os;
				sTmpStream.Clear();

				m_oFileStream = m_pFileReader.OpenFile(strFilePath);
				if (m_oFileStream == null) return false;

				uint dwBeginPos = 0u;
				SwordTombTableAbstract abstractTable = new SwordTombTableAbstract();

				sTmpStream.Clear();
				sTmpStream.Resize(4);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)dwBeginPos, sTmpStream.Data(), 0, 4) != 4)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
					return false;
				}

				uint dwInfoSize = 0u;
				sTmpStream.UnMarshal(ref dwInfoSize);

				sTmpStream.Clear();
				sTmpStream.Resize(dwInfoSize);
				if (m_pFileReader.ReadFile(m_oFileStream, (int)(dwBeginPos + 4), sTmpStream.Data(), 0, (int)dwInfoSize) != dwInfoSize)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
					return false;
				}

				sTmpStream.UnMarshal(ref abstractTable.m_dwBeginDataOffset);
				while (!sTmpStream.eos())
				{
					ushort key = 0;
					TableAbstractOffsetInfo oOffsetInfo = new TableAbstractOffsetInfo();
					sTmpStream.UnMarshal(ref key);
					sTmpStream.UnMarshal(ref oOffsetInfo.m_dwOffset);
					sTmpStream.UnMarshal(ref oOffsetInfo.m_dwSize);

					abstractTable.m_oMapKey2OffsetInfo.Add(key, oOffsetInfo);
				}

				m_oTableAbstract = abstractTable;
			}
			catch (System.Exception)
			{
				CLogProcessor.Instance().LOG_CRI("SwordTombTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Closes the stream through the reader, but m_oTableAbstract stays set, so index lookups
		/// and GetCount still work after this call.
		/// </summary>
		public void UnInit()
		{
			if (m_oFileStream != null) m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}

		#endregion

	/// <summary>
	/// Cache of loaded records; in indexed mode it may hold only the keys requested so far.
	/// </summary>
	private SortedDictionary<ushort, SwordTombConf> m_oMapCfg = new SortedDictionary<ushort, SwordTombConf>();

	/// <summary>
	/// Null until an index has been loaded.
	/// </summary>
	public SwordTombTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
}
