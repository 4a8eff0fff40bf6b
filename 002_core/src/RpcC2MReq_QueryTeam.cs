/*
 * RPC definition for a team query: the constructor registers type 263 with fresh argument and
 * result objects, and GetTimeOut reports a shared static timeout. The CData overrides forward to
 * typed OnReply, OnTimeOut and OnCall handlers that do nothing.
 */
using OBBENOR;

public class RpcC2MReq_QueryTeam : CRpc
{
    public const uint PROTOCOL_TYPE = 263U; // 协议类型

    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueryTeamArg roArg, QueryTeamRes roRes) { return; }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueryTeamArg roArg) { return; }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, QueryTeamArg roArg, QueryTeamRes roRes) { return; }

    /// <summary>
    /// Static, and GetTimeOut reads it on every call, so changing it affects all instances,
    /// including ones already created.
    /// </summary>
    public static uint sm_dwTimeout = 30000;
    public RpcC2MReq_QueryTeam()
        : base(263, new QueryTeamArg(), new QueryTeamRes())
    {
    }

    public override string GetName()
    {
        return "RpcC2MReq_QueryTeam";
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
        return new RpcC2MReq_QueryTeam();
    }

    /// <summary>
    /// The as casts yield null on a type mismatch instead of throwing, so the typed handlers may
    /// receive null arguments.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as QueryTeamArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as QueryTeamArg, roRes as QueryTeamRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as QueryTeamArg, roRes as QueryTeamRes); }
}
