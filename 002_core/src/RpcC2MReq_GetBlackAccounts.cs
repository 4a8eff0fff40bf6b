/*
 * Fetches the black-account list and, on reply, hands m_oBlackAccountList to
 * FriendProcessor.LoadBlackAccounts. The CData overrides cast their arguments with as and forward
 * them to the typed overloads. A result of another type would reach OnReply as null and fail when
 * m_oBlackAccountList is read.
 */
using OBBENOR;

public class RpcC2MReq_GetBlackAccounts : CRpc
{
	public const uint PROTOCOL_TYPE = 310u;

	public static uint sm_dwTimeout = 5000u;

	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetBlackAccountsArg roArg, GetBlackAccountsRes roRes)
	{
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		cCore.FriendProcessor.LoadBlackAccounts(roRes.m_oBlackAccountList);
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetBlackAccountsArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetBlackAccountsArg roArg, GetBlackAccountsRes roRes)
	{
	}

	public RpcC2MReq_GetBlackAccounts()
		: base(310u, new GetBlackAccountsArg(), new GetBlackAccountsRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2MReq_GetBlackAccounts";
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
		return new RpcC2MReq_GetBlackAccounts();
	}

	/// <summary>
	/// A timeout reaches only the empty typed OnTimeOut, so no friend data is cleared or reloaded
	/// when no reply arrives.
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetBlackAccountsArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetBlackAccountsArg, roRes as GetBlackAccountsRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetBlackAccountsArg, roRes as GetBlackAccountsRes);
	}
}
