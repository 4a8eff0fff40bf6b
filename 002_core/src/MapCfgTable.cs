/*
 * Loads map configuration records keyed by a 16-bit map ID from one of three sources: a
 * tab-separated text table, a binary file holding the full record map, or an indexed binary file
 * whose header is read first and whose records are read one key at a time. Public getters load on
 * demand, so `Load` may only store the file settings and leave reading to the first query. Every
 * read and write goes through the table manager's shared `os` stream, and each step clears it
 * first. `CreateOctetsFile` turns a loaded text table into the binary form that the readers
 * expect, chosen by the static `HasTableAbstract` flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OBBENOR;



public class MapCfgTable
{
	/// <summary>
	/// Index read from the binary header: where the record section starts and where each key's
	/// record lies inside it.
	/// </summary>
	public class MapCfgTableAbstract
	{
		/// <summary>
		/// Absolute file position of the first record byte; the offsets in the key map are relative
		/// to it, and it equals the total header size written by `CreateOctetsFile`.
		/// </summary>
		public uint								m_dwBeginDataOffset = 0;
		public SortedDictionary<ushort, TableAbstractOffsetInfo>		m_oMapKey2OffsetInfo = new SortedDictionary<ushort, TableAbstractOffsetInfo>();
	}
	private CTableMgr						m_oTableMgr = null;
	private string							m_strFileName = "";
	private string							m_strRealFileName = "";
	/// <summary>
	/// Set once every record is in `m_oMapCfg`; `_RealLoad` then returns true at once, so the full
	/// load runs at most once after it succeeds.
	/// </summary>
	private bool							m_bRealLoad = false;
	/// <summary>
	/// True means a text table parsed with `TxtTabFile`; false means a binary file whose layout
	/// depends on `HasTableAbstract`.
	/// </summary>
	private bool							m_bIsTabFile = true;
	private SortedDictionary<ushort, MapCfg>		m_oMapCfg = new SortedDictionary<ushort, MapCfg>();
	private IFileReader						m_pFileReader = null;
	/// <summary>
	/// Opened by `_RealLoadTableAbstract` and kept open so `_ReadLoadByKey` can seek into it later;
	/// `UnInit` closes it through the reader.
	/// </summary>
	private FileStream						m_oFileStream = null;
	/// <summary>
	/// Static, so it sets both the binary read layout and the written layout for every instance at
	/// once.
	/// </summary>
	public static bool						HasTableAbstract = true;
	/// <summary>
	/// Stays null until a binary header has been read; the per-key path and `ProfileLoaded` test it
	/// for that.
	/// </summary>
	private MapCfgTableAbstract					m_oTableAbstract = null;
	/// <summary>
	/// Light copies of a few fields per map; in indexed mode they come straight from the header,
	/// without any full record being read.
	/// </summary>
	private SortedDictionary<ushort, MapAbstractCfg>		m_oMapAbstractCfg = new SortedDictionary<ushort,MapAbstractCfg>();
	/// <summary>
	/// Map IDs in the order their records first appeared in the text table, which the sorted
	/// dictionaries cannot keep.
	/// </summary>
	private List<ushort>						m_oVecKeySortByLine = new List<ushort>();

	/// <summary>
	/// Reads only the binary header, first from the configured name and then from the suffixed
	/// name, and records in `m_strRealFileName` whichever one opened.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if ( _RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFilePath = "";

		// Puts the manager's suffix before the extension, or before the inner extension of a
		// `.bytes` name; with suffix "en", "map.txt.bytes" gives "map_en.txt.bytes", "map.txt"
		// gives "map_en.txt", and "map" gives "map_en".
		int lastDotIdx = m_strFileName.LastIndexOf('.');
		if ( lastDotIdx >= 0 )
		{
			if ( m_strFileName.Substring(lastDotIdx+1) == "bytes")
			{
				int subLastDotIdx = m_strFileName.Substring(0, lastDotIdx).LastIndexOf('.');
				if ( subLastDotIdx >= 0 )
				{
					lastDotIdx = subLastDotIdx;
				}
			}
			strFilePath = m_strFileName.Substring(0, lastDotIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(lastDotIdx);
		}
		else
			strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

		if ( _RealLoadTableAbstract(strFilePath))
		{
			m_strRealFileName = strFilePath;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Fully loads the table from the configured name, or from the suffixed name if that fails, and
	/// keeps the name that worked so `CreateOctetsFile` writes beside it.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
            m_strRealFileName = m_strFileName;
			return true;
		}

		string strFilePath = "";

		int lastDotIdx = m_strFileName.LastIndexOf('.');
		if ( lastDotIdx >= 0 )
		{
			if ( m_strFileName.Substring(lastDotIdx+1) == "bytes")
			{
				int subLastDotIdx = m_strFileName.Substring(0, lastDotIdx).LastIndexOf('.');
				if ( subLastDotIdx >= 0 )
				{
					lastDotIdx = subLastDotIdx;
				}
			}
            strFilePath = m_strFileName.Substring(0, lastDotIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(lastDotIdx);
		}
		else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

		if (_RealLoad(strFilePath))
		{
            m_strRealFileName = strFilePath;
			return true;
		}

		return false;
	}

	public void ProfileLoaded(StringBuilder sb)
	{
		// Appends nothing until a binary header is loaded, so text-table instances never report
		// here.
		if ( m_oTableAbstract == null)
			return;

		// Total is the number of keys in the header index, and Loaded is how many full records
		// have been read into memory so far.
		if ( HasTableAbstract)
            sb.Append("FileName=" + m_strFileName + " Total=" + m_oTableAbstract.m_oMapKey2OffsetInfo.Count + " Loaded=" + m_oMapCfg.Count + "\n");
		else
			sb.Append("FileName=" + m_strFileName + " Loaded=" + m_oMapCfg.Count + "\n");
	}

	/// <summary>
	/// Fills `m_oMapCfg`, `m_oMapAbstractCfg` and the line order from one file, picking the text,
	/// plain binary or indexed binary path from `m_bIsTabFile` and `HasTableAbstract`.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
			return true;

		if (strFileName == "")
			return false;

		if (!m_bIsTabFile)
		{
			// Plain binary layout: the line-order list followed by the whole key-to-record map, in
			// the same order `CreateOctetsFile` marshals them.
			if (!HasTableAbstract)
			{
				COctetsStream os = m_oTableMgr.os;

				os.Clear();
				if ( !m_pFileReader.ReadOctetsFile(strFileName,os))
					return false;

				try
				{
					os.UnMarshal(m_oVecKeySortByLine);
					os.UnMarshal(m_oMapCfg);
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);	
					return false;
				}

				// The plain binary file holds no abstract section, so the light copies are rebuilt
				// from the full records.
				foreach ( var cfg in m_oMapCfg)
				{
					var pMapAbstractCfg = new MapAbstractCfg();
					pMapAbstractCfg.m_wMapID = cfg.Value.m_wMapID;
					pMapAbstractCfg.m_eMapType = cfg.Value.m_eMapType;
					pMapAbstractCfg.m_strMapName = cfg.Value.m_strMapName;
					pMapAbstractCfg.m_wChapterID = cfg.Value.m_wChapterID;
					pMapAbstractCfg.m_eCampaignMissionType = cfg.Value.m_eCampaignMissionType;
					pMapAbstractCfg.m_wDifficulty = cfg.Value.m_wDifficulty;
					pMapAbstractCfg.m_wMainDropID = cfg.Value.m_wMainDropID;
					pMapAbstractCfg.m_oVecMaybeDropItemID = cfg.Value.m_oVecMaybeDropItemID;

					m_oMapAbstractCfg[cfg.Key] = pMapAbstractCfg;				
				}
			}
			else
			{
				try
				{
					// Reading the header opens `m_oFileStream` and also fills the abstract map and
					// line order, so only the record section is left to read.
					if (!_RealLoadTableAbstract(strFileName))
						return false;

					COctetsStream os = m_oTableMgr.os;

					os.Clear();
					// The record section runs from the header end to the end of the file; for
					// example, a 5000-byte file with data offset 1200 gives 3800 bytes.
					UInt32 dwSize = (UInt32)m_oFileStream.Length - m_oTableAbstract.m_dwBeginDataOffset;
		            os.Clear();
		            os.Resize(dwSize);
		            if (m_pFileReader.ReadFile(m_oFileStream, (int)m_oTableAbstract.m_dwBeginDataOffset, os.Data(), 0, (int)dwSize) != dwSize)
		            {
		                CLogProcessor.Instance().LOG_CRI("MapCfgTableRoleTable::_RealLoad, Load file '{0}' fail", strFileName);
		                return false;
		            }

					// Records are stored as key/record pairs back to back, so unmarshalling pairs
					// until the stream ends recovers them all.
					while (!os.eos())
					{
						UInt16 key = 0;
						MapCfg pCfg = new MapCfg();
                        os.UnMarshal(ref key);
						os.UnMarshal(pCfg);

						// Keys already read one at a time through `GetMapCfg` keep their existing
						// object.
						if ( !m_oMapCfg.ContainsKey(key))
							m_oMapCfg.Add(key, pCfg);
					}
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::_RealLoad, Load file '{0}' fail, UnMarshal Error", strFileName);	
					return false;
				}
			}

			// The whole table is now in memory, so the held file stream is no longer needed for
			// key reads.
			if (m_oFileStream != null)
				m_oFileStream.Close();

			m_bRealLoad = true;
			return true;
		}

		string strContent = m_pFileReader.ReadFile(strFileName);
		if ((strContent == null) || (strContent.Equals(string.Empty)))
		{
			return false;
		}
		TxtTabFile oFile = new TxtTabFile(false);
		if (!oFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		// ID of the record that the previous row created or extended; rows that do not start a new
		// map attach to it.
		UInt16 wSaveMapID = 0;
		for (int i=0; i<oFile.GetRowCount(); i++)
		{
			string strTemp = null;
			oFile.GetUtf16StringWithoutEmpty(i, "MapID", "", out strTemp);
			UInt16 wMapID = 0;
			oFile.GetUInt16(i, "MapID", 0, out wMapID);
			// An empty MapID in the first row is taken as an empty table and counts as a
			// successful load.
			if (strTemp == "" && i == 0)
			{
				m_bRealLoad = true;
				return true;
			}
			MapCfg pstCfg = null;
			// The `&&` binds first, so a row starts a new record when its MapID is present and
			// differs from the previous row's, or when it is the first row; rows with an empty or
			// repeated MapID only add a sweep reward to the previous map.
			if (strTemp != "" && wSaveMapID != wMapID || i == 0)
            {
                // Only starting rows are checked, so one map may span several rows, but the same
                // ID may not start two blocks; the logged line is the row index plus three.
                if (_GetMapCfg(wMapID) != null)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Error in line {0}, Key '{1}' already exists!", (i+3), wMapID);
					return false;
				}
				pstCfg = new MapCfg();
				pstCfg.m_wMapID = wMapID;

				string strMapType;
				// An empty MapType cell reads as the "EMT_HOME" name; a name that fails
				// `Enum.Parse` is ignored and the field keeps its default.
				oFile.GetUtf16StringWithoutEmpty(i, "MapType", "EMT_HOME", out strMapType);
				try
				{
					pstCfg.m_eMapType = (EMapType)Enum.Parse(typeof(EMapType), strMapType);
				}
				catch (Exception)
				{
				}

				oFile.GetUtf16String(i, "MapName", "", out pstCfg.m_strMapName);

				oFile.GetFloat(i, "CameraParam.X", 0.0f, out pstCfg.m_oCameraParam.m_fX);
				oFile.GetFloat(i, "CameraParam.Y", 0.0f, out pstCfg.m_oCameraParam.m_fY);
				oFile.GetFloat(i, "CameraParam.Z", 0.0f, out pstCfg.m_oCameraParam.m_fZ);
				oFile.GetFloat(i, "CameraMaxDistance", 0.0f, out pstCfg.m_fCameraMaxDistance);
				oFile.GetUtf16String(i, "CameraCutScene", "", out pstCfg.m_strCameraCutScene);
				oFile.GetFloat(i, "BornPosition.X", 0.0f, out pstCfg.m_oBornPosition.m_fX);
				oFile.GetFloat(i, "BornPosition.Y", 0.0f, out pstCfg.m_oBornPosition.m_fY);
				oFile.GetFloat(i, "BornPosition.Z", 0.0f, out pstCfg.m_oBornPosition.m_fZ);
				oFile.GetFloat(i, "BornFaceTo", 0.0f, out pstCfg.m_fBornFaceTo);
				oFile.GetFloat(i, "ArenaBornPosition.X", 0.0f, out pstCfg.m_oArenaBornPosition.m_fX);
				oFile.GetFloat(i, "ArenaBornPosition.Y", 0.0f, out pstCfg.m_oArenaBornPosition.m_fY);
				oFile.GetFloat(i, "ArenaBornPosition.Z", 0.0f, out pstCfg.m_oArenaBornPosition.m_fZ);

				oFile.GetUInt16(i, "ChapterID", 0, out pstCfg.m_wChapterID);
				oFile.GetUInt16(i, "PrerequisiteChapterID", 0, out pstCfg.m_wPrerequisiteChapterID);
				oFile.GetUInt16(i, "PrerequisiteChapterDifficulty", 0, out pstCfg.m_wPrerequisiteChapterDifficulty);
				oFile.GetUInt16(i, "PrerequisiteLevel", 0, out pstCfg.m_wPrerequisiteLevel);
				oFile.GetUtf16String(i, "MapResource", "", out pstCfg.m_strMapResource);
				oFile.GetUtf16String(i, "NpcWavePath", "", out pstCfg.m_strNpcWavePath);

				string strCampaignMissionType;

				oFile.GetUtf16StringWithoutEmpty(i, "CampaignMissionType", "ECMT_INVALID", out strCampaignMissionType);
				try
				{
					pstCfg.m_eCampaignMissionType = (ECampaignMissionType)Enum.Parse(typeof(ECampaignMissionType), strCampaignMissionType);
				}
				catch (Exception)
				{
				}
				oFile.GetUInt16(i, "Difficulty", 0, out pstCfg.m_wDifficulty);
				oFile.GetUInt16(i, "DailyLimit", 0, out pstCfg.m_wDailyLimit);
				oFile.GetUInt32(i, "EnterTiLiCost", 0, out pstCfg.m_dwEnterTiLiCost);
				oFile.GetUInt32(i, "FinishTiLiCost", 0, out pstCfg.m_dwFinishTiLiCost);
				oFile.GetUInt16(i, "FirstPassDropID", 0, out pstCfg.m_wFirstPassDropID);
				oFile.GetUInt16(i, "MainDropID", 0, out pstCfg.m_wMainDropID);
				oFile.GetUInt16(i, "MinorDropID", 0, out pstCfg.m_wMinorDropID);
				oFile.GetUInt16(i, "GuaranteeDropID", 0, out pstCfg.m_wGuaranteeDropID);
				oFile.GetUInt16(i, "ExtraMainDropID", 0, out pstCfg.m_wExtraMainDropID);
				oFile.GetUInt32(i, "HeroExp", 0, out pstCfg.m_dwHeroExp);
				oFile.GetUtf16String(i, "Desc", "", out pstCfg.m_strDesc);
				string strVecRewardStarCondition;
				oFile.GetUtf16StringWithoutEmpty(i, "VecRewardStarCondition", "", out strVecRewardStarCondition);
				// List cells hold '|'-separated values; a cell that `StringUtility.ToArray`
				// rejects fails the whole load, and `m_bRealLoad` stays false.
				if ( !StringUtility.ToArray(strVecRewardStarCondition, '|', pstCfg.m_oVecRewardStarCondition))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'VecRewardStarCondition' is error in Row {0}!", i+3);
					return false;
				}
				string strVecMaybeDropItemID;
				oFile.GetUtf16StringWithoutEmpty(i, "VecMaybeDropItemID", "", out strVecMaybeDropItemID);
				if ( !StringUtility.ToArray(strVecMaybeDropItemID, '|', pstCfg.m_oVecMaybeDropItemID))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'VecMaybeDropItemID' is error in Row {0}!", i+3);
					return false;
				}
				oFile.GetUInt32(i, "DestroyKeepTime", 0, out pstCfg.m_dwDestroyKeepTime);
				oFile.GetUInt32(i, "BossID", 0, out pstCfg.m_dwBossID);
				oFile.GetUInt16(i, "FightStartType", 0, out pstCfg.m_wFightStartType);
				oFile.GetUInt16(i, "FightStartTime", 0, out pstCfg.m_wFightStartTime);
	
				oFile.GetUtf16String(i, "BackgoundMusic", "", out pstCfg.m_strBackgoundMusic);
				oFile.GetUtf16String(i, "BossMusic", "", out pstCfg.m_strBossMusic);
				oFile.GetUInt16(i, "LoadingBGIndex", 0, out pstCfg.m_wLoadingBGIndex);
				oFile.GetUInt32(i, "KeepTime", 0, out pstCfg.m_dwKeepTime);
				oFile.GetFloat(i, "HeroFaceTo", 0.0f, out pstCfg.m_fHeroFaceTo);
				oFile.GetFloat(i, "HeroPosition1.X", 0.0f, out pstCfg.m_oHeroPosition1.m_fX);
				oFile.GetFloat(i, "HeroPosition1.Y", 0.0f, out pstCfg.m_oHeroPosition1.m_fY);
				oFile.GetFloat(i, "HeroPosition1.Z", 0.0f, out pstCfg.m_oHeroPosition1.m_fZ);
				oFile.GetFloat(i, "HeroPosition2.X", 0.0f, out pstCfg.m_oHeroPosition2.m_fX);
				oFile.GetFloat(i, "HeroPosition2.Y", 0.0f, out pstCfg.m_oHeroPosition2.m_fY);
				oFile.GetFloat(i, "HeroPosition2.Z", 0.0f, out pstCfg.m_oHeroPosition2.m_fZ);
				oFile.GetFloat(i, "HeroPosition3.X", 0.0f, out pstCfg.m_oHeroPosition3.m_fX);
				oFile.GetFloat(i, "HeroPosition3.Y", 0.0f, out pstCfg.m_oHeroPosition3.m_fY);
				oFile.GetFloat(i, "HeroPosition3.Z", 0.0f, out pstCfg.m_oHeroPosition3.m_fZ);
				oFile.GetFloat(i, "HeroPosition4.X", 0.0f, out pstCfg.m_oHeroPosition4.m_fX);
				oFile.GetFloat(i, "HeroPosition4.Y", 0.0f, out pstCfg.m_oHeroPosition4.m_fY);
				oFile.GetFloat(i, "HeroPosition4.Z", 0.0f, out pstCfg.m_oHeroPosition4.m_fZ);
				oFile.GetFloat(i, "EnemyFaceTo", 0.0f, out pstCfg.m_fEnemyFaceTo);
				oFile.GetFloat(i, "EnemyPosition1.X", 0.0f, out pstCfg.m_oEnemyPosition1.m_fX);
				oFile.GetFloat(i, "EnemyPosition1.Y", 0.0f, out pstCfg.m_oEnemyPosition1.m_fY);
				oFile.GetFloat(i, "EnemyPosition1.Z", 0.0f, out pstCfg.m_oEnemyPosition1.m_fZ);
				oFile.GetFloat(i, "EnemyPosition2.X", 0.0f, out pstCfg.m_oEnemyPosition2.m_fX);
				oFile.GetFloat(i, "EnemyPosition2.Y", 0.0f, out pstCfg.m_oEnemyPosition2.m_fY);
				oFile.GetFloat(i, "EnemyPosition2.Z", 0.0f, out pstCfg.m_oEnemyPosition2.m_fZ);
				oFile.GetFloat(i, "EnemyPosition3.X", 0.0f, out pstCfg.m_oEnemyPosition3.m_fX);
				oFile.GetFloat(i, "EnemyPosition3.Y", 0.0f, out pstCfg.m_oEnemyPosition3.m_fY);
				oFile.GetFloat(i, "EnemyPosition3.Z", 0.0f, out pstCfg.m_oEnemyPosition3.m_fZ);
				oFile.GetFloat(i, "EnemyPosition4.X", 0.0f, out pstCfg.m_oEnemyPosition4.m_fX);
				oFile.GetFloat(i, "EnemyPosition4.Y", 0.0f, out pstCfg.m_oEnemyPosition4.m_fY);
				oFile.GetFloat(i, "EnemyPosition4.Z", 0.0f, out pstCfg.m_oEnemyPosition4.m_fZ);

				oFile.GetUtf16String(i, "MissionName", "", out pstCfg.m_strMissionName);
				oFile.GetBoolean(i, "WinOnTimeout", false, out pstCfg.m_bWinOnTimeout);
				oFile.GetBoolean(i, "AllowUserChooseHero", false, out pstCfg.m_bAllowUserChooseHero);
				string strSpeicifiedHeroes;
				oFile.GetUtf16StringWithoutEmpty(i, "SpeicifiedHeroes", "", out strSpeicifiedHeroes);
				if ( !StringUtility.ToArray(strSpeicifiedHeroes, '|', pstCfg.m_oSpeicifiedHeroes))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'SpeicifiedHeroes' is error in Row {0}!", i+3);
					return false;
				}

				oFile.GetUInt32(i, "InitSP", 0, out pstCfg.m_dwInitSP);

				oFile.GetUInt16(i, "LowHpBuffID", 0, out pstCfg.m_wLowHpBuffID);
				oFile.GetUInt16(i, "LowHpBuffLevel", 0, out pstCfg.m_wLowHpBuffLevel);
				oFile.GetUInt32(i, "RecommendPower", 0, out pstCfg.m_dwRecommendPower);

				oFile.GetUInt32(i, "CoolDownTime", 0, out pstCfg.m_dwCoolDownTime);
				oFile.GetUInt32(i, "MinFightingGrade", 0, out pstCfg.m_dwMinFightingGrade);
				oFile.GetUInt32(i, "FirstRewardYuanBao", 0, out pstCfg.m_dwFirstRewardYuanBao);
				oFile.GetBoolean(i, "StarToCancelCutScene", false, out pstCfg.m_bStarToCancelCutScene);

				string strInitBuffForHero;
				oFile.GetUtf16StringWithoutEmpty(i, "InitBuffForHero", "", out strInitBuffForHero);
				if ( !StringUtility.ToArray(strInitBuffForHero, '|', pstCfg.m_oInitBuffForHero))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'InitBuffForHero' is error in Row {0}!", i+3);
					return false;
				}
				string strEnterSceneBuffForHero;
				oFile.GetUtf16StringWithoutEmpty(i, "EnterSceneBuffForHero", "", out strEnterSceneBuffForHero);
				if ( !StringUtility.ToArray(strEnterSceneBuffForHero, '|', pstCfg.m_oEnterSceneBuffForHero))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'EnterSceneBuffForHero' is error in Row {0}!", i+3);
					return false;
				}
				string strEnterSceneBuffForNPC;
				oFile.GetUtf16StringWithoutEmpty(i, "EnterSceneBuffForNPC", "", out strEnterSceneBuffForNPC);
				if ( !StringUtility.ToArray(strEnterSceneBuffForNPC, '|', pstCfg.m_oEnterSceneBuffForNPC))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'EnterSceneBuffForNPC' is error in Row {0}!", i+3);
					return false;
				}

				oFile.GetUInt32(i, "ArenaCenterNpc", 0, out pstCfg.m_dwArenaCenterNpc);
				oFile.GetFloat(i, "CenterNpcPosition.X", 0.0f, out pstCfg.m_oCenterNpcPosition.m_fX);
				oFile.GetFloat(i, "CenterNpcPosition.Y", 0.0f, out pstCfg.m_oCenterNpcPosition.m_fY);
				oFile.GetFloat(i, "CenterNpcPosition.Z", 0.0f, out pstCfg.m_oCenterNpcPosition.m_fZ);
				oFile.GetFloat(i, "CenterNpcFaceTo", 0.0f, out pstCfg.m_fCenterNpcFaceTo);

				oFile.GetUInt16(i, "RelationTaskID", 0, out pstCfg.m_wRelationTaskID);

				oFile.GetUInt16(i, "ShenLevel", 0, out pstCfg.m_wShenLevel);
				oFile.GetUInt16(i, "ShenDiaoExtraDropID", 0, out pstCfg.m_wShenDiaoExtraDropID);
				oFile.GetUInt32(i, "ShenExp", 0, out pstCfg.m_dwShenExp);
                
				m_oMapCfg[pstCfg.m_wMapID] = pstCfg;

				m_oVecKeySortByLine.Add(pstCfg.m_wMapID);
			}
			else
			{
				// Continuation row: its own MapID is ignored and the reward below goes to the
				// previous map.
				wMapID = wSaveMapID;
			}

			// For a starting row this finds the record just stored; for a continuation row it
			// finds the previous one.
			pstCfg = _GetMapCfg(wMapID);
			bool bReward = false;
			ItemChangeInfo rewardItem = new ItemChangeInfo();
			string strSaoDangRewardItemID;
			oFile.GetUtf16StringWithoutEmpty(i, "SaoDangRewardItemID", "", out strSaoDangRewardItemID);
			// The reward ID column is first read as text so that an empty cell adds no entry
			// instead of a zero-ID reward.
			bReward = (strSaoDangRewardItemID != "");
			if (bReward)
			{
				// For example, rows 101/5/2, blank/6/1 under MapID, item ID and count give map 101
				// two sweep rewards, item 5 ×2 and item 6 ×1.
				oFile.GetUInt32(i, "SaoDangRewardItemID", 0, out rewardItem.m_dwItemID);
				oFile.GetUInt16(i, "SaoDangRewardItemNum", 0, out rewardItem.m_wItemDelta);
				pstCfg.m_oVecSaoDangReward.Add(rewardItem);
			}
            wSaveMapID = pstCfg.m_wMapID;
		}


		// Builds the light copies after parsing, so they reflect records that span several rows.
		foreach (var cfg in m_oMapCfg)
		{
			var pMapAbstractCfg = new MapAbstractCfg();
			pMapAbstractCfg.m_wMapID = cfg.Value.m_wMapID;
			pMapAbstractCfg.m_eMapType = cfg.Value.m_eMapType;
			pMapAbstractCfg.m_strMapName = cfg.Value.m_strMapName;
			pMapAbstractCfg.m_wChapterID = cfg.Value.m_wChapterID;
			pMapAbstractCfg.m_eCampaignMissionType = cfg.Value.m_eCampaignMissionType;
			pMapAbstractCfg.m_wDifficulty = cfg.Value.m_wDifficulty;
			pMapAbstractCfg.m_wMainDropID = cfg.Value.m_wMainDropID;
			pMapAbstractCfg.m_oVecMaybeDropItemID = cfg.Value.m_oVecMaybeDropItemID;

			m_oMapAbstractCfg[cfg.Key] = pMapAbstractCfg;				
		}
		
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the reader, the file name and the format, and reads the file now only if `bRealLoad`
	/// asks for it; otherwise the getters load it on first use.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader,  string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad && (!RealLoad()))
			return false;

		return true;
	}

	/// <summary>
	/// Writes the loaded text table as `&lt;real file name&gt;.bytes` in the binary layout the
	/// readers expect; binary sources are refused because they are already in that form.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
			return false;

		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}

		// Plain layout: the line order then the whole map, matching the order in which `_RealLoad`
		// unmarshals them.
		if (!HasTableAbstract)
		{
			COctetsStream os = m_oTableMgr.os;

			os.Clear();
			os.Marshal(m_oVecKeySortByLine);
			os.Marshal(m_oMapCfg);
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(os.Data(), 0, (int)os.Size());
			fs.Flush();
			fs.Close();			
		}
		else
		{
			MapCfgTableAbstract oTableOffsetInfo = new MapCfgTableAbstract();
			COctetsStream os = m_oTableMgr.os;
			os.Clear();
			FileStream fs = null;
			// Marshals every key/record pair into the record section and notes where each begins
			// and how many bytes it takes; the size includes the key, because `_ReadLoadByKey`
			// unmarshals the key before the record.
			foreach( var keyValue in m_oMapCfg)
			{
				TableAbstractOffsetInfo pInfo = new TableAbstractOffsetInfo();
				pInfo.m_dwOffset = os.Size();
				os.Marshal(keyValue.Key);
				os.Marshal(keyValue.Value);
				pInfo.m_dwSize = os.Size() - pInfo.m_dwOffset;
				oTableOffsetInfo.m_oMapKey2OffsetInfo[keyValue.Key] = pInfo;
			}
			// The header is built in a second stream so that its length fields can be patched in
			// after their contents are known.
			COctetsStream all = new COctetsStream();
			UInt32 dwDummy = 0;
			all.Marshal(dwDummy);
			
			UInt32 dwPosBeginMapAbstractCfg = all.Size();
			all.Marshal(m_oMapAbstractCfg);
			// Patches the first four bytes with the abstract block's length, which
			// `_RealLoadTableAbstract` reads to know how much to read and where the index begins.
			all.Set(0, all.Size() - dwPosBeginMapAbstractCfg);
			// Two placeholders: the index block's length, then, as the index block's first field,
			// the start offset of the record section.
			all.Marshal(dwDummy);
			UInt32 dwPosBeginTableOffsetInfo = all.Size();
			all.Marshal(dwDummy);
			all.Marshal(m_oVecKeySortByLine);
			foreach( var keyValue in oTableOffsetInfo.m_oMapKey2OffsetInfo)
			{
				all.Marshal(keyValue.Key);
				all.Marshal(keyValue.Value.m_dwOffset);
				all.Marshal(keyValue.Value.m_dwSize);
			}
			// The index length counts from the data-offset field to the header end; for example, a
			// 100-byte abstract puts this field at 104, the index at 108, and with a 60-byte index
			// the records start at 168.
			all.Set(dwPosBeginTableOffsetInfo - 4, all.Size() - dwPosBeginTableOffsetInfo);
			// Records follow the header directly, so the header size is the data offset added to
			// every record offset on read.
			all.Set(dwPosBeginTableOffsetInfo, all.Size());
			all.PushBack(os.Data(), os.Size());
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(all.Data(), 0, (int)all.Size());
			fs.Flush();
			fs.Close();			
		}

		return true;
	}

	/// <summary>
	/// Returns a cached record if there is one; otherwise loads the full table, or in indexed
	/// binary mode reads just this key's record. Returns null if the key is unknown or reading
	/// fails.
	/// </summary>
	public MapCfg GetMapCfg(UInt16 key)
	{
		MapCfg mapCfg = null;
		if ( m_oMapCfg.TryGetValue(key, out mapCfg) && mapCfg != null)
			return mapCfg;

		// Text tables and plain binary files can only be read whole, so a miss triggers one full
		// load.
		if ( !HasTableAbstract || m_bIsTabFile)
		{
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                    return null;
            }
		}
		else
		{
			// The header is needed to find the key's offset; a key missing from the index returns
			// null before any file read.
			if ( !_LoadTableAbstract())
				return null;

			TableAbstractOffsetInfo val = null;
			if ( !m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(key, out val))
				return null;

			_ReadLoadByKey(m_strRealFileName, key);
		}

		mapCfg = null;
		m_oMapCfg.TryGetValue(key, out mapCfg);
		return mapCfg; 
	}

	/// <summary>
	/// Lookup in memory only, with no load, used by the text parser for its duplicate checks and
	/// continuation rows.
	/// </summary>
	private MapCfg _GetMapCfg(UInt16 key)
	{
		MapCfg mapCfg = null;
		if ( !m_oMapCfg.TryGetValue(key, out mapCfg))
		{
			return null;
		}
	
		return mapCfg; 
	}
	/// <summary>
	/// Forces a full load; in indexed mode this also reads every record, not just the header.
	/// </summary>
	public SortedDictionary<UInt16, MapCfg> GetAllMapCfg()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}

		return m_oMapCfg; 
	}

	/// <summary>
	/// In indexed binary mode the count comes from the header index, so no record has to be read.
	/// </summary>
	public uint GetCount()
	{
		if ( !HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}

			return (uint)m_oMapCfg.Count;
		}

		if ( !_LoadTableAbstract())
			return 0;

		return (uint)m_oTableAbstract.m_oMapKey2OffsetInfo.Count;
	}

	/// <summary>
	/// The full load first fills `m_oMapCfg`, so each `GetMapCfg` below hits the cache; keys
	/// without a record are skipped.
	/// </summary>
	public List<MapCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}

		List<MapCfg> vec = new List<MapCfg>();

		foreach(var key in m_oVecKeySortByLine)
		{
			var val = GetMapCfg(key);
			if ( val != null)
				vec.Add(val);
		}

		return vec;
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
	/// Reads one record from the open file: the index gives its offset and size, and the absolute
	/// position is the data offset plus that offset. Returns true at once if the key is already
	/// cached.
	/// </summary>
	private bool _ReadLoadByKey(string strFilePath, UInt16 oKey)
	{
		if ( m_oTableAbstract == null)
			return false;

		if ( m_oMapCfg.ContainsKey(oKey))
			return true;

		TableAbstractOffsetInfo val = null;
		if (!m_oTableAbstract.m_oMapKey2OffsetInfo.TryGetValue(oKey, out val))
		{
			return false;
		}

		try
		{
			COctetsStream os = m_oTableMgr.os;

			os.Clear();
            os.Resize(val.m_dwSize);
            if (m_pFileReader.ReadFile(m_oFileStream, (int)(m_oTableAbstract.m_dwBeginDataOffset + val.m_dwOffset), os.Data(), 0, (int)val.m_dwSize) != val.m_dwSize)
            {
                CLogProcessor.Instance().LOG_CRI("MapCfgTable::_ReadLoadByKey, Load file '{0}' fail", strFilePath);
                return false;
            }
			MapCfg pstCfg = new MapCfg();
            // Each stored record begins with its key, which must be consumed before the record
            // itself.
            os.UnMarshal(ref oKey);
			os.UnMarshal(pstCfg);
			m_oMapCfg.Add(oKey, pstCfg);
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("MapCfgTable::_ReadLoadByKey, Load file '{0}, Key:{1}' fail, UnMarshal Error", strFilePath, oKey);	
			return false;
		}

		return true;
	}

	/// <summary>
	/// Reads the indexed binary header: a length-prefixed abstract block, then a length-prefixed
	/// index block holding the data offset, the line order and key/offset/size entries. The stream
	/// is kept open for later key reads.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// The header is read once; later calls reuse it and the stream opened then, whatever path
		// is passed.
		if (m_oTableAbstract != null)
			return true;

		if ( !HasTableAbstract)
			return false;

		// Text tables have no binary header, so every header-based getter falls back to a full
		// load for them.
		if ( m_bIsTabFile)
			return false;

		if (strFilePath == "")
			return false;

		try
		{
			COctetsStream os = m_oTableMgr.os;

			os.Clear();
			m_oFileStream = m_pFileReader.OpenFile(strFilePath);
			if ( m_oFileStream == null)
				return false;
			uint dwPosLen = 0;
			uint dwUInt = 0;
			os.Clear();
			os.Resize (4);
			// The first four bytes give the length of the abstract block that follows.
			if (m_pFileReader.ReadFile(m_oFileStream, 0, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract2, Load file '{0}' fail", strFilePath);
				return false;
			}
		
			os.UnMarshal(ref dwUInt);
			os.Clear();
			os.Resize(dwUInt);
			if (m_pFileReader.ReadFile(m_oFileStream, 4, os.Data(), 0, (int)dwUInt) != dwUInt)
			{
				CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract3, Load file '{0}' fail", strFilePath);
				return false;
			}
			os.UnMarshal(m_oMapAbstractCfg);

			// The index block's length field sits right after the abstract block; with a 100-byte
			// abstract it is at 104.
			dwPosLen = dwUInt + 4;
			MapCfgTableAbstract oTableAbstract = new MapCfgTableAbstract();

			os.Clear();
			os.Resize(4);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPosLen, os.Data(), 0, 4) != 4)
			{
				CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract4, Load file '{0}' fail", strFilePath);
				return false;
			}
			uint dwDummy = 0;
            os.UnMarshal(ref dwDummy);
			os.Clear();
			os.Resize(dwDummy);
			if (m_pFileReader.ReadFile(m_oFileStream, (int)dwPosLen + 4, os.Data(), 0, (int)dwDummy) != dwDummy)
			{
				CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract5, Load file '{0}' fail", strFilePath);
				return false;
			}
            // The index block opens with the record section's start offset, then the line order,
            // then fixed key/offset/size entries until the block ends.
            os.UnMarshal(ref oTableAbstract.m_dwBeginDataOffset);
			os.UnMarshal(m_oVecKeySortByLine);
			while (!os.eos())
			{
				UInt16 key = 0;
				TableAbstractOffsetInfo oInfo = new TableAbstractOffsetInfo();
				os.UnMarshal(ref key);
				os.UnMarshal(ref oInfo.m_dwOffset);
				os.UnMarshal(ref oInfo.m_dwSize);
				oTableAbstract.m_oMapKey2OffsetInfo.Add(key, oInfo);
			}
			// Assigned only after the whole index parsed, so a failed read leaves the header
			// unloaded and a later call tries again.
			m_oTableAbstract = oTableAbstract;
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract6, Load file '{0}' fail, UnMarshal Error", strFilePath);	
			return false;
		}

		return true;
	}

	/// <summary>
	/// In indexed binary mode only the header is read, so the light copies are available without
	/// loading any record.
	/// </summary>
	public SortedDictionary<UInt16, MapAbstractCfg> GetAllAbstractCfg()
	{
		if ( !HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		else
		{
			if ( !_LoadTableAbstract())
				return null;
		}

		return m_oMapAbstractCfg; 
	}

	/// <summary>
	/// Loads in the same way as `GetAllAbstractCfg`, then returns null for an unknown key.
	/// </summary>
	public MapAbstractCfg GetAbstractCfg(UInt16 key)
	{
		if ( !HasTableAbstract || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		else
		{
			if ( !_LoadTableAbstract())
				return null;
		}

		if ( m_oMapAbstractCfg == null)
			return null;

		MapAbstractCfg val = null;
		if ( m_oMapAbstractCfg.TryGetValue(key, out val))
			return val;

		return null;
	}

	public List<MapAbstractCfg> GetAllAbstractCfgSortByLine()
	{
		// Called only for its loading side effect, which fills both the abstract map and the line
		// order that the loop below walks.
		GetAllAbstractCfg();

		List<MapAbstractCfg> vec = new List<MapAbstractCfg>();

		foreach(var key in m_oVecKeySortByLine)
		{
			var val = GetAbstractCfg(key);
			if ( val != null)
				vec.Add(val);
		}

		return vec;
	}

	/// <summary>
	/// Releases the file stream held for key reads; records already cached stay available.
	/// </summary>
	public void UnInit()
	{
		if ( m_oFileStream != null)
		{
			m_pFileReader.CloseFile(m_oFileStream);
			m_oFileStream = null;
		}
	}

	/// <summary>
	/// Null until a binary header has been read.
	/// </summary>
	public MapCfgTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
}
