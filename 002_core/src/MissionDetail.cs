/*
 * Holds one summon-boss mission record and moves it to and from a COctetsStream; the record covers
 * owner profile, map, difficulty, boss HP, reward and result flags, and the set of used hero IDs.
 * Marshal writes the eighteen fields in declaration order, and UnMarshal reads them back in that
 * same order, so the two methods together define the byte layout. Clone reuses that pair: it
 * writes this instance to a fresh stream and reads it into a new instance from CreateData.
 * MarshalString produces a readable name-and-value text dump.
 */
using System.Collections.Generic;
using OBBENOR;




public class MissionDetail : CData
{
	public ulong m_qwMissionID;
	public ulong m_qwOwnerID;
	public string m_strOwnerName;
	public uint m_dwOwnerHeadImageID;
	public ushort m_wOwnerLevel;
	public ushort m_wOwnerVipLevel;
	public ushort m_wMapID;
	public ESummonBossDifficulty m_eDifficulty;
	public uint m_dwStartTime;
	public uint m_dwBossMaxHP;
	public uint m_dwBossHP;
	public bool m_bTakeStartReward;
	public bool m_bTakeEnterReward;
	public bool m_bIsWin;
	public bool m_bIsFinish;
	public ushort m_wFriendCount;
	public bool m_bIsRead;
	/// <summary>
	/// Qualified with OBBENOR so the name cannot resolve to, or clash with,
	/// System.Collections.Generic.SortedSet&lt;T&gt;, which the using list also brings in.
	/// </summary>
	public OBBENOR.SortedSet<uint> m_oUsedHeroID;

	/// <summary>
	/// Sets every field to the same value Clear uses and creates the hero ID set. UnMarshal fills
	/// that set in place rather than assigning it, so it needs this collection to exist.
	/// </summary>
	public
	MissionDetail()
	{
		m_qwMissionID = 0;
		m_qwOwnerID = 0;
		m_strOwnerName = "";
		m_dwOwnerHeadImageID = 0;
		m_wOwnerLevel = 0;
		m_wOwnerVipLevel = 0;
		m_wMapID = 0;
		m_eDifficulty = ESummonBossDifficulty.ESBD_SIMPLE;
		m_dwStartTime = 0;
		m_dwBossMaxHP = 0;
		m_dwBossHP = 0;
		m_bTakeStartReward = false;
		m_bTakeEnterReward = false;
		m_bIsWin = false;
		m_bIsFinish = false;
		m_wFriendCount = 0;
		m_bIsRead = false;
		m_oUsedHeroID = new OBBENOR.SortedSet<uint>() ;
	}

	/// <summary>
	/// Resets to the constructor's values but empties the hero ID set instead of replacing it, so
	/// the same set object stays available for the next UnMarshal.
	/// </summary>
	public override void
	Clear()
	{
		m_qwMissionID = 0;
		m_qwOwnerID = 0;
		m_strOwnerName = "";
		m_dwOwnerHeadImageID = 0;
		m_wOwnerLevel = 0;
		m_wOwnerVipLevel = 0;
		m_wMapID = 0;
		m_eDifficulty = ESummonBossDifficulty.ESBD_SIMPLE;
		m_dwStartTime = 0;
		m_dwBossMaxHP = 0;
		m_dwBossHP = 0;
		m_bTakeStartReward = false;
		m_bTakeEnterReward = false;
		m_bIsWin = false;
		m_bIsFinish = false;
		m_wFriendCount = 0;
		m_bIsRead = false;
		m_oUsedHeroID.Clear();
	}

	public override CData
	CreateData()
	{
		return (CData) new MissionDetail();
	}

