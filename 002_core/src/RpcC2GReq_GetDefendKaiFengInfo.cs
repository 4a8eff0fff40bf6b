/*
 * RPC 693 requests the defend-KaiFeng information and applies the reply on the client. The typed
 * OnReply hands roRes to the guard object from CCore.GetGuard and then refreshes the guild
 * defend-KaiFeng notice through NoticeProcessor. The timeout and call handlers do nothing beyond a
 * cast. The CData overrides at the bottom downcast with as and forward to these typed handlers.
 * The timeout is a shared static 30000, IsCanCache returns true, and the profile level is 0.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2GReq_GetDefendKaiFengInfo : CRpc
{
	public RpcC2GReq_GetDefendKaiFengInfo() : base(PROTOCOL_TYPE, new GetDefendKaiFengInfoArg(), new GetDefendKaiFengInfoRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengInfoArg roArg, GetDefendKaiFengInfoRes roRes)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
        // The guard is updated first, so the notice refresh on the next line runs after the new
        // reply data has been stored.
        roCore.GetGuard().UpdateDefendKaiFendInfo(roRes);
        roCore.NoticeProcessor.UpdateGuildDefendKaifengNotice();
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengInfoArg roArg)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengInfoArg roArg, GetDefendKaiFengInfoRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_GetDefendKaiFengInfo";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Static, so setting it changes the timeout for every RPC of this class.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2GReq_GetDefendKaiFengInfo();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengInfoArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengInfoArg, roRes as GetDefendKaiFengInfoRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengInfoArg, roRes as GetDefendKaiFengInfoRes);
	}

    #region auto-generated code by protocolmaker

	public const uint PROTOCOL_TYPE = 693;
    #endregion
}
