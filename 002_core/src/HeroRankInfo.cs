/*
 * Holds one hero's rank-display data and converts it to bytes or debug text. Marshal writes the
 * nine fields in declaration order, and UnMarshal reads them back in that same order. Clone
 * depends on that pairing: it serializes this object and reads the bytes into a fresh instance
 * from CreateData. The two nested objects are created once in the constructor and afterwards are
 * only cleared or refilled in place.
 */
using OBBENOR;
using System;
public class HeroRankInfo : CData
{
	public UInt32 m_dwHeroID;
	public UInt16 m_wKungfuLevel;
	public UInt16 m_wLevel;
	public UInt16 m_wStarLevel;
	public Boolean m_bIsAwake;
	public UInt32 m_dwFashionID;
	public SimpleWeaponInfo m_oWeapon;
	public UInt16 m_wSuitID;
	public BreakThoughInfo m_oBreakThoughInfo;

	public HeroRankInfo()
	{
		m_dwHeroID = 0;
		m_wKungfuLevel = 0;
		m_wLevel = 0;
		m_wStarLevel = 0;
		m_bIsAwake = false;
		m_dwFashionID = 0;
		// Created here so that UnMarshal and Clear have an object to work on, because neither of
		// them assigns a new one.
		m_oWeapon = new SimpleWeaponInfo();
		m_wSuitID = 0;
		m_oBreakThoughInfo = new BreakThoughInfo();
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_wKungfuLevel = 0;
		m_wLevel = 0;
		m_wStarLevel = 0;
		m_bIsAwake = false;
		m_dwFashionID = 0;
		m_oWeapon.Clear();
		m_wSuitID = 0;
		m_oBreakThoughInfo.Clear();
	}

	public override CData CreateData()
	{
		return new HeroRankInfo();
	}

	public override CData Clone()
	{
		var os = new COctetsStream();
		os.Marshal(this);
		CData d = CreateData();
		os.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		// The write order here is the byte layout. UnMarshal must read the same fields in the same
		// order, or every later field is read from the wrong bytes.
		_os_.Marshal(m_dwHeroID);
		_os_.Marshal(m_wKungfuLevel);
		_os_.Marshal(m_wLevel);
		_os_.Marshal(m_wStarLevel);
		_os_.Marshal(m_bIsAwake);
		_os_.Marshal(m_dwFashionID);
		_os_.Marshal(m_oWeapon);
		_os_.Marshal(m_wSuitID);
		_os_.Marshal(m_oBreakThoughInfo);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		_os_.UnMarshal(ref m_dwHeroID);
		_os_.UnMarshal(ref m_wKungfuLevel);
		_os_.UnMarshal(ref m_wLevel);
		_os_.UnMarshal(ref m_wStarLevel);
		_os_.UnMarshal(ref m_bIsAwake);
		_os_.UnMarshal(ref m_dwFashionID);
		// There is no ref here, so the stream fills the weapon object that already exists instead
		// of assigning a new one.
		_os_.UnMarshal(m_oWeapon);
		_os_.UnMarshal(ref m_wSuitID);
		_os_.UnMarshal(m_oBreakThoughInfo);

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;

		_sb_.Marshal("HeroRankInfo{");
		_sb_.Marshal("m_dwHeroID = ");
		_sb_.Marshal(m_dwHeroID);
		_sb_.Marshal(", m_wKungfuLevel = ");
		_sb_.Marshal(m_wKungfuLevel);
		_sb_.Marshal(", m_wLevel = ");
		_sb_.Marshal(m_wLevel);
		_sb_.Marshal(", m_wStarLevel = ");
		_sb_.Marshal(m_wStarLevel);
		_sb_.Marshal(", m_bIsAwake = ");
		_sb_.Marshal(m_bIsAwake);
		_sb_.Marshal(", m_dwFashionID = ");
		_sb_.Marshal(m_dwFashionID);
		_sb_.Marshal(", m_oWeapon = ");
		_sb_.Marshal(m_oWeapon);
		_sb_.Marshal(", m_wSuitID = ");
		_sb_.Marshal(m_wSuitID);
		_sb_.Marshal(", m_oBreakThoughInfo = ");
		_sb_.Marshal(m_oBreakThoughInfo);
		_sb_.Marshal("}");

		return sb;
	}
}
