/*
 * Protocol message with type 0x2DF, which equals the 735 passed to the base constructor; the two
 * numbers must stay equal. It carries a UInt16 position and a list of UInt32 values in m_oHeroID,
 * written and read in that order. Clone round-trips it through a COctetsStream like the data
 * classes.
 */
using System;
using System.Collections.Generic;

public class PtcC2GReq_EnterGuildBossMap : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 0x2DF;
	public UInt16 m_wPosition;
	public List<UInt32> m_oHeroID;

	/// <summary>
	/// 735 is the decimal form of 0x2DF: 2×256 + 13×16 + 15.
	/// </summary>
	public PtcC2GReq_EnterGuildBossMap() : base(735)
	{
		m_wPosition = 0;
		m_oHeroID = new List<UInt32>();
	}

	public override string GetName()
	{
		return "PtcC2GReq_EnterGuildBossMap";
	}

	public override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wPosition = 0;
		// Clear empties the list instead of replacing it, so UnMarshal still has an instance to
		// fill.
		m_oHeroID.Clear();
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2GReq_EnterGuildBossMap();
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
		ros.Marshal(m_wPosition);
		ros.Marshal(m_oHeroID);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_wPosition);
		ros.UnMarshal(m_oHeroID);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("PtcC2GReq_EnterGuildBossMap{");
		csb.Marshal("m_wPosition = ");
		csb.Marshal(m_wPosition);
		csb.Marshal(", ");
		csb.Marshal("m_oHeroID = ");
		csb.Marshal(m_oHeroID);
		csb.Marshal("}");
		return sb;
	}
}
