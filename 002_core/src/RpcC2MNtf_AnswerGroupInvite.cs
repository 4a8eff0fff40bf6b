/*
 * RPC 557 sends an AnswerGroupInviteArg and expects an AnswerGroupInviteRes. The CData overrides
 * at the end downcast their arguments with as and call the typed handlers. The typed handlers only
 * cast the callback to CCore or are empty, so the outcome is not passed on to any other part of
 * the client here. It can be cached, reports profile level 0 and times out after the shared static
 * 30000.
 */
using OBBENOR;
using GameCore;
using core.chat;

public class RpcC2MNtf_AnswerGroupInvite : CRpc
{
	public RpcC2MNtf_AnswerGroupInvite() : base(PROTOCOL_TYPE, new AnswerGroupInviteArg(), new AnswerGroupInviteRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerGroupInviteArg roArg, AnswerGroupInviteRes roRes)
	{
		// The direct cast throws for a non-CCore callback and is the only statement in this
		// handler.
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerGroupInviteArg roArg)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AnswerGroupInviteArg roArg, AnswerGroupInviteRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2MNtf_AnswerGroupInvite";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Changing this static field alters the timeout for every instance of the class.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2MNtf_AnswerGroupInvite();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AnswerGroupInviteArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AnswerGroupInviteArg, roRes as AnswerGroupInviteRes);
	}
	
	/// <summary>
	/// The as casts give the typed handler null when either object has another type.
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AnswerGroupInviteArg, roRes as AnswerGroupInviteRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// Identical to the value given to base in the constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 557;
    #endregion
}
