/*
 * Declares a fight-invite request whose reply and timeout handlers only cast the callback to
 * GameCore.CCore, and whose OnCall is empty. Unlike the friend-list requests, it overrides
 * IsCanCache to return true and reports profile level 0 instead of 3. Its timeout is 10000.
 */
using OBBENOR;

public class RpcC2MReq_InviteFight : CRpc
{
	public const uint PROTOCOL_TYPE = 804u;

	public static uint sm_dwTimeout = 10000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteFightArg roArg, InviteFightRes roRes)
	{
		// Nothing from roRes is read; the cast throws InvalidCastException if the callback is not
		// a GameCore.CCore.
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteFightArg roArg)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, InviteFightArg roArg, InviteFightRes roRes)
	{
	}

	public RpcC2MReq_InviteFight()
		: base(804u, new InviteFightArg(), new InviteFightRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_InviteFight";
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
		return new RpcC2MReq_InviteFight();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// Forwards with an as cast, so an argument of another type arrives as null; the typed
		// handler does not touch it.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as InviteFightArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as InviteFightArg, roRes as InviteFightRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as InviteFightArg, roRes as InviteFightRes);
	}
}
