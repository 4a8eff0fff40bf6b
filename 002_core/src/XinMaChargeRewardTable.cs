/// <summary>
/// Holds reward rows keyed by the unsigned ChargeFen value and fills them from a tab-separated text
/// file or from a marshalled binary file, and can write the loaded rows back out as a ".bytes"
/// binary. Load only records the manager, reader and file name; RealLoad, GetXinMaChargeReward,
/// GetAllXinMaChargeReward and GetCount trigger the actual read on first use. When the static
/// HasTableAbstract flag is set and the source is binary, the file starts with an index of key to
/// offset and size, and rows are fetched one key at a time from a stream that stays open until
/// UnInit. Every read and write goes through the manager's COctetsStream, which each step clears
/// before use.
/// </summary>
public class XinMaChargeRewardTable
{
       /// <summary>
       /// Sorted by key, so CreateOctetsFile writes rows and index entries in ascending key order.
       /// </summary>
       private System.Collections.Generic.SortedDictionary<uint, XinMaChargeReward> m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, XinMaChargeReward>();
	

	/// <summary>
	/// Tries the plain name first, then a name with the manager's suffix inserted; e.g. suffix "en"
	/// turns "reward.txt" into "reward_en.txt" and "reward" into "reward_en".
	/// </summary>
	public bool RealLoad()
	{
		if(_RealLoad(this.m_strFileName))
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}

