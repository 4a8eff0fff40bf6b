/*
 * Sends a kungfu compound request and reports the outcome by posting a KungfuCompoundMessage with
 * the kungfu ID from the request and the server's error code. No account data is changed here, and
 * a timeout does nothing. The untyped framework overrides convert their arguments with "as" and
 * forward to the typed handlers.
 */
using GameCore;

//客户端请求服务器行功
public class RpcC2GReq_KungfuCompound : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 210; // 协议类型

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KungfuCompoundReqArg roArg, KungfuCompoundReqRes roRes)
	{
		// The message is posted for every result code, and the kungfu ID comes from the request
		// argument, since the handler reads only the error code from the reply.
		KungfuCompoundMessage msgBase = new KungfuCompoundMessage (roArg.m_dwKungfuID, roRes.m_eErrCode);
		CSingletonCore.Instance ().Core.MessageDispatcher.PostMessage (msgBase);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KungfuCompoundReqArg roArg)
	{
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KungfuCompoundReqArg roArg, KungfuCompoundReqRes roRes)
	{
	}

	/// <summary>
	/// The timeout is static and shared by every instance, and GetTimeOut returns it unchanged.
	/// </summary>
	public static uint sm_dwTimeout = 5000;

	public RpcC2GReq_KungfuCompound() : base(RpcC2GReq_KungfuCompound.PROTOCOL_TYPE, new KungfuCompoundReqArg(), new KungfuCompoundReqRes())
	{ }

	public override bool IsCanCache()
	{ return true; }

	public override string GetName()
	{ return "RpcC2GReq_KungfuCompound"; }

	public override ushort GetProfileLevel()
	{ return 0; }

	public override uint GetTimeOut()
	{ return sm_dwTimeout; }

	public override OBBENOR.CRpc Create()
	{ return new RpcC2GReq_KungfuCompound(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{ this.OnTimeOut (pNetworkCallBack, dwTcpLinkID, roArg as KungfuCompoundReqArg); }

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnCall (pNetworkCallBack, dwTcpLinkID, roArg as KungfuCompoundReqArg, roRes as KungfuCompoundReqRes); }

	/// <summary>
	/// If either argument is not of the expected type, "as" passes null and the typed OnReply
	/// throws when it reads roArg or roRes.
	/// </summary>
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnReply (pNetworkCallBack, dwTcpLinkID, roArg as KungfuCompoundReqArg, roRes as KungfuCompoundReqRes); }
}
