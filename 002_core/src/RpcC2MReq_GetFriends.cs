/*
 * Fetches the friend list; on reply, the core's FriendProcessor.LoadFriends receives the reply's
 * m_oFriendList. Nothing else is read from the reply or from the request. The other typed handlers
 * are empty, and the CData overrides only cast and forward.
 */
using OBBENOR;

public class RpcC2MReq_GetFriends : CRpc
{
	public const uint PROTOCOL_TYPE = 231u;

	public static uint sm_dwTimeout = 5000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetFriendsArg roArg, GetFriendsRes roRes)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		cCore.FriendProcessor.LoadFriends(roRes.m_oFriendList);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetFriendsArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetFriendsArg roArg, GetFriendsRes roRes)
	{
	}

	public RpcC2MReq_GetFriends()
		: base(231u, new GetFriendsArg(), new GetFriendsRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetFriends";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}

	public override CRpc Create()
	{
		// Each created instance gets its own new argument and result objects from the constructor,
		// so instances share no request data.
		return new RpcC2MReq_GetFriends();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetFriendsArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetFriendsArg, roRes as GetFriendsRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetFriendsArg, roRes as GetFriendsRes);
	}
}
