/*
 * RPC 390 asks to change the guild notice and posts the result to the client. The typed OnReply
 * builds a CChangeGuildNoticeReturnMessage from the reply's result code and the notice text taken
 * from the request argument. It then posts that message to the core's MessageDispatcher. OnTimeOut
 * and OnCall are empty. The CData overrides downcast with as and forward to the typed handlers,
 * and GetTimeOut returns a shared static 3600000.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2MReq_ChangeGuildNotice : CRpc
{
	public RpcC2MReq_ChangeGuildNotice() : base(PROTOCOL_TYPE, new ChangeGuildNoticeArg(), new ChangeGuildNoticeRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildNoticeArg roArg, ChangeGuildNoticeRes roRes)
	{
		// The as cast leaves roCore null when the callback is not a CCore, and the post would then
		// throw.
		CCore roCore =  pNetworkCallBack as CCore;
        // The notice text comes from roArg, the text that was requested, not from the reply; the
        // message pairs it with the result code.
        CChangeGuildNoticeReturnMessage message = new CChangeGuildNoticeReturnMessage(roRes.m_eResult, roArg.m_strNotice);
        roCore.MessageDispatcher.PostMessage(message);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildNoticeArg roArg)
	{
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildNoticeArg roArg, ChangeGuildNoticeRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ChangeGuildNotice";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Static, so one assignment changes the timeout for every instance.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2MReq_ChangeGuildNotice();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildNoticeArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildNoticeArg, roRes as ChangeGuildNoticeRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildNoticeArg, roRes as ChangeGuildNoticeRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// The constructor passes this number to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 390;
    #endregion
}
