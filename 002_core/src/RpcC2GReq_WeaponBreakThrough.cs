/*
 * RPC for a weapon break-through request that carries a weapon ID. When the reply's m_eResult is
 * zero, OnReply finds the local WeaponInfo. It then advances m_wBreakThroughStar to the star of
 * the next compound entry in WeaponBreakThroughTable, looked up by weapon ID and current star. The
 * untyped overrides downcast their CData and forward to the typed handlers, and a timeout changes
 * nothing.
 */
using OBBENOR;

using GameCore;

public class RpcC2GReq_WeaponBreakThrough : CRpc
{
    public const uint PROTOCOL_TYPE = 1037;
    
public void OnReply(INetworkCallBack pNetworkCallBack
    , uint dwTcpLinkID
    , WeaponIDArg roArg
    , WeaponResultRes roRes )
{
    CCore gameCore = (CCore)pNetworkCallBack;
    
    if(roRes.m_eResult ==0)
    {
        // A weapon ID with no local record is skipped without error.
        WeaponInfo weaponInfo = core.item.WeaponMgr.GetWeaponInfo(roArg.m_dwWeaponID);

        if(weaponInfo != null)
        {
            // The lookup is keyed by the current star, so each successful reply moves exactly one
            // step. If the table has no next entry, cfg is null and the star stays as it is.
            StarCompoundTable.StarCompoundCfg cfg = gameCore.WeaponBreakThroughTable.GetNextCompound(weaponInfo.m_dwID , weaponInfo.m_wBreakThroughStar);
            if(cfg != null)
            {
                weaponInfo.m_wBreakThroughStar = cfg.star;
            }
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
 /// Shared by all instances through GetTimeOut.
 /// </summary>
 public static uint sm_dwTimeout = 5000;
 
/// <summary>
/// The constructor of class
/// </summary>
public RpcC2GReq_WeaponBreakThrough():base(1037 , new WeaponIDArg() , new WeaponResultRes())
{
}

override public  bool IsCanCache()
{
    return true;
}
    
override public string GetName()
{
	return "RpcC2GReq_WeaponBreakThrough";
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
    return new RpcC2GReq_WeaponBreakThrough();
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
