/*
 * Defines request protocol 177, which carries no payload. Marshal and UnMarshal write and read
 * nothing, and Clear has nothing to reset.
 */
using OBBENOR;
using System;
public class PtcC2MReq_GetTheFirstRank : CProtocol
{
	public const uint PROTOCOL_TYPE = 177;

	public PtcC2MReq_GetTheFirstRank()
		: base(177)
	{
	}

	public override string GetName()
	{
		return "PtcC2MReq_GetTheFirstRank";
	}

	public override UInt16 GetProfileLevel()
	{
		return 3;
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
		return new PtcC2MReq_GetTheFirstRank();
	}

	public override CData Clone()
	{
		// With no fields to copy, this round trip only produces a fresh, empty instance.
		var os = new COctetsStream();
		os.Marshal(this);
		CData d = CreateData();
		os.UnMarshal(d);
		return d;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast still runs, so passing a stream that is not a COctetsStream throws
		// InvalidCastException even though nothing is written.
		COctetsStream _os_ = (COctetsStream)os;

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;

		_sb_.Marshal("PtcC2MReq_GetTheFirstRank{");
		_sb_.Marshal("}");

		return sb;
	}
}
