/*
 * RPC 910 pairs a GetDefendKaiFengDamageArg request with a GetDefendKaiFengDamageRes reply. The
 * CData overrides at the bottom downcast their arguments and forward to the typed OnReply,
 * OnTimeOut and OnCall handlers. Each of those either only casts the callback or is empty, so
 * neither a reply nor a timeout changes client state. This class keeps the base IsCanCache
 * behaviour and reports profile level 3, unlike most of its sibling RPCs.
 */
using OBBENOR;
using GameCore;
using core.guild;

public class RpcC2GReq_GetDefendKaiFengDamage : CRpc
{
	public RpcC2GReq_GetDefendKaiFengDamage() : base(PROTOCOL_TYPE, new GetDefendKaiFengDamageArg(), new GetDefendKaiFengDamageRes())
	{
	}
	
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengDamageArg roArg, GetDefendKaiFengDamageRes roRes)
	{
		// A direct cast throws InvalidCastException when the callback is not a CCore.
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengDamageArg roArg)
	{
		CCore roCore =  (CCore)pNetworkCallBack;
	}
	
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetDefendKaiFengDamageArg roArg, GetDefendKaiFengDamageRes roRes)
	{
	}
	
	public override string GetName()
	{
		return "RpcC2GReq_GetDefendKaiFengDamage";
	}
	
	public override ushort GetProfileLevel()
	{
		return 3;
	}
	
	/// <summary>
	/// The timeout is static and public, so a change applies to every instance of this RPC;
	/// GetTimeOut reads it each time it is called.
	/// </summary>
	public static uint sm_dwTimeout = 30000;
	
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	
	public override CRpc Create()
	{
		return new RpcC2GReq_GetDefendKaiFengDamage();
	}
	
	/// <summary>
	/// The as casts pass null to the typed handler when roArg has another type.
	/// </summary>
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengDamageArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengDamageArg, roRes as GetDefendKaiFengDamageRes);
	}
	
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetDefendKaiFengDamageArg, roRes as GetDefendKaiFengDamageRes);
	}

    #region auto-generated code by protocolmaker

	/// <summary>
	/// The constructor hands this value to base, which ties the class to message number 910.
	/// </summary>
	public const uint PROTOCOL_TYPE = 910;
    #endregion
}
