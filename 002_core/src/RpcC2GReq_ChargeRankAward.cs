/*
 * Handles the reply to protocol 1505. When the result code is zero, it adds the requested
 * m_dwCount to one of two reward sets in the account's charge-rank info, chosen by m_btType. Any
 * failed reply leaves both sets as they were.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_ChargeRankAward : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1505;
    public static uint sm_dwTimeout = 30000;

    public override string GetName()
    {
        return "RpcC2GReq_ChargeRankAward";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_ChargeRankAward(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ChargeRewardArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ChargeRewardArg, roRes as ChargeRewardRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ChargeRewardArg, roRes as ChargeRewardRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChargeRewardArg roArg, ChargeRewardRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChargeRewardArg roArg, ChargeRewardRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        // A non-zero result returns before the rank info is touched.
        if (roRes.m_eResult != 0)
        {
            return;
        }

        // Read from the account summary, so the addition below changes the account's own rank info
        // in place.
        ChargeRankInfo info = core.Account.AccountInfo.m_oAccountSummary.m_oChargeRankInfo;
        // Type 1 selects the charge side, and every other value, including 0 and 2, falls to the
        // cost side. Example: type 1 with m_dwCount 500 adds 500 to m_oChargeInfo.m_oRewardSet,
        // while type 2 with the same count adds it to m_oCostInfo.m_oRewardSet.
        if (roArg.m_btType == 1)
        {
            info.m_oChargeInfo.m_oRewardSet.Add(roArg.m_dwCount);
        }
        else
        {
            info.m_oCostInfo.m_oRewardSet.Add(roArg.m_dwCount);
        }

    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ChargeRewardArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    public RpcC2GReq_ChargeRankAward() : base(1505, new ChargeRewardArg(), new ChargeRewardRes()) { }
}
