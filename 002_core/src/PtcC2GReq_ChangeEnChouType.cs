/*
 * PtcC2GReq_ChangeEnChouType is protocol type 396 and has no fields. Marshal and UnMarshal read
 * and write nothing, so the protocol type alone makes up the message. Clear has nothing to reset.
 */
using OBBENOR;

public class PtcC2GReq_ChangeEnChouType : CProtocol
{
	public const uint PROTOCOL_TYPE = 396u;

	public PtcC2GReq_ChangeEnChouType()
		: base(396u)
	{
	}

	public override string GetName()
	{
		return "PtcC2GReq_ChangeEnChouType";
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
		return new PtcC2GReq_ChangeEnChouType();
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
		// Nothing is written. The cast remains only so that a stream of the wrong type throws, as
		// in the other types.
		_ = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Nothing is read, so a message of this type takes no bytes after its header.
		_ = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_ChangeEnChouType{");
		cStringBuilder.Marshal("}");
		return sb;
	}
}
