/*
 * Describes a request-reply call keyed by its protocol number. Its constructor gives the base a
 * new argument object and a new result object. The CData-typed handlers narrow their parameters
 * with as and delegate to typed overloads, and those overloads only cast the callback to CCore or,
 * in the case of OnCall, do nothing. GetTimeOut returns the value in a static field shared by
 * every instance.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildFightingGradeRank : CRpc
    
{
    /// <summary>
    /// Fresh argument and result objects are created per instance, so two instances never share
    /// them.
    /// </summary>
    public RpcC2BReq_GetGuildFightingGradeRank():
        base(PROTOCOL_TYPE,new GetGuildFightingGradeRankArg(),new GetGuildFightingGradeRankRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildFightingGradeRank";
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
        // Returns a new object rather than this one, giving each call its own argument and result.
        return new RpcC2BReq_GetGuildFightingGradeRank();
    }
    public const uint PROTOCOL_TYPE = 1009;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        // A parameter of the wrong runtime type becomes null through as instead of throwing.
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildFightingGradeRankArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // Both parameters are narrowed separately, so either one can arrive as null while the
        // other does not.
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildFightingGradeRankArg, roRes as GetGuildFightingGradeRankRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildFightingGradeRankArg, roRes as GetGuildFightingGradeRankRes);
    }
    /// <summary>
    /// Being static, a single value serves all instances and any change is visible to every caller.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildFightingGradeRankArg roArg, GetGuildFightingGradeRankRes roRes)
    {
        // The cast throws InvalidCastException for a callback that is not a CCore.
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildFightingGradeRankArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildFightingGradeRankArg roArg, GetGuildFightingGradeRankRes roRes)
    {        
    }
    
}
