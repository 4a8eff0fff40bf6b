/*
 * Defines protocol 1311, a CProtocol that carries an account ID, a division ID, an EEliteMatchType
 * and a one-byte m_btGameIndex. It serialises those four fields to a COctetsStream in declaration
 * order and reads them back in the same order. It clones itself by writing to a fresh stream and
 * reading into a new instance.
 */
using System;
using OBBENOR;
public class PtcC2BReq_WatchMatch : CProtocol
{
	public const uint PROTOCOL_TYPE = 1311;
	public UInt64 m_qwAccountID;
	public UInt16 m_wDivisionID;
	public EEliteMatchType m_eMatchType;
	public Byte m_btGameIndex;
	public PtcC2BReq_WatchMatch() : base(1311)
	{
		m_qwAccountID = 0;
		m_wDivisionID = 0;
		m_eMatchType = EEliteMatchType.Group1;
		m_btGameIndex = 0;
	}
	public override string GetName()
	{
		return "PtcC2BReq_WatchMatch";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_wDivisionID = 0;
		m_eMatchType = EEliteMatchType.Group1;
		m_btGameIndex = 0;
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_WatchMatch();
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
		kStream.Marshal(m_wDivisionID);
		kStream.Marshal(m_eMatchType);
		kStream.Marshal(m_btGameIndex);
		return os;
	}
	/// <summary>
	/// Each read consumes the values written by Marshal in turn (UInt64, UInt16, the enum, then one
	/// byte), so reordering either method alone misaligns the fields that follow.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_qwAccountID);
		kStream.UnMarshal(ref m_wDivisionID);
		kStream.UnMarshal(ref m_eMatchType);
		kStream.UnMarshal(ref m_btGameIndex);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2BReq_WatchMatch{");
		kStringBuilder.Marshal("m_qwAccountID = ");
		kStringBuilder.Marshal(m_qwAccountID);
		kStringBuilder.Marshal(", m_wDivisionID = ");
		kStringBuilder.Marshal(m_wDivisionID);
		kStringBuilder.Marshal(", m_eMatchType = ");
		kStringBuilder.Marshal(m_eMatchType.ToString());
		kStringBuilder.Marshal(", m_btGameIndex = ");
		// The byte is widened to int before being appended, and the enum above is appended by its
		// ToString name.
		kStringBuilder.Marshal((int)m_btGameIndex);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
