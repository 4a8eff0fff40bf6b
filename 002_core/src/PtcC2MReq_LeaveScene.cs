/*
 * Holds a request message, protocol number 123, that carries no fields. Its marshal methods write
 * and read nothing, and Clone always returns a fresh empty instance.
 */
using OBBENOR;

public class PtcC2MReq_LeaveScene : CProtocol
{
	public const uint PROTOCOL_TYPE = 123u;

	public PtcC2MReq_LeaveScene()
		: base(123u)
	{
	}

	public override string GetName()
	{
		return "PtcC2MReq_LeaveScene";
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
		return new PtcC2MReq_LeaveScene();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast does no work on the data, but it still throws InvalidCastException when the
		// stream is not a COctetsStream, as in the other messages.
		_ = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		_ = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("PtcC2MReq_LeaveScene{");
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
