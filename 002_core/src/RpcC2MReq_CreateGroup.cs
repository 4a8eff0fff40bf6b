/*
 * Wraps RPC protocol 575 for creating a group, with a 30000 timeout and profile level 0. Calls
 * arrive through the CData overrides, which cast the argument and result with as and hand them to
 * the typed handlers. None of the typed handlers does anything beyond casting the callback to
 * CCore, so a reply or timeout changes no local state.
 */
using OBBENOR;
using GameCore;

public class RpcC2MReq_CreateGroup : CRpc
{
    /// <summary>
    /// The base keeps the protocol id and a new argument/result pair that this instance owns.
    /// </summary>
    public RpcC2MReq_CreateGroup()
        : base(PROTOCOL_TYPE, new CreateGroupArg(), new CreateGroupRes())
    {
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2MReq_CreateGroup";
    }
    //PROTOCOL_TYPE 是协议 CreateGroup 的ID
    public const uint PROTOCOL_TYPE = 575;

    /// <summary>
    /// Because this field is static, assigning it changes the timeout of every instance of this
    /// RPC.
    /// </summary>
    public static uint sm_dwTimeout = 30000U;

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGroupArg roArg, CreateGroupRes roRes)
    {
        // This cast throws if the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGroupArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;

    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CreateGroupArg roArg, CreateGroupRes roRes)
    {
    }


    /// <summary>
    /// Each call to Create returns a separate instance, so argument and result objects are never
    /// shared between requests.
    /// </summary>
    public override CRpc Create()
    {
        RpcC2MReq_CreateGroup rpc = new RpcC2MReq_CreateGroup();
        return rpc;
    }

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CreateGroupArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CreateGroupArg, roRes as CreateGroupRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CreateGroupArg, roRes as CreateGroupRes);
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
}
