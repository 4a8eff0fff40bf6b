/*
 * Wraps RPC protocol 923 for fetching guild activity information, with a 300000 timeout and
 * profile level 3. IsCanCache returns true. The CData overrides downcast with as and forward to
 * the typed handlers. The reply and timeout handlers stop after casting the callback to CCore and
 * the call handler is empty, so replies and timeouts leave local state unchanged.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_GetGuildActivityInfo : CRpc
{
    public RpcC2MReq_GetGuildActivityInfo()
        : base(PROTOCOL_TYPE, new GetGuildActivityInfoArg(), new GetGuildActivityInfoRes())
    {
    }

    /// <summary>
    /// This returns true unconditionally, unlike the other read requests here that leave IsCanCache
    /// to the base class.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildActivityInfo";
    }
    //PROTOCOL_TYPE 是协议 GetGuildActivityInfo 的ID
    public const uint PROTOCOL_TYPE = 923;

    /// <summary>
    /// This is static and writable, and GetTimeOut returns it for every instance; the value is a
    /// tenth of the 3600000 used by the guild-changing requests.
    /// </summary>
    public static uint sm_dwTimeout = 300000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildActivityInfoArg roArg, GetGuildActivityInfoRes roRes)
    {
        // A direct cast is used, which throws InvalidCastException if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildActivityInfoArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildActivityInfoArg roArg, GetGuildActivityInfoRes roRes)
    {
    }


    /// <summary>
    /// Create returns a new instance with its own argument and result objects.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_GetGuildActivityInfo rpc = new RpcC2MReq_GetGuildActivityInfo();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildActivityInfoArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildActivityInfoArg, roRes as GetGuildActivityInfoRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildActivityInfoArg, roRes as GetGuildActivityInfoRes);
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
