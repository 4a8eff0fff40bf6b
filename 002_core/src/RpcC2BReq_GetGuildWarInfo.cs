/*
 * Defines a request-reply call identified by its protocol number, constructed with a new argument
 * object and a new result object. The base-typed handlers narrow their CData parameters with as
 * and forward them to typed overloads. Of those overloads, only OnReply does any work: it passes
 * the result object to the core's guild processor. The typed OnTimeOut only casts the callback,
 * and the typed OnCall is empty.
 */
using OBBENOR;
using GameCore;
public class RpcC2BReq_GetGuildWarInfo : CRpc
    
{
    /// <summary>
    /// Every instance receives its own argument and result objects.
    /// </summary>
    public RpcC2BReq_GetGuildWarInfo():
        base(PROTOCOL_TYPE,new GetGuildWarInfoArg(),new GetGuildWarInfoRes())
    {
    }
    public override string GetName()
    {
        return "RpcC2BReq_GetGuildWarInfo";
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
        // Gives a new instance per call, so argument and result never carry over between calls.
        return new RpcC2BReq_GetGuildWarInfo();
    }
    public const uint PROTOCOL_TYPE = 1011;

    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarInfoArg);
    }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarInfoArg, roRes as GetGuildWarInfoRes);
    }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
    {
        // If the result is not a GetGuildWarInfoRes, as turns it into null, and that null reaches
        // GuildProcessor.Process.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as GetGuildWarInfoArg, roRes as GetGuildWarInfoRes);
    }
    /// <summary>
    /// A single static value is shared by all instances and read afresh by GetTimeOut.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarInfoArg roArg, GetGuildWarInfoRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        // Hands the whole result object to the guild processor; nothing in this method inspects it
        // first.
        core.GuildProcessor.Process(roRes);
    }
    
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarInfoArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, GetGuildWarInfoArg roArg, GetGuildWarInfoRes roRes)
    {        
    }
    
}
