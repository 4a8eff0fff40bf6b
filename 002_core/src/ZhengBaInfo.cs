/*
 * Carries the state of a ZhengBa fight as one unit: a BossInfo with current and maximum HP, two
 * damage ranks, the boss being fought, and lists of hero IDs, hero max HP, levels, star levels,
 * fashion IDs, weapons, awake flags and break-through data. It serializes this field by field
 * through a COctetsStream, including the nested BossInfo and the list elements. Clone copies by
 * writing and re-reading into a fresh instance. The constructor and Clear both leave every list
 * and the BossInfo allocated but empty.
 */
using OBBENOR;
using System.Collections.Generic;
public class ZhengBaInfo : CData
{
	/// <summary>
	/// Allocated once in the constructor and reset in place by Clear, so UnMarshal can read into it
	/// without replacing it.
	/// </summary>
	public BossInfo m_oBossInfo;
	public uint m_dwBossCurHP;	// boss现在血量
	public uint m_dwBossMaxHP;	// boss最大血量
	public uint m_dwMaxDamageRank;	// 最大伤害排名
	public uint m_dwAllDamageRank;	// 总伤害排名
	/// <summary>
	/// Each list is serialized on its own; nothing in this class checks that the lists match in
	/// length or that their indexes line up.
	/// </summary>
	public List<uint> m_oHeroIDs;	// 贵族的ID
	public List<uint> m_oHeroMaxHP;	// 贵族最大血量
	public List<ushort> m_oLevels;	// 等级
	public List<ushort> m_oStarLevels;	// 星级
	public List<uint> m_oFashionIDs;	// 时装id
	public List<SimpleWeaponInfo> m_oWeapons;	// 武器
	public List<bool> m_oIsAwakes;	// 是不是觉醒
	/// <summary>
	/// Declared and marshalled between the lists, so it sits near the end of the stream, after
	/// m_oIsAwakes and before m_oBreakThrough.
	/// </summary>
	public uint m_dwCurBoss;	// 现在正挑战的boss
	public List<BreakThoughInfo> m_oBreakThrough;	// 突破的信息

	public ZhengBaInfo()
	{
		m_oBossInfo = new BossInfo();
		m_dwBossCurHP = 0;
		m_dwBossMaxHP = 0;
		m_dwMaxDamageRank = 0;
		m_dwAllDamageRank = 0;
		m_oHeroIDs = new List<uint>();
		m_oHeroMaxHP = new List<uint>();
		m_oLevels = new List<ushort>();
		m_oStarLevels = new List<ushort>();
		m_oFashionIDs = new List<uint>();
		m_oWeapons = new List<SimpleWeaponInfo>();
		m_oIsAwakes = new List<bool>();
		m_dwCurBoss = 0;
		m_oBreakThrough = new List<BreakThoughInfo>();
	}

	override public void Clear()
	{
		// BossInfo and the lists are emptied in place, keeping the same objects that UnMarshal
		// later fills.
		m_oBossInfo.Clear();
		m_dwBossCurHP = 0;
		m_dwBossMaxHP = 0;
		m_dwMaxDamageRank = 0;
		m_dwAllDamageRank = 0;
		m_oHeroIDs.Clear();
		m_oHeroMaxHP.Clear();
		m_oLevels.Clear();
		m_oStarLevels.Clear();
		m_oFashionIDs.Clear();
		m_oWeapons.Clear();
		m_oIsAwakes.Clear();
		m_dwCurBoss = 0;
		m_oBreakThrough.Clear();
	}

	override public CData CreateData()
	{
	return new ZhengBaInfo();
	}

