/*
 * Sends protocol 645 as a ping. Its typed handlers are either empty or only cast the callback to
 * CCore, so a reply or a timeout changes no client state here.
 */
using GameCore;
using OBBENOR;

public class RpcC2GReq_Ping : CRpc
{
    public const uint PROTOCOL_TYPE = 645;
    /// <summary>
    /// 1000000 is 100 times the 10000 used by several other requests in this set. The field is
    /// static, so one change applies to every instance.
    /// </summary>
    public static uint sm_dwTimeout = 1000000;

    public RpcC2GReq_Ping() : base(PROTOCOL_TYPE, new PingArg(), new PingRes())
    {
    }


    public override bool IsCanCache()
    {
        return true;
    }


    public override string GetName()
    {
        return "RpcC2GReq_Ping";
    }


    public override ushort GetProfileLevel()
    {
        // Returns 3, like GetOnlineRewards, where most other requests here return 0.
        return 3;
    }


    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }


    public override CRpc Create()
    {
        return new RpcC2GReq_Ping();
    }


    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as PingArg);
    }


    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as PingArg, roRes as PingRes);
    }


    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as PingArg, roRes as PingRes);
    }


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PingArg roArg, PingRes roRes)
    {
        // The cast throws if the callback is not a CCore, even though the result is not used.
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PingArg roArg)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }


    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, PingArg roArg, PingRes roRes)
    {
    }
};
