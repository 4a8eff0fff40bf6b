/*
 * Holds a lazily loaded table that maps each elite match type to its rank reward settings, kept in
 * one sorted cache that every read path fills and reads. Load stores the reader, file name and
 * format, and can load the table at once; otherwise each getter starts the load on first use. When
 * the static HasTableAbstract is set and the source is binary, lookups first read a key index and
 * then read single records by offset. Tab-text sources are loaded whole. CreateOctetsFile writes a
 * loaded tab table out as a binary file, in either the whole-map layout or the indexed layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;
	
	public partial class EliteMatchDamageReward
	{
		private CTableMgr m_oTableMgr;
		private string m_strFileName;
		private string m_strRealFileName;
		/// <summary>
		/// Set only by _RealLoad after a full load succeeds; Load does not set it, so the bRealLoad
		/// argument only decides whether loading starts now.
		/// </summary>
		private bool m_bRealLoad;
		private bool m_bIsTabFile;
		private OBBENOR.IFileReader m_pFileReader;
		/// <summary>
		/// Opened by the index loader so later per-key reads can seek into the same file; closed
		/// after a full indexed load and by UnInit.
		/// </summary>
		private FileStream m_oFileStream;

		public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
		/// Create the binary data file
		/// </summary>
		public bool CreateOctetsFile()
		{
			// Conversion needs a text source, so a table that was read from binary returns false.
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

            // Without the index the file is the whole map marshalled in one piece, which the
            // binary branch of _RealLoad reads back with one UnMarshal.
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
                EliteMatchDamageRewardAbstract oTableAbstract = new EliteMatchDamageRewardAbstract();
                COctetsStream os = m_oTableMgr.os;
                os.Clear();
                FileStream fs = null;

                TableAbstractOffsetInfo oOffsetInfo = null;
                // Each record holds the key and then the value, and its offset is measured from
                // the start of the record block, not from the start of the file; the sorted map
                // writes the records in key order.
                foreach (KeyValuePair<EEliteMatchType, EliteMatchRankReward> kv in m_oMapCfg)
                {
                    oOffsetInfo = new TableAbstractOffsetInfo();
                    oOffsetInfo.m_dwOffset = os.Size();

                    os.Marshal(kv.Key);
                    os.Marshal(kv.Value);

                    oOffsetInfo.m_dwSize = os.Size() - oOffsetInfo.m_dwOffset;

                    oTableAbstract.m_oMapKey2OffsetInfo[kv.Key] = oOffsetInfo;
                }

                // Òý³ötableÌØÕ÷Âë
                {
                    COctetsStream os2 = new COctetsStream();
                    //Add table version
                    {
                        // Writes two placeholders: the first becomes the byte length of the index
                        // block that follows it, and the second becomes the absolute file offset
                        // where the records begin.
                        UInt32 dwTableFeatureValue = 0;
                        os2.Marshal(dwTableFeatureValue);

                        uint data_begin_offset = os2.Size();
                        os2.Marshal(dwTableFeatureValue);
                        foreach (KeyValuePair<EEliteMatchType, TableAbstractOffsetInfo> kv in oTableAbstract.m_oMapKey2OffsetInfo)
                        {
                            os2.Marshal(kv.Key);
                            os2.Marshal(kv.Value.m_dwOffset);
                            os2.Marshal(kv.Value.m_dwSize);
                        }

                        // Fills in the placeholders, assuming four-byte unsigned fields. For
                        // example, if two entries take 12 bytes each, the index ends at 32, so the
                        // first field holds 28 and the second holds 32; _RealLoadTableAbstract
                        // then reads 4 bytes, then 28 bytes, and seeks each record at 32 plus its
                        // offset.
                        os2.Set(data_begin_offset - 4, os2.Size() - data_begin_offset);
                        os2.Set(data_begin_offset, os2.Size());

                        // Record bytes follow the index directly, so the data begin offset equals
                        // the size of the header.
                        os2.PushBack(os.Data(), os.Size());

                        fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(os2.Data(), 0, (int)os2.Size());
                        fs.Flush();
                        fs.Close();
                    }
                    return true;
                }
            }

			return true;
		}
		
		public EliteMatchRankReward GetEliteMatchRankReward(EEliteMatchType key)
		{
			EliteMatchRankReward result = null;
			// A cached entry is returned without touching the file, including entries that were
			// loaded singly earlier.
			if (m_oMapCfg.TryGetValue(key, out result) && result != null)
			{
				return result;
			}

			// Text sources and unindexed binary files can only be loaded whole; indexed binary
			// files read just the one record.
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

				TableAbstractOffsetInfo oOffsetInfo = null;
				// A key that is not in the index returns null without reading any record data.
				if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oOffsetInfo))
				{
					return null;
				}
			
				// °´Ôô¼ÓÔØÖ¸¶¨key
				_ReadLoadByKey(m_strRealFileName, key);
			}

			result = null;
			// Looks the key up in the cache again; the result is null if the load failed or the
			// key is missing.
			m_oMapCfg.TryGetValue(key, out result);
			return result;
		}

		/// <summary>
		/// Plain cache lookup with no loading, used by the tab parser to spot a repeated match
		/// type.
		/// </summary>
		private EliteMatchRankReward _GetEliteMatchRankReward(EEliteMatchType key)
		{
			EliteMatchRankReward result = null;
			if (!m_oMapCfg.TryGetValue(key, out result))
			{
				return null;
			}

			return result;
		}
		
		public SortedDictionary<EEliteMatchType, EliteMatchRankReward> GetAllEliteMatchRankReward()
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return null;
				}
			}
			
			// Returns the cache itself, so changes made by callers alter what later lookups see.
			return m_oMapCfg;
		}
		
		public UInt32 GetCount()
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
                return (UInt32)m_oMapCfg.Count;
            }
            else
            {
                if (!_LoadTableAbstract())
                    return 0;
                // In indexed mode the count comes from the index, so it is known without loading
                // any record.
                return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
		
        public EliteMatchDamageRewardAbstract TableAbstract
        {
            get
            {
                return m_oTableAbstract;
            }
        }

		/// <summary>
		/// Keyed by match type in sorted order; filled whole by a full load, or one entry at a time
		/// by keyed reads.
		/// </summary>
		private SortedDictionary<EEliteMatchType, EliteMatchRankReward> m_oMapCfg = new SortedDictionary<EEliteMatchType, EliteMatchRankReward>();
	}
