/*
 * RPC asking the server to refresh godbless state. The reply lists weapons, and for each one found
 * through WeaponMgr, the godbless item ID and expiry in its GodcastInfo are reset to 0. Weapons
 * not found are skipped. The generic CData callbacks downcast and forward to the typed handlers.
 */
using OBBENOR;

using core;
using GameCore;

public class RpcC2GReq_RefreshGodbless : CRpc
{
    public const uint PROTOCOL_TYPE = 1393;

    public static uint sm_dwTimeout = 30000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_RefreshGodbless();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        RefreshGodblessArg roArg, RefreshGodblessRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // Which weapons are reset depends only on the reply list; the request arguments are not
        // read. An empty list changes nothing.
        foreach (GodblessWeaponAndItem oGodblessWeapon in roRes.m_oGodblessWeaponAndItems)
        {
            WeaponInfo oWeaponInfo = core.item.WeaponMgr.GetWeaponInfo(oGodblessWeapon.m_dwWeaponID);
            if (null != oWeaponInfo)
            {
                // Both fields are zeroed in place on the existing GodcastInfo rather than
                // replacing it, so its other fields are kept.
                oWeaponInfo.m_oGodcastInfo.m_dwGodblessItemID = 0;
                oWeaponInfo.m_oGodcastInfo.m_dwGodblessExpire = 0;
            }
        }
    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        RefreshGodblessArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;
    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        RefreshGodblessArg roArg, RefreshGodblessRes roRes)
    {
    }

    public RpcC2GReq_RefreshGodbless() : base(PROTOCOL_TYPE, new RefreshGodblessArg(), new RefreshGodblessRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2GReq_RefreshGodbless";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RefreshGodblessArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RefreshGodblessArg, roRes as RefreshGodblessRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RefreshGodblessArg, roRes as RefreshGodblessRes);
    }

}
