/*
 * Loads a table of collateral settings keyed by role ID, either from a tab-separated text file or
 * from a binary file, and can write a loaded text table back out as binary. Load records the
 * manager, reader and file name, and either loads at once or leaves loading to the getters on
 * first need. Binary files use one of two layouts, chosen by the static HasTableAbstract: a single
 * marshalled map, or a header that indexes each key's offset and size ahead of a body of key/value
 * records, which lets GetCollateralsCfg read one record at a time. Each load path tries the given
 * file name first and then a variant carrying the manager's suffix, and remembers whichever one
 * worked. Reads and writes reuse the manager's shared octets stream, clearing it before each use.
 */
using OBBENOR;
using System;
using System.Collections.Generic;

public class CollateralsTable
{
/// <summary>
/// Records in memory, by role ID; in indexed binary mode keys are added one at a time, so the map
/// can hold only part of the table.
/// </summary>
private SortedDictionary<uint,CollateralsCfg> m_oMapCfg = new SortedDictionary<uint,CollateralsCfg>();
	/// <summary>
	/// Static, so this layout choice applies to every instance at once.
	/// </summary>
	public static bool HasTableAbstract = true;
	private CTableMgr m_oTableMgr;	//指向管理器
	private string m_strFileName;	//导表的文件名(源文件tab,可是带5级路径)
        private string m_strRealFileName;	//实际导表路径
	private bool m_bRealLoad;		//标志是否已经被实际导表
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Opened by _RealLoadTableAbstract and kept open so that later per-key reads can read into the
	/// body.
	/// </summary>
	private System.IO.FileStream m_oFileStream;		//当HasTableAbstract需要记录这个值（因为需要从2进制文件中读取数据，2进制文件依然使用流读取）
        /// <summary>
        /// Key index parsed from the binary header; null until _RealLoadTableAbstract succeeds,
        /// then reused on every later call.
        /// </summary>
        private CollateralsTableAbstract m_oTableAbstract;
	/// <summary>
	/// Reads the key index from the plain name or else the suffixed name, and stores the name that
	/// worked in m_strRealFileName so that per-key reads and CreateOctetsFile use it.
	/// </summary>
	private bool _LoadTableAbstract()
	{
            if (_RealLoadTableAbstract(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

                // The fallback name puts "_" plus the manager's suffix before the extension, and
                // treats a trailing ".bytes" together with the extension before it as one
                // extension. With suffix S, "t.tab.bytes" becomes "t_S.tab.bytes", "t.bytes"
                // becomes "t_S.bytes", and "t" becomes "t_S".
                string strFileName = "";
                int dotIndex = m_strFileName.LastIndexOf('.');
                if (dotIndex >= 0)
                {
                    //处理后缀
                    if (m_strFileName.Substring(dotIndex + 1) == "bytes")
                    {
                        //判断上级是否还有后缀并修改dotIndex;
                        int addDotIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
                        if (addDotIndex >= 0)
                        {
                            dotIndex = addDotIndex;
                        }
                    }
                    strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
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

            return false;
	}



	/////////////////////////////////////////////////////////////////////////////////////////
	//实际Load磁盘数据, HasTableAbstract为true时 相对于LoadTableAbstract而言，类似彻底加载
	public bool RealLoad() 
        {
            // Loads the whole table. Repeat calls return true at once, because _RealLoad checks
            // m_bRealLoad.
            if (_RealLoad(m_strFileName))
            {
                m_strRealFileName = m_strFileName;
                return true;
            }

            // Same suffixed fallback name as in _LoadTableAbstract.
            string strFileName = "";
            int dotIndex = m_strFileName.LastIndexOf('.');
            if (dotIndex >= 0)
            {
                //处理后缀
                if (m_strFileName.Substring(dotIndex + 1) == "bytes")
                {
                    //判断上级是否还有后缀并修改dotIndex;
                    int addDotIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
                    if (addDotIndex >= 0)
                    {
                        dotIndex = addDotIndex;
                    }
                }
                strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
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
            
            return false;
        }

		/// <summary>
		/// Appends one line of load statistics. Total is the key count from the index and Loaded is
		/// the number of records in memory, so in indexed mode a gap between them shows how many
		/// keys have not been read yet. Appends nothing until the index has been read.
		/// </summary>
		public void ProfileLoaded(System.Text.StringBuilder sb)
		{
			if(m_oTableAbstract == null)return;
			if(HasTableAbstract)
				sb.Append("FileName="+m_strFileName+" Total="+m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString()+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
			else
				sb.Append("FileName="+m_strFileName+" Loaded="+m_oMapCfg.Count.ToString()+"\n");
		}
	
		/// <summary>
		/// Loads every record from one file name. Binary files take the whole-map path or the
		/// indexed path depending on HasTableAbstract; text files are parsed row by row.
		/// </summary>
		public bool _RealLoad(String strFileName)
		{
			// The early return makes a second call do nothing, so getters can call RealLoad
			// freely.
			if(m_bRealLoad)return true;
			if(strFileName == "")return false;
			if(!m_bIsTabFile)
			{
				if(!HasTableAbstract)	//非单key导表 整个二进制文件load
				{
					// Whole-map layout: the complete file is unmarshalled straight into m_oMapCfg.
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
					catch(Exception)
					{
	
						CLogProcessor.Instance().LOG_CRI("CollateralsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
						return false;
					}
				}
				else //单Key导表 二进制文件头是单Key对应的偏移，但整个文件都Load
				{
					try
					{
						// Indexed layout: the index is read first, if it is not already loaded,
						// because it supplies the file stream and the body start; then the whole
						// body is read in one go.
						if(!_RealLoadTableAbstract(strFileName))return false;
						COctetsStream os = m_oTableMgr.os;
						os.Clear();
						// The body length is the file length minus the header length stored in the
						// index. For example, a 100-byte file with a 32-byte header gives a
						// 68-byte body.
						UInt32 dwBodyLen = (UInt32)m_oFileStream.Length-m_oTableAbstract.m_dwBeginDataOffset;
						os.Clear();
						os.Resize(dwBodyLen);
						if(m_pFileReader.ReadFile(m_oFileStream,(int)m_oTableAbstract.m_dwBeginDataOffset,os.Data(),0,(int)dwBodyLen) != (long)dwBodyLen)
						{
	
							CLogProcessor.Instance().LOG_CRI("CollateralsTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);						
							return false;
						}
						else
						{
							// The body is a run of key/value pairs, parsed until the stream ends.
							while(!os.eos())
							{
								UInt32 key = 0;
								CollateralsCfg value = new CollateralsCfg();
								os.UnMarshal(ref key);	//Marshal key是为了方便程序处理 策划isreadonly
								os.UnMarshal(value);
								// Keys already read by _ReadLoadByKey keep their existing objects
								// and are not replaced.
								if(!m_oMapCfg.ContainsKey(key)) 
									m_oMapCfg.Add(key,value);
							}
						}
					}
					catch(Exception)
					{
	
						CLogProcessor.Instance().LOG_CRI("CollateralsTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
						return false;
					}
				}
				// The stream is closed after a full load; every key is now in the map, so
				// _ReadLoadByKey returns early without reading.
				if(m_oFileStream!=null)m_oFileStream.Close();
				m_bRealLoad = true;
				return true;
			}
			String strFile = m_pFileReader.ReadFile(strFileName);
			// For text files, null or empty content counts as a failure, not as an empty table.
			if(strFile == null || strFile.Equals(String.Empty))
				return false;
			
			TxtTabFile oTxtTabFile = new TxtTabFile(false);
			if (false == oTxtTabFile.LoadContent(strFile))
			{

				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",  strFileName);
				return false;
			}
			
			// Rows for one role are grouped together. dwLastRoleID carries the current role
			// forward so that rows which only add entries can attach to it.
			UInt32 dwLastRoleID = 0;
			for (int nRow = 0; nRow < oTxtTabFile.GetRowCount(); ++nRow)
			{
				string strFirstKey;
				oTxtTabFile.GetUtf16StringWithoutEmpty(nRow, "RoleID", "", out strFirstKey);
				UInt32 dwRoleID = 0;
				oTxtTabFile.GetUInt32(nRow, "RoleID", 0, out dwRoleID);
				// Only an empty RoleID on the first row means an empty table. It returns at once
				// and ignores any later rows.
				if(strFirstKey == "" && nRow == 0)	//empty
				{
					m_bRealLoad = true;
					return true;
				}
				CollateralsCfg pCfg = null;
				// Because && binds before ||, a row starts a new role when its RoleID cell is
				// non-empty and differs from the previous row's, or when it is the first row. A
				// role ID that comes back after another role fails as a duplicate, and the logged
				// row number is nRow + 3.
				if(strFirstKey != "" && dwLastRoleID != dwRoleID || nRow==0)//新角色
				{
					if(_GetCollateralsCfg(dwRoleID) != null)
					{
						CLogProcessor.Instance().LOG_CRI("CollateralsTable::Load, Error in line {0}, Key '{1}' already exists!", nRow + 3, dwRoleID);
						return false;
					}
					pCfg = new CollateralsCfg();
					pCfg.m_dwRoleID = dwRoleID;
					m_oMapCfg[pCfg.m_dwRoleID] = pCfg;
				}
				else	//同一个角色（腾出来的位置用于填写牌子）
				{
					// A row with an empty RoleID, or one repeating the previous row's ID, adds to
					// the previous role. For example, rows (5, index 1), (empty, index 2), (7,
					// index 1) give role 5 entries 1 and 2, and role 7 entry 1.
					dwRoleID = dwLastRoleID;
				}
				pCfg = _GetCollateralsCfg(dwRoleID);
				bool bCollateralsEx;
				UInt32 dwCollateralsIndex;
				string strCollateralsIndex;
				oTxtTabFile.GetUtf16StringWithoutEmpty(nRow, "CollateralsIndex", "", out strCollateralsIndex);
				// Only rows with a non-empty CollateralsIndex add an entry. A later row with the
				// same index under the same role replaces the earlier entry.
				if((bCollateralsEx = (strCollateralsIndex != "")))
				{
					oTxtTabFile.GetUInt32(nRow, "CollateralsIndex", 0, out dwCollateralsIndex);
					//牌子
					CollateralsDataCfg pCollateralsDataCfg;
					pCollateralsDataCfg = new CollateralsDataCfg();
					oTxtTabFile.GetUtf16String(nRow, "CollateralsName", "", out pCollateralsDataCfg.m_strName);
					oTxtTabFile.GetUtf16String(nRow, "CollateralsDesc", "", out pCollateralsDataCfg.m_strDescription);
					oTxtTabFile.GetUInt32(nRow, "CollateralsCost", 0, out pCollateralsDataCfg.m_dwCost);
					oTxtTabFile.GetUInt32(nRow, "CollateralsTotalCost", 0, out pCollateralsDataCfg.m_dwTotalCost);
					oTxtTabFile.GetUInt32(nRow, "HeroLevel", 0, out pCollateralsDataCfg.m_dwHeroLevel);
					oTxtTabFile.GetUInt32(nRow, "MaxHP", 0, out pCollateralsDataCfg.m_dwMaxHP);
					oTxtTabFile.GetUInt32(nRow, "PhysicsAttack", 0, out pCollateralsDataCfg.m_dwPhysicsAttack);
					oTxtTabFile.GetUInt32(nRow, "PhysicsDefence", 0, out pCollateralsDataCfg.m_dwPhysicsDefence);
					oTxtTabFile.GetUInt32(nRow, "MagicalAttack", 0, out pCollateralsDataCfg.m_dwMagicalAttack);
					oTxtTabFile.GetUInt32(nRow, "MagicalDefence", 0, out pCollateralsDataCfg.m_dwMagicalDefence);
					oTxtTabFile.GetUInt32(nRow, "MaxHP_award", 0, out pCollateralsDataCfg.m_dwMaxHP_award);
					oTxtTabFile.GetUInt32(nRow, "PhysicsAttack_award", 0, out pCollateralsDataCfg.m_dwPhysicsAttack_award);
					oTxtTabFile.GetUInt32(nRow, "PhysicsDefence_award", 0, out pCollateralsDataCfg.m_dwPhysicsDefence_award);
					oTxtTabFile.GetUInt32(nRow, "MagicalAttack_award", 0, out pCollateralsDataCfg.m_dwMagicalAttack_award);
					oTxtTabFile.GetUInt32(nRow, "MagicalDefence_award", 0, out pCollateralsDataCfg.m_dwMagicalDefence_award);
					oTxtTabFile.GetUInt32(nRow, "MortalRate_award", 0, out pCollateralsDataCfg.m_dwMortalRate_award);
					oTxtTabFile.GetUInt32(nRow, "MortalResistRate_award", 0, out pCollateralsDataCfg.m_dwMortalResistRate_award);
					oTxtTabFile.GetUInt32(nRow, "MortalAmplify_award", 0, out pCollateralsDataCfg.m_dwMortalAmplify_award);
					oTxtTabFile.GetUInt32(nRow, "MortalReduction_award", 0, out pCollateralsDataCfg.m_dwMortalReduction_award);
					oTxtTabFile.GetUInt32(nRow, "DashRate_award", 0, out pCollateralsDataCfg.m_dwDashRate_award);
					oTxtTabFile.GetUInt32(nRow, "DashReduction_award", 0, out pCollateralsDataCfg.m_dwDashReduction_award);
					oTxtTabFile.GetUInt32(nRow, "DamageResist_award", 0, out pCollateralsDataCfg.m_dwDamageResist_award);
					oTxtTabFile.GetUInt32(nRow, "DamageStrike_award", 0, out pCollateralsDataCfg.m_dwDamageStrike_award);
					//record
					pCfg.m_oDataCfgMap[dwCollateralsIndex] = pCollateralsDataCfg;
				}
				// Remembers this row's role so that the next row can be compared with it.
				dwLastRoleID = pCfg.m_dwRoleID;
			}
			m_bRealLoad = true;
			return true;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		//下面是公共接口
		public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, Boolean bRealLoad, Boolean bIsTabFile=true)
		{
			//初始化
			m_oTableMgr = oTableMgr;
			// Load must be called before any other member, since every load path uses the manager,
			// reader and file name set here. When bRealLoad is false, nothing is read now.
			m_strFileName = strFileName;
			m_pFileReader = pFileReader;
			m_bIsTabFile = bIsTabFile;
			if(bRealLoad) return RealLoad();
			return true;
		}

		/// <summary>
		/// Converts a loaded text table into a binary file named after the real file name with
		/// ".bytes" appended, in whichever layout HasTableAbstract selects. Binary sources return
		/// false.
		/// </summary>
		public bool CreateOctetsFile()
		{
			if(!m_bIsTabFile)return false;
			if(!m_bRealLoad && !RealLoad())return false;

			if(!HasTableAbstract)
			{
				COctetsStream os  = m_oTableMgr.os;
				os.Clear();
				os.Marshal(m_oMapCfg);
				System.IO.FileStream fileStream = new System.IO.FileStream(m_strRealFileName+".bytes",System.IO.FileMode.Create,System.IO.FileAccess.Write);
				fileStream.Write(os.Data(),0,(Int32)os.Size());
				fileStream.Flush();
				fileStream.Close();
			}
			else
			{
				CollateralsTableAbstract pTableAbstarct = new CollateralsTableAbstract();
				//提前计算Offset
				COctetsStream osBody  = m_oTableMgr.os;
				osBody.Clear();
				
				System.IO.FileStream fileStream = null;
				foreach(var it in m_oMapCfg)
				{
					TableAbstractOffsetInfo tableAbstarctOffsetInfo = new TableAbstractOffsetInfo();
					tableAbstarctOffsetInfo.m_dwOffset = osBody.Size();
					osBody.Marshal(it.Key);
					osBody.Marshal(it.Value);
					tableAbstarctOffsetInfo.m_dwSize = osBody.Size()-tableAbstarctOffsetInfo.m_dwOffset;
					pTableAbstarct.m_oMapKey2OffsetInfo[it.Key]=tableAbstarctOffsetInfo;
				}
				{
					COctetsStream osHeader = new COctetsStream();
					{
						// The header holds a length field, then beginDataOffset, then one
						// key/offset/size triple per key; both leading fields are written as
						// placeholders and patched once the triples are in. With four-byte values,
						// as the 4u and the reader's four-byte read assume, two keys give a
						// 32-byte header: the first field becomes 28 (the bytes after it) and
						// beginDataOffset becomes 32, where the body starts.
						UInt32 beginDataOffset = 0;
						osHeader.Marshal(beginDataOffset);
						{
							UInt32 i_offsetCmp1 = osHeader.Size();

							osHeader.Marshal(beginDataOffset);
							// Triples come out in ascending key order, because both maps are
							// SortedDictionary.
							foreach(var it in pTableAbstarct.m_oMapKey2OffsetInfo)
							{
								osHeader.Marshal(it.Key);
								osHeader.Marshal(it.Value.m_dwOffset);
								osHeader.Marshal(it.Value.m_dwSize);
							}
							osHeader.Set(i_offsetCmp1-4u,osHeader.Size()-i_offsetCmp1);
							osHeader.Set(i_offsetCmp1,osHeader.Size());
					
							osHeader.PushBack(osBody.Data(),osBody.Size());
							fileStream = new System.IO.FileStream(m_strRealFileName+".bytes",System.IO.FileMode.Create,System.IO.FileAccess.Write);
							fileStream.Write(osHeader.Data(),0,(Int32)osHeader.Size());
							fileStream.Flush();
							fileStream.Close();
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the record for a key, or null. Text sources and the whole-map binary layout load
		/// the full table; the indexed binary layout reads the header index and then only that
		/// key's record. Absent keys never add anything to the map.
		/// </summary>
		public CollateralsCfg GetCollateralsCfg(UInt32 key)
		{
			CollateralsCfg pCfg = null;
			// A null value stored in the map is treated as missing and triggers loading.
			if(m_oMapCfg.TryGetValue(key,out pCfg) && pCfg!= null)
				return pCfg;

			if(!HasTableAbstract || m_bIsTabFile)
			{
				if(!m_bRealLoad && !RealLoad())return null;
				//!不存在不会向map放key组成的CollateralsCfg[阻止创建垃圾key]
			}
			else
			{
				if(!_LoadTableAbstract())return null;
				TableAbstractOffsetInfo pInfo = null;
				if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key,out pInfo))
				return null;
				_ReadLoadByKey(m_strRealFileName,key);
			}
			pCfg = null;
			m_oMapCfg.TryGetValue(key,out pCfg);
			return pCfg;
		}
		/// <summary>
		/// Plain lookup with no loading. _RealLoad uses it to detect duplicate roles and to fetch
		/// the role it has just created.
		/// </summary>
		private CollateralsCfg _GetCollateralsCfg(UInt32 key)
		{
			CollateralsCfg pCfg = null;
			if(!m_oMapCfg.TryGetValue(key,out pCfg))
				return null;
			return pCfg;
		}
		/// <summary>
		/// Loads the full table first, so in indexed mode this reads every record. It returns the
		/// map field itself.
		/// </summary>
		public SortedDictionary<UInt32, CollateralsCfg> GetAllCollateralsCfg()
		{
			if (!m_bRealLoad && !RealLoad())return null;
			return m_oMapCfg;
		}
		/// <summary>
		/// In indexed binary mode this counts keys in the header without loading any records;
		/// otherwise it loads everything. A failure returns 0, the same as an empty table.
		/// </summary>
		public UInt32 GetCount()
		{
			if(!HasTableAbstract || m_bIsTabFile)
			{
				if (!m_bRealLoad && !RealLoad()) return 0;
				return (UInt32)m_oMapCfg.Count;
			}
			else
			{
				if(!_LoadTableAbstract())return 0;
				return (UInt32)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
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
		/// Reads one record by reading exactly its size at beginDataOffset plus its offset, then
		/// unmarshals the stored key and the value. Returns true if the key is already loaded, and
		/// false if the index lacks the key or the read comes up short.
		/// </summary>
		private bool _ReadLoadByKey(string strFilePath,UInt32 oKey)
		{
			if(m_oTableAbstract==null)return false;
			if(m_oMapCfg.ContainsKey(oKey)) return true;
			//检测抽象表是否存在该Key
			TableAbstractOffsetInfo pInfo = null;
			if(!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey,out pInfo))
				return false;
			try
			{
				COctetsStream os =m_oTableMgr.os;
				os.Clear();
				os.Resize(pInfo.m_dwSize);
				if(m_pFileReader.ReadFile(m_oFileStream,(int)(m_oTableAbstract.m_dwBeginDataOffset+pInfo.m_dwOffset),os.Data(),0,(int)pInfo.m_dwSize) != (long)pInfo.m_dwSize)
				{
		
					CLogProcessor.Instance().LOG_CRI("CollateralsTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);		
					return false;
				}
				else
				{
					CollateralsCfg value = new CollateralsCfg();
					os.UnMarshal(ref oKey);	//Marshal key是为了方便程序处理 策划isreadonly
					os.UnMarshal(value);
					m_oMapCfg.Add(oKey,value);
				}
			}
			catch(Exception)
			{
				CLogProcessor.Instance().LOG_CRI("CollateralsTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath,oKey);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the header once. The first 4 bytes give the length of the rest of the header; that
		/// many bytes are then parsed as beginDataOffset followed by key/offset/size triples until
		/// the stream ends. It applies only to binary files in indexed mode.
		/// </summary>
		private bool _RealLoadTableAbstract(string strFilePath)
		{
			if(m_oTableAbstract!=null)return true;
			if(!HasTableAbstract)return false;
			if(m_bIsTabFile)return false;
			if(strFilePath=="")return false;
			try
			{
				COctetsStream os =m_oTableMgr.os;
				os.Clear();
				m_oFileStream = m_pFileReader.OpenFile(strFilePath);
				if(m_oFileStream==null)return false;
				UInt32 i_offsetCmp = 0;
				CollateralsTableAbstract pTableAbstract = new CollateralsTableAbstract();
				os.Clear();
				os.Resize(4);
				if(m_pFileReader.ReadFile(m_oFileStream,(int)i_offsetCmp,os.Data(),0,4) != 4)
				{
					CLogProcessor.Instance().LOG_CRI("CollateralsTable::_LoadTableAbstract4, Load file '{0}' fail",strFilePath);		
					return false;
				}
				UInt32 headerSize = 0;
				os.UnMarshal(ref headerSize);
				os.Clear();
				os.Resize(headerSize);
				if(m_pFileReader.ReadFile(m_oFileStream,(int)(i_offsetCmp+4),os.Data(),0,(int)headerSize) != (long)headerSize)
				{
					CLogProcessor.Instance().LOG_CRI("CollateralsTable::_LoadTableAbstract5, Load file '{0}' fail",strFilePath);		
					return false;
				}
				os.UnMarshal(ref pTableAbstract.m_dwBeginDataOffset);
				while(!os.eos())
				{
					UInt32 key = 0;
					TableAbstractOffsetInfo offsetInfo = new TableAbstractOffsetInfo();
					os.UnMarshal(ref key);
					os.UnMarshal(ref offsetInfo.m_dwOffset);
					os.UnMarshal(ref offsetInfo.m_dwSize);
					pTableAbstract.m_oMapKey2OffsetInfo.Add(key,offsetInfo);
				}
				// Assigned only after the whole header has parsed, so a failed attempt leaves the
				// index null and a later call tries again.
				m_oTableAbstract = pTableAbstract;
			}
			catch(Exception)
			{
				CLogProcessor.Instance().LOG_CRI("CollateralsTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Releases the file stream kept open for per-key reads.
		/// </summary>
		public void UnInit()
		{
			if(m_oFileStream!=null)
			{
				m_pFileReader.CloseFile(m_oFileStream);
				m_oFileStream = null;
			}
		}

        /// <summary>
        /// Parsed header: where the body starts, and for each key the offset of its record within
        /// the body and the record's size in bytes.
        /// </summary>
        public class CollateralsTableAbstract
        {
            public UInt32 m_dwBeginDataOffset;
            public SortedDictionary<UInt32, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<UInt32, TableAbstractOffsetInfo>();
                
        }

        /// <summary>
        /// Null until the header index has been read.
        /// </summary>
        public CollateralsTableAbstract TableAbstract
        {
            get { return m_oTableAbstract; }
        }
};
