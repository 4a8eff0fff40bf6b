/*
 * One entry of the list carried by GetGuildBossTopRankRes: an account name followed by a 64-bit
 * damage value. The name is written before the damage and read back in the same order, and Clear
 * returns both to an empty string and zero.
 */
using System;

public class GuildBossTopRankItem : OBBENOR.CData
{
	public string m_strAccountName;
	public UInt64 m_qwDamage;

	public GuildBossTopRankItem()
	{
		// Starts as an empty string, not null, and Clear restores that.
		m_strAccountName = "";
		m_qwDamage = 0;
	}

	public override void Clear()
	{
		m_strAccountName = "";
		m_qwDamage = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new GuildBossTopRankItem();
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
		ros.Marshal(m_strAccountName);
		ros.Marshal(m_qwDamage);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_strAccountName);
		ros.UnMarshal(ref m_qwDamage);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GuildBossTopRankItem{");
		csb.Marshal("m_strAccountName = ");
		csb.Marshal(m_strAccountName);
		csb.Marshal(", ");
		csb.Marshal("m_qwDamage = ");
		csb.Marshal(m_qwDamage);
		csb.Marshal("}");
		return sb;
	}
}
