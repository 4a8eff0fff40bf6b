/*
 * Pairs a damage rank byte with a drop ID, marshaled in that order. UnMarshal must keep the same
 * order, and Clone copies the pair through a COctetsStream round trip.
 */
using System;

public class GuildBossRankReward : OBBENOR.CData
{
	public byte m_btDamageRank;
	public UInt32 m_dwDropID;

	public GuildBossRankReward()
	{
		// Zero is both the default and the Clear value for each field.
		m_btDamageRank = 0;
		m_dwDropID = 0;
	}

	public override void Clear()
	{
		m_btDamageRank = 0;
		m_dwDropID = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new GuildBossRankReward();
	}

	public override OBBENOR.CData Clone()
	{
		var os = new COctetsStream();
		OBBENOR.CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.Marshal(m_btDamageRank);
		ros.Marshal(m_dwDropID);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_btDamageRank);
		ros.UnMarshal(ref m_dwDropID);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GuildBossRankReward{");
		csb.Marshal("m_btDamageRank = ");
		// The byte rank goes through an int cast so the integer overload of Marshal is used.
		csb.Marshal((int)m_btDamageRank);
		csb.Marshal(", ");
		csb.Marshal("m_dwDropID = ");
		csb.Marshal(m_dwDropID);
		csb.Marshal("}");
		return sb;
	}
}
