/*
 * Declares RPC 1504, a request from c to b for the charge rank list, pairing a ChargeRankListArg
 * with a ChargeRankListRes. The base-class overrides take plain CData and forward to typed
 * overloads through 'as' casts, so a CData of another type reaches them as null. The typed reply
 * and timeout handlers only cast the callback to GameCore.CCore, and the typed call handler is
 * empty.
 */
using OBBENOR;
/// <summary>
/// c->b
/// </summary>
public class RpcC2BReq_ChargeRankList : CRpc
{
	public const uint PROTOCOL_TYPE = 1504;

	/// <summary>
	/// Static, so this one value sets the timeout that GetTimeOut reports for every instance.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChargeRankListArg roArg, ChargeRankListRes roRes)
	{
		// The cast throws if the callback is not a GameCore.CCore.
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChargeRankListArg roArg)
	{
		GameCore.CCore pCore = (GameCore.CCore)pNetworkCallBack;
	}

	public RpcC2BReq_ChargeRankList() : base(PROTOCOL_TYPE, new ChargeRankListArg(), new ChargeRankListRes())
	{
	}
	
	public override string GetName()
	{
		return "RpcC2BReq_ChargeRankList";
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
		return new RpcC2BReq_ChargeRankList();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChargeRankListArg);
	}
	
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChargeRankListArg, roRes as ChargeRankListRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChargeRankListArg, roRes as ChargeRankListRes);
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChargeRankListArg roArg, ChargeRankListRes roRes)
	{
	}
}
