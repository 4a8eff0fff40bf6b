/*
 * Performs the full load of the table from either a tab-separated text file or a binary file,
 * filling the shared cache. RealLoad tries the configured name first and then a variant carrying
 * the manager's file name suffix, and it remembers whichever name succeeded as the real file name.
 * _RealLoad chooses the parser: a whole-map binary read, an indexed binary read through the table
 * index, or row-by-row text parsing in which rows are grouped by match type.
 */
using System;
using OBBENOR;

public partial class EliteMatchDamageReward
{
    /// <summary>
    /// Loading data file(This is dynamic load)
    /// </summary>
    /// <returns>Loading success or failure</returns>
	public  bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = "";
		// The suffix goes before the last extension, or before the extension ahead of a final
		// .bytes: with suffix x, t.txt becomes t_x.txt, t.txt.bytes becomes t_x.txt.bytes, and t
		// becomes t_x.
		Int32 i = m_strFileName.LastIndexOf('.');
		if (i >= 0)
		{
			if (m_strFileName.Substring(i + 1) == "bytes")
			{
				Int32 j = m_strFileName.Substring(0, i).LastIndexOf('.');
				if (j >= 0)
				{
					i = j;
				}
			}
			strFileName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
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
	
	public bool _RealLoad(string strFileName)
	{
		// A full load runs once; later calls report success without reading the file again.
		if (m_bRealLoad)
		{
			return true;//already loaded
		}
		
		if (strFileName == "")
		{
			return false;
		}
		
		if (!m_bIsTabFile)
		{
			if (!HasTableAbstract)
			{
				// The manager's stream is a shared scratch buffer, so it is cleared before each
				// use.
				COctetsStream os = m_oTableMgr.os;
				os.Clear();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					return false;
				}

                try
                {
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                try
                {
                    // Loads the index and opens m_oFileStream, which the record read below depends
                    // on.
                    if (!_RealLoadTableAbstract(strFileName))
                        return false;

                    COctetsStream os = m_oTableMgr.os;
                    os.Clear();
					// Records run from the data begin offset to the end of the file; a short read
					// fails the load.
					UInt32 dwDataSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
                    os.Clear();
                    os.Resize(dwDataSize);
					if (m_pFileReader.ReadFile(m_oFileStream, (Int32)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (Int32)dwDataSize) != dwDataSize)
                    {
                        CLogProcessor.Instance().LOG_CRI("EliteMatchDamageRewardRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    while (!os.eos())
                    {
                        {
                            EEliteMatchType Key = EEliteMatchType.Group1;
						EliteMatchRankReward Value = new EliteMatchRankReward();
                            os.UnMarshal(ref Key);
						os.UnMarshal(Value);
						// A key already cached by a single-record read keeps its existing object,
						// and when the file repeats a key the first copy wins.
						if (!m_oMapCfg.ContainsKey(Key))
						{
							m_oMapCfg.Add(Key, Value);
						}
					}
				}
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
			// The stream is closed once all records are in memory.
			if (m_oFileStream != null)
			{
				m_oFileStream.Close();
			}
			
			m_bRealLoad = true;
			return true;
		}
		else
		{
			string strContent = m_pFileReader.ReadFile(strFileName);
			// An empty or missing file counts as a failed load.
			if (strContent == null || strContent.Equals(string.Empty))
			{
				return false;
			}
			TxtTabFile oTxtTabFile = new TxtTabFile(false);
			if (!oTxtTabFile.LoadContent(strContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			
			// Tracks the match type of the group that the previous row belonged to.
			EEliteMatchType key = EEliteMatchType.Group1;
			for (int i = 0; i < oTxtTabFile.GetRowCount(); i++ )
			{
                string strTempEnable;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, @"MatchType", "", out strTempEnable);
				EEliteMatchType MatchType = EEliteMatchType.Group1;
                if (strTempEnable != "")
                {
                    try
                    {
                        // A value that does not parse as a match type leaves MatchType at Group1
                        // and raises no error.
                        MatchType = (EEliteMatchType)Enum.Parse(typeof(EEliteMatchType), strTempEnable);
                    }
                    catch (Exception)
                    {
                    }
                }
				
				// A blank type on the first row means the table has no data, so it loads as empty.
				if (strTempEnable == "" && i == 0)//End of file
				{
					m_bRealLoad = true;
					return true;
				}
				
				EliteMatchRankReward value = null;
				// A row starts a new group when it names a type different from the previous row's
				// type, or when it is the first row; a blank or repeated type continues the
				// previous group. For example, rows (A, rank 1, drop 10), (blank, rank 2, drop
				// 20), (B, rank 1, drop 30) give A ranks 1 and 2 and give B rank 1. A type that
				// reappears after another group fails the load.
				if ((strTempEnable != "" && key != MatchType) || i == 0)
				{
					if (_GetEliteMatchRankReward(MatchType) != null)
					{
					// The reported line number is the row index plus three.
					CLogProcessor.Instance().LOG_CRI("EliteMatchDamageReward::Load, Error in line {0}, Key '{1}' already exists!", i + 3, MatchType);
					return false;
				}
					
					value = new EliteMatchRankReward();
					value.m_eMatchType = MatchType;
					oTxtTabFile.GetUtf16String(i, @"MailTitle", "", out value.m_strMailTitle);
					oTxtTabFile.GetUtf16String(i, @"MailTemplate", "", out value.m_strMailTemplate);
					oTxtTabFile.GetUtf16String(i, @"MailSender", "", out value.m_strMailSender);
					m_oMapCfg[value.m_eMatchType] = value;
				}
				else
				{
					MatchType = key;
				}
				
				value = _GetEliteMatchRankReward(MatchType);
				
				bool bCheckTag_Rank = false;
				UInt32 RankRankTag = default(UInt32);
				String MultiKeyCheckOfRank;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, @"Rank", "", out MultiKeyCheckOfRank);
				bCheckTag_Rank = MultiKeyCheckOfRank != "";
				// A row with a blank Rank adds no reward; a repeated rank within a group
				// overwrites the earlier drop ID.
				if (bCheckTag_Rank)
				{
					oTxtTabFile.GetUInt32(i, @"Rank", (UInt32)(0), out RankRankTag);
					UInt32 cfgCell_DropID = (UInt32)(0);
					oTxtTabFile.GetUInt32(i, @"DropID", (UInt32)(0), out cfgCell_DropID);
					value.m_oRewards[RankRankTag] = cfgCell_DropID;
				}
				
				// Carries this row's group forward to the next row.
				key = value.m_eMatchType;
			}
		}
		m_bRealLoad = true;
		return true;
	}
}
