/*
 * RPC 384 asks to change a guild member's title and posts the outcome as a client message. The
 * typed OnReply builds a CChangeGuildMemberTitleMessage from three values: the result code from
 * the reply, and the member ID and title from the request that was sent. It then posts the message
 * to the core's MessageDispatcher. Timeouts and calls are ignored. The CData overrides downcast
 * with as and forward to the typed handlers, and the timeout is a shared static 3600000.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2MReq_ChangeGuildMemberTitle : CRpc
{
	public RpcC2MReq_ChangeGuildMemberTitle() : base(PROTOCOL_TYPE, new ChangeGuildMemberTitleArg(), new ChangeGuildMemberTitleRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildMemberTitleArg roArg, ChangeGuildMemberTitleRes roRes)
	{
		// An as cast; a non-CCore callback leaves this null and the post below then throws.
		CCore roCore =  pNetworkCallBack as CCore;
        // The member ID and title are read from roArg, the request as it was sent, because the
        // reply's only field used here is the result code.
        CChangeGuildMemberTitleMessage message = new CChangeGuildMemberTitleMessage(roRes.m_eResult, roArg.m_qwMemberID, roArg.m_eTitle);
        roCore.MessageDispatcher.PostMessage(message);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildMemberTitleArg roArg)
	{
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChangeGuildMemberTitleArg roArg, ChangeGuildMemberTitleRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MReq_ChangeGuildMemberTitle";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Shared by all instances through the static field.
	/// </summary>
	public static uint sm_dwTimeout = 3600000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2MReq_ChangeGuildMemberTitle();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildMemberTitleArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildMemberTitleArg, roRes as ChangeGuildMemberTitleRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChangeGuildMemberTitleArg, roRes as ChangeGuildMemberTitleRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// Passed to base by the constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 384;
    #endregion
}
