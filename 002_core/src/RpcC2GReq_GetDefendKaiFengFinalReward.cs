/*
 * RPC 694 sends a GetDefendKaiFengFinalRewardArg and expects a GetDefendKaiFengFinalRewardRes. The
 * base class calls the CData overrides near the end. Those overrides downcast with as and forward
 * to the typed handlers, which here only cast the callback to CCore or do nothing. Any effect of
 * the reply therefore has to be added to the typed OnReply. IsCanCache returns true and the
 * profile level is 0.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2GReq_GetDefendKaiFengFinalReward : CRpc
{
	public RpcC2GReq_GetDefendKaiFengFinalReward() : base(PROTOCOL_TYPE, new GetDefendKaiFengFinalRewardArg(), new GetDefendKaiFengFinalRewardRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengFinalRewardArg roArg, GetDefendKaiFengFinalRewardRes roRes)
	{
		// This parenthesised cast throws when the callback is not a CCore, unlike the as cast used
		// by the guild reply handlers below.
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengFinalRewardArg roArg)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengFinalRewardArg roArg, GetDefendKaiFengFinalRewardRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_GetDefendKaiFengFinalReward";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// 30000 is shared by all instances through this static field, which GetTimeOut returns
	/// unchanged.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2GReq_GetDefendKaiFengFinalReward();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengFinalRewardArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengFinalRewardArg, roRes as GetDefendKaiFengFinalRewardRes);
	}
	
	/// <summary>
	/// A reply whose objects are not of the expected types reaches the typed OnReply as null.
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengFinalRewardArg, roRes as GetDefendKaiFengFinalRewardRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// This is the number passed to base in the constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 694;
    #endregion
}
