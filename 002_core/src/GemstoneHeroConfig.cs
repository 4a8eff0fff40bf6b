/*
 * Defines three CData records: GemstoneHeroCfg holds a pool ID and a flag around a list of
 * GemstoneHeroSuitCfg entries, each entry holds a hero ID, a suit ID and a uint m_dwProb, and
 * GemstoneHeroTagCfg pairs a hero ID with a string. Each class writes its own fields in a fixed
 * order and reads them back in that same order. GemstoneHeroCfg places its nested list between its
 * two scalar fields on the stream, so the order pool ID, list, flag must be kept in both
 * directions.
 */
using System.Collections.Generic;
using OBBENOR;

public class GemstoneHeroCfg : CData
{
	public int m_nHeroPoolID;
	public List<GemstoneHeroSuitCfg> m_oHeroCfg;
	public bool m_bRealRandom;

	public GemstoneHeroCfg()
	{
		m_nHeroPoolID = 0;
		// Created here once; Clear and UnMarshal both work on this same list instance.
		m_oHeroCfg = new List<GemstoneHeroSuitCfg>();
		m_bRealRandom = false;	
	}

	public override void Clear()
	{
		m_nHeroPoolID = 0;
		// Empties the existing list rather than replacing it, so the list stays non-null for later
		// reads.
		m_oHeroCfg.Clear();
		m_bRealRandom = false;
	}

	public override CData CreateData() { return new GemstoneHeroCfg(); }
	/// <summary>
	/// The clone gets its own list from the constructor, filled from the stream copy of this one.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_nHeroPoolID);
		// Written between the pool ID and the flag; UnMarshal must read it at the same position or
		// the flag is read from list data.
		o.Marshal(m_oHeroCfg);
		o.Marshal(m_bRealRandom);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_nHeroPoolID);
		o.UnMarshal(m_oHeroCfg);
		o.UnMarshal(ref m_bRealRandom);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneHeroCfg{");
		o.Marshal("m_nHeroPoolID = "); o.Marshal(m_nHeroPoolID);
		o.Marshal(", m_oHeroCfg = "); o.Marshal(m_oHeroCfg);
		o.Marshal(", m_bRealRandom = "); o.Marshal(m_bRealRandom);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}

public class GemstoneHeroSuitCfg : CData
{
	public uint m_dwHeroID;
	public int m_nSuitID;
	public uint m_dwProb;

	public GemstoneHeroSuitCfg()
	{
		m_dwHeroID = 0;
		m_nSuitID = 0;
		m_dwProb = 0;	
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_nSuitID = 0;
		m_dwProb = 0;
	}

	public override CData CreateData() { return new GemstoneHeroSuitCfg(); }
	/// <summary>
	/// Round-trips the three scalar fields through a new stream into a fresh instance.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// Hero ID, suit ID, then m_dwProb; UnMarshal reads the same sequence.
		o.Marshal(m_dwHeroID);
		o.Marshal(m_nSuitID);
		o.Marshal(m_dwProb);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwHeroID);
		o.UnMarshal(ref m_nSuitID);
		o.UnMarshal(ref m_dwProb);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneHeroSuitCfg{");
		o.Marshal("m_dwHeroID = "); o.Marshal(m_dwHeroID);
		o.Marshal(", m_nSuitID = "); o.Marshal(m_nSuitID);
		o.Marshal(", m_dwProb = "); o.Marshal(m_dwProb);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}

public class GemstoneHeroTagCfg : CData
{
	public uint m_dwHeroID;
	public string m_strTag;

	public GemstoneHeroTagCfg()
	{
		m_dwHeroID = 0;
		// Starts as the empty string rather than null, so a new or cleared object holds a non-null
		// string.
		m_strTag = "";	
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		// Matches the constructor value, so a cleared object marshals the same as a new one.
		m_strTag = "";
	}

	public override CData CreateData() { return new GemstoneHeroTagCfg(); }
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_dwHeroID);
		o.Marshal(m_strTag);
		return (IOctetsStream)o;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwHeroID);
		// Read by ref, so m_strTag is replaced by the string taken from the stream.
		o.UnMarshal(ref m_strTag);
		return (IOctetsStream)o;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("GemstoneHeroTagCfg{");
		o.Marshal("m_dwHeroID = "); o.Marshal(m_dwHeroID);
		o.Marshal(", m_strTag = "); o.Marshal(m_strTag);
		o.Marshal("}");
		return (IStringBuilder)o;
	}
}
