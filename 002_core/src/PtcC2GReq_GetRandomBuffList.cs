/*
 * Defines protocol 591 as a request with no fields. Marshal and UnMarshal cast the stream and
 * touch nothing else, so the protocol type alone identifies the message. Clone still goes through
 * a stream round trip, which here just produces a fresh empty instance.
 */
using OBBENOR;

public class PtcC2GReq_GetRandomBuffList : CProtocol
{
	/// <summary>
	/// Must stay equal to the 591 passed to the base constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 591u;
	public PtcC2GReq_GetRandomBuffList() : base(591u)
	{
	}
	public override string GetName()
	{
		return "PtcC2GReq_GetRandomBuffList";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	public override void Clear()
	{
	}
	public override bool IsCanCache()
	{
		return true;
	}
	public override CData CreateData()
	{
		PtcC2GReq_GetRandomBuffList obj = new PtcC2GReq_GetRandomBuffList();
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
		// The cast runs even though nothing is written, so a stream that is not a COctetsStream
		// still raises InvalidCastException.
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_GetRandomBuffList{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
