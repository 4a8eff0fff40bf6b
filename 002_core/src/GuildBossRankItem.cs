/*
 * One row of a guild boss damage ranking: account ID and name, head image and frame IDs, level,
 * VIP level and damage. Marshal and UnMarshal cover the seven fields in declaration order with
 * m_dwHeadFrameID last, so on the wire the frame ID follows the damage value. The constructor and
 * Clear reset every field to zero or an empty string.
 */
using System;

public class GuildBossRankItem : OBBENOR.CData
{
	public UInt64 m_qwAccountID;
	public string m_strAccountName;
	public UInt32 m_dwHeadImageID;
	public UInt16 m_wLevel;
	public byte m_btVipLevel;
	public UInt64 m_qwDamage;
	public UInt32 m_dwHeadFrameID;

	public GuildBossRankItem()
	{
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_qwDamage = 0;
		m_dwHeadFrameID = 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_wLevel = 0;
		m_btVipLevel = 0;
		m_qwDamage = 0;
		m_dwHeadFrameID = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new GuildBossRankItem();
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
		ros.Marshal(m_qwAccountID);
		ros.Marshal(m_strAccountName);
		ros.Marshal(m_dwHeadImageID);
		ros.Marshal(m_wLevel);
		ros.Marshal(m_btVipLevel);
		ros.Marshal(m_qwDamage);
		// Last field on the wire; any field added after it must also be read after it in
		// UnMarshal.
		ros.Marshal(m_dwHeadFrameID);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_qwAccountID);
		ros.UnMarshal(ref m_strAccountName);
		ros.UnMarshal(ref m_dwHeadImageID);
		ros.UnMarshal(ref m_wLevel);
		ros.UnMarshal(ref m_btVipLevel);
		ros.UnMarshal(ref m_qwDamage);
		ros.UnMarshal(ref m_dwHeadFrameID);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GuildBossRankItem{");
		csb.Marshal("m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal(", ");
		csb.Marshal("m_strAccountName = ");
		csb.Marshal(m_strAccountName);
		csb.Marshal(", ");
		csb.Marshal("m_dwHeadImageID = ");
		csb.Marshal(m_dwHeadImageID);
		csb.Marshal(", ");
		csb.Marshal("m_wLevel = ");
		csb.Marshal(m_wLevel);
		csb.Marshal(", ");
		csb.Marshal("m_btVipLevel = ");
		// Cast to int so the integer overload formats the VIP level byte, matching how the other
		// byte fields in these classes are printed.
		csb.Marshal((int)m_btVipLevel);
		csb.Marshal(", ");
		csb.Marshal("m_qwDamage = ");
		csb.Marshal(m_qwDamage);
		csb.Marshal(", ");
		csb.Marshal("m_dwHeadFrameID = ");
		csb.Marshal(m_dwHeadFrameID);
		csb.Marshal("}");
		return sb;
	}
}
