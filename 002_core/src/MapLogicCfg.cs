/*
 * MapLogicCfg is a flat record of per-map behaviour settings: a map type, a long run of yes/no
 * switches, and one unsigned counter. It can be reset with Clear, copied with Clone, turned into a
 * byte stream with Marshal and back with UnMarshal, and printed as text with MarshalString.
 * Marshal and UnMarshal write and read the fields in exactly the same fixed order. The byte form
 * has no field names, so that order is the only thing that links each value to its field. Clone
 * creates a blank instance through CreateData and copies this one into it by a round trip through
 * a new COctetsStream.
 */
using OBBENOR;

public class MapLogicCfg : CData
{
	public EMapType m_eMapType;

	public bool m_bIsOnLineScene;

	public bool m_bIsRoomScene;

	public bool m_bIsArenaScene;

	public bool m_bResetAiState;

	public bool m_bCreateLocalHero;

	public bool m_bCreateMultiLocalHero;

	public bool m_bResetSpAfterEnterScene;

	public bool m_bSetLocalFactionID;

	public bool m_bChangeHeroOnDeadClient;

	public bool m_bChangeHeroOnDeadServer;

	public bool m_bNoHitBack;

	public bool m_bSyncAiState;

	public bool m_bSyncSelfPosition;

	public bool m_bUpdateUnitAccountName;

	public bool m_bChangeHeroByLowHp;

	public bool m_bChangeHeroByType;

	public bool m_bNotAllowedAutoAttackAi;

	public bool m_bUploadMyPos;

	public bool m_bNotGetRegionPos;

	public bool m_bCanRevive;

	public bool m_bReviveAtBirthPos;

	/// <summary>
	/// This is the only numeric field besides the enum. It is written as a uint between
	/// m_bReviveAtBirthPos and m_bDamageRankBtn, so it takes a different number of bytes than the
	/// bool fields around it.
	/// </summary>
	public uint m_dwCountDownTime;

	public bool m_bDamageRankBtn;

	/// <summary>
	/// A new instance starts with the map type EMT_HOME, every flag false and the counter at 0.
	/// Clear restores these same values.
	/// </summary>
	public MapLogicCfg()
	{
		m_eMapType = EMapType.EMT_HOME;
		m_bIsOnLineScene = false;
		m_bIsRoomScene = false;
		m_bIsArenaScene = false;
		m_bResetAiState = false;
		m_bCreateLocalHero = false;
		m_bCreateMultiLocalHero = false;
		m_bResetSpAfterEnterScene = false;
		m_bSetLocalFactionID = false;
		m_bChangeHeroOnDeadClient = false;
		m_bChangeHeroOnDeadServer = false;
		m_bNoHitBack = false;
		m_bSyncAiState = false;
		m_bSyncSelfPosition = false;
		m_bUpdateUnitAccountName = false;
		m_bChangeHeroByLowHp = false;
		m_bChangeHeroByType = false;
		m_bNotAllowedAutoAttackAi = false;
		m_bUploadMyPos = false;
		m_bNotGetRegionPos = false;
		m_bCanRevive = false;
		m_bReviveAtBirthPos = false;
		m_dwCountDownTime = 0u;
		m_bDamageRankBtn = false;
	}

	/// <summary>
	/// This must set the same values as the constructor, so a cleared instance is the same as a new
	/// one. When you add a field, reset it here as well as in the constructor.
	/// </summary>
	public override void Clear()
	{
		m_eMapType = EMapType.EMT_HOME;
		m_bIsOnLineScene = false;
		m_bIsRoomScene = false;
		m_bIsArenaScene = false;
		m_bResetAiState = false;
		m_bCreateLocalHero = false;
		m_bCreateMultiLocalHero = false;
		m_bResetSpAfterEnterScene = false;
		m_bSetLocalFactionID = false;
		m_bChangeHeroOnDeadClient = false;
		m_bChangeHeroOnDeadServer = false;
		m_bNoHitBack = false;
		m_bSyncAiState = false;
		m_bSyncSelfPosition = false;
		m_bUpdateUnitAccountName = false;
		m_bChangeHeroByLowHp = false;
		m_bChangeHeroByType = false;
		m_bNotAllowedAutoAttackAi = false;
		m_bUploadMyPos = false;
		m_bNotGetRegionPos = false;
		m_bCanRevive = false;
		m_bReviveAtBirthPos = false;
		m_dwCountDownTime = 0u;
		m_bDamageRankBtn = false;
	}

