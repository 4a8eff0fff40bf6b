/*
 * Loads the elite-match flower reward table into a map from match type to rank-reward record. The
 * table can come from a tab-separated text file or from a binary file. A binary file is either
 * unmarshalled whole, or, when HasTableAbstract is set, read through an offset index so that
 * single keys can be loaded on demand. Every load first tries the configured file name and then a
 * name carrying the table manager's language suffix. All parsing shares the manager's single
 * octets stream, which is cleared before each use. CreateOctetsFile turns a loaded text table into
 * the matching ".bytes" file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using OBBENOR;


public class EliteMatchFlowerReward
{
	// [标识] [Table] EliteMatchFlowerReward
	SortedDictionary<EEliteMatchType, EliteMatchRankReward> m_oMapCfg = new SortedDictionary<EEliteMatchType, EliteMatchRankReward>();

	CTableMgr m_oTableMgr = null;
	string m_strFileName = null; 
	string m_strRealFileName = null;// 真实文件名
	/// <summary>
	/// Once set, _RealLoad returns true at once, so the whole table is read at most once per
	/// instance.
	/// </summary>
	bool m_bRealLoad = false;
	bool m_bIsTabFile = true;
	IFileReader m_pFileReader = null;

	// 大Table分割成多个小表，偏移表信息
	public class EliteMatchFlowerRewardAbstract
	{
		public uint m_dwBeginDataOffset;// 开始数据偏移
		/// <summary>
		/// Offsets are relative to the start of the data segment, not to the start of the file.
		/// </summary>
		public SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo> m_oMapKey2OffsetInfo = new SortedDictionary<EEliteMatchType, TableAbstractOffsetInfo>();
	}
	FileStream m_oFileStream = null;// 这个文件流是用来分段读的，不用的时候要清空
	EliteMatchFlowerRewardAbstract m_oTableAbstract = null;
	/// <summary>
	/// Static, so the choice between whole-file and indexed binary loading applies to every
	/// instance at once.
	/// </summary>
	public static bool HasTableAbstract = false;

	/// <summary>
	/// Reads only the offset index of an indexed binary file, trying the plain name first and then
	/// the suffixed name.
	/// </summary>
	bool _LoadTableAbstract()
	{
		// 优先直接加载
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		// 失败了再加载带语言名的表格
		string strFileName = "";
		// Example with suffix "en": "Reward.txt.bytes" gives "Reward_en.txt.bytes", "Reward.txt"
		// gives "Reward_en.txt", and "Reward" gives "Reward_en".
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			// 兼容bytes格式
			if (m_strFileName.Substring(nPos + 1) == "bytes")
			{
				// For a ".bytes" name the suffix goes before the previous extension, so the inner
				// extension stays next to the name.
				int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPos2 >= 0)
				{
					nPos = nPos2;
				}
			}
			strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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

	/// <summary>
	/// Loads the whole table with the same two-name fallback as _LoadTableAbstract and records
	/// which name succeeded.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = "";
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			// 兼容bytes格式
			if (m_strFileName.Substring(nPos + 1) == "bytes")
			{
				int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPos2 >= 0)
				{
					nPos = nPos2;
				}
			}
			strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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
	/// In indexed mode it reports how many keys the index holds next to how many are loaded, which
	/// shows how much lazy loading has happened.
	/// </summary>
	public void ProfileLoaded(StringBuilder sb)
	{
		if (m_oTableAbstract == null) { return; }
		if (HasTableAbstract)
		{
			sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count.ToString() + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
		else
		{
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count.ToString() + "\n");
		}
	}


	// 读取表格, strFileName是完整的表格文件路径
	public bool _RealLoad(string strFileName)
	{
		// A load that has already finished wins over any file name passed in.
		if (m_bRealLoad) { return true; }
		if (strFileName.Equals("")) { return false; }

		if (m_bIsTabFile)
		{
			string strContent = m_pFileReader.ReadFile(strFileName);
			if (strContent == null || strContent.Equals(string.Empty)) { return false; }
			TxtTabFile oTabFile = new TxtTabFile(false);
			if (!oTabFile.LoadContent(strContent)) { CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName); return false; }

			// Holds the match type of the previous row, so rows that leave MatchType empty can add
			// ranks to it.
			EEliteMatchType matchTypeTemp = EEliteMatchType.Group1;
			for (int r = 0; r < oTabFile.GetRowCount(); ++r)
			{
				string oStrMatchType;
				oTabFile.GetUtf16StringWithoutEmpty(r, "MatchType", "", out oStrMatchType);
				EEliteMatchType matchType = EEliteMatchType.Group1;
				// A value that does not parse is swallowed and the row keeps Group1 as its match
				// type.
				if (oStrMatchType != "")
				{
					try
					{
						matchType = (EEliteMatchType)Enum.Parse(typeof(EEliteMatchType), oStrMatchType);
					}
					catch (Exception)
					{
					}
				}
				// 比如读到空行
				if (oStrMatchType == "" && r == 0)
				{
					m_bRealLoad = true;
					return true;
				}

				EliteMatchRankReward pEliteMatchRankReward = null;
				// Row 0, or a MatchType that differs from the previous row, starts a new record,
				// and a key already in the map fails the whole load. A row that repeats the
				// previous type or leaves it empty continues the current record.
				if ((oStrMatchType != "" && matchTypeTemp != matchType) || r == 0)
				{
					// Key的类型是不是这个类
					if (_GetEliteMatchRankReward(matchType) != null) { CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::Load, Error in line {0}, Key '{1}' already exists!", r + 3, matchType); return false; }
					pEliteMatchRankReward = new EliteMatchRankReward();
					pEliteMatchRankReward.m_eMatchType = matchType;
					oTabFile.GetUtf16String(r, "MailTitle", "", out pEliteMatchRankReward.m_strMailTitle);
					oTabFile.GetUtf16String(r, "MailTemplate", "", out pEliteMatchRankReward.m_strMailTemplate);
					oTabFile.GetUtf16String(r, "MailSender", "", out pEliteMatchRankReward.m_strMailSender);
					m_oMapCfg[pEliteMatchRankReward.m_eMatchType] = pEliteMatchRankReward;
				}
				else
				{// 多行
					// Continuation row: its rewards go to the record started on an earlier row.
					matchType = matchTypeTemp;
				}

				pEliteMatchRankReward = _GetEliteMatchRankReward(matchType);

				{// 元素:Rewards
					bool bHasRank = false;
					uint uRank = 0;
					string rankTemp;
					oTabFile.GetUtf16StringWithoutEmpty(r, "Rank", "", out rankTemp);
					bHasRank = (rankTemp != "");
					// Rows without a Rank add nothing, and a repeated rank overwrites the earlier
					// DropID.
					if (bHasRank)
					{
						oTabFile.GetUInt32(r, "Rank", Convert.ToUInt32(0), out uRank);
						uint dropId = 0;
						oTabFile.GetUInt32(r, "DropID", Convert.ToUInt32(0), out dropId);
						pEliteMatchRankReward.m_oRewards[uRank] = dropId;
					}
				}
				matchTypeTemp = pEliteMatchRankReward.m_eMatchType;
			}
		}
		else
		{
			// 二进制文件
			if (!HasTableAbstract)
			{
				// 直接打开
				COctetsStream os = this.m_oTableMgr.os;
				// The manager's stream is shared, so it is cleared before this file's bytes are
				// read into it.
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os as IOctetsStream))
				{
					return false;
				}
				// 序列化整个文件
				try
				{
					// The whole file is one marshalled map, so any decoding error rejects the
					// entire table.
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// 分表打开
				try
				{
					// 结构分析
					if (!_RealLoadTableAbstract(strFileName)) { return false; }
					// 数据分析
					COctetsStream os = this.m_oTableMgr.os;
					os.Clear();
					// Everything after the index is data. For example, a 200-byte file with data
					// starting at 40 reads 160 bytes.
					uint nFileSize = (uint)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;

					os.Clear();
					os.Resize(nFileSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)nFileSize) != nFileSize)
					{
						CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
						return false;
					}
					// The data segment is a series of key/value pairs written back to back, so
					// reading goes on until the stream is used up.
					while (!os.eos())
					{
						EEliteMatchType key = EEliteMatchType.Group1;
						EliteMatchRankReward value = new EliteMatchRankReward();

						os.UnMarshal(ref key);
						os.UnMarshal(value);
						{
							// If a key is already in the map, from a lazy single-key load, the
							// existing entry is kept and the decoded one is dropped.
							if (!m_oMapCfg.ContainsKey(key))
							{
								m_oMapCfg.Add(key, value);
							}
						}
					}
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}

			if (m_oFileStream != null) { m_oFileStream.Close(); }
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the reader, file name and format. Unless bRealLoad is set, nothing is read until a
	/// getter needs data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true){
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad) { return RealLoad(); }
		return true;
	}


	// 生成二进制文件
	public bool CreateOctetsFile()
	{
		// Binary output is made only from a text source, and the full table must be loaded first.
		if (!m_bIsTabFile) { return false; }
		if (!m_bRealLoad && !RealLoad()) { return false; }
		// 不分表打开
		if (!HasTableAbstract)
		{
			// 直接生成二进制文件
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Marshal(m_oMapCfg);
			// Output goes next to whichever file name actually loaded, with ".bytes" appended.
			FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(os.Data(), 0, (int)os.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			// 分表打开
			EliteMatchFlowerRewardAbstract oTableAbstract = new EliteMatchFlowerRewardAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream oFileStream = null;

			// 数据段
			foreach (KeyValuePair<EEliteMatchType, EliteMatchRankReward> it in m_oMapCfg)
			{
				TableAbstractOffsetInfo oTableAbstractOffsetInfo = new TableAbstractOffsetInfo();
				// Each key's offset is the data stream's size before its key and value are
				// marshalled, and its size is the growth after, so a reader can seek straight to
				// one entry.
				oTableAbstractOffsetInfo.m_dwOffset = os.Size();
				os.Marshal(it.Key);
				os.Marshal(it.Value);
				oTableAbstractOffsetInfo.m_dwSize = os.Size() - oTableAbstractOffsetInfo.m_dwOffset;
				oTableAbstract.m_oMapKey2OffsetInfo[it.Key] = oTableAbstractOffsetInfo;
			}
			// 信息段
			{
				COctetsStream os3 = new COctetsStream();
				uint nKey = 0;
				// Two placeholder uints are written first and filled in once the index length is
				// known.
				os3.Marshal(nKey);
				uint nPosKeySize = os3.Size();
				os3.Marshal(nKey);

				foreach (KeyValuePair<EEliteMatchType, TableAbstractOffsetInfo> it in oTableAbstract.m_oMapKey2OffsetInfo)
				{
					os3.Marshal(it.Key);
					os3.Marshal(it.Value.m_dwOffset);
					os3.Marshal(it.Value.m_dwSize);
				}
				// Backpatch: the first uint becomes the number of header bytes after it, and the
				// second becomes the total header size, which is where the data segment starts.
				// With N entries of E bytes each, and assuming 4-byte uints as the Set offset
				// implies, these are 4+N*E and 8+N*E.
				os3.Set(nPosKeySize - 4, os3.Size() - nPosKeySize);
				os3.Set(nPosKeySize, os3.Size());

				// 数据段
				os3.PushBack(os.Data(), os.Size());
				// 写文件
				oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
				oFileStream.Write(os3.Data(), 0, (int)os3.Size());
				oFileStream.Flush();
				oFileStream.Close();
			}
		}
		return true;
	}


	// <param name="key">key</param>
	// <returns>根据key值查找到的数据对象，如果对象不存在则返回null</returns>
	public EliteMatchRankReward GetEliteMatchRankReward(EEliteMatchType key)
	{
		// Looks in the map first, then loads either the whole table or just this key, depending on
		// the mode.
		EliteMatchRankReward oObject = null;
		// 首先到已加载的map里查找
		if (m_oMapCfg.TryGetValue(key, out oObject) && oObject != null)
		{
			return oObject;
		}
		// 找不到，而且没有加载表的时候加载原表
		if (!HasTableAbstract || m_bIsTabFile)
		{
			// Text sources and whole-file binaries cannot be read per key, so a miss loads the
			// entire table.
			if (!m_bRealLoad && !RealLoad()) { return null; }
		}
		else
		{
			// 分表加载
			if (!_LoadTableAbstract()) { return null; }
			// A key missing from the index returns null without reading any data.
			TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
			if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out oTableAbstractOffsetInfo)) { return null; }
			_ReadLoadByKey(m_strRealFileName, key);
		}
		oObject = null;
		m_oMapCfg.TryGetValue(key, out oObject);
		return oObject;
	}

	// 取得表格内单条数据，只获取已经加载的
	private EliteMatchRankReward _GetEliteMatchRankReward(EEliteMatchType key)
	{
		EliteMatchRankReward oObject = null;
		if (!m_oMapCfg.TryGetValue(key, out oObject)) { return null; }
		return oObject;
	}

	// 获取全部数据
	public SortedDictionary<EEliteMatchType, EliteMatchRankReward> GetAllEliteMatchRankReward()
	{
		// 读取整表
		if (!m_bRealLoad && !RealLoad()) { return null; }
		return m_oMapCfg;
	}

	// 下列是非批量加载
	public uint GetCount()
	{
		// In indexed mode the count comes from the index alone, so no record data has to be
		// loaded.
		if (!HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad()) { return Convert.ToUInt32(0); }// 虽然加载失败了，直接返回错误值即可
			return (uint)m_oMapCfg.Count;
		}
		// 没有全部加载，返回偏移表的数量就可以了
		if (!_LoadTableAbstract()) { return Convert.ToUInt32(0); }// 虽然加载失败了，直接返回错误值即可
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
	// 下列接口不直接可见
	bool _ReadLoadByKey(string strFilePath, EEliteMatchType oKey)
	{
		// Needs the index, and the file stream opened by _RealLoadTableAbstract, to be in place
		// already.
		if (m_oTableAbstract == null) { return false; }
		if (m_oMapCfg.ContainsKey(oKey)) { return true; }
		TableAbstractOffsetInfo oTableAbstractOffsetInfo = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out oTableAbstractOffsetInfo)) { return false; }
		try
		{
			// 数据分析
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			os.Resize(oTableAbstractOffsetInfo.m_dwSize);
			// Reads exactly the entry's bytes. For example, with data starting at 40 and an entry
			// at offset 12 of size 30, it reads file bytes 52 to 81.
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + oTableAbstractOffsetInfo.m_dwOffset), os.Data(), 0, (int)oTableAbstractOffsetInfo.m_dwSize) != oTableAbstractOffsetInfo.m_dwSize)
			{
				CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
				return false;
			}
			EliteMatchRankReward value = new EliteMatchRankReward();
			// Each entry repeats its key before the value, so the key is decoded again before the
			// value.
			os.UnMarshal(ref oKey);
			os.UnMarshal(value);
			m_oMapCfg.Add(oKey, value);
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);
			return false;
		}
		return true;
	}

	bool _RealLoadTableAbstract(string strFilePath)
	{
		// The index is cached after the first success. Text files and the whole-file mode never
		// have one.
		if (m_oTableAbstract != null) { return true; }// 已经读取了
		if (!HasTableAbstract) { return false; }// 没有使用分表的模式
		if (m_bIsTabFile) { return false; }// 文本文件是不能分表的
		if (strFilePath.Equals("")) { return false; }
		try
		{
			// 打开文件流
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			// The stream stays open after this method returns, so later single-key reads can use
			// it. UnInit closes it.
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if (m_oFileStream == null) { return false; }

			uint nPos = 0;
			EliteMatchFlowerRewardAbstract pTable = new EliteMatchFlowerRewardAbstract();
			// 结构分析
			os.Clear();
			// The first 4 bytes give the length of the rest of the header.
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)nPos, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint nAllSize = 0;
			os.UnMarshal(ref nAllSize);
			os.Clear();
			os.Resize(nAllSize);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)(nPos + 4), os.Data(), 0, (int)nAllSize) != nAllSize)
			{
				CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
			// The header begins with the absolute offset of the data segment, followed by key,
			// offset and size triples until the header bytes run out.
			os.UnMarshal(ref pTable.m_dwBeginDataOffset);

			while (!os.eos())
			{
				EEliteMatchType key = EEliteMatchType.Group1;
				TableAbstractOffsetInfo value = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref value.m_dwOffset);
				os.UnMarshal(ref value.m_dwSize);
				pTable.m_oMapKey2OffsetInfo.Add(key, value);
			}
			m_oTableAbstract = pTable;
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EliteMatchFlowerReward::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Releases the stream that indexed loading keeps open. Call it once reading is finished.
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
	/// Null until an indexed binary header has been read.
	/// </summary>
	public EliteMatchFlowerRewardAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

}
// [/标识] [Table]
