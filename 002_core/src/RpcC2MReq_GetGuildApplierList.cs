/*
 * Wraps RPC protocol 402 for fetching the guild applier list, with a 3600000 timeout and profile
 * level 3. IsCanCache is not overridden. The CData overrides cast with as and forward to the typed
 * handlers. A successful reply loads the returned list into GuildProcessor, any other result is
 * ignored, and no message is posted in either case. The timeout and call handlers are empty.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_GetGuildApplierList : CRpc
{
    public RpcC2MReq_GetGuildApplierList()
        : base(PROTOCOL_TYPE, new GetGuildApplierListArg(), new GetGuildApplierListRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_GetGuildApplierList";
    }
    //PROTOCOL_TYPE 是协议 GetGuildApplierList 的ID
    public const uint PROTOCOL_TYPE = 402;

    /// <summary>
    /// This field is static, so assigning it changes the timeout for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 3600000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildApplierListArg roArg, GetGuildApplierListRes roRes)
    {
        // A non-success result returns before the cast and the load, so the previously loaded
        // applier list stays as it was.
        if (roRes.m_eResult != ECliRetCode.ECRC_SUCCESS)
        {
            return;
        }
        // The cast comes after the result check, so it throws only on the success path and only if
        // the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
        // The list from the response is handed over as it is, and no return message follows.
        core.GuildProcessor.LoadGuildApplierList(roRes.m_oList);
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildApplierListArg roArg)
    {
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildApplierListArg roArg, GetGuildApplierListRes roRes)
    {
    }


    /// <summary>
    /// Create gives each request a new instance with its own argument/result pair.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_GetGuildApplierList rpc = new RpcC2MReq_GetGuildApplierList();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildApplierListArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildApplierListArg, roRes as GetGuildApplierListRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildApplierListArg, roRes as GetGuildApplierListRes);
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