	/// <summary>
	/// Copies by round trip: Marshal this into a new stream, then UnMarshal into a fresh
	/// MissionDetail. The clone's hero ID set is its own instance from its constructor, filled from
	/// the bytes.
	/// </summary>
	public override CData
	Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream
	Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		// Field order here is the wire layout, and UnMarshal must read in exactly this order, so
		// any field added, removed or moved must change in both methods together.
		_os_.Marshal(this.m_qwMissionID);
		_os_.Marshal(this.m_qwOwnerID);
		_os_.Marshal(this.m_strOwnerName);
		_os_.Marshal(this.m_dwOwnerHeadImageID);
		_os_.Marshal(this.m_wOwnerLevel);
		_os_.Marshal(this.m_wOwnerVipLevel);
		_os_.Marshal(this.m_wMapID);
		_os_.Marshal(this.m_eDifficulty);
		_os_.Marshal(this.m_dwStartTime);
		_os_.Marshal(this.m_dwBossMaxHP);
		_os_.Marshal(this.m_dwBossHP);
		_os_.Marshal(this.m_bTakeStartReward);
		_os_.Marshal(this.m_bTakeEnterReward);
		_os_.Marshal(this.m_bIsWin);
		_os_.Marshal(this.m_bIsFinish);
		_os_.Marshal(this.m_wFriendCount);
		_os_.Marshal(this.m_bIsRead);
		_os_.Marshal(this.m_oUsedHeroID);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		// Scalars and the string are read by ref straight into the fields, while the set at the
		// end is passed as is and filled in place.
		_os_.UnMarshal(ref this.m_qwMissionID);
		_os_.UnMarshal(ref this.m_qwOwnerID);
		_os_.UnMarshal(ref this.m_strOwnerName);
		_os_.UnMarshal(ref this.m_dwOwnerHeadImageID);
		_os_.UnMarshal(ref this.m_wOwnerLevel);
		_os_.UnMarshal(ref this.m_wOwnerVipLevel);
		_os_.UnMarshal(ref this.m_wMapID);
		_os_.UnMarshal(ref this.m_eDifficulty);
		_os_.UnMarshal(ref this.m_dwStartTime);
		_os_.UnMarshal(ref this.m_dwBossMaxHP);
		_os_.UnMarshal(ref this.m_dwBossHP);
		_os_.UnMarshal(ref this.m_bTakeStartReward);
		_os_.UnMarshal(ref this.m_bTakeEnterReward);
		_os_.UnMarshal(ref this.m_bIsWin);
		_os_.UnMarshal(ref this.m_bIsFinish);
		_os_.UnMarshal(ref this.m_wFriendCount);
		_os_.UnMarshal(ref this.m_bIsRead);
		_os_.UnMarshal(this.m_oUsedHeroID);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("MissionDetail" + "{");
		_sbl_.Marshal("m_qwMissionID" + " = ");
		_sbl_.Marshal(this.m_qwMissionID);
		_sbl_.Marshal(", " + "m_qwOwnerID" + " = ");
		_sbl_.Marshal(this.m_qwOwnerID);
		_sbl_.Marshal(", " + "m_strOwnerName" + " = ");
		_sbl_.Marshal(this.m_strOwnerName);
		_sbl_.Marshal(", " + "m_dwOwnerHeadImageID" + " = ");
		_sbl_.Marshal(this.m_dwOwnerHeadImageID);
		_sbl_.Marshal(", " + "m_wOwnerLevel" + " = ");
		_sbl_.Marshal(this.m_wOwnerLevel);
		_sbl_.Marshal(", " + "m_wOwnerVipLevel" + " = ");
		_sbl_.Marshal(this.m_wOwnerVipLevel);
		_sbl_.Marshal(", " + "m_wMapID" + " = ");
		_sbl_.Marshal(this.m_wMapID);
		_sbl_.Marshal(", " + "m_eDifficulty" + " = ");
		// The enum goes through ToString, so the dump shows a member name such as ESBD_SIMPLE for
		// a fresh instance rather than a number.
		_sbl_.Marshal(this.m_eDifficulty.ToString());
		_sbl_.Marshal(", " + "m_dwStartTime" + " = ");
		_sbl_.Marshal(this.m_dwStartTime);
		_sbl_.Marshal(", " + "m_dwBossMaxHP" + " = ");
		_sbl_.Marshal(this.m_dwBossMaxHP);
		_sbl_.Marshal(", " + "m_dwBossHP" + " = ");
		_sbl_.Marshal(this.m_dwBossHP);
		_sbl_.Marshal(", " + "m_bTakeStartReward" + " = ");
		_sbl_.Marshal(this.m_bTakeStartReward);
		_sbl_.Marshal(", " + "m_bTakeEnterReward" + " = ");
		_sbl_.Marshal(this.m_bTakeEnterReward);
		_sbl_.Marshal(", " + "m_bIsWin" + " = ");
		_sbl_.Marshal(this.m_bIsWin);
		_sbl_.Marshal(", " + "m_bIsFinish" + " = ");
		_sbl_.Marshal(this.m_bIsFinish);
		_sbl_.Marshal(", " + "m_wFriendCount" + " = ");
		_sbl_.Marshal(this.m_wFriendCount);
		_sbl_.Marshal(", " + "m_bIsRead" + " = ");
		_sbl_.Marshal(this.m_bIsRead);
		_sbl_.Marshal(", " + "m_oUsedHeroID" + " = ");
		_sbl_.Marshal(this.m_oUsedHeroID);
		_sbl_.Marshal("}");
		return sb;
	}
}