		string strTableFileNameSuffix = "";
		int nPos = this.m_strFileName.LastIndexOf('.');
		if(nPos >= 0)
		{
			string strExtName = this.m_strFileName.Substring(nPos + 1);
			if("bytes" == strExtName)
			{
				// For a ".bytes" name the suffix goes before the inner extension, so
				// "reward.txt.bytes" becomes "reward_en.txt.bytes".
				int nPos2 = this.m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if(nPos2 >= 0) nPos = nPos2;

			}
			strTableFileNameSuffix = this.m_strFileName.Substring(0,nPos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nPos);
		}
		else
		{
			strTableFileNameSuffix = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strTableFileNameSuffix))
		{
			this.m_strRealFileName = strTableFileNameSuffix;
			return true;
		}
		return false;
	}


	public void ProfileLoaded(System.Text.StringBuilder sb)
	{
		// Writes nothing until the index has been read.
		if (this.m_oTableAbstract == null) return;

		// Total is the number of indexed keys; Loaded is how many rows have been read so far.
		if(HasTableAbstract)
		{
			sb.Append("FileName="+this.m_strFileName+" Total=" + this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName="+this.m_strFileName+" Loaded=" + this.m_oMapCfg.Count.ToString() + "\n");
		}
	}


	/// <summary>
	/// Returns true at once after any successful full load, so repeated calls do not reread the
	/// file.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (this.m_bRealLoad) return true;

                    
		if(strFileName == "") return false;

		// Binary source: either the whole file unmarshals straight into the map, or in index mode
		// only the data section after the index is read.
		if(this.m_bIsTabFile == false)
		{
			if(HasTableAbstract == false)
			{
				COctetsStream os = this.m_oTableMgr.os;
				os.Clear();

				if(this.m_pFileReader.ReadOctetsFile(strFileName, os) == false)
				{
					return false;
				}

				try
				{
					os.UnMarshal(this.m_oMapCfg);
				}
				catch(System.Exception _e )
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else  // 使用 Table目录的方式
			{
				try
				{
					if(_RealLoadTableAbstract(strFileName) == false)
					{
						return false;
					}
					COctetsStream os = this.m_oTableMgr.os;
					os.Clear();

					// The data section length is the file length minus the absolute start of rows
					// stored in the index header.
					uint nSize = (uint)this.m_oFileStream.Length - this.m_oTableAbstract.m_dwBeginDataOffset;
					os.Clear();
					os.Resize(nSize);
					if(this.m_pFileReader.ReadFile(this.m_oFileStream, (int)this.m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nSize) != nSize)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}

					while(os.eos() == false)
					{
						uint nKey = 0;
						XinMaChargeReward oCfg = new XinMaChargeReward();
						os.UnMarshal(ref nKey);
						os.UnMarshal(oCfg);
						// Rows already fetched by _ReadLoadByKey are kept rather than replaced.
						if(this.m_oMapCfg.ContainsKey(nKey) == false)
						{
							this.m_oMapCfg.Add(nKey ,oCfg );
						}
					}
				}
				catch(System.Exception _e )
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}

			}

			// Closes the stream opened by _RealLoadTableAbstract once every row is in memory.
			if(this.m_oFileStream != null)
			{
				this.m_oFileStream.Close();
			}

		}
		else
		{
			// A missing or empty text file counts as a failed load.
			string strContent = this.m_pFileReader.ReadFile(strFileName);
			if (strContent == null || strContent.Equals(string.Empty))
			{
				return false;
			}
			OBBENOR.TxtTabFile txtTabFile = new OBBENOR.TxtTabFile(false);
			if(!txtTabFile.LoadContent(strContent))
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

								
			uint uLastKey = 0;

			for(int i = 0; i < txtTabFile.GetRowCount(); i ++)
			{

				//store key
				string strKeyTemp;
				// ChargeFen is the key column; an empty cell marks a row that continues the
				// previous key.
				txtTabFile.GetUtf16StringWithoutEmpty(i, "ChargeFen", "", out strKeyTemp);
				uint oKey = 0;
				txtTabFile.GetUInt32(i, "ChargeFen", 0, out oKey);
				// An empty key on the first row means the table has no data; it is marked loaded
				// with an empty map.
				if (strKeyTemp == "" && i == 0)
				{
					// the first round, really should have oKey. skip warning and loop
					this.m_bRealLoad = true;
					return true;
				}

				XinMaChargeReward oData = null;

				// A new record starts on the first row or when the key differs from the previous
				// row's key. With keys 100, "", 100 the last two rows are continuations; with 100,
				// 200, 100 the third row finds 100 already present and the load fails.
				if((strKeyTemp != "" && uLastKey != oKey) || i == 0)
				{
					oData = this._GetXinMaChargeReward(oKey);
					if((oData) != null)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, oKey);
						return false;
					}
					oData = new XinMaChargeReward();
					oData.m_dwChargeFen = oKey;

					txtTabFile.GetUInt32(i, "YuanBao", 0, out oData.m_dwYuanBao);
					txtTabFile.GetUInt32(i, "RewardYuanBao", 0, out oData.m_dwRewardYuanBao);
					txtTabFile.GetUInt32(i, "NormalRewardYuanBao", 0, out oData.m_dwNormalRewardYuanBao);

					this.m_oMapCfg[oData.m_dwChargeFen]=(oData);
				}
				else
				{
					// Continuation rows add no columns; only the first row of each key supplies
					// YuanBao and the reward values.
					oKey = uLastKey;
				}

				oData = this._GetXinMaChargeReward(oKey);
				uLastKey = oData.m_dwChargeFen;
			}
		}

		this.m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false no file is opened and loading is deferred to the first access;
	/// bIsTabFile defaults to the text format.
	/// </summary>
	public bool Load(CTableMgr oTableMgr,OBBENOR.IFileReader pFileReader,string strFileName, bool bRealLoad, bool bIsTabFile=true)
	{
		this.m_oTableMgr = oTableMgr;
		this.m_strFileName = strFileName;
		this.m_pFileReader = pFileReader;
		this.m_bIsTabFile = bIsTabFile;
		if(bRealLoad == false) return true;

		return this.RealLoad();
	}

	/// <summary>
	/// Only a text source can be converted; the output is m_strRealFileName plus ".bytes", in index
	/// layout when HasTableAbstract is set.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(this.m_bIsTabFile == false) return false;

		if(this.m_bRealLoad == false)
		{
			if(this.RealLoad() == false)
			{
				return false;
			}
		}


		if(HasTableAbstract == false)
		{
			COctetsStream os =  this.m_oTableMgr.os;
			os.Clear();
			os.Marshal(this.m_oMapCfg);
			System.IO.FileStream fs = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();
		}

		else  // 使用 Table目录的方式
		{
			XinMaChargeRewardTableAbstract oTableAbstract = new XinMaChargeRewardTableAbstract();
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();

			System.IO.FileStream fs = null;
			foreach(System.Collections.Generic.KeyValuePair<uint, XinMaChargeReward> pair in this.m_oMapCfg)
			{
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				// Offsets are relative to the start of the row data, not to the file.
				offsetInfo.m_dwOffset = os.Size();
				os.Marshal(pair.Key);
				os.Marshal(pair.Value);
				offsetInfo.m_dwSize = os.Size() - offsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[pair.Key] = offsetInfo;
			}
			// save to file

			{
				COctetsStream os2 = new COctetsStream();
				{
					// Header layout: the first uint holds the byte length of everything after it
					// up to the end of the index, the second uint holds the absolute start of the
					// rows, then key, offset and size for each entry. If the index ends at byte
					// 40, the first uint is 36, the second is 40, and rows begin at byte 40.
					uint dwDataBeginOffset = 0;
					os2.Marshal(dwDataBeginOffset);
					uint dwChangeBeginOffset = os2.Size();
					os2.Marshal(dwDataBeginOffset);
					foreach(System.Collections.Generic.KeyValuePair<uint, TableAbstractOffsetInfo> pair in oTableAbstract.m_oMapKey2OffsetInfo)
					{
						os2.Marshal(pair.Key);
						os2.Marshal(pair.Value.m_dwOffset);
						os2.Marshal(pair.Value.m_dwSize);
					}
					os2.Set(dwChangeBeginOffset - 4, os2.Size() - dwChangeBeginOffset);
					os2.Set(dwChangeBeginOffset, os2.Size());
					// Row data is appended right after the index, matching the stored begin
					// offset.
					os2.PushBack(os.Data(), (uint)os.Size());

					fs = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(os2.Data(), 0, (int)os2.Size());
					fs.Flush();
					fs.Close();
				}
			}

		}
		return true;
	}

	/// <summary>
	/// Returns a cached row first; otherwise loads the full table, or in index mode reads only this
	/// key. Returns null for an unknown key or a failed load.
	/// </summary>
	public XinMaChargeReward GetXinMaChargeReward(uint key )
	{
		XinMaChargeReward oCfg = null;
		if (this.m_oMapCfg.TryGetValue(key, out oCfg))
		{
			if (oCfg != null) // 找到了必有配置
			{
				return oCfg;
			}
		}

		// A text source always needs a full load, even when index mode is on.
		if(HasTableAbstract == false  || this.m_bIsTabFile)
		{
			if(this.m_bRealLoad == false)
			{
				if(this.RealLoad() == false)
				{
					return null;
				}
			}
		}
		else
		{
			if(this._LoadTableAbstract() == false)
			{
				return null;
			}
			TableAbstractOffsetInfo pOffsetInfo = null;
			// Keys missing from the index return null without touching the file.
			if(this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out pOffsetInfo) == false)
			{
				return null;
			}
			// The result of the single-key read is not checked; the map lookup below decides the
			// return value.
			this._ReadLoadByKey(this.m_strRealFileName, key);
		}

		oCfg = null;
		this.m_oMapCfg.TryGetValue(key, out oCfg);
		return oCfg;
	}

	/// <summary>
	/// Looks up without triggering any load; the text parser uses it for duplicate and continuation
	/// handling.
	/// </summary>
	private XinMaChargeReward _GetXinMaChargeReward(uint key )
	{
		XinMaChargeReward oCfg = null;
		if (this.m_oMapCfg.TryGetValue(key, out oCfg) == false)
		{
			return null;
		}
		return oCfg;
	}

	/// <summary>
	/// Returns the live map, not a copy; in index mode this forces a full read of every row.
	/// </summary>
	public System.Collections.Generic.SortedDictionary<uint, XinMaChargeReward> GetAllXinMaChargeReward() // foreach is not thread-safe!
	{
		if(this.m_bRealLoad == false)
		{
			if(this.RealLoad() == false)
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In index mode the count comes from the index, so no rows need to be read.
	/// </summary>
	public uint GetCount()
	{
		if(HasTableAbstract == false  || this.m_bIsTabFile)
		{
			if(this.m_bRealLoad == false)
			{
				if(this.RealLoad() == false)
				{
					return 0;
				}
			}
			return (uint)this.m_oMapCfg.Count;
		}

		if(this._LoadTableAbstract() == false)
		{
			return 0;
		}
		return (uint)this.m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	} 

	public bool HasRealLoad{get{return m_bRealLoad;}}
	public string GetFileName(){return m_strFileName;}
	public string GetRealFileName(){return m_strRealFileName;}

	/// <summary>
	/// m_dwBeginDataOffset is the absolute file position of the first row; each offset in the map
	/// is relative to it.
	/// </summary>
	public class XinMaChargeRewardTableAbstract
	{
		public uint m_dwBeginDataOffset ;
		public System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new System.Collections.Generic.SortedDictionary<uint, TableAbstractOffsetInfo>();
	}
	/// <summary>
	/// Static, so it switches every instance of this table between the plain and the indexed binary
	/// format for both reading and writing.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Reads exactly one record at begin plus offset from the stream opened by
	/// _RealLoadTableAbstract, then unmarshals its key and row.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath , uint oKey)
	{
		if(this.m_oTableAbstract == null)
		{
			return false;
		}
		if(this.m_oMapCfg.ContainsKey(oKey))
		{
			return true;
		}
		TableAbstractOffsetInfo offsetInfo = null;
		if(this.m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out offsetInfo) == false)
		{
			return false;
		}
		try
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();

			os.Resize(offsetInfo.m_dwSize);
			if(this.m_pFileReader.ReadFile(this.m_oFileStream, (int)(this.m_oTableAbstract.m_dwBeginDataOffset + offsetInfo.m_dwOffset)
				, os.Data(), 0, (int)offsetInfo.m_dwSize) != offsetInfo.m_dwSize)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			
			XinMaChargeReward oCfg = new XinMaChargeReward();
			// The key stored inside the record overwrites oKey and becomes the map key.
			os.UnMarshal(ref oKey);
			os.UnMarshal(oCfg);
			this.m_oMapCfg.Add(oKey ,oCfg );
		}
		catch(System.Exception _e )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Reads the index once; later calls return true while m_oTableAbstract is set. Requires index
	/// mode and a binary source.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(this.m_oTableAbstract != null) return true;
		if(HasTableAbstract == false) return false;
		if(this.m_bIsTabFile) return false;
		if(strFilePath == "") return false;
		try
		{
			COctetsStream os = this.m_oTableMgr.os;
			os.Clear();

			this.m_oFileStream = this.m_pFileReader.OpenFile(strFilePath);
			if(this.m_oFileStream == null)
			{
				return false;
			}
			uint pos = 0;
			XinMaChargeRewardTableAbstract oTableAbstract = new XinMaChargeRewardTableAbstract();

			os.Clear();
			os.Resize(4);
			// The first 4 bytes give the index length; that many bytes are then read starting at
			// offset 4.
			if(this.m_pFileReader.ReadFile(this.m_oFileStream, (int)pos, os.Data(), 0, 4) != 4)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint nDataOffset = 0;
			os.UnMarshal(ref nDataOffset);
			os.Clear();
			os.Resize(nDataOffset);

			if(this.m_pFileReader.ReadFile(this.m_oFileStream, (int)pos + 4, os.Data(), 0, (int)nDataOffset) != nDataOffset)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			// The remaining bytes are key, offset and size triples until the buffer ends; a
			// duplicate key makes Add throw and the catch fails the load.
			while(os.eos() == false)
			{
				uint nKey = 0;
				TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref nKey);
				os.UnMarshal(ref offsetInfo.m_dwOffset);
				os.UnMarshal(ref offsetInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(nKey , offsetInfo);
			}
			this.m_oTableAbstract = oTableAbstract;

		}
		catch(System.Exception _e )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("XinMaChargeRewardTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}
	/// <summary>
	/// Closes the stream kept open for per-key reads; GetXinMaChargeReward in index mode needs it
	/// open.
	/// </summary>
	public void UnInit()
	{
		if(this.m_oFileStream != null)
		{
			this.m_pFileReader.CloseFile(this.m_oFileStream);
			this.m_oFileStream = null;
		}
	}

	/// <summary>
	/// Applies the same suffix fallback as RealLoad to the index and records which name succeeded.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract(this.m_strFileName))
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}

		string strTableFileNameSuffix = "";
		int nPos = this.m_strFileName.LastIndexOf('.');
		if(nPos >= 0)
		{
			string strExtName = this.m_strFileName.Substring(nPos + 1);
			if("bytes" == strExtName)
			{
				int nPos2 = this.m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if(nPos2 >= 0) nPos = nPos2;

			}
			strTableFileNameSuffix = this.m_strFileName.Substring(0,nPos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nPos);
		}
		else
		{
			strTableFileNameSuffix = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(strTableFileNameSuffix))
		{
			this.m_strRealFileName = strTableFileNameSuffix;
			return true;
		}
		return false;
	}
	public XinMaChargeRewardTableAbstract TableAbstract{get{return this.m_oTableAbstract;} }


	private XinMaChargeRewardTableAbstract m_oTableAbstract;
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// The name that actually loaded; it names the ".bytes" output and the file used for per-key
	/// reads.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set only by a full load; per-key reads in index mode leave it false.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private OBBENOR.IFileReader m_pFileReader;
	private System.IO.FileStream m_oFileStream;
}
