/*
 * A request-reply call pairing Pick2V2HeroArg with Pick2V2HeroRes, with a static timeout of 30000.
 * Each untyped base override converts its CData arguments with "as" and calls the matching typed
 * overload. The typed reply and timeout handlers only cast the callback to the core type, and the
 * typed OnCall is empty.
 */
using OBBENOR;

public class RpcC2BReq_Pick2V2Hero : CRpc
{
	public const uint PROTOCOL_TYPE = 1436u;

	/// <summary>
	/// Shared by all instances, since GetTimeOut returns this static field.
	/// </summary>
	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Pick2V2HeroArg roArg, Pick2V2HeroRes roRes)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Pick2V2HeroArg roArg)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Pick2V2HeroArg roArg, Pick2V2HeroRes roRes)
	{
	}

	public RpcC2BReq_Pick2V2Hero()
		: base(1436u, new Pick2V2HeroArg(), new Pick2V2HeroRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2BReq_Pick2V2Hero";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		// The constructor supplies new argument and result objects, so each created call has its
		// own pair.
		return new RpcC2BReq_Pick2V2Hero();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as Pick2V2HeroArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as Pick2V2HeroArg, roRes as Pick2V2HeroRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as Pick2V2HeroArg, roRes as Pick2V2HeroRes);
	}
}
