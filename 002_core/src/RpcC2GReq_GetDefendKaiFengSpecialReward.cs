/*
 * RPC 692 pairs a GetDefendKaiFengSpecialRewardArg with a GetDefendKaiFengSpecialRewardRes. The
 * base class drives it through the CData OnReply, OnTimeOut and OnCall overrides, which downcast
 * with as and forward to the typed versions. Those typed versions do nothing beyond casting the
 * callback, so the reply is received but not applied anywhere in this class. It can be cached,
 * reports profile level 0 and uses a static 30000 timeout.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2GReq_GetDefendKaiFengSpecialReward : CRpc
{
	public RpcC2GReq_GetDefendKaiFengSpecialReward() : base(PROTOCOL_TYPE, new GetDefendKaiFengSpecialRewardArg(), new GetDefendKaiFengSpecialRewardRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengSpecialRewardArg roArg, GetDefendKaiFengSpecialRewardRes roRes)
	{
		// The cast throws InvalidCastException for a callback that is not a CCore.
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengSpecialRewardArg roArg)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengSpecialRewardArg roArg, GetDefendKaiFengSpecialRewardRes roRes)
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_GetDefendKaiFengSpecialReward";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	/// <summary>
	/// Public and static, so one assignment changes the timeout for all instances.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2GReq_GetDefendKaiFengSpecialReward();
	}
	
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengSpecialRewardArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengSpecialRewardArg, roRes as GetDefendKaiFengSpecialRewardRes);
	}
	
	/// <summary>
	/// Arguments of the wrong type become null in the typed call.
	/// </summary>
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengSpecialRewardArg, roRes as GetDefendKaiFengSpecialRewardRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// The same constant is given to base in the constructor.
	/// </summary>
	public const uint PROTOCOL_TYPE = 692;
    #endregion
}
