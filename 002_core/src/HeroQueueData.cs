/*
 * Holds per-hero values for queueing and encodes them as a flat run of seven scalar fields.
 * Marshal and UnMarshal walk the fields in the same order, from hero ID first to fashion ID last,
 * and that order is the whole wire layout. No tags or lengths are written, so reordering or
 * inserting a field on one side only shifts every later value. Clone round-trips through a new
 * COctetsStream, and Clear restores the constructor's defaults.
 */
using System;
using OBBENOR;

// 排队需要的英雄信息
public class HeroQueueData : CData
{
	public UInt32 		m_dwHeroID;
	public UInt32 		m_dwStarLevel;
	/// <summary>
	/// These two fields are UInt16, so they go through the 16-bit overloads of Marshal and
	/// UnMarshal. Widening either type changes which overload is chosen and may change the encoded
	/// layout.
	/// </summary>
	public UInt16 		m_wKungfuLevel;
	public UInt16 		m_wLevel;
	/// <summary>
	/// This is the only 64-bit field here, so it goes through the UInt64 overload, unlike its
	/// neighbours.
	/// </summary>
	public UInt64 		m_qwGuildID;
	public Boolean 		m_bIsAwake;
	public UInt32 		m_dwFashionID;




	public HeroQueueData()
	{
		m_dwHeroID = 0;
		m_dwStarLevel = 0;
		m_wKungfuLevel = 0;
		m_wLevel = 0;
		m_qwGuildID = 0;
		m_bIsAwake = false;
		m_dwFashionID = 0;
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_dwStarLevel = 0;
		m_wKungfuLevel = 0;
		m_wLevel = 0;
		m_qwGuildID = 0;
		m_bIsAwake = false;
		m_dwFashionID = 0;
	}
	public override CData CreateData()
	{
		return new HeroQueueData();
	}

	// 克隆自身的拷贝
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	// 进行编码操作，将变量按照某种规则放如Octets中，以便跨网络传输
	override public IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.Marshal(m_dwHeroID);
		os.Marshal(m_dwStarLevel);
		os.Marshal(m_wKungfuLevel);
		os.Marshal(m_wLevel);
		os.Marshal(m_qwGuildID);
		os.Marshal(m_bIsAwake);
		os.Marshal(m_dwFashionID);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Reads must follow the exact order of Marshal above. Each ref call overwrites its field
		// in place.
		os.UnMarshal(ref m_dwHeroID);
		os.UnMarshal(ref m_dwStarLevel);
		os.UnMarshal(ref m_wKungfuLevel);
		os.UnMarshal(ref m_wLevel);
		os.UnMarshal(ref m_qwGuildID);
		os.UnMarshal(ref m_bIsAwake);
		os.UnMarshal(ref m_dwFashionID);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("HeroQueueData{");
		oct.Marshal("m_dwHeroID = ");
		oct.Marshal(m_dwHeroID);
		oct.Marshal(", m_dwStarLevel = ");
		oct.Marshal(m_dwStarLevel);
		oct.Marshal(", m_wKungfuLevel = ");
		oct.Marshal(m_wKungfuLevel);
		oct.Marshal(", m_wLevel = ");
		oct.Marshal(m_wLevel);
		oct.Marshal(", m_qwGuildID = ");
		oct.Marshal(m_qwGuildID);
		oct.Marshal(", m_bIsAwake = ");
		oct.Marshal(m_bIsAwake);
		oct.Marshal(", m_dwFashionID = ");
		oct.Marshal(m_dwFashionID);
		oct.Marshal("}");

		return sb;
	}
}
