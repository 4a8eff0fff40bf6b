/*
 * Handles the reply to protocol 216, which has the shortest timeout here at 5000. It passes the
 * server's current buy count to the account as a BUYTILICOUNT value change, then posts a
 * BuyTiLiResultMessage carrying the error code. Both steps run on success and on failure; only a
 * null account stops them.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_BuyTiLi : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 216;
    public static uint sm_dwTimeout = 5000;

    public override bool IsCanCache()
    {
        return true;
    }

    public override string GetName()
    {
        return "RpcC2GReq_BuyTiLi";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_BuyTiLi(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuyTiLiReqArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuyTiLiReqArg, roRes as BuyTiLiReqRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuyTiLiReqArg, roRes as BuyTiLiReqRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyTiLiReqArg roArg, BuyTiLiReqRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyTiLiReqArg roArg, BuyTiLiReqRes roRes)
    {
        CAccount account = ((CCore)pNetworkCallBack).GetAccount();
        // Returns before any update or message, so with no account no result message is posted
        // either.
        if(account == null)
            return;
		// Both branches pass m_wCurBuyCount and differ only in the last argument: 1 for
		// ECRC_SUCCESS and 0 for any other code. Example: a failed reply with count 4 still
		// reports 4, flagged with 0.
		if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_BUYTILICOUNT, (ulong)roRes.m_wCurBuyCount, 1);
        }
		else
		{
			account.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_BUYTILICOUNT, (ulong)roRes.m_wCurBuyCount, 0);
		}

        BuyTiLiResultMessage msg = new BuyTiLiResultMessage(roRes.m_eErrCode);
        // Posted through the singleton core rather than through the pNetworkCallBack cast above,
        // so it goes to the dispatcher of whatever core CSingletonCore holds.
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyTiLiReqArg roArg)
    {
    }
    public RpcC2GReq_BuyTiLi() : base(216, new BuyTiLiReqArg(), new BuyTiLiReqRes()) { }
}
