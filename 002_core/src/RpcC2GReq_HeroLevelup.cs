/*
 * Sends the request named in the class, a hero level-up keyed by role ID, and turns the reply into
 * a HeroLevelupMessage. It changes no hero data itself, so whatever updates the client's state
 * after a level-up has to arrive by some other route. Timeouts are ignored, and the untyped
 * framework overrides convert their arguments with "as" and forward to the typed handlers.
 */
using GameCore;

//客户端请求服务器行功
public class RpcC2GReq_HeroLevelup : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 211; // 协议类型

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, HeroLevelupReqArg roArg, HeroLevelupReqRes roRes)
	{
		// The message uses the role ID from the request and the error code from the reply, and it
		// is posted for every result code.
		HeroLevelupMessage msgBase = new HeroLevelupMessage (roArg.m_dwRoleID, roRes.m_eErrCode);
		CSingletonCore.Instance ().Core.MessageDispatcher.PostMessage (msgBase);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, HeroLevelupReqArg roArg)
	{
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, HeroLevelupReqArg roArg, HeroLevelupReqRes roRes)
	{
	}

	/// <summary>
	/// GetTimeOut returns this static value, so it applies to every instance of this RPC.
	/// </summary>
	public static uint sm_dwTimeout = 5000;

	public RpcC2GReq_HeroLevelup() : base(RpcC2GReq_HeroLevelup.PROTOCOL_TYPE, new HeroLevelupReqArg(), new HeroLevelupReqRes())
	{ }

	public override bool IsCanCache()
	{ return true; }

	public override string GetName()
	{ return "RpcC2GReq_HeroLevelup"; }

	public override ushort GetProfileLevel()
	{ return 0; }

	public override uint GetTimeOut()
	{ return sm_dwTimeout; }

	public override OBBENOR.CRpc Create()
	{ return new RpcC2GReq_HeroLevelup(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{ this.OnTimeOut (pNetworkCallBack, dwTcpLinkID, roArg as HeroLevelupReqArg); }

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnCall (pNetworkCallBack, dwTcpLinkID, roArg as HeroLevelupReqArg, roRes as HeroLevelupReqRes); }

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnReply (pNetworkCallBack, dwTcpLinkID, roArg as HeroLevelupReqArg, roRes as HeroLevelupReqRes); }
}
