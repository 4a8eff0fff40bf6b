/*
 * Defines protocol 1222, a CProtocol with one UInt32 m_dwSupport. The value is marshalled to and
 * from a COctetsStream, printed with the class name for logs, and cloned through a round trip in a
 * fresh stream.
 */
using System;
using OBBENOR;
public class PtcC2GReq_EliteGetBaoBox : CProtocol
{
	public const uint PROTOCOL_TYPE = 1222;
	public UInt32 m_dwSupport;
	public PtcC2GReq_EliteGetBaoBox() : base(1222)
	{
		m_dwSupport = 0;
	}
	public override string GetName()
	{
		return "PtcC2GReq_EliteGetBaoBox";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Puts m_dwSupport back to 0, the constructor's value, so a reused instance marshals as a new
	/// one would.
	/// </summary>
	public override void Clear()
	{
		m_dwSupport = 0;
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_EliteGetBaoBox();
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
	/// Writes only the UInt32, and UnMarshal reads exactly that one value.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.Marshal(m_dwSupport);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_dwSupport);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2GReq_EliteGetBaoBox{");
		kStringBuilder.Marshal("m_dwSupport = ");
		kStringBuilder.Marshal(m_dwSupport);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
