/*
 * Defines protocol 1483 as a request with no fields. Marshal and UnMarshal read and write nothing,
 * and MarshalString yields just PtcC2MReq_GetCampWarInfo{}.
 */
using OBBENOR;

public class PtcC2MReq_GetCampWarInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1483;

	/// <summary>
	/// The base literal and PROTOCOL_TYPE both hold 1483 and must stay equal.
	/// </summary>
	public PtcC2MReq_GetCampWarInfo() : base(1483 )
	{
	}

	public override string GetName()
	{
		return "PtcC2MReq_GetCampWarInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
	}

	/// <summary>
	/// Returns true unconditionally, like the other two field-light protocols here that override
	/// it.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_GetCampWarInfo();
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
		xos.Marshal("PtcC2MReq_GetCampWarInfo{");
		xos.Marshal("}");

		return sb;
	}
}
