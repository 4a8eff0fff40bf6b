/*
 * Protocol message of type 690 with an empty body; Marshal and UnMarshal move nothing, so only the
 * type identifies it.
 */
using OBBENOR;

public class PtcC2GNtf_SetMissionStart : CProtocol
{
	public const uint PROTOCOL_TYPE = 690;

	public PtcC2GNtf_SetMissionStart() : base(690)
	{
	}

	public override string GetName() { return "PtcC2GNtf_SetMissionStart"; }
	public override ushort GetProfileLevel() { return 3; }

	public override void Clear()
	{
	}

	/// <summary>
	/// Overrides IsCanCache to return true; it is the only protocol shown here that overrides it.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_SetMissionStart();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcC2GNtf_SetMissionStart{");
		s.Marshal("}");
		return sb;
	}
}
