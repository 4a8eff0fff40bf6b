/*
 * RPC asking the game server to calculate a weapon decompose; it sends a WeaponIDArg and expects a
 * WeaponCalcDecomposeRes. All typed handlers only cast the callback, so the reply is not applied
 * to client state here. It does not override IsCanCache, so the base class decision applies.
 */
using OBBENOR;

using GameCore;

public class RpcC2GReq_WeaponCalcDecompose : CRpc
{
    public const uint PROTOCOL_TYPE = 1123;
    
public void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , WeaponIDArg roArg
    , WeaponCalcDecomposeRes roRes )
{
    CCore core = (CCore)pNetworkCallBack;
}

public void OnTimeOut(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , WeaponIDArg roArg )
{
    CCore core = (CCore)pNetworkCallBack;
}

public void OnCall(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , WeaponIDArg roArg
    , WeaponCalcDecomposeRes roRes )
{
}

 /// <summary>
 /// Read by GetTimeOut for every instance; because it is static, a change applies to all later
 /// requests of this type.
 /// </summary>
 public static uint sm_dwTimeout = 5000;
 
/// <summary>
/// The constructor of class
/// </summary>
public RpcC2GReq_WeaponCalcDecompose():base(1123 , new WeaponIDArg() , new WeaponCalcDecomposeRes())
{
}
    
override public string GetName()
{
	return "RpcC2GReq_WeaponCalcDecompose";
}

override public ushort GetProfileLevel()
{
	return 0;
}

override public uint GetTimeOut()
{
    return sm_dwTimeout;
}

public override CRpc Create()
{
    return new RpcC2GReq_WeaponCalcDecompose();
}

public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) 
{
    // 'as' gives null if the runtime type differs, rather than throwing.
    OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg);
}            

public override void OnCall(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , CData roArg
    , CData roRes) 
{
    OnCall(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg, roRes as WeaponCalcDecomposeRes);
}            

public override void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , CData roArg
    , CData roRes) 
{
    OnReply(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg, roRes as WeaponCalcDecomposeRes);
}            

};
