/*
 * Describes one guild boss entry as a fixed set of fields: a boss ID, a UInt16 position, a list of
 * UInt16 m_oPrePosition values, a map ID, two drop IDs and a guild experience amount. Marshal and
 * UnMarshal walk the seven fields in the same order. Adding a field means placing it at the same
 * spot in both, and in MarshalString for readable output. Clone round-trips the whole object
 * through a new COctetsStream.
 */
using System;
using System.Collections.Generic;

public class GuildBossConfig : OBBENOR.CData
{
	public UInt32 m_dwBossID;
	public UInt16 m_wPosition;
	/// <summary>
	/// The only collection field. The constructor allocates it and Clear empties it in place, since
	/// UnMarshal reads into the existing list instead of replacing it.
	/// </summary>
	public List<UInt16> m_oPrePosition;
	public UInt16 m_wMapID;
	public UInt32 m_dwBossDropID;
	public UInt32 m_dwFinalDropID;
	public UInt32 m_dwGuildExp;

	public GuildBossConfig()
	{
		m_dwBossID = 0;
		m_wPosition = 0;
		m_oPrePosition = new List<UInt16>();
		m_wMapID = 0;
		m_dwBossDropID = 0;
		m_dwFinalDropID = 0;
		m_dwGuildExp = 0;
	}

	public override void Clear()
	{
		m_dwBossID = 0;
		m_wPosition = 0;
		m_oPrePosition.Clear();
		m_wMapID = 0;
		m_dwBossDropID = 0;
		m_dwFinalDropID = 0;
		m_dwGuildExp = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new GuildBossConfig();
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
		ros.Marshal(m_dwBossID);
		ros.Marshal(m_wPosition);
		ros.Marshal(m_oPrePosition);
		ros.Marshal(m_wMapID);
		ros.Marshal(m_dwBossDropID);
		ros.Marshal(m_dwFinalDropID);
		ros.Marshal(m_dwGuildExp);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_dwBossID);
		ros.UnMarshal(ref m_wPosition);
		ros.UnMarshal(m_oPrePosition);
		ros.UnMarshal(ref m_wMapID);
		ros.UnMarshal(ref m_dwBossDropID);
		ros.UnMarshal(ref m_dwFinalDropID);
		ros.UnMarshal(ref m_dwGuildExp);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("GuildBossConfig{");
		csb.Marshal("m_dwBossID = ");
		csb.Marshal(m_dwBossID);
		csb.Marshal(", ");
		csb.Marshal("m_wPosition = ");
		// UInt16 and UInt32 values are appended without a cast; only byte fields in these classes
		// get an int cast.
		csb.Marshal(m_wPosition);
		csb.Marshal(", ");
		csb.Marshal("m_oPrePosition = ");
		csb.Marshal(m_oPrePosition);
		csb.Marshal(", ");
		csb.Marshal("m_wMapID = ");
		csb.Marshal(m_wMapID);
		csb.Marshal(", ");
		csb.Marshal("m_dwBossDropID = ");
		csb.Marshal(m_dwBossDropID);
		csb.Marshal(", ");
		csb.Marshal("m_dwFinalDropID = ");
		csb.Marshal(m_dwFinalDropID);
		csb.Marshal(", ");
		csb.Marshal("m_dwGuildExp = ");
		csb.Marshal(m_dwGuildExp);
		csb.Marshal("}");
		return sb;
	}
}
