/*
 * Defines protocol 1218, a CProtocol with a single UInt64 m_qwBeSupporter. It writes that value to
 * and reads it from a COctetsStream, prints it for logs and clones by a write-then-read round
 * trip.
 */
using System;
using OBBENOR;
public class PtcC2GReq_EliteBuyFlower : CProtocol
{
	public const uint PROTOCOL_TYPE = 1218;
	public UInt64 m_qwBeSupporter;
	public PtcC2GReq_EliteBuyFlower() : base(1218)
	{
		m_qwBeSupporter = 0;
	}
	public override string GetName()
	{
		return "PtcC2GReq_EliteBuyFlower";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_qwBeSupporter = 0;
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_EliteBuyFlower();
	}
	/// <summary>
	/// The copy is built from a fresh CreateData instance filled by UnMarshal, so it shares no
	/// state with the source. The temporary stream is local and is dropped on return.
	/// </summary>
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
		kStream.Marshal(m_qwBeSupporter);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_qwBeSupporter);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2GReq_EliteBuyFlower{");
		kStringBuilder.Marshal("m_qwBeSupporter = ");
		kStringBuilder.Marshal(m_qwBeSupporter);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
