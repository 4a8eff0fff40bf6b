/*
 * Defines protocol 1313, a CProtocol carrying two UInt32 values, m_dwHeroID then m_dwFashionID.
 * They marshal to and from a COctetsStream in that order, print for logs and clone by a round trip
 * through a fresh stream.
 */
using System;
using OBBENOR;
public class PtcC2MNtf_SetEliteMatchAvatar : CProtocol
{
	public const uint PROTOCOL_TYPE = 1313;
	public UInt32 m_dwHeroID;
	public UInt32 m_dwFashionID;
	/// <summary>
	/// The literal 1313 passed to the base duplicates PROTOCOL_TYPE, so both must change together.
	/// </summary>
	public PtcC2MNtf_SetEliteMatchAvatar() : base(1313)
	{
		m_dwHeroID = 0;
		m_dwFashionID = 0;
	}
	public override string GetName()
	{
		return "PtcC2MNtf_SetEliteMatchAvatar";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_dwHeroID = 0;
		m_dwFashionID = 0;
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2MNtf_SetEliteMatchAvatar();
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
		kStream.Marshal(m_dwHeroID);
		kStream.Marshal(m_dwFashionID);
		return os;
	}
	/// <summary>
	/// Both fields have the same type, so swapping the read order would not misalign the stream but
	/// would silently exchange the hero and fashion IDs.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_dwHeroID);
		kStream.UnMarshal(ref m_dwFashionID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2MNtf_SetEliteMatchAvatar{");
		kStringBuilder.Marshal("m_dwHeroID = ");
		kStringBuilder.Marshal(m_dwHeroID);
		kStringBuilder.Marshal(", m_dwFashionID = ");
		kStringBuilder.Marshal(m_dwFashionID);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
