/*
 * Defines protocol 1494, which has no fields. Marshal and UnMarshal only cast the stream and
 * return it, Clear does nothing, and Clone therefore yields a fresh empty instance.
 */
using OBBENOR;

public class PtcC2GReq_TakeCampWarReward : CProtocol
{
	public const uint PROTOCOL_TYPE = 1494;

	public PtcC2GReq_TakeCampWarReward() : base(1494 )
	{
	}

	public override string GetName()
	{
		return "PtcC2GReq_TakeCampWarReward";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
	}

	/// <summary>
	/// Always returns true, while PtcC2GReq_EnterCellMap does not override this method.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_TakeCampWarReward();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData retV = CreateData();
		os.Marshal(this);
		os.UnMarshal(retV);

		return retV;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		// The cast still runs, so a stream that is not a COctetsStream raises InvalidCastException
		// even though nothing is written.
		COctetsStream xos = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("PtcC2GReq_TakeCampWarReward{");
		xos.Marshal("}");

		return sb;
	}
}
