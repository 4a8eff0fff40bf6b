/*
 * Holds one map's configuration row and converts it to and from an octet stream and a readable
 * string. The constructor sets each serialized field to zero, empty or a new object, and Clear
 * resets the same fields in place. Marshal and UnMarshal walk those fields in one fixed order, and
 * Clone pairs them to copy an instance through a fresh stream. Enemy wave data is not part of the
 * row: NpcWaves loads it lazily from a file named by m_strNpcWavePath and caches it, and the enemy
 * role and skill properties read through that cache. The chapter index is looked up on demand in
 * the core's map table rather than stored.
 */
using OBBENOR;
using System.Collections.Generic;
using GameCore;

/// <summary>
/// Serializable data record; it overrides the CData members Clear, CreateData, Clone, Marshal,
/// UnMarshal and MarshalString so the base framework can reset, copy, stream and print it.
/// </summary>
public class MapCfg : CData
{
	/// <summary>
	/// The read-only properties only return the backing fields; those fields are public and
	/// writable, so a property gives no protection against a caller changing the value directly.
	/// </summary>
	public ushort ID
	{
		get
		{
			return m_wMapID;
		}
	}

	public EMapType MapType
	{
		get
		{
			return m_eMapType;
		}
	}

	public string MapName
	{
		get
		{
			return m_strMapName;
		}
	}

	public string MapResource
	{
		get
		{
			return m_strMapResource;
		}
	}

	public FloatVector3 BornPosition
	{
		get
		{
			return m_oBornPosition;
		}
	}

	public ushort ChapterID
	{
		get
		{
			return m_wChapterID;
		}
	}

	public ECampaignMissionType CampaignMissionType
	{
		get
		{
			return m_eCampaignMissionType;
		}
	}

	public ushort Difficulty
	{
		get
		{
			return m_wDifficulty;
		}
	}

	public ushort DailyLimitCount
	{
		get
		{
			return m_wDailyLimit;
		}
	}

	public uint EnterTiLiCost
	{
		get
		{
			return m_dwEnterTiLiCost;
		}
	}

	public uint FinishTiLiCost
	{
		get
		{
			return m_dwFinishTiLiCost;
		}
	}

	public uint HeroExp
	{
		get
		{
			return m_dwHeroExp;
		}
	}

	public string Desc
	{
		get
		{
			return m_strDesc;
		}
	}

	/// <summary>
	/// Returns the live list, not a copy, so a caller that adds or removes entries changes this
	/// configuration and what Marshal later writes.
	/// </summary>
	public List<string> RewardStarConditionList
	{
		get
		{
			return m_oVecRewardStarCondition;
		}
	}

	//可能掉落的物品列表
	public List<uint> MaybeDropItemIDList
	{
		get
		{
			return m_oVecMaybeDropItemID;
		}
	}

	/// <summary>
	/// Gives the enemy roles for this map from the wave data; returns null when the wave file
	/// cannot be loaded, so callers must check for null.
	/// </summary>
	public List<RoomEnemyRoleInfo> EnemeyRoleIDList
	{
		get
		{
			// Reading NpcWaves here may trigger the file load on first use, and a failed load is
			// logged inside that getter.
			if(NpcWaves == null)
			{
				return null;
			}

			// When the wave data carries an AiNpcs set, the list comes from GetAiNpcs and
			// EnemyRoleID is ignored; only when AiNpcs is null is EnemyRoleID returned.
			if(NpcWaves.AiNpcs != null)
			{
				return NpcWaves.GetAiNpcs();
			}
			else
			{
				return NpcWaves.EnemyRoleID;
			}
		}
	}

