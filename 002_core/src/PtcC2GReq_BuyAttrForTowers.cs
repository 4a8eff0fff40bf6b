/*
 * Defines protocol 585, a CProtocol whose only payload is one ushort index. Marshal and UnMarshal
 * move just m_wIndex, and Clone copies it by a stream round trip. Clear resets it to zero, the
 * same value the constructor gives it.
 */
using OBBENOR;

public class PtcC2GReq_BuyAttrForTowers : CProtocol
{
	/// <summary>
	/// Holds the same number that is passed to the base constructor. The two are written
	/// separately, so changing only one leaves the constant disagreeing with the instance's type.
	/// </summary>
	public const uint PROTOCOL_TYPE = 585u;
	public ushort m_wIndex;
	public PtcC2GReq_BuyAttrForTowers() : base(585u)
	{
		m_wIndex = 0;
	}
	public override string GetName()
	{
		return "PtcC2GReq_BuyAttrForTowers";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
		m_wIndex = 0;
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		PtcC2GReq_BuyAttrForTowers obj = new PtcC2GReq_BuyAttrForTowers();
		return obj;
	}
	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// This one field is the whole payload, so UnMarshal must read exactly one ushort to stay
		// aligned.
		cOctetsStream.Marshal(m_wIndex);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wIndex);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_BuyAttrForTowers{");
		cStringBuilder.Marshal("m_wIndex = ");
		cStringBuilder.Marshal(m_wIndex);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
