/*
 * Wraps RPC protocol 577 for fetching a group list, with a 30000 timeout and profile level 3.
 * Because IsCanCache is not overridden, the base value applies. The CData overrides cast with as
 * and forward to the typed handlers. Those handlers only cast the callback to CCore or do nothing,
 * so no local state changes.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_GetGroupList : CRpc
{
    public RpcC2MReq_GetGroupList()
        : base(PROTOCOL_TYPE, new GetGroupListArg(), new GetGroupListRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGroupList";
    }
    //PROTOCOL_TYPE 是协议 GetGroupList 的ID
    public const uint PROTOCOL_TYPE = 577;

    /// <summary>
    /// This value is static, so changing it changes the timeout for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupListArg roArg, GetGroupListRes roRes)
    {
        // The cast throws if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupListArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGroupListArg roArg, GetGroupListRes roRes)
    {
    }


    /// <summary>
    /// Each call to Create returns a new instance with a separate argument/result pair.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_GetGroupList rpc = new RpcC2MReq_GetGroupList();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // The as cast turns an argument of the wrong type into null before the typed call.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupListArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupListArg, roRes as GetGroupListRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGroupListArg, roRes as GetGroupListRes);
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
