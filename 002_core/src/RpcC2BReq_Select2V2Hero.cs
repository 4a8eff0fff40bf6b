/*
 * A request-reply call pairing Select2V2HeroArg with Select2V2HeroRes, with a static timeout of
 * 30000. Typed handlers sit at the top, and the base-class overrides at the bottom forward untyped
 * CData to them through "as" casts. Replies and timeouts reach only a callback cast, and OnCall
 * does nothing.
 */
using OBBENOR;

public class RpcC2BReq_Select2V2Hero : CRpc
{
	public const uint PROTOCOL_TYPE = 1470u;

	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Select2V2HeroArg roArg, Select2V2HeroRes roRes)
	{
		// Throws InvalidCastException if the callback is not a GameCore.CCore.
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Select2V2HeroArg roArg)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Select2V2HeroArg roArg, Select2V2HeroRes roRes)
	{
	}

	public RpcC2BReq_Select2V2Hero()
		: base(1470u, new Select2V2HeroArg(), new Select2V2HeroRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2BReq_Select2V2Hero";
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
		return new RpcC2BReq_Select2V2Hero();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as Select2V2HeroArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as Select2V2HeroArg, roRes as Select2V2HeroRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		// Either argument becomes null if its runtime type does not match, and the typed handler
		// receives it as null.
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as Select2V2HeroArg, roRes as Select2V2HeroRes);
	}
}
