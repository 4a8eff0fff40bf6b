/*
 * Sends a request to exchange a hero's collaterals for an item, and turns the server's reply into
 * a CollateralsExchangeMessage. The framework calls the untyped OnReply, OnCall and OnTimeOut
 * overrides, and each of them converts its arguments with "as" and forwards to the typed method of
 * the same name. A reply changes no account data here; only the message carries the result onward.
 */
using GameCore;

// 客户端请求服务器英雄的副将兑换道具
public class RpcC2GReq_CollateralsExChangeItem : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 1513; // 协议类型

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CollateralsExChangeItemArg roArg, CollateralsExChangeItemRes roRes)
	{
		CCore a_Core = (CCore)pNetworkCallBack;

		// The result code is posted whatever its value, so listeners receive both success and
		// failure codes.
		CollateralsExchangeMessage msgCollateralsExchange = new CollateralsExchangeMessage (roRes.m_eResult);
		CSingletonCore.Instance ().Core.MessageDispatcher.PostMessage (msgCollateralsExchange);
	}

	/// <summary>
	/// A timeout only casts the callback; no message is posted, so listeners hear nothing when the
	/// server does not answer.
	/// </summary>
	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CollateralsExChangeItemArg roArg)
	{
		CCore a_Core = (CCore)pNetworkCallBack;
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CollateralsExChangeItemArg roArg, CollateralsExChangeItemRes roRes)
	{
	}

	/// <summary>
	/// The field is static, so a change to it affects the value GetTimeOut returns for every
	/// instance of this RPC.
	/// </summary>
	public static uint sm_dwTimeout = 5000;

	/// <summary>
	/// Each instance gets its own new argument and result objects for the base class to carry.
	/// </summary>
	public RpcC2GReq_CollateralsExChangeItem() : base(RpcC2GReq_CollateralsExChangeItem.PROTOCOL_TYPE, new CollateralsExChangeItemArg(), new CollateralsExChangeItemRes())
	{ }

	public override bool IsCanCache()
	{ return true; }

	public override string GetName()
	{ return "RpcC2GReq_CollateralsExChangeItem"; }

	public override ushort GetProfileLevel()
	{ return 0; }

	public override uint GetTimeOut()
	{ return sm_dwTimeout; }

	public override OBBENOR.CRpc Create()
	{ return new RpcC2GReq_CollateralsExChangeItem(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{ this.OnTimeOut (pNetworkCallBack, dwTcpLinkID, roArg as CollateralsExChangeItemArg); }

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnCall (pNetworkCallBack, dwTcpLinkID, roArg as CollateralsExChangeItemArg, roRes as CollateralsExChangeItemRes); }

	/// <summary>
	/// If roRes is not a CollateralsExChangeItemRes, "as" yields null and the typed OnReply throws
	/// when it reads m_eResult.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnReply (pNetworkCallBack, dwTcpLinkID, roArg as CollateralsExChangeItemArg, roRes as CollateralsExChangeItemRes); }
}
