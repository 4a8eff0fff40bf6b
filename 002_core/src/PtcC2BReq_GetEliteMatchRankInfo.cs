/*
 * Defines protocol 1216, a CProtocol carrying a UInt64 account ID and a string m_strEliteID. It
 * marshals them in field order, gives a text form for logs and clones by a round trip through a
 * fresh stream.
 */
using System;
using OBBENOR;
public class PtcC2BReq_GetEliteMatchRankInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1216;
	public UInt64 m_qwAccountID;
	public string m_strEliteID;
	public PtcC2BReq_GetEliteMatchRankInfo() : base(1216)
	{
		m_qwAccountID = 0;
		// Starts as an empty string rather than null, and Clear restores that, so Marshal and
		// MarshalString get a string object unless a caller assigns null to this public field.
		m_strEliteID = "";
	}
	public override string GetName()
	{
		return "PtcC2BReq_GetEliteMatchRankInfo";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_strEliteID = "";
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_GetEliteMatchRankInfo();
	}
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.Marshal(m_qwAccountID);
		kStream.Marshal(m_strEliteID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		// Read order must match the write order in Marshal: the UInt64 first, then the string.
		kStream.UnMarshal(ref m_qwAccountID);
		kStream.UnMarshal(ref m_strEliteID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2BReq_GetEliteMatchRankInfo{");
		kStringBuilder.Marshal("m_qwAccountID = ");
		kStringBuilder.Marshal(m_qwAccountID);
		kStringBuilder.Marshal(", m_strEliteID = ");
		kStringBuilder.Marshal(m_strEliteID);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
