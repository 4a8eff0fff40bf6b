/*
 * Sends protocol 704 through the CRpc framework and handles its outcome on the client. The generic
 * overrides narrow each CData payload to GetOnlineRewardsArg or GetOnlineRewardsRes and forward it
 * to a typed overload of the same name. Those typed handlers only cast the callback to CCore, so
 * neither a reply nor a timeout changes any client state here.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_GetOnlineRewards : CRpc
{
    public const uint PROTOCOL_TYPE = 704;
    /// <summary>
    /// Static and writable, so one value is shared by every instance, and changing it affects every
    /// later GetTimeOut call.
    /// </summary>
    public static uint sm_dwTimeout = 10000;

    /// <summary>
    /// Each construction builds a fresh argument and response object, so no two instances share a
    /// payload.
    /// </summary>
    public RpcC2GReq_GetOnlineRewards() : base(PROTOCOL_TYPE, new GetOnlineRewardsArg(), new GetOnlineRewardsRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_GetOnlineRewards";
    }


    public override ushort GetProfileLevel()
    {
        return 3;
    }


    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2GReq_GetOnlineRewards();
    }


    /// <summary>
    /// `as` yields null when roArg is some other CData type, so the typed overload can receive null
    /// instead of failing here.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetOnlineRewardsArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetOnlineRewardsArg, roRes as GetOnlineRewardsRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetOnlineRewardsArg, roRes as GetOnlineRewardsRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetOnlineRewardsArg roArg, GetOnlineRewardsRes roRes)
    {
        // A direct cast, so a callback that is not a CCore throws InvalidCastException.
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetOnlineRewardsArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetOnlineRewardsArg roArg, GetOnlineRewardsRes roRes)
    {
    }
};
