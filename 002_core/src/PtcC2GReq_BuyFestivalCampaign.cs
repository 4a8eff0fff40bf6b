/*
 * PtcC2GReq_BuyFestivalCampaign is protocol type 1057 and has no fields. Marshal and UnMarshal
 * move no bytes, so the protocol type is the whole message. Clone therefore just gives a new empty
 * instance.
 */
using OBBENOR;

public class PtcC2GReq_BuyFestivalCampaign : CProtocol
{
	public const uint PROTOCOL_TYPE = 1057u;

	public PtcC2GReq_BuyFestivalCampaign()
		: base(1057u)
	{
	}

	public override string GetName()
	{
		return "PtcC2GReq_BuyFestivalCampaign";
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
		return new PtcC2GReq_BuyFestivalCampaign();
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
		// The discarded cast still checks the stream type. A stream that is not a COctetsStream
		// throws here, the same as in the types that do write fields.
		_ = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		_ = (COctetsStream)os;
		return os;
	}

	/// <summary>
	/// The text form is only the name and braces: PtcC2GReq_BuyFestivalCampaign{}.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_BuyFestivalCampaign{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
