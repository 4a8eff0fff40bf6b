/*
 * Declares the TransferGuildLeader request (protocol 385, timeout 3600000, cacheable). When the
 * reply arrives, it reports the outcome by posting a CTransferGuildLeaderReturnMessage to the
 * core's MessageDispatcher. The CData overrides from OBBENOR.CRpc downcast the payloads and
 * forward to the typed handlers, and the typed timeout handler posts nothing.
 */
using OBBENOR;

using core.guild;

public class RpcC2MReq_TransferGuildLeader: OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 385;

	public static uint sm_dwTimeout = 3600000;

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TransferGuildLeaderArg roArg, TransferGuildLeaderRes roRes)
	{
		// The network callback object serves as the game core that owns the MessageDispatcher.
		GameCore.CCore pCore = pNetworkCallBack as GameCore.CCore;

		// Only the result code m_eResult is carried, and the request arguments in roArg are not
		// included in the message.
		CTransferGuildLeaderReturnMessage _Message = new CTransferGuildLeaderReturnMessage(roRes.m_eResult);
		pCore.MessageDispatcher.PostMessage(_Message);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TransferGuildLeaderArg roArg)
	{
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, TransferGuildLeaderArg roArg, TransferGuildLeaderRes roRes)
	{
	}

	/// <summary>
	/// 385 is passed as a literal and must equal PROTOCOL_TYPE.
	/// </summary>
	public RpcC2MReq_TransferGuildLeader() : base(385, new TransferGuildLeaderArg(), new TransferGuildLeaderRes())
    {
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName() 
	{ 
		return "RpcC2MReq_TransferGuildLeader"; 
	}

	public override ushort GetProfileLevel() 
	{ 
		return (ushort)0; 
	}

	public override uint GetTimeOut() 
	{ 
		return RpcC2MReq_TransferGuildLeader.sm_dwTimeout; 
	}

	public override OBBENOR.CRpc Create() 
	{ 
		return (OBBENOR.CRpc) new RpcC2MReq_TransferGuildLeader(); 
	}
	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg) 
	{ 
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as TransferGuildLeaderArg); 
	}
	
	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as TransferGuildLeaderArg, roRes as TransferGuildLeaderRes); 
	}
	
	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{ 
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as TransferGuildLeaderArg, roRes as TransferGuildLeaderRes); 
	}
}
