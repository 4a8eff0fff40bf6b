/*
 * Wraps RPC protocol 576 for fetching group information, with a 30000 timeout and profile level 3.
 * IsCanCache is not overridden here. The CData overrides cast with as and pass the values to the
 * typed handlers. Those handlers stop at a CCore cast or are empty, so neither a reply nor a
 * timeout changes local state.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_GetGroupInfo : CRpc
{
    public RpcC2MReq_GetGroupInfo()
        : base(PROTOCOL_TYPE, new GetGroupInfoArg(), new GetGroupInfoRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGroupInfo";
    }
    //PROTOCOL_TYPE 是协议 GetGroupInfo 的ID
    public const uint PROTOCOL_TYPE = 576;

    /// <summary>
    /// This field is static and writable, and GetTimeOut reads it on each call.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupInfoArg roArg, GetGroupInfoRes roRes)
    {
        // This cast throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupInfoArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupInfoArg roArg, GetGroupInfoRes roRes)
    {
    }


    /// <summary>
    /// Create builds a new instance with its own argument and result objects.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_GetGroupInfo rpc = new RpcC2MReq_GetGroupInfo();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // If roArg is not a GetGroupInfoArg, the typed handler receives null.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupInfoArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupInfoArg, roRes as GetGroupInfoRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupInfoArg, roRes as GetGroupInfoRes);
    }

    public override ushort GetProfileLevel()
    {
        return 3;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
