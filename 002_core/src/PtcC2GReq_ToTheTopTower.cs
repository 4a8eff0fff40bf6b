/*
 * Defines protocol 582 as a request with no fields. Its Marshal and UnMarshal only cast the
 * stream, and Clone round-trips through a stream to return an empty copy.
 */
using OBBENOR;

public class PtcC2GReq_ToTheTopTower : CProtocol
{
	/// <summary>
	/// Must stay equal to the 582 given to the base constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 582u;
	public PtcC2GReq_ToTheTopTower() : base(582u)
	{
	}
	public override string GetName()
	{
		return "PtcC2GReq_ToTheTopTower";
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
		PtcC2GReq_ToTheTopTower obj = new PtcC2GReq_ToTheTopTower();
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
		// No payload is written after the cast, so the reading side must also consume nothing.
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
		cStringBuilder.Marshal("PtcC2GReq_ToTheTopTower{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