	/// <summary>
	/// The copy gets its own BossInfo and lists, because the fresh instance from CreateData
	/// allocates them and UnMarshal fills those rather than taking the originals.
	/// </summary>
	override public CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData os2  = (ZhengBaInfo)CreateData();
		os.UnMarshal(os2);
		return os2;
	}


	override public IOctetsStream Marshal( IOctetsStream os )
  	{
		COctetsStream _os_ = (COctetsStream)os;
		// The nested BossInfo is written first, ahead of the HP fields, and UnMarshal reads it
		// first as well; moving it in one method alone would misalign every later field.
		_os_.Marshal(m_oBossInfo);
		_os_.Marshal(m_dwBossCurHP);
		_os_.Marshal(m_dwBossMaxHP);
		_os_.Marshal(m_dwMaxDamageRank);
		_os_.Marshal(m_dwAllDamageRank);
		_os_.Marshal(m_oHeroIDs);
		_os_.Marshal(m_oHeroMaxHP);
		_os_.Marshal(m_oLevels);
		_os_.Marshal(m_oStarLevels);
		_os_.Marshal(m_oFashionIDs);
		_os_.Marshal(m_oWeapons);
		_os_.Marshal(m_oIsAwakes);
		_os_.Marshal(m_dwCurBoss);
		_os_.Marshal(m_oBreakThrough);
		return os;

 	}

  	/// <summary>
  	/// Reference members (BossInfo and the lists) go in without ref, so the call fills the objects
  	/// the constructor created; value members use ref so they can be assigned.
  	/// </summary>
  	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(m_oBossInfo);
		_os_.UnMarshal(ref m_dwBossCurHP);
		_os_.UnMarshal(ref m_dwBossMaxHP);
		_os_.UnMarshal(ref m_dwMaxDamageRank);
		_os_.UnMarshal(ref m_dwAllDamageRank);
		_os_.UnMarshal(m_oHeroIDs);
		_os_.UnMarshal(m_oHeroMaxHP);
		_os_.UnMarshal(m_oLevels);
		_os_.UnMarshal(m_oStarLevels);
		_os_.UnMarshal(m_oFashionIDs);
		_os_.UnMarshal(m_oWeapons);
		_os_.UnMarshal(m_oIsAwakes);
		_os_.UnMarshal(ref m_dwCurBoss);
		_os_.UnMarshal(m_oBreakThrough);
		return os;

 	}

	/// <summary>
	/// Nests the boss info and each list inside ZhengBaInfo{...}, each one preceded by a literal
	/// label, in the same order as Marshal.
	/// </summary>
	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("ZhengBaInfo{");
		_sb_.Marshal("m_oBossInfo = ");
		_sb_.Marshal(m_oBossInfo);
		_sb_.Marshal(", m_dwBossCurHP = ");
		_sb_.Marshal(m_dwBossCurHP);
		_sb_.Marshal(", m_dwBossMaxHP = ");
		_sb_.Marshal(m_dwBossMaxHP);
		_sb_.Marshal(", m_dwMaxDamageRank = ");
		_sb_.Marshal(m_dwMaxDamageRank);
		_sb_.Marshal(", m_dwAllDamageRank = ");
		_sb_.Marshal(m_dwAllDamageRank);
		_sb_.Marshal(", m_oHeroIDs = ");
		_sb_.Marshal(m_oHeroIDs);
		_sb_.Marshal(", m_oHeroMaxHP = ");
		_sb_.Marshal(m_oHeroMaxHP);
		_sb_.Marshal(", m_oLevels = ");
		_sb_.Marshal(m_oLevels);
		_sb_.Marshal(", m_oStarLevels = ");
		_sb_.Marshal(m_oStarLevels);
		_sb_.Marshal(", m_oFashionIDs = ");
		_sb_.Marshal(m_oFashionIDs);
		_sb_.Marshal(", m_oWeapons = ");
		_sb_.Marshal(m_oWeapons);
		_sb_.Marshal(", m_oIsAwakes = ");
		_sb_.Marshal(m_oIsAwakes);
		_sb_.Marshal(", m_dwCurBoss = ");
		_sb_.Marshal(m_dwCurBoss);
		_sb_.Marshal(", m_oBreakThrough = ");
		_sb_.Marshal(m_oBreakThrough);
		_sb_.Marshal("}");

		return sb;
	}
}
