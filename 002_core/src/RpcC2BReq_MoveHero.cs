/*
 * A request-reply call whose argument and result are MoveHeroArg and MoveHeroRes, with a timeout
 * of 30000 read from a static field. The base-class overrides receive untyped CData and forward to
 * the typed OnReply, OnTimeOut and OnCall overloads. Those typed handlers act no further than
 * casting the callback.
 */
using OBBENOR;

public class RpcC2BReq_MoveHero : CRpc
{
	public const uint PROTOCOL_TYPE = 1448u;

	/// <summary>
	/// The field is static, so changing it affects every instance. GetTimeOut reads it on each
	/// call.
	/// </summary>
	public static uint sm_dwTimeout = 30000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, MoveHeroArg roArg, MoveHeroRes roRes)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, MoveHeroArg roArg)
	{
		GameCore.CCore _ = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, MoveHeroArg roArg, MoveHeroRes roRes)
	{
	}

	public RpcC2BReq_MoveHero()
		: base(1448u, new MoveHeroArg(), new MoveHeroRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2BReq_MoveHero";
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
		return new RpcC2BReq_MoveHero();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// An "as" cast yields null instead of throwing when the argument is some other type.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as MoveHeroArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as MoveHeroArg, roRes as MoveHeroRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as MoveHeroArg, roRes as MoveHeroRes);
	}
}
