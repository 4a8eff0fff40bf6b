/*
 * Sets up a request-reply call keyed by its protocol number, constructed with a new argument
 * object and a new result object. It reports true when asked whether it can be cached. Each
 * CData-typed handler narrows its parameters with as and calls a typed overload of the same name.
 * In this class the typed handlers only cast the callback to CCore or have empty bodies.
 */
using OBBENOR;
using GameCore;
public class RpcC2MReq_AddGuildWarRewardAmount : CRpc
    
{
    /// <summary>
    /// The constructor gives this instance its own argument and result objects.
    /// </summary>
    public RpcC2MReq_AddGuildWarRewardAmount():
        base(PROTOCOL_TYPE,new AddGuildWarRewardAmountArg(),new AddGuildWarRewardAmountRes())
    {
    }
    /// <summary>
    /// Overrides the cache query to answer true unconditionally.
    /// </summary>
    public override bool IsCanCache()
    {
        return true;
    }
    public override string GetName()
    {
        return "RpcC2MReq_AddGuildWarRewardAmount";
    }
    public override ushort GetProfileLevel()
    {
        return 0;
    }
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    public override CRpc Create()
    {
        // Builds a new, independent instance on every call, each with its own argument and result.
        return new RpcC2MReq_AddGuildWarRewardAmount();
    }
    public const uint PROTOCOL_TYPE = 983;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // If roArg is not an AddGuildWarRewardAmountArg, as gives null and the typed handler still
        // runs.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as AddGuildWarRewardAmountArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as AddGuildWarRewardAmountArg, roRes as AddGuildWarRewardAmountRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as AddGuildWarRewardAmountArg, roRes as AddGuildWarRewardAmountRes);
    }
    /// <summary>
    /// Shared by all instances; GetTimeOut returns whatever value it holds at the moment of the
    /// call.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AddGuildWarRewardAmountArg roArg, AddGuildWarRewardAmountRes roRes)
    {
        // The cast throws InvalidCastException when the callback is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AddGuildWarRewardAmountArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, AddGuildWarRewardAmountArg roArg, AddGuildWarRewardAmountRes roRes)
    {        
    }
    
}
