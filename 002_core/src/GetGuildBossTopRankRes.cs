/*
 * Holds a top-rank reply: a rank byte and a damage total, followed by a list of
 * GuildBossTopRankItem entries. Fields go out in the order rank, damage, list and are read back in
 * that order. The list is kept as one instance and filled in place on UnMarshal.
 */
using System;
using System.Collections.Generic;

public class GetGuildBossTopRankRes : OBBENOR.CData
{
	public byte m_btRank;
	public UInt64 m_qwDamage;
	public List<GuildBossTopRankItem> m_oGuildBossTopRankList;

	public GetGuildBossTopRankRes()
	{
		m_btRank = 0;
		m_qwDamage = 0;
		m_oGuildBossTopRankList = new List<GuildBossTopRankItem>();
	}

	public override void Clear()
	{
		m_btRank = 0;
		m_qwDamage = 0;
		m_oGuildBossTopRankList.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new GetGuildBossTopRankRes();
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
		ros.Marshal(m_btRank);
		ros.Marshal(m_qwDamage);
		ros.Marshal(m_oGuildBossTopRankList);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_btRank);
		ros.UnMarshal(ref m_qwDamage);
		// Passed without ref, so the list created in the constructor is filled in place and must
		// not be null.
		ros.UnMarshal(m_oGuildBossTopRankList);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GetGuildBossTopRankRes{");
		csb.Marshal("m_btRank = ");
		// Cast to int so the integer overload of Marshal formats the rank byte.
		csb.Marshal((int)m_btRank);
		csb.Marshal(", ");
		csb.Marshal("m_qwDamage = ");
		csb.Marshal(m_qwDamage);
		csb.Marshal(", ");
		csb.Marshal("m_oGuildBossTopRankList = ");
		csb.Marshal(m_oGuildBossTopRankList);
		csb.Marshal("}");
		return sb;
	}
}