	/// <summary>
	/// Lazily loaded cache of the enemy wave data for this map; the first get reads the file, later
	/// gets return the cached object.
	/// </summary>
	public RoomMapNpcWaves NpcWaves
	{
		get
		{
			if(null == m_NpcWaves)
			{
				// The path is a plain concatenation, so ResourceDirPath must already end with a
				// separator: for example "Res/" + "Tables/" + "wave_01" gives
				// "Res/Tables/wave_01".
				m_NpcWaves = RoomMapNpcWaves.Read(Core, Core.ResourceDirPath + "Tables/" + m_strNpcWavePath);

				// On a failed load the cache stays null, so every later access tries the file
				// again and logs the error again.
				if(null == m_NpcWaves)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Init, Load {0} Fail!", Core.ResourceDirPath + "Tables/" + m_strNpcWavePath);
					return null;
				}
			}
			return m_NpcWaves;
		}
		// Lets a caller inject wave data directly, which skips the file load; Clear drops whatever
		// was set here.
		set {
			m_NpcWaves = value;
		}
	}
	/// <summary>
	/// Unlike EnemeyRoleIDList, this returns a new empty list instead of null when the wave data
	/// cannot be loaded.
	/// </summary>
	public List<uint> EnemySkillList
	{
		get
		{
			// The property is read once into a local so the load is attempted at most once per
			// call and the null check and the use see the same object.
			RoomMapNpcWaves lWaves = NpcWaves;
			return lWaves == null ? new List<uint>() : lWaves.GetEnemySkillList();
		}
	}
	/// <summary>
	/// Resolved through the singleton on every access rather than stored, so it reflects whatever
	/// core the singleton currently holds.
	/// </summary>
	public CCore Core
	{
		get { return CSingletonCore.Instance().Core; }
	}

	public bool StarToCancel
	{
		get { return m_bStarToCancelCutScene; }
	}

	/// <summary>
	/// Looked up by ID in the core's map table on each access; nothing is cached here.
	/// </summary>
	public int IndexInChapter
	{
		get 
		{
			MapAbstractCfg lAbstractCfg = Core.TableMgr.MapCfgTable.GetAbstractCfg(ID);
			// A map with no abstract entry reports index 0, so callers cannot tell it apart from
			// an entry whose stored index is 0.
			if(lAbstractCfg == null)
			{
				return 0;
			}

			return lAbstractCfg.IndexInChapter; 
		}
	}

	/// <summary>
	/// Allocates each vector and list field so that UnMarshal and Clear can fill or reset those
	/// objects in place; m_NpcWaves is left null so the first NpcWaves access loads the file.
	/// </summary>
	public MapCfg()
	{
		m_wMapID = 0;
		m_eMapType = EMapType.EMT_HOME;
		m_strMapName = "";
		m_oCameraParam = new FloatVector3();
		m_fCameraMaxDistance = 0.0f;
		m_strCameraCutScene = "";
		m_oBornPosition = new FloatVector3();
		m_fBornFaceTo = 0.0f;
		m_oArenaBornPosition = new FloatVector3();
		m_wChapterID = 0;
		m_wPrerequisiteChapterID = 0;
		m_wPrerequisiteChapterDifficulty = 0;
		m_wPrerequisiteLevel = 0;
		m_strMapResource = "";
		m_strNpcWavePath = "";
		m_eCampaignMissionType = ECampaignMissionType.ECMT_INVALID;
		m_wDifficulty = 0;
		m_wDailyLimit = 0;
		m_dwEnterTiLiCost = 0;
		m_dwFinishTiLiCost = 0;
		m_wFirstPassDropID = 0;
		m_wMainDropID = 0;
		m_wMinorDropID = 0;
		m_wGuaranteeDropID = 0;
		m_wExtraMainDropID = 0;
		m_dwHeroExp = 0;
		m_strDesc = "";
		m_oVecRewardStarCondition = new List<string>();
		m_oVecMaybeDropItemID = new List<uint>();
		m_dwDestroyKeepTime = 0;
		m_dwBossID = 0;
		m_wFightStartType = 0;
		m_wFightStartTime = 0;
		m_oVecSaoDangReward = new List<ItemChangeInfo>();
		m_strBackgoundMusic = "";
		m_strBossMusic = "";
		m_wLoadingBGIndex = 0;
		m_dwKeepTime = 0;
		m_fHeroFaceTo = 0.0f;
		m_oHeroPosition1 = new FloatVector3();
		m_oHeroPosition2 = new FloatVector3();
		m_oHeroPosition3 = new FloatVector3();
		m_oHeroPosition4 = new FloatVector3();
		m_fEnemyFaceTo = 0.0f;
		m_oEnemyPosition1 = new FloatVector3();
		m_oEnemyPosition2 = new FloatVector3();
		m_oEnemyPosition3 = new FloatVector3();
		m_oEnemyPosition4 = new FloatVector3();
		m_strMissionName = "";
		m_bWinOnTimeout = false;
		m_bAllowUserChooseHero = false;
		m_oSpeicifiedHeroes = new List<uint>();
		m_dwInitSP = 0;
		m_wLowHpBuffID = 0;
		m_wLowHpBuffLevel = 0;
		m_dwRecommendPower = 0;
		m_dwCoolDownTime = 0;
		m_dwMinFightingGrade = 0;
		m_dwFirstRewardYuanBao = 0;
		m_bStarToCancelCutScene = false;
		m_oInitBuffForHero = new List<ushort>();
		m_oEnterSceneBuffForHero = new List<ushort>();
		m_oEnterSceneBuffForNPC = new List<ushort>();
		m_dwArenaCenterNpc = 0;
		m_oCenterNpcPosition = new FloatVector3();
		m_fCenterNpcFaceTo = 0.0f;
		m_wRelationTaskID = 0;
		m_wShenLevel = 0;
		m_wShenDiaoExtraDropID = 0;
		m_dwShenExp = 0;
	}
	
	/// <summary>
	/// Resets the record in place for reuse, keeping the same vector and list objects rather than
	/// allocating new ones.
	/// </summary>
	public override void Clear()
	{
		// Dropping the cached waves means the next NpcWaves access reloads them from whatever
		// m_strNpcWavePath holds at that point.
		m_NpcWaves = null;
		m_wMapID = 0;
		m_eMapType = EMapType.EMT_HOME;
		m_strMapName = "";
		// These calls need the objects the constructor created; a vector or list field set to null
		// from outside would make Clear throw.
		m_oCameraParam.Clear();
		m_fCameraMaxDistance = 0.0f;
		m_strCameraCutScene = "";
		m_oBornPosition.Clear();
		m_fBornFaceTo = 0.0f;
		m_oArenaBornPosition.Clear();
		m_wChapterID = 0;
		m_wPrerequisiteChapterID = 0;
		m_wPrerequisiteChapterDifficulty = 0;
		m_wPrerequisiteLevel = 0;
		m_strMapResource = "";
		m_strNpcWavePath = "";
		m_eCampaignMissionType = ECampaignMissionType.ECMT_INVALID;
		m_wDifficulty = 0;
		m_wDailyLimit = 0;
		m_dwEnterTiLiCost = 0;
		m_dwFinishTiLiCost = 0;
		m_wFirstPassDropID = 0;
		m_wMainDropID = 0;
		m_wMinorDropID = 0;
		m_wGuaranteeDropID = 0;
		m_wExtraMainDropID = 0;
		m_dwHeroExp = 0;
		m_strDesc = "";
		m_oVecRewardStarCondition.Clear();
		m_oVecMaybeDropItemID.Clear();
		m_dwDestroyKeepTime = 0;
		m_dwBossID = 0;
		m_wFightStartType = 0;
		m_wFightStartTime = 0;
		m_oVecSaoDangReward.Clear();
		m_strBackgoundMusic = "";
		m_strBossMusic = "";
		m_wLoadingBGIndex = 0;
		m_dwKeepTime = 0;
		m_fHeroFaceTo = 0.0f;
		m_oHeroPosition1.Clear();
		m_oHeroPosition2.Clear();
		m_oHeroPosition3.Clear();
		m_oHeroPosition4.Clear();
		m_fEnemyFaceTo = 0.0f;
		m_oEnemyPosition1.Clear();
		m_oEnemyPosition2.Clear();
		m_oEnemyPosition3.Clear();
		m_oEnemyPosition4.Clear();
		m_strMissionName = "";
		m_bWinOnTimeout = false;
		m_bAllowUserChooseHero = false;
		m_oSpeicifiedHeroes.Clear();
		m_dwInitSP = 0;
		m_wLowHpBuffID = 0;
		m_wLowHpBuffLevel = 0;
		m_dwRecommendPower = 0;
		m_dwCoolDownTime = 0;
		m_dwMinFightingGrade = 0;
		m_dwFirstRewardYuanBao = 0;
		m_bStarToCancelCutScene = false;
		m_oInitBuffForHero.Clear();
		m_oEnterSceneBuffForHero.Clear();
		m_oEnterSceneBuffForNPC.Clear();
		m_dwArenaCenterNpc = 0;
		m_oCenterNpcPosition.Clear();
		m_fCenterNpcFaceTo = 0.0f;
		m_wRelationTaskID = 0;
		m_wShenLevel = 0;
		m_wShenDiaoExtraDropID = 0;
		m_dwShenExp = 0;
	}
	
	/// <summary>
	/// Factory the framework uses to get an empty instance of the right type; Clone relies on it.
	/// </summary>
	public override CData CreateData()
	{
		return new MapCfg();
	}
	
	/// <summary>
	/// Deep-copies by round-tripping through a new stream, so the copy shares no lists or vectors
	/// with this instance.
	/// </summary>
	public override CData Clone()
	{
		IOctetsStream lOs = new COctetsStream();
		CData lData = this.CreateData();
		
		// Only the fields written by Marshal are copied; m_NpcWaves is not serialized, so the
		// clone starts with no cached waves and loads its own on first use.
		lOs.Marshal(this);
		// Reads back into the fresh instance whose lists start empty, so the copied lists hold
		// exactly the serialized entries.
		lOs.UnMarshal(lData);
		return lData;
	}
	
	/// <summary>
	/// Writes every serialized field in declaration order; the sequence must match UnMarshal
	/// exactly, because the stream has no field tags and a mismatch shifts every later value.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast requires the caller to pass a COctetsStream; any other IOctetsStream
		// implementation throws InvalidCastException here.
		COctetsStream lTemp = (COctetsStream)os;
		
		lTemp.Marshal(m_wMapID);
		// Enums go through their own overload, and UnMarshal reads them back with the matching ref
		// overload at the same position.
		lTemp.Marshal(m_eMapType);
		lTemp.Marshal(m_strMapName);
		lTemp.Marshal(m_oCameraParam);
		lTemp.Marshal(m_fCameraMaxDistance);
		lTemp.Marshal(m_strCameraCutScene);
		lTemp.Marshal(m_oBornPosition);
		lTemp.Marshal(m_fBornFaceTo);
		lTemp.Marshal(m_oArenaBornPosition);
		lTemp.Marshal(m_wChapterID);
		lTemp.Marshal(m_wPrerequisiteChapterID);
		lTemp.Marshal(m_wPrerequisiteChapterDifficulty);
		lTemp.Marshal(m_wPrerequisiteLevel);
		lTemp.Marshal(m_strMapResource);
		lTemp.Marshal(m_strNpcWavePath);
		lTemp.Marshal(m_eCampaignMissionType);
		lTemp.Marshal(m_wDifficulty);
		lTemp.Marshal(m_wDailyLimit);
		lTemp.Marshal(m_dwEnterTiLiCost);
		lTemp.Marshal(m_dwFinishTiLiCost);
		lTemp.Marshal(m_wFirstPassDropID);
		lTemp.Marshal(m_wMainDropID);
		lTemp.Marshal(m_wMinorDropID);
		lTemp.Marshal(m_wGuaranteeDropID);
		lTemp.Marshal(m_wExtraMainDropID);
		lTemp.Marshal(m_dwHeroExp);
		lTemp.Marshal(m_strDesc);
		// Lists are written as whole values here and read back into the existing list objects in
		// UnMarshal.
		lTemp.Marshal(m_oVecRewardStarCondition);
		lTemp.Marshal(m_oVecMaybeDropItemID);
		lTemp.Marshal(m_dwDestroyKeepTime);
		lTemp.Marshal(m_dwBossID);
		lTemp.Marshal(m_wFightStartType);
		lTemp.Marshal(m_wFightStartTime);
		lTemp.Marshal(m_oVecSaoDangReward);
		lTemp.Marshal(m_strBackgoundMusic);
		lTemp.Marshal(m_strBossMusic);
		lTemp.Marshal(m_wLoadingBGIndex);
		lTemp.Marshal(m_dwKeepTime);
		lTemp.Marshal(m_fHeroFaceTo);
		lTemp.Marshal(m_oHeroPosition1);
		lTemp.Marshal(m_oHeroPosition2);
		lTemp.Marshal(m_oHeroPosition3);
		lTemp.Marshal(m_oHeroPosition4);
		lTemp.Marshal(m_fEnemyFaceTo);
		lTemp.Marshal(m_oEnemyPosition1);
		lTemp.Marshal(m_oEnemyPosition2);
		lTemp.Marshal(m_oEnemyPosition3);
		lTemp.Marshal(m_oEnemyPosition4);
		lTemp.Marshal(m_strMissionName);
		lTemp.Marshal(m_bWinOnTimeout);
		lTemp.Marshal(m_bAllowUserChooseHero);
		lTemp.Marshal(m_oSpeicifiedHeroes);
		lTemp.Marshal(m_dwInitSP);
		lTemp.Marshal(m_wLowHpBuffID);
		lTemp.Marshal(m_wLowHpBuffLevel);
		lTemp.Marshal(m_dwRecommendPower);
		lTemp.Marshal(m_dwCoolDownTime);
		lTemp.Marshal(m_dwMinFightingGrade);
		lTemp.Marshal(m_dwFirstRewardYuanBao);
		lTemp.Marshal(m_bStarToCancelCutScene);
		lTemp.Marshal(m_oInitBuffForHero);
		lTemp.Marshal(m_oEnterSceneBuffForHero);
		lTemp.Marshal(m_oEnterSceneBuffForNPC);
		lTemp.Marshal(m_dwArenaCenterNpc);
		lTemp.Marshal(m_oCenterNpcPosition);
		lTemp.Marshal(m_fCenterNpcFaceTo);
		lTemp.Marshal(m_wRelationTaskID);
		lTemp.Marshal(m_wShenLevel);
		lTemp.Marshal(m_wShenDiaoExtraDropID);
		// A new field appended after this one must also be added at the same point in UnMarshal,
		// MarshalString, Clear and the constructor.
		lTemp.Marshal(m_dwShenExp);
		return os;
	}
	
	/// <summary>
	/// Reads fields in the same order Marshal wrote them, overwriting this instance's values.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Same precondition as Marshal: the stream must be a COctetsStream or the cast throws.
		COctetsStream lTemp = (COctetsStream)os;
		
		// Value-type and string fields are passed by ref so the stream can assign them.
		lTemp.UnMarshal(ref m_wMapID);
		lTemp.UnMarshal(ref m_eMapType);
		lTemp.UnMarshal(ref m_strMapName);
		// Vector and list fields are passed as objects and filled in place, so they must not be
		// null when this runs.
		lTemp.UnMarshal(m_oCameraParam);
		lTemp.UnMarshal(ref m_fCameraMaxDistance);
		lTemp.UnMarshal(ref m_strCameraCutScene);
		lTemp.UnMarshal(m_oBornPosition);
		lTemp.UnMarshal(ref m_fBornFaceTo);
		lTemp.UnMarshal(m_oArenaBornPosition);
		lTemp.UnMarshal(ref m_wChapterID);
		lTemp.UnMarshal(ref m_wPrerequisiteChapterID);
		lTemp.UnMarshal(ref m_wPrerequisiteChapterDifficulty);
		lTemp.UnMarshal(ref m_wPrerequisiteLevel);
		lTemp.UnMarshal(ref m_strMapResource);
		lTemp.UnMarshal(ref m_strNpcWavePath);
		lTemp.UnMarshal(ref m_eCampaignMissionType);
		lTemp.UnMarshal(ref m_wDifficulty);
		lTemp.UnMarshal(ref m_wDailyLimit);
		lTemp.UnMarshal(ref m_dwEnterTiLiCost);
		lTemp.UnMarshal(ref m_dwFinishTiLiCost);
		lTemp.UnMarshal(ref m_wFirstPassDropID);
		lTemp.UnMarshal(ref m_wMainDropID);
		lTemp.UnMarshal(ref m_wMinorDropID);
		lTemp.UnMarshal(ref m_wGuaranteeDropID);
		lTemp.UnMarshal(ref m_wExtraMainDropID);
		lTemp.UnMarshal(ref m_dwHeroExp);
		lTemp.UnMarshal(ref m_strDesc);
		// These lists are filled in place rather than replaced, so references handed out earlier
		// by the list properties still point at the same objects.
		lTemp.UnMarshal(m_oVecRewardStarCondition);
		lTemp.UnMarshal(m_oVecMaybeDropItemID);
		lTemp.UnMarshal(ref m_dwDestroyKeepTime);
		lTemp.UnMarshal(ref m_dwBossID);
		lTemp.UnMarshal(ref m_wFightStartType);
		lTemp.UnMarshal(ref m_wFightStartTime);
		lTemp.UnMarshal(m_oVecSaoDangReward);
		lTemp.UnMarshal(ref m_strBackgoundMusic);
		lTemp.UnMarshal(ref m_strBossMusic);
		lTemp.UnMarshal(ref m_wLoadingBGIndex);
		lTemp.UnMarshal(ref m_dwKeepTime);
		lTemp.UnMarshal(ref m_fHeroFaceTo);
		lTemp.UnMarshal(m_oHeroPosition1);
		lTemp.UnMarshal(m_oHeroPosition2);
		lTemp.UnMarshal(m_oHeroPosition3);
		lTemp.UnMarshal(m_oHeroPosition4);
		lTemp.UnMarshal(ref m_fEnemyFaceTo);
		lTemp.UnMarshal(m_oEnemyPosition1);
		lTemp.UnMarshal(m_oEnemyPosition2);
		lTemp.UnMarshal(m_oEnemyPosition3);
		lTemp.UnMarshal(m_oEnemyPosition4);
		lTemp.UnMarshal(ref m_strMissionName);
		lTemp.UnMarshal(ref m_bWinOnTimeout);
		lTemp.UnMarshal(ref m_bAllowUserChooseHero);
		lTemp.UnMarshal(m_oSpeicifiedHeroes);
		lTemp.UnMarshal(ref m_dwInitSP);
		lTemp.UnMarshal(ref m_wLowHpBuffID);
		lTemp.UnMarshal(ref m_wLowHpBuffLevel);
		lTemp.UnMarshal(ref m_dwRecommendPower);
		lTemp.UnMarshal(ref m_dwCoolDownTime);
		lTemp.UnMarshal(ref m_dwMinFightingGrade);
		lTemp.UnMarshal(ref m_dwFirstRewardYuanBao);
		lTemp.UnMarshal(ref m_bStarToCancelCutScene);
		lTemp.UnMarshal(m_oInitBuffForHero);
		lTemp.UnMarshal(m_oEnterSceneBuffForHero);
		lTemp.UnMarshal(m_oEnterSceneBuffForNPC);
		lTemp.UnMarshal(ref m_dwArenaCenterNpc);
		lTemp.UnMarshal(m_oCenterNpcPosition);
		lTemp.UnMarshal(ref m_fCenterNpcFaceTo);
		lTemp.UnMarshal(ref m_wRelationTaskID);
		lTemp.UnMarshal(ref m_wShenLevel);
		lTemp.UnMarshal(ref m_wShenDiaoExtraDropID);
		lTemp.UnMarshal(ref m_dwShenExp);
		return os;
	}
	
	/// <summary>
	/// Builds a one-line debug text of every serialized field, for example "MapCfg{m_wMapID = 5,
	/// m_eMapType = EMT_HOME, m_strMapName = , ...}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder lStringBuilder = (CStringBuilder)sb;
		
		lStringBuilder.Marshal("MapCfg{");
		lStringBuilder.Marshal("m_wMapID = ");
		lStringBuilder.Marshal(m_wMapID);
		lStringBuilder.Marshal(", m_eMapType = ");
		// Enums are printed with ToString, so the text shows the member name rather than its
		// numeric value.
		lStringBuilder.Marshal(m_eMapType.ToString());
		lStringBuilder.Marshal(", m_strMapName = ");
		lStringBuilder.Marshal(m_strMapName);
		lStringBuilder.Marshal(", m_oCameraParam = ");
		lStringBuilder.Marshal(m_oCameraParam);
		lStringBuilder.Marshal(", m_fCameraMaxDistance = ");
		lStringBuilder.Marshal(m_fCameraMaxDistance);
		lStringBuilder.Marshal(", m_strCameraCutScene = ");
		lStringBuilder.Marshal(m_strCameraCutScene);
		lStringBuilder.Marshal(", m_oBornPosition = ");
		lStringBuilder.Marshal(m_oBornPosition);
		lStringBuilder.Marshal(", m_fBornFaceTo = ");
		lStringBuilder.Marshal(m_fBornFaceTo);
		lStringBuilder.Marshal(", m_oArenaBornPosition = ");
		lStringBuilder.Marshal(m_oArenaBornPosition);
		lStringBuilder.Marshal(", m_wChapterID = ");
		lStringBuilder.Marshal(m_wChapterID);
		lStringBuilder.Marshal(", m_wPrerequisiteChapterID = ");
		lStringBuilder.Marshal(m_wPrerequisiteChapterID);
		lStringBuilder.Marshal(", m_wPrerequisiteChapterDifficulty = ");
		lStringBuilder.Marshal(m_wPrerequisiteChapterDifficulty);
		lStringBuilder.Marshal(", m_wPrerequisiteLevel = ");
		lStringBuilder.Marshal(m_wPrerequisiteLevel);
		lStringBuilder.Marshal(", m_strMapResource = ");
		lStringBuilder.Marshal(m_strMapResource);
		lStringBuilder.Marshal(", m_strNpcWavePath = ");
		lStringBuilder.Marshal(m_strNpcWavePath);
		lStringBuilder.Marshal(", m_eCampaignMissionType = ");
		lStringBuilder.Marshal(m_eCampaignMissionType.ToString());
		lStringBuilder.Marshal(", m_wDifficulty = ");
		lStringBuilder.Marshal(m_wDifficulty);
		lStringBuilder.Marshal(", m_wDailyLimit = ");
		lStringBuilder.Marshal(m_wDailyLimit);
		lStringBuilder.Marshal(", m_dwEnterTiLiCost = ");
		lStringBuilder.Marshal(m_dwEnterTiLiCost);
		lStringBuilder.Marshal(", m_dwFinishTiLiCost = ");
		lStringBuilder.Marshal(m_dwFinishTiLiCost);
		lStringBuilder.Marshal(", m_wFirstPassDropID = ");
		lStringBuilder.Marshal(m_wFirstPassDropID);
		lStringBuilder.Marshal(", m_wMainDropID = ");
		lStringBuilder.Marshal(m_wMainDropID);
		lStringBuilder.Marshal(", m_wMinorDropID = ");
		lStringBuilder.Marshal(m_wMinorDropID);
		lStringBuilder.Marshal(", m_wGuaranteeDropID = ");
		lStringBuilder.Marshal(m_wGuaranteeDropID);
		lStringBuilder.Marshal(", m_wExtraMainDropID = ");
		lStringBuilder.Marshal(m_wExtraMainDropID);
		lStringBuilder.Marshal(", m_dwHeroExp = ");
		lStringBuilder.Marshal(m_dwHeroExp);
		lStringBuilder.Marshal(", m_strDesc = ");
		lStringBuilder.Marshal(m_strDesc);
		lStringBuilder.Marshal(", m_oVecRewardStarCondition = ");
		lStringBuilder.Marshal(m_oVecRewardStarCondition);
		lStringBuilder.Marshal(", m_oVecMaybeDropItemID = ");
		lStringBuilder.Marshal(m_oVecMaybeDropItemID);
		lStringBuilder.Marshal(", m_dwDestroyKeepTime = ");
		lStringBuilder.Marshal(m_dwDestroyKeepTime);
		lStringBuilder.Marshal(", m_dwBossID = ");
		lStringBuilder.Marshal(m_dwBossID);
		lStringBuilder.Marshal(", m_wFightStartType = ");
		lStringBuilder.Marshal(m_wFightStartType);
		lStringBuilder.Marshal(", m_wFightStartTime = ");
		lStringBuilder.Marshal(m_wFightStartTime);
		lStringBuilder.Marshal(", m_oVecSaoDangReward = ");
		lStringBuilder.Marshal(m_oVecSaoDangReward);
		lStringBuilder.Marshal(", m_strBackgoundMusic = ");
		lStringBuilder.Marshal(m_strBackgoundMusic);
		lStringBuilder.Marshal(", m_strBossMusic = ");
		lStringBuilder.Marshal(m_strBossMusic);
		lStringBuilder.Marshal(", m_wLoadingBGIndex = ");
		lStringBuilder.Marshal(m_wLoadingBGIndex);
		lStringBuilder.Marshal(", m_dwKeepTime = ");
		lStringBuilder.Marshal(m_dwKeepTime);
		lStringBuilder.Marshal(", m_fHeroFaceTo = ");
		lStringBuilder.Marshal(m_fHeroFaceTo);
		lStringBuilder.Marshal(", m_oHeroPosition1 = ");
		lStringBuilder.Marshal(m_oHeroPosition1);
		lStringBuilder.Marshal(", m_oHeroPosition2 = ");
		lStringBuilder.Marshal(m_oHeroPosition2);
		lStringBuilder.Marshal(", m_oHeroPosition3 = ");
		lStringBuilder.Marshal(m_oHeroPosition3);
		lStringBuilder.Marshal(", m_oHeroPosition4 = ");
		lStringBuilder.Marshal(m_oHeroPosition4);
		lStringBuilder.Marshal(", m_fEnemyFaceTo = ");
		lStringBuilder.Marshal(m_fEnemyFaceTo);
		lStringBuilder.Marshal(", m_oEnemyPosition1 = ");
		lStringBuilder.Marshal(m_oEnemyPosition1);
		lStringBuilder.Marshal(", m_oEnemyPosition2 = ");
		lStringBuilder.Marshal(m_oEnemyPosition2);
		lStringBuilder.Marshal(", m_oEnemyPosition3 = ");
		lStringBuilder.Marshal(m_oEnemyPosition3);
		lStringBuilder.Marshal(", m_oEnemyPosition4 = ");
		lStringBuilder.Marshal(m_oEnemyPosition4);
		lStringBuilder.Marshal(", m_strMissionName = ");
		lStringBuilder.Marshal(m_strMissionName);
		lStringBuilder.Marshal(", m_bWinOnTimeout = ");
		lStringBuilder.Marshal(m_bWinOnTimeout);
		lStringBuilder.Marshal(", m_bAllowUserChooseHero = ");
		lStringBuilder.Marshal(m_bAllowUserChooseHero);
		lStringBuilder.Marshal(", m_oSpeicifiedHeroes = ");
		lStringBuilder.Marshal(m_oSpeicifiedHeroes);
		lStringBuilder.Marshal(", m_dwInitSP = ");
		lStringBuilder.Marshal(m_dwInitSP);
		lStringBuilder.Marshal(", m_wLowHpBuffID = ");
		lStringBuilder.Marshal(m_wLowHpBuffID);
		lStringBuilder.Marshal(", m_wLowHpBuffLevel = ");
		lStringBuilder.Marshal(m_wLowHpBuffLevel);
		lStringBuilder.Marshal(", m_dwRecommendPower = ");
		lStringBuilder.Marshal(m_dwRecommendPower);
		lStringBuilder.Marshal(", m_dwCoolDownTime = ");
		lStringBuilder.Marshal(m_dwCoolDownTime);
		lStringBuilder.Marshal(", m_dwMinFightingGrade = ");
		lStringBuilder.Marshal(m_dwMinFightingGrade);
		lStringBuilder.Marshal(", m_dwFirstRewardYuanBao = ");
		lStringBuilder.Marshal(m_dwFirstRewardYuanBao);
		lStringBuilder.Marshal(", m_bStarToCancelCutScene = ");
		lStringBuilder.Marshal(m_bStarToCancelCutScene);
		lStringBuilder.Marshal(", m_oInitBuffForHero = ");
		lStringBuilder.Marshal(m_oInitBuffForHero);
		lStringBuilder.Marshal(", m_oEnterSceneBuffForHero = ");
		lStringBuilder.Marshal(m_oEnterSceneBuffForHero);
		lStringBuilder.Marshal(", m_oEnterSceneBuffForNPC = ");
		lStringBuilder.Marshal(m_oEnterSceneBuffForNPC);
		lStringBuilder.Marshal(", m_dwArenaCenterNpc = ");
		lStringBuilder.Marshal(m_dwArenaCenterNpc);
		lStringBuilder.Marshal(", m_oCenterNpcPosition = ");
		lStringBuilder.Marshal(m_oCenterNpcPosition);
		lStringBuilder.Marshal(", m_fCenterNpcFaceTo = ");
		lStringBuilder.Marshal(m_fCenterNpcFaceTo);
		lStringBuilder.Marshal(", m_wRelationTaskID = ");
		lStringBuilder.Marshal(m_wRelationTaskID);
		lStringBuilder.Marshal(", m_wShenLevel = ");
		lStringBuilder.Marshal(m_wShenLevel);
		lStringBuilder.Marshal(", m_wShenDiaoExtraDropID = ");
		lStringBuilder.Marshal(m_wShenDiaoExtraDropID);
		lStringBuilder.Marshal(", m_dwShenExp = ");
		lStringBuilder.Marshal(m_dwShenExp);
		// m_NpcWaves is not printed, so the text shows only the serialized row and not any loaded
		// wave data.
		lStringBuilder.Marshal("}");
		return sb;
	}
	
	/// <summary>
	/// The fields below are public and are the serialized row; their order here matches the order
	/// used by Marshal, UnMarshal and MarshalString.
	/// </summary>
	public ushort m_wMapID;

	public EMapType m_eMapType;

	public string m_strMapName;

	public FloatVector3 m_oCameraParam;

	public float m_fCameraMaxDistance;

	public string m_strCameraCutScene;

	public FloatVector3 m_oBornPosition;

	public float m_fBornFaceTo;

	public FloatVector3 m_oArenaBornPosition;

	public ushort m_wChapterID;

	public ushort m_wPrerequisiteChapterID;

	public ushort m_wPrerequisiteChapterDifficulty;

	public ushort m_wPrerequisiteLevel;

	public string m_strMapResource;

	/// <summary>
	/// Relative file name joined with the core's resource directory and "Tables/" to locate the
	/// wave data; changing it has no effect on waves already cached until Clear or the NpcWaves
	/// setter replaces them.
	/// </summary>
	public string m_strNpcWavePath;

	public ECampaignMissionType m_eCampaignMissionType;

	public ushort m_wDifficulty;

	public ushort m_wDailyLimit;

	public uint m_dwEnterTiLiCost;

	public uint m_dwFinishTiLiCost;

	public ushort m_wFirstPassDropID;

	public ushort m_wMainDropID;

	public ushort m_wMinorDropID;

	public ushort m_wGuaranteeDropID;

	public ushort m_wExtraMainDropID;

	public uint m_dwHeroExp;

	public string m_strDesc;

	public List<string> m_oVecRewardStarCondition;

	/// <summary>
	/// Backing list for MaybeDropItemIDList; it is returned directly, not copied.
	/// </summary>
	public List<uint> m_oVecMaybeDropItemID;

	public uint m_dwDestroyKeepTime;

	public uint m_dwBossID;

	public ushort m_wFightStartType;

	public ushort m_wFightStartTime;

	public List<ItemChangeInfo> m_oVecSaoDangReward;

	public string m_strBackgoundMusic;

	public string m_strBossMusic;

	public ushort m_wLoadingBGIndex;

	public uint m_dwKeepTime;

	public float m_fHeroFaceTo;

	/// <summary>
	/// Four separate hero position vectors and, further down, four enemy ones, each serialized on
	/// its own rather than as a list.
	/// </summary>
	public FloatVector3 m_oHeroPosition1;

	public FloatVector3 m_oHeroPosition2;

	public FloatVector3 m_oHeroPosition3;

	public FloatVector3 m_oHeroPosition4;

	public float m_fEnemyFaceTo;

	public FloatVector3 m_oEnemyPosition1;

	public FloatVector3 m_oEnemyPosition2;

	public FloatVector3 m_oEnemyPosition3;

	public FloatVector3 m_oEnemyPosition4;

	public string m_strMissionName;

	public bool m_bWinOnTimeout;

	public bool m_bAllowUserChooseHero;

	public List<uint> m_oSpeicifiedHeroes;

	public uint m_dwInitSP;

	public ushort m_wLowHpBuffID;

	public ushort m_wLowHpBuffLevel;

	public uint m_dwRecommendPower;

	public uint m_dwCoolDownTime;

	public uint m_dwMinFightingGrade;

	public uint m_dwFirstRewardYuanBao;

	public bool m_bStarToCancelCutScene;

	public List<ushort> m_oInitBuffForHero;

	public List<ushort> m_oEnterSceneBuffForHero;

	public List<ushort> m_oEnterSceneBuffForNPC;

	public uint m_dwArenaCenterNpc;

	public FloatVector3 m_oCenterNpcPosition;

	public float m_fCenterNpcFaceTo;

	public ushort m_wRelationTaskID;

	public ushort m_wShenLevel;

	public ushort m_wShenDiaoExtraDropID;

	public uint m_dwShenExp;
	
	/// <summary>
	/// Runtime cache only: left out of the constructor defaults, Marshal, UnMarshal and
	/// MarshalString, so it is never streamed or copied by Clone.
	/// </summary>
	public GameCore.RoomMapNpcWaves m_NpcWaves;
}