	/// <summary>
	/// Clone calls this to get an empty object of the right type, so the round trip fills a
	/// MapLogicCfg and not the base type.
	/// </summary>
	public override CData CreateData()
	{
		return new MapLogicCfg();
	}

	/// <summary>
	/// The copy gets exactly the fields that Marshal writes and UnMarshal reads. A field left out
	/// of either method is not copied and keeps its default value in the clone.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if the stream is not a COctetsStream. Every type in
		// this set expects that concrete stream.
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The order here is the layout of the bytes. UnMarshal must read in the same order, so a
		// new field goes into both methods at the same position.
		cOctetsStream.Marshal(m_eMapType);
		cOctetsStream.Marshal(m_bIsOnLineScene);
		cOctetsStream.Marshal(m_bIsRoomScene);
		cOctetsStream.Marshal(m_bIsArenaScene);
		cOctetsStream.Marshal(m_bResetAiState);
		cOctetsStream.Marshal(m_bCreateLocalHero);
		cOctetsStream.Marshal(m_bCreateMultiLocalHero);
		cOctetsStream.Marshal(m_bResetSpAfterEnterScene);
		cOctetsStream.Marshal(m_bSetLocalFactionID);
		cOctetsStream.Marshal(m_bChangeHeroOnDeadClient);
		cOctetsStream.Marshal(m_bChangeHeroOnDeadServer);
		cOctetsStream.Marshal(m_bNoHitBack);
		cOctetsStream.Marshal(m_bSyncAiState);
		cOctetsStream.Marshal(m_bSyncSelfPosition);
		cOctetsStream.Marshal(m_bUpdateUnitAccountName);
		cOctetsStream.Marshal(m_bChangeHeroByLowHp);
		cOctetsStream.Marshal(m_bChangeHeroByType);
		cOctetsStream.Marshal(m_bNotAllowedAutoAttackAi);
		cOctetsStream.Marshal(m_bUploadMyPos);
		cOctetsStream.Marshal(m_bNotGetRegionPos);
		cOctetsStream.Marshal(m_bCanRevive);
		cOctetsStream.Marshal(m_bReviveAtBirthPos);
		cOctetsStream.Marshal(m_dwCountDownTime);
		cOctetsStream.Marshal(m_bDamageRankBtn);
		return os;
	}

	/// <summary>
	/// If this order and the order in Marshal differ, every later field reads bytes meant for
	/// another one. For example, swapping two bools swaps their values silently, and moving the
	/// uint would shift all later values.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// The enum is read by ref straight into the field. How many bytes it takes is decided by
		// COctetsStream, and it must match what Marshal writes.
		cOctetsStream.UnMarshal(ref m_eMapType);
		cOctetsStream.UnMarshal(ref m_bIsOnLineScene);
		cOctetsStream.UnMarshal(ref m_bIsRoomScene);
		cOctetsStream.UnMarshal(ref m_bIsArenaScene);
		cOctetsStream.UnMarshal(ref m_bResetAiState);
		cOctetsStream.UnMarshal(ref m_bCreateLocalHero);
		cOctetsStream.UnMarshal(ref m_bCreateMultiLocalHero);
		cOctetsStream.UnMarshal(ref m_bResetSpAfterEnterScene);
		cOctetsStream.UnMarshal(ref m_bSetLocalFactionID);
		cOctetsStream.UnMarshal(ref m_bChangeHeroOnDeadClient);
		cOctetsStream.UnMarshal(ref m_bChangeHeroOnDeadServer);
		cOctetsStream.UnMarshal(ref m_bNoHitBack);
		cOctetsStream.UnMarshal(ref m_bSyncAiState);
		cOctetsStream.UnMarshal(ref m_bSyncSelfPosition);
		cOctetsStream.UnMarshal(ref m_bUpdateUnitAccountName);
		cOctetsStream.UnMarshal(ref m_bChangeHeroByLowHp);
		cOctetsStream.UnMarshal(ref m_bChangeHeroByType);
		cOctetsStream.UnMarshal(ref m_bNotAllowedAutoAttackAi);
		cOctetsStream.UnMarshal(ref m_bUploadMyPos);
		cOctetsStream.UnMarshal(ref m_bNotGetRegionPos);
		cOctetsStream.UnMarshal(ref m_bCanRevive);
		cOctetsStream.UnMarshal(ref m_bReviveAtBirthPos);
		cOctetsStream.UnMarshal(ref m_dwCountDownTime);
		cOctetsStream.UnMarshal(ref m_bDamageRankBtn);
		return os;
	}

	/// <summary>
	/// Builds a one-line text form such as MapLogicCfg{m_eMapType = EMT_HOME, m_bIsOnLineScene =
	/// ..., ...}. It is for display only and is never read back.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("MapLogicCfg{");
		cStringBuilder.Marshal("m_eMapType = ");
		// The enum is written by its member name, for example EMT_HOME, not by its number.
		cStringBuilder.Marshal(m_eMapType.ToString());
		cStringBuilder.Marshal(", m_bIsOnLineScene = ");
		cStringBuilder.Marshal(m_bIsOnLineScene);
		cStringBuilder.Marshal(", m_bIsRoomScene = ");
		cStringBuilder.Marshal(m_bIsRoomScene);
		cStringBuilder.Marshal(", m_bIsArenaScene = ");
		cStringBuilder.Marshal(m_bIsArenaScene);
		cStringBuilder.Marshal(", m_bResetAiState = ");
		cStringBuilder.Marshal(m_bResetAiState);
		cStringBuilder.Marshal(", m_bCreateLocalHero = ");
		cStringBuilder.Marshal(m_bCreateLocalHero);
		cStringBuilder.Marshal(", m_bCreateMultiLocalHero = ");
		cStringBuilder.Marshal(m_bCreateMultiLocalHero);
		cStringBuilder.Marshal(", m_bResetSpAfterEnterScene = ");
		cStringBuilder.Marshal(m_bResetSpAfterEnterScene);
		cStringBuilder.Marshal(", m_bSetLocalFactionID = ");
		cStringBuilder.Marshal(m_bSetLocalFactionID);
		cStringBuilder.Marshal(", m_bChangeHeroOnDeadClient = ");
		cStringBuilder.Marshal(m_bChangeHeroOnDeadClient);
		cStringBuilder.Marshal(", m_bChangeHeroOnDeadServer = ");
		cStringBuilder.Marshal(m_bChangeHeroOnDeadServer);
		cStringBuilder.Marshal(", m_bNoHitBack = ");
		cStringBuilder.Marshal(m_bNoHitBack);
		cStringBuilder.Marshal(", m_bSyncAiState = ");
		cStringBuilder.Marshal(m_bSyncAiState);
		cStringBuilder.Marshal(", m_bSyncSelfPosition = ");
		cStringBuilder.Marshal(m_bSyncSelfPosition);
		cStringBuilder.Marshal(", m_bUpdateUnitAccountName = ");
		cStringBuilder.Marshal(m_bUpdateUnitAccountName);
		cStringBuilder.Marshal(", m_bChangeHeroByLowHp = ");
		cStringBuilder.Marshal(m_bChangeHeroByLowHp);
		cStringBuilder.Marshal(", m_bChangeHeroByType = ");
		cStringBuilder.Marshal(m_bChangeHeroByType);
		cStringBuilder.Marshal(", m_bNotAllowedAutoAttackAi = ");
		cStringBuilder.Marshal(m_bNotAllowedAutoAttackAi);
		cStringBuilder.Marshal(", m_bUploadMyPos = ");
		cStringBuilder.Marshal(m_bUploadMyPos);
		cStringBuilder.Marshal(", m_bNotGetRegionPos = ");
		cStringBuilder.Marshal(m_bNotGetRegionPos);
		cStringBuilder.Marshal(", m_bCanRevive = ");
		cStringBuilder.Marshal(m_bCanRevive);
		cStringBuilder.Marshal(", m_bReviveAtBirthPos = ");
		cStringBuilder.Marshal(m_bReviveAtBirthPos);
		cStringBuilder.Marshal(", m_dwCountDownTime = ");
		cStringBuilder.Marshal(m_dwCountDownTime);
		cStringBuilder.Marshal(", m_bDamageRankBtn = ");
		cStringBuilder.Marshal(m_bDamageRankBtn);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
