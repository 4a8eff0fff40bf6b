/*
 * Carries a start-scene notification with no payload: Process hands control straight to the core's
 * OnStartScene handler. The marshal methods write and read nothing, so the message body is empty
 * on the wire and the protocol number alone carries the meaning.
 */
using OBBENOR;

public class PtcG2CNtf_StartScene : CProtocol
{
	public const uint PROTOCOL_TYPE = 1128u;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCcore = (GameCore.CCore)pNetworkCallBack;
		pCcore.OnStartScene();
	}

	public PtcG2CNtf_StartScene()
		: base(1128u)
	{
	}

	public override string GetName()
	{
		return "PtcG2CNtf_StartScene";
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
		return (CData)(object)new PtcG2CNtf_StartScene();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// Marshal and UnMarshal only cast the stream, which throws InvalidCastException if it is not a
	/// COctetsStream, and return it unchanged.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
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
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_StartScene{");
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
