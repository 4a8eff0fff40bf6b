/*
 * Declares the client RPC for protocol 1038, with a BuyVipWeekPackageArg request, a
 * BuyVipWeekPackageRes result, a 10000 timeout and profile level 0. IsCanCache marks it as
 * cacheable.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_BuyVipWeekPackage : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1038;
    public static uint sm_dwTimeout = 10000;

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_BuyVipWeekPackage";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_BuyVipWeekPackage(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuyVipWeekPackageArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuyVipWeekPackageArg, roRes as BuyVipWeekPackageRes); }
    /// <summary>
    /// The as casts bind this call to the typed overload below; a result of any other type arrives
    /// there as null.
    /// </summary>
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuyVipWeekPackageArg, roRes as BuyVipWeekPackageRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyVipWeekPackageArg roArg, BuyVipWeekPackageRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyVipWeekPackageArg roArg, BuyVipWeekPackageRes roRes)
    {
        // The explicit cast throws InvalidCastException when the callback object is not a CCore,
        // so this handler expects the core as its callback.
        CCore core = (CCore)pNetworkCallBack;
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyVipWeekPackageArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    /// <summary>
    /// The literal 1038 matches PROTOCOL_TYPE but is written separately, so keep the two in step.
    /// </summary>
    public RpcC2GReq_BuyVipWeekPackage() : base(1038, new BuyVipWeekPackageArg(), new BuyVipWeekPackageRes()) { }
}
