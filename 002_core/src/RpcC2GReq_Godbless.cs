/*
 * RPC asking the server to apply a godbless to a weapon. On a successful reply, the weapon named
 * in the request receives a clone of the GodcastInfo returned by the server. A failure or an
 * unknown weapon leaves local data as it was. The generic CData callbacks downcast and forward to
 * the typed handlers.
 */
using OBBENOR;

using core;
using GameCore;

public class RpcC2GReq_Godbless : CRpc
{
    public const uint PROTOCOL_TYPE = 1392;

    public static uint sm_dwTimeout = 30000;

    // \brief 创建一个本类型的实例
    public override CRpc Create()
    {
        return new RpcC2GReq_Godbless();
    }

    // \brief 成功回调
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        GodblessArg roArg, GodblessRes roRes)
    {
        CCore oCore = (CCore)pNetworkCallBack;
        // Success is read from m_eErrCode, the field this result type carries. Any other code
        // returns before the weapon is touched.
        if (ECliRetCode.ECRC_SUCCESS != roRes.m_eErrCode)
        {
            return;
        }

        WeaponInfo oWeaponInfo = core.item.WeaponMgr.GetWeaponInfo(roArg.m_dwWeaponID);
        if (null != oWeaponInfo)
        {
            // Cloned so the weapon does not keep a reference into the reply object.
            oWeaponInfo.m_oGodcastInfo = roRes.m_oGodcastInfo.Clone() as GodcastInfo;
        }
    }

    // \brief 超时回调
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        GodblessArg roArg)
    {
        CCore oCore = (CCore)pNetworkCallBack;
    }

    // \brief 本地异常回调
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID,
        GodblessArg roArg, GodblessRes roRes)
    {
    }

    public RpcC2GReq_Godbless() : base(PROTOCOL_TYPE, new GodblessArg(), new GodblessRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2GReq_Godbless";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    /// <summary>
    /// Returns the static sm_dwTimeout, which starts at 30000.
    /// </summary>
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GodblessArg);
    }

    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GodblessArg, roRes as GodblessRes);
    }

    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GodblessArg, roRes as GodblessRes);
    }

}
