/*
 * Defines the client-side RPC for protocol 1509, which pairs a Top3RankArg request with a
 * Top3RankResult result. The base-class overrides downcast the generic CData values and forward
 * them to typed overloads with the same names.
 */
using OBBENOR;

public class RpcC2BReq_ChargeRankTop3 : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1509;
    /// <summary>
    /// Static and writable, so changing it alters the value GetTimeOut returns for every instance
    /// of this RPC, not just one.
    /// </summary>
    public static uint sm_dwTimeout = 30000;

    public override string GetName()
    {
        return "RpcC2BReq_ChargeRankTop3";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2BReq_ChargeRankTop3(); }
    /// <summary>
    /// The as casts give the arguments their specific static types, so the call binds to the typed
    /// overload; without them it would bind back to this override and recurse.
    /// </summary>
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as Top3RankArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as Top3RankArg, roRes as Top3RankRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as Top3RankArg, roRes as Top3RankRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Top3RankArg roArg, Top3RankRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Top3RankArg roArg, Top3RankRes roRes)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
    public RpcC2BReq_ChargeRankTop3() : base(1509, new Top3RankArg(), new Top3RankRes()) { }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, Top3RankArg roArg)
    {
        GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
    }
}
