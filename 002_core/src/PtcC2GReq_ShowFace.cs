/*
 * Two-field message that pairs an account ID with a face ID, reports that it may be cached, and
 * encodes both values in that order.
 */
using OBBENOR;
using System;
public class PtcC2GReq_ShowFace : CProtocol
{
	public new const UInt32 PROTOCOL_TYPE = 872;

	public UInt64 m_qwAccountID;
	public UInt32 m_dwFaceID;
	public PtcC2GReq_ShowFace() : base(872)
	{
		m_qwAccountID = 0;
		m_dwFaceID = 0;
	}
	public override string GetName()
	{
		return "PtcC2GReq_ShowFace";
	}
	public override UInt16 GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_dwFaceID = 0;
	}
	/// <summary>
	/// Returns true, as PtcC2MNtf_ChatMsgRead does, while the two chat request types here do not
	/// override it.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		return new PtcC2GReq_ShowFace();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData a = CreateData();
		os.Marshal(this);
		os.UnMarshal(a);
		return a;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		// The account ID is written before the face ID, and UnMarshal reads them back in the same
		// order.
		oos.Marshal(m_qwAccountID);
		oos.Marshal(m_dwFaceID);

		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oos = (COctetsStream)os;
		oos.UnMarshal(ref m_qwAccountID);
		oos.UnMarshal(ref m_dwFaceID);

		return os;
	}
	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcC2GReq_ShowFace{");
		s.Marshal("m_qwAccountID = ");
		s.Marshal(m_qwAccountID);
		s.Marshal(", m_dwFaceID = ");
		s.Marshal(m_dwFaceID);
		s.Marshal("}");

		return sb;
	}
}
