/*
 * Declares a request-response call that uses SubGuildWarRewardAmountArg as its argument and
 * SubGuildWarRewardAmountRes as its result. The base-class overrides of OnCall, OnReply and
 * OnTimeOut cast their CData parameters with as and forward them to typed overloads. The typed
 * OnReply and OnTimeOut cast the callback to CCore and go no further, and the typed OnCall has an
 * empty body. GetTimeOut returns the shared static timeout.
 */
using GameCore;
using OBBENOR;

//@SortedBegin
//C->M
public class RpcC2MReq_SubGuildWarRewardAmount : CRpc
{
    /// <summary>
    /// Static and writable, so a change applies to every instance whose GetTimeOut runs after it.
    /// </summary>
    static public uint sm_dwTimeout = 30000;

    public RpcC2MReq_SubGuildWarRewardAmount()
        : base(PROTOCOL_TYPE, new SubGuildWarRewardAmountArg(), new SubGuildWarRewardAmountRes())
    {
    }

    override public bool IsCanCache()
    {
        return true;
    }

    override public string GetName()
    {
        return "RpcC2MReq_SubGuildWarRewardAmount";
    }

    override public ushort GetProfileLevel()
    {
        return 0;
    }

    override public uint GetTimeOut()
    {
        return sm_dwTimeout;
    }

    override public CRpc Create()
    {
        return new RpcC2MReq_SubGuildWarRewardAmount();
    }

    override public void OnTimeOut(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , CData roArg)
    {
        // Because the cast uses as, an argument of another type arrives as null instead of raising
        // an exception.
        OnTimeOut(pNetworkCallBack
            , dwTcpLinkID
            , roArg as SubGuildWarRewardAmountArg);
    }

    public void OnReply(INetworkCallBack pNetworkCallBack
            , uint dwTcpLinkID
            , SubGuildWarRewardAmountArg roArg
            , SubGuildWarRewardAmountRes roRes)
    {
        // Unlike the as casts, this cast throws InvalidCastException when the callback is not a
        // CCore.
        CCore keCore = (CCore)pNetworkCallBack;
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , SubGuildWarRewardAmountArg roArg)
    {
        CCore keCore = (CCore)pNetworkCallBack;
    }

    override public void OnCall(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , CData roArg
        , CData roRes)
    {
        // The same as conversion applies here, so a mismatched argument or result reaches the
        // typed overload as null.
        OnCall(pNetworkCallBack
        , dwTcpLinkID
        , roArg as SubGuildWarRewardAmountArg
        , roRes as SubGuildWarRewardAmountRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , SubGuildWarRewardAmountArg roArg
        , SubGuildWarRewardAmountRes roRes)
    {

    }

    override public void OnReply(INetworkCallBack pNetworkCallBack
        , uint dwTcpLinkID
        , CData roArg
        , CData roRes)
    {
        OnReply(pNetworkCallBack
            , dwTcpLinkID
            , roArg as SubGuildWarRewardAmountArg
            , roRes as SubGuildWarRewardAmountRes);
    }

    public const uint PROTOCOL_TYPE = 984; //  协议号
}
//@SortedEnd
