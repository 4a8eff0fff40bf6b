/*
 * Bundles per-hero guild war state keyed by a uint hero index: HP, revive counts and
 * HeroAttributes are kept in three SortedDictionary maps, plus one ushort add-score count. Marshal
 * writes the three maps and then the counter in one order, and UnMarshal reads them back in that
 * same order. Clone copies through a fresh COctetsStream.
 */
using System.Collections.Generic;
using OBBENOR;



public class GuildWarHeroInfo : CData
{
	/// <summary>
	/// GuildWarHeroIdx->HP
	/// </summary>
	public SortedDictionary<uint, uint> m_oHP;
	public SortedDictionary<uint, ushort> m_oReviveCount;
	public ushort m_wAddScoreCount;
	public SortedDictionary<uint, HeroAttributes> m_oHeroAttributes;

	public GuildWarHeroInfo()
	{
		// The maps are created here, and Clear only empties them without replacing them. UnMarshal
		// fills them in place without ref, so they must not be null when it runs.
		m_oHP = new SortedDictionary<uint, uint>();
		m_oReviveCount = new SortedDictionary<uint, ushort>();
		m_wAddScoreCount = 0;
		m_oHeroAttributes = new SortedDictionary<uint, HeroAttributes>();
	}

	public override void Clear()
	{
		m_oHP.Clear();
		m_oReviveCount.Clear();
		m_wAddScoreCount = 0;
		m_oHeroAttributes.Clear();
	}

	public override CData CreateData()
	{

		return new GuildWarHeroInfo();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData ret = this.CreateData();
		oos.Marshal(this);
		oos.UnMarshal(ret);
		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.Marshal(this.m_oHP);
		oos.Marshal(this.m_oReviveCount);
		oos.Marshal(this.m_wAddScoreCount);
		oos.Marshal(this.m_oHeroAttributes);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(this.m_oHP);
		oos.UnMarshal(this.m_oReviveCount);
		oos.UnMarshal(ref this.m_wAddScoreCount);
		oos.UnMarshal(this.m_oHeroAttributes);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		sb.Marshal("GuildWarHeroInfo{");
		sb.Marshal("m_oHP = ");
		// The maps go through the CStringBuilder cast, while labels and the scalar counter use the
		// interface directly.
		osb.Marshal(this.m_oHP);
		sb.Marshal(", m_oReviveCount = ");
		osb.Marshal(this.m_oReviveCount);
		sb.Marshal(", m_wAddScoreCount = ");
		sb.Marshal(this.m_wAddScoreCount);
		sb.Marshal(", m_oHeroAttributes = ");
		osb.Marshal(this.m_oHeroAttributes);
		sb.Marshal("}");
		return sb;
	}
}
