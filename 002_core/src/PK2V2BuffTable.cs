/*
 * Loads a table of buff configuration records keyed by a 16-bit ID and caches them in a sorted
 * map, either by parsing a tab-separated text table or by reading a binary file. When the static
 * HasTableAbstract flag is set and the table is binary, a header mapping each key to an offset and
 * size is read first, and records are then fetched one at a time on demand; otherwise the whole
 * file is loaded at once. Load only stores the manager, reader and name, and the getters load
 * lazily. If the configured name fails, a name with the manager's suffix inserted before the
 * extension is tried, and whichever name worked is kept as the real file name. CreateOctetsFile
 * turns a loaded text table into the binary layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using OBBENOR;

public class PK2V2BuffTable
{
	/// <summary>
	/// Supplies the shared octets stream `os` and the file-name suffix; every load and write step
	/// clears and reuses that one stream, so these steps must not interleave.
	/// </summary>
	private CTableMgr m_oTableMgr;

	/// <summary>
	/// Cache of loaded records; being sorted, the write path emits keys in ascending order.
	/// </summary>
	private SortedDictionary<ushort, PK2V2BuffIDCfg> m_oMapCfg = new SortedDictionary<ushort, PK2V2BuffIDCfg>();

	private string m_strFileName;

	private string m_strRealFileName;

	/// <summary>
	/// Set only when a full load finishes; per-key reads never set it.
	/// </summary>
	private bool m_bRealLoad;

	private bool m_bIsTabFile;

	private IFileReader m_pFileReader;

	/// <summary>
	/// Kept open between per-key reads in header mode; closed after a full load or released by
	/// UnInit.
	/// </summary>
	private FileStream m_oFileStream;

	private PK2V2BuffTable.PK2V2BuffTableAbstract m_oTableAbstract;

	/// <summary>
	/// Static, so it switches every instance between the whole-map binary layout and the
	/// header-plus-records layout.
	/// </summary>
	public static bool HasTableAbstract;

	public bool HasRealLoad
	{
		get
		{
			return this.m_bRealLoad;
		}
	}

	public PK2V2BuffTable.PK2V2BuffTableAbstract TableAbstract
	{
		get
		{
			return this.m_oTableAbstract;
		}
	}

	/// <summary>
	/// Tries the header under the configured name, then under a suffixed name. Example with suffix
	/// "x": "buff.txt.bytes" gives "buff_x.txt.bytes" because a trailing "bytes" extension moves
	/// the insert point to the previous dot, and "buff" with no dot gives "buff_x".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		bool loaded = this._RealLoadTableAbstract(this.m_strFileName);
		bool result = loaded;
		if (loaded)
		{
			this.m_strRealFileName = this.m_strFileName;
		}
		else
		{
			string suffixedFileName = "";
			int dotIndex = this.m_strFileName.LastIndexOf('.');
			if (dotIndex < 0)
			{
				suffixedFileName = string.Concat(this.m_strFileName, "_", this.m_oTableMgr.m_strTableFileNameSuffix);
			}
			else
			{
				if (this.m_strFileName.Substring(dotIndex + 1) == "bytes")
				{
					int prevDotIndex = this.m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
					if (prevDotIndex >= 0)
					{
						dotIndex = prevDotIndex;
					}
				}
				suffixedFileName = string.Concat(this.m_strFileName.Substring(0, dotIndex), "_", this.m_oTableMgr.m_strTableFileNameSuffix, this.m_strFileName.Substring(dotIndex));
			}
			if (!this._RealLoadTableAbstract(suffixedFileName))
			{
				result = false;
			}
			else
			{
				this.m_strRealFileName = suffixedFileName;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Full load; returns true at once when already done and false for an empty name, so a second
	/// call never re-reads the file.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (this.m_bRealLoad)
		{
			return true;
		}
		if (strFileName == "")
		{
			return false;
		}
		if (this.m_bIsTabFile)
		{
			string content = this.m_pFileReader.ReadFile(strFileName);
			if (content == null || content.Equals(string.Empty))
			{
				return false;
			}
			TxtTabFile txtTabFile = new TxtTabFile(false);
			if (!txtTabFile.LoadContent(content))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[] { strFileName });
				return false;
			}
			// lastKeyID starts at 0, so the row == 0 test below is what forces the first row to
			// create a record even when its key is 0.
			ushort lastKeyID = 0;
			int row = 0;
			while (row < txtTabFile.GetRowCount())
			{
				string keyText = null;
				txtTabFile.GetUtf16StringWithoutEmpty(row, "KeyID", "", out keyText);
				ushort keyID = 0;
				txtTabFile.GetUInt16(row, "KeyID", (ushort)0, out keyID);
				// An empty KeyID on the first row means an empty table: it is marked loaded and
				// returns true.
				if (keyText != "" || row != 0)
				{
					PK2V2BuffIDCfg pK2V2BuffIDCfg = null;
					// A row starts a new record only when its KeyID is non-empty and differs from
					// the previous row's; other rows are continuation rows that reuse the previous
					// key and add nothing. A key that reappears after a different key is rejected
					// as a duplicate.
					if (keyText != "" && lastKeyID != keyID || row == 0)
					{
						if (this._GetPK2V2BuffIDCfg(keyID) != null)
						{
							// Errors are logged as row + 3; any failure returns false with earlier
							// records left in the map and the loaded flag unset.
							CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::Load, Error in line {0}, Key '{1}' already exists!", new object[] { (row + 3), keyID });
							return false;
						}
						pK2V2BuffIDCfg = new PK2V2BuffIDCfg()
						{
							m_wKeyID = keyID
						};
						string buffIDsText = null;
						txtTabFile.GetUtf16StringWithoutEmpty(row, "BuffIDs", "", out buffIDsText);
						// BuffIDs is a '|'-separated list parsed into the record's ID list; a
						// parse failure aborts the whole load.
						if (!StringUtility.ToArray(buffIDsText, '|', pK2V2BuffIDCfg.m_oBuffIDs))
						{
							CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::Load, Column name 'BuffIDs' is error in Row {0}!", new object[] { (row + 3) });
							return false;
						}
						txtTabFile.GetUInt16(row, "BuffType", (ushort)0, out pK2V2BuffIDCfg.m_wBuffType);
						txtTabFile.GetUInt16(row, "BuffGroup", (ushort)0, out pK2V2BuffIDCfg.m_wBuffGroup);
						txtTabFile.GetUInt32(row, "BuffWeight", 0, out pK2V2BuffIDCfg.m_dwBuffWeight);
						this.m_oMapCfg[pK2V2BuffIDCfg.m_wKeyID] = pK2V2BuffIDCfg;
					}
					else
					{
						keyID = lastKeyID;
					}
					pK2V2BuffIDCfg = this._GetPK2V2BuffIDCfg(keyID);
					lastKeyID = pK2V2BuffIDCfg.m_wKeyID;
				}
				else
				{
					this.m_bRealLoad = true;
					return true;
				}
				row++;
			}
			this.m_bRealLoad = true;
			return true;
		}
		// Without a header, the whole sorted map is stored as one marshalled object and read in a
		// single call.
		if (!PK2V2BuffTable.HasTableAbstract)
		{
			COctetsStream oSBuff = this.m_oTableMgr.os;
			oSBuff.Clear();
			if (!this.m_pFileReader.ReadOctetsFile(strFileName, oSBuff))
			{
				return false;
			}
			try
			{
				oSBuff.UnMarshal(this.m_oMapCfg);
			}
			catch (System.Exception)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::Load, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
				return false;
			}
		}
		else
		{
			try
			{
				if (!this._RealLoadTableAbstract(strFileName))
				{
					return false;
				}
				COctetsStream cOctetsStream = this.m_oTableMgr.os;
				cOctetsStream.Clear();
				// Records fill the file from the header's begin offset to the end. Example: a
				// 1000-byte file with begin offset 120 reads 880 bytes starting at byte 120.
				uint dataLength = (uint)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
				cOctetsStream.Clear();
				cOctetsStream.Resize(dataLength);
				if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)this.m_oTableAbstract.m_dwBeginDataOffset, cOctetsStream.Data(), 0, (int)dataLength) != (long)dataLength)
				{
					CLogProcessor.Instance().LOG_CRI("PK2V2BuffTableRoleTable::_RealLoad, Load file '{0}' fail", new object[] { strFileName });
					return false;
				}
				// Records are key/config pairs read until the stream ends; keys already cached by
				// per-key reads are kept rather than replaced.
				while (!cOctetsStream.eos())
				{
					ushort key = 0;
					PK2V2BuffIDCfg buffIDCfg = new PK2V2BuffIDCfg();
					((IOctetsStream)cOctetsStream).UnMarshal(ref key);
					((IOctetsStream)cOctetsStream).UnMarshal((CData)buffIDCfg);
					if (!this.m_oMapCfg.ContainsKey(key))
					{
						this.m_oMapCfg.Add(key, buffIDCfg);
					}
				}
			}
			catch (System.Exception)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
				return false;
			}
		}
		// In header mode every key is cached after this point, so _ReadLoadByKey returns before it
		// touches the closed stream.
		if (this.m_oFileStream != null)
		{
			this.m_oFileStream.Close();
		}
		this.m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Reads a single record on demand and returns false when no header is loaded or the key is not
	/// in it. Example: begin offset 120, record offset 40 and size 18 read bytes 160 to 177. Those
	/// bytes hold the key first, which is unmarshalled over oKey before the config.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, ushort oKey)
	{
		if (this.m_oTableAbstract == null)
		{
			return false;
		}
		if (this.m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo offsetInfo = null;
		if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo))
		{
			return false;
		}
		try
		{
			COctetsStream cOctetsStream = this.m_oTableMgr.os;
			cOctetsStream.Clear();
			cOctetsStream.Resize(offsetInfo.m_dwSize);
			if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset), cOctetsStream.Data(), 0, (int)offsetInfo.m_dwSize) != (long)offsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::_ReadLoadByKey, Load file '{0}' fail", new object[] { strFilePath });
				return false;
			}
			PK2V2BuffIDCfg pK2V2BuffIDCfg = new PK2V2BuffIDCfg();
			((IOctetsStream)cOctetsStream).UnMarshal(ref oKey);
			((IOctetsStream)cOctetsStream).UnMarshal((CData)pK2V2BuffIDCfg);
			this.m_oMapCfg.Add(oKey, pK2V2BuffIDCfg);
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", new object[] { strFilePath, oKey });
			return false;
		}
		return true;
	}

	/// <summary>
	/// Header layout: a 4-byte length L at byte 0, then L bytes holding the begin data offset
	/// followed by key, offset and size triples until the body ends. Binary files only, and only
	/// when the static flag is set. An already loaded header is reused.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (this.m_oTableAbstract != null)
		{
			return true;
		}
		if (!PK2V2BuffTable.HasTableAbstract)
		{
			return false;
		}
		if (this.m_bIsTabFile)
		{
			return false;
		}
		if (strFilePath == "")
		{
			return false;
		}
		try
		{
			COctetsStream cOctetsStream = this.m_oTableMgr.os;
			cOctetsStream.Clear();
			// The opened stream is kept in the field so later per-key reads can seek into it.
			this.m_oFileStream = this.m_pFileReader.OpenFile(strFilePath);
			if (this.m_oFileStream == null)
			{
				return false;
			}
			uint headerOffset = 0;
			PK2V2BuffTable.PK2V2BuffTableAbstract pK2V2BuffTableAbstract = new PK2V2BuffTable.PK2V2BuffTableAbstract();
			cOctetsStream.Clear();
			cOctetsStream.Resize((uint)4);
			if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)headerOffset, cOctetsStream.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::_LoadTableAbstract4, Load file '{0}' fail", new object[] { strFilePath });
				return false;
			}
			uint abstractSize = 0;
			((IOctetsStream)cOctetsStream).UnMarshal(ref abstractSize);
			cOctetsStream.Clear();
			cOctetsStream.Resize(abstractSize);
			if (this.m_pFileReader.ReadFile(this.m_oFileStream, (int)headerOffset + 4, cOctetsStream.Data(), 0, (int)abstractSize) != (long)abstractSize)
			{
				CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::_LoadTableAbstract5, Load file '{0}' fail", new object[] { strFilePath });
				return false;
			}
			((IOctetsStream)cOctetsStream).UnMarshal(ref pK2V2BuffTableAbstract.m_dwBeginDataOffset);
			while (!cOctetsStream.eos())
			{
				ushort key = 0;
				TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				((IOctetsStream)cOctetsStream).UnMarshal(ref key);
				((IOctetsStream)cOctetsStream).UnMarshal(ref tableAbstractOffsetInfo.m_dwOffset);
				((IOctetsStream)cOctetsStream).UnMarshal(ref tableAbstractOffsetInfo.m_dwSize);
				pK2V2BuffTableAbstract.m_oMapKey2OffsetInfo.Add(key, tableAbstractOffsetInfo);
			}
			this.m_oTableAbstract = pK2V2BuffTableAbstract;
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("PK2V2BuffTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", new object[] { strFilePath });
			return false;
		}
		return true;
	}

	/// <summary>
	/// Works only for text tables and loads them first if needed; the output is the real file name
	/// plus ".bytes", in the layout the active flag selects.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!this.m_bIsTabFile)
		{
			return false;
		}
		if (!this.m_bRealLoad && !this.RealLoad())
		{
			return false;
		}
		if (!PK2V2BuffTable.HasTableAbstract)
		{
			COctetsStream cOctetsStream = this.m_oTableMgr.os;
			cOctetsStream.Clear();
			cOctetsStream.Marshal(this.m_oMapCfg);
			FileStream fileStream = new FileStream(string.Concat(this.m_strRealFileName, ".bytes"), FileMode.Create, FileAccess.Write);
			fileStream.Write(cOctetsStream.Data(), 0, (int)cOctetsStream.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		else
		{
			PK2V2BuffTable.PK2V2BuffTableAbstract pK2V2BuffTableAbstract = new PK2V2BuffTable.PK2V2BuffTableAbstract();
			COctetsStream dataStream = this.m_oTableMgr.os;
			dataStream.Clear();
			FileStream abstractFileStream = null;
			// Each record's offset is the data size before it is marshalled and its size is the
			// growth, so offsets are relative to the start of the data block.
			foreach (KeyValuePair<ushort, PK2V2BuffIDCfg> pair in this.m_oMapCfg)
			{
				TableAbstractOffsetInfo tableAbstractOffsetInfo = new TableAbstractOffsetInfo()
				{
					m_dwOffset = dataStream.Size()
				};
				((IOctetsStream)dataStream).Marshal(pair.Key);
				((IOctetsStream)dataStream).Marshal((CData)pair.Value);
				tableAbstractOffsetInfo.m_dwSize = dataStream.Size() - tableAbstractOffsetInfo.m_dwOffset;
				pK2V2BuffTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = tableAbstractOffsetInfo;
			}
			// Two uint slots are reserved up front because the header length and the data start
			// are known only after all triples are written.
			COctetsStream abstractStream = new COctetsStream();
			uint placeholder = 0;
			((IOctetsStream)abstractStream).Marshal(placeholder);
			uint sizePos = abstractStream.Size();
			((IOctetsStream)abstractStream).Marshal(placeholder);
			foreach (KeyValuePair<ushort, TableAbstractOffsetInfo> keyValuePair in pK2V2BuffTableAbstract.m_oMapKey2OffsetInfo)
			{
				((IOctetsStream)abstractStream).Marshal(keyValuePair.Key);
				((IOctetsStream)abstractStream).Marshal(keyValuePair.Value.m_dwOffset);
				((IOctetsStream)abstractStream).Marshal(keyValuePair.Value.m_dwSize);
			}
			// The first slot gets the body length after the length field and the second gets the
			// full header size, which is where data begins. Example: if the header ends at byte
			// 108, the slots hold 104 and 108, and the reader reads 104 bytes from byte 4, then
			// seeks records from 108.
			abstractStream.Set(sizePos - 4, abstractStream.Size() - sizePos);
			abstractStream.Set(sizePos, abstractStream.Size());
			abstractStream.PushBack(dataStream.Data(), dataStream.Size());
			abstractFileStream = new FileStream(string.Concat(this.m_strRealFileName, ".bytes"), FileMode.Create, FileAccess.Write);
			abstractFileStream.Write(abstractStream.Data(), 0, (int)abstractStream.Size());
			abstractFileStream.Flush();
			abstractFileStream.Close();
		}
		return true;
	}

	public string GetFileName()
	{
		return this.m_strFileName;
	}

	/// <summary>
	/// Answers from the cache first. Otherwise a text table or one without a header is fully
	/// loaded, and a binary table with a header loads the header and then reads just this key. The
	/// result of the per-key read is ignored; the final lookup decides, giving null for unknown
	/// keys.
	/// </summary>
	public PK2V2BuffIDCfg GetPK2V2BuffIDCfg(ushort key)
	{
		PK2V2BuffIDCfg pK2V2BuffIDCfg = null;
		if (this.m_oMapCfg.TryGetValue(key, out pK2V2BuffIDCfg) && pK2V2BuffIDCfg != null)
		{
			return pK2V2BuffIDCfg;
		}
		if (!PK2V2BuffTable.HasTableAbstract || this.m_bIsTabFile)
		{
			if (!this.m_bRealLoad && !this.RealLoad())
			{
				return null;
			}
		}
		else
		{
			if (!this._LoadTableAbstract())
			{
				return null;
			}
			TableAbstractOffsetInfo tableAbstractOffsetInfo = null;
			if (!this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out tableAbstractOffsetInfo))
			{
				return null;
			}
			this._ReadLoadByKey(this.m_strRealFileName, key);
		}
		pK2V2BuffIDCfg = null;
		this.m_oMapCfg.TryGetValue(key, out pK2V2BuffIDCfg);
		return pK2V2BuffIDCfg;
	}

	private PK2V2BuffIDCfg _GetPK2V2BuffIDCfg(ushort key)
	{
		PK2V2BuffIDCfg pK2V2BuffIDCfg;
		return (this.m_oMapCfg.TryGetValue(key, out pK2V2BuffIDCfg) ? pK2V2BuffIDCfg : null);
	}

	public string GetRealFileName()
	{
		return this.m_strRealFileName;
	}

	/// <summary>
	/// Returns the live map, not a copy; in header mode RealLoad still reads every record into it.
	/// </summary>
	public SortedDictionary<ushort, PK2V2BuffIDCfg> GetAllPK2V2BuffIDCfg()
	{
		if (this.m_bRealLoad)
		{
			return this.m_oMapCfg;
		}
		if (!this.RealLoad())
		{
			return null;
		}
		return this.m_oMapCfg;
	}

	/// <summary>
	/// In header mode the count comes from the header's key list, so no records need to be read.
	/// </summary>
	public uint GetCount()
	{
		if (!PK2V2BuffTable.HasTableAbstract || this.m_bIsTabFile)
		{
			if (!this.m_bRealLoad && !this.RealLoad())
			{
				return 0;
			}
			return (uint)this.m_oMapCfg.Count;
		}
		if (!this._LoadTableAbstract())
		{
			return 0;
		}
		return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here; later getters load on first use.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		this.m_oTableMgr = oTableMgr;
		this.m_strFileName = strFileName;
		this.m_pFileReader = pFileReader;
		this.m_bIsTabFile = bIsTabFile;
		return (!bRealLoad ? true : this.RealLoad());
	}

	/// <summary>
	/// Writes nothing until a header has been read. In header mode it reports header keys as Total
	/// and cached records as Loaded, which differ while records load on demand.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (this.m_oTableAbstract == null)
		{
			return;
		}
		if (PK2V2BuffTable.HasTableAbstract)
		{
			StringBuilder stringBuilder = sb;
			string[] parts = new string[] { "FileName=", this.m_strFileName, " Total=", null, null, null, null };
			int count = this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
			parts[3] = count.ToString();
			parts[4] = " Loaded=";
			int loadedCount = this.m_oMapCfg.Count;
			parts[5] = loadedCount.ToString();
			parts[6] = "\n";
			stringBuilder.Append(string.Concat(parts));
			return;
		}
		sb.Append(string.Concat(new string[] { "FileName=", this.m_strFileName, " Loaded=", this.m_oMapCfg.Count.ToString(), "\n" }));
	}

	/// <summary>
	/// Full load with the same suffix fallback naming as _LoadTableAbstract; the name that
	/// succeeded becomes the real file name used by CreateOctetsFile and per-key reads.
	/// </summary>
	public bool RealLoad()
	{
		if (this._RealLoad(this.m_strFileName))
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}
		string suffixedFileName = "";
		int dotIndex = this.m_strFileName.LastIndexOf('.');
		if (dotIndex < 0)
		{
			suffixedFileName = string.Concat(this.m_strFileName, "_", this.m_oTableMgr.m_strTableFileNameSuffix);
		}
		else
		{
			if (this.m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				int prevDotIndex = this.m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if (prevDotIndex >= 0)
				{
					dotIndex = prevDotIndex;
				}
			}
			suffixedFileName = string.Concat(this.m_strFileName.Substring(0, dotIndex), "_", this.m_oTableMgr.m_strTableFileNameSuffix, this.m_strFileName.Substring(dotIndex));
		}
		if (!this._RealLoad(suffixedFileName))
		{
			return false;
		}
		this.m_strRealFileName = suffixedFileName;
		return true;
	}

	/// <summary>
	/// Releases the kept stream through the reader and clears the field.
	/// </summary>
	public void UnInit()
	{
		if (this.m_oFileStream != null)
		{
			this.m_pFileReader.CloseFile(this.m_oFileStream);
			this.m_oFileStream = null;
		}
	}

	/// <summary>
	/// m_dwBeginDataOffset is the absolute file position of the first record; the map's offsets are
	/// relative to it.
	/// </summary>
	public class PK2V2BuffTableAbstract
	{
		public uint m_dwBeginDataOffset;

		public SortedDictionary<ushort, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();

		public PK2V2BuffTableAbstract()
		{
		}
	}
}
