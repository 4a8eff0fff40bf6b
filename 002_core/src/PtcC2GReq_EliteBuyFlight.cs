/*
 * Defines protocol 1220, a CProtocol holding a UInt32 m_dwCost and a UInt64 m_qwBeSupporter. They
 * are written to and read from a COctetsStream in that order, and the message also has a text form
 * for logs.
 */
using System;
using OBBENOR;
public class PtcC2GReq_EliteBuyFlight : CProtocol
{
	public const uint PROTOCOL_TYPE = 1220;
	public UInt32 m_dwCost;
	public UInt64 m_qwBeSupporter;
	/// <summary>
	/// PROTOCOL_TYPE and the base constructor argument both hold 1220 and must stay equal.
	/// </summary>
	public PtcC2GReq_EliteBuyFlight() : base(1220)
	{
		m_dwCost = 0;
		m_qwBeSupporter = 0;
	}
	public override string GetName()
	{
		return "PtcC2GReq_EliteBuyFlight";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_dwCost = 0;
		m_qwBeSupporter = 0;
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_EliteBuyFlight();
	}
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	/// <summary>
	/// Casts to COctetsStream, so passing any other IOctetsStream implementation throws an
	/// InvalidCastException. The cost is written before the UInt64, and UnMarshal must read in that
	/// order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.Marshal(m_dwCost);
		kStream.Marshal(m_qwBeSupporter);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_dwCost);
		kStream.UnMarshal(ref m_qwBeSupporter);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2GReq_EliteBuyFlight{");
		kStringBuilder.Marshal("m_dwCost = ");
		kStringBuilder.Marshal(m_dwCost);
		kStringBuilder.Marshal(", m_qwBeSupporter = ");
		kStringBuilder.Marshal(m_qwBeSupporter);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
