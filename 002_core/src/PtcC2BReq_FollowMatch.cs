/*
 * Defines protocol 1305 as a CProtocol carrying an account ID, a division ID and an
 * EEliteMatchType. Marshal writes the three fields in a fixed order and UnMarshal reads them back
 * in that same order, so the two methods must change together. Clone relies on that pairing by
 * writing into a new stream and reading into a fresh instance.
 */
using System;
using OBBENOR;
public class PtcC2BReq_FollowMatch : CProtocol
{
	public const uint PROTOCOL_TYPE = 1305;
	public UInt64 m_qwAccountID;
	public UInt16 m_wDivisionID;
	public EEliteMatchType m_eMatchType;
	/// <summary>
	/// The number passed to the base constructor repeats PROTOCOL_TYPE, so changing one without the
	/// other leaves them disagreeing.
	/// </summary>
	public PtcC2BReq_FollowMatch() : base(1305)
	{
		m_qwAccountID = 0;
		m_wDivisionID = 0;
		m_eMatchType = EEliteMatchType.Group1;
	}
	public override string GetName()
	{
		return "PtcC2BReq_FollowMatch";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	/// <summary>
	/// Resets to the same defaults as the constructor, Group1 included.
	/// </summary>
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_wDivisionID = 0;
		m_eMatchType = EEliteMatchType.Group1;
		;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2BReq_FollowMatch();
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
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_qwAccountID);
		kStream.UnMarshal(ref m_wDivisionID);
		kStream.UnMarshal(ref m_eMatchType);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PtcC2BReq_FollowMatch{");
		kStringBuilder.Marshal("m_qwAccountID = ");
		kStringBuilder.Marshal(m_qwAccountID);
		kStringBuilder.Marshal(", m_wDivisionID = ");
		kStringBuilder.Marshal(m_wDivisionID);
		kStringBuilder.Marshal(", m_eMatchType = ");
		kStringBuilder.Marshal(m_eMatchType.ToString());
		kStringBuilder.Marshal("}");
		return sb;
	}
}
