/*
 * RPC for levelling up a weapon by ID; it sends a WeaponIDArg and expects a WeaponResultRes. When
 * m_eResult is zero, OnReply adds one level to the weapon's local WeaponInfo, and unknown IDs are
 * skipped. The untyped overrides cast their CData arguments with 'as' and forward to the typed
 * handlers. A timeout leaves the weapon unchanged.
 */
using OBBENOR;

using GameCore;

public class RpcC2GReq_WeaponLevelup : CRpc
{
    public const uint PROTOCOL_TYPE = 1005;
    
public void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , WeaponIDArg roArg
    , WeaponResultRes roRes )
{
    CCore gameCore = (CCore)pNetworkCallBack;
    if (roRes.m_eResult == 0)
    {
        WeaponInfo weaponInfo = core.item.WeaponMgr.GetWeaponInfo(roArg.m_dwWeaponID);
        if (weaponInfo != null)
        {
            // Adds exactly one level per successful reply, so 9 becomes 10; this code checks the
            // level against no cap.
            weaponInfo.m_wLevel += 1;
        }
    }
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
    , WeaponResultRes roRes )
{
}

 /// <summary>
 /// Shared by every instance through GetTimeOut.
 /// </summary>
 public static uint sm_dwTimeout = 5000;
 
/// <summary>
/// The constructor of class
/// </summary>
public RpcC2GReq_WeaponLevelup():base(1005 , new WeaponIDArg() , new WeaponResultRes())
{
}

override public  bool IsCanCache()
{
    return true;
}
    
override public string GetName()
{
	return "RpcC2GReq_WeaponLevelup";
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
    // Returns a fresh instance, so each call gets its own argument and result objects from the
    // constructor.
    return new RpcC2GReq_WeaponLevelup();
}

public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) 
{
    OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg);
}            

public override void OnCall(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , CData roArg
    , CData roRes) 
{
    OnCall(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg, roRes as WeaponResultRes);
}            

public override void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , CData roArg
    , CData roRes) 
{
    OnReply(pNetworkCallBack, dwTcpLinkID, roArg as WeaponIDArg, roRes as WeaponResultRes);
}            

};
