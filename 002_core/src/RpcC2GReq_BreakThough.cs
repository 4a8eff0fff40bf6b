/*
 * Handles the reply to protocol 1200 by replacing the named hero's break-through info with the
 * object the server returned. This happens only when the result code is zero and the hero exists
 * in the local account.
 */
using OBBENOR;
using GameCore;

public class RpcC2GReq_BreakThough : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1200;
    public static uint sm_dwTimeout = 30000;

    public override string GetName()
    {
        return "RpcC2GReq_BreakThough";
    }
    public override ushort GetProfileLevel() { return 0; }
    public override uint GetTimeOut() { return sm_dwTimeout; }
    public override CRpc Create() { return new RpcC2GReq_BreakThough(); }
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg) { OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BreakThoughArg); }
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BreakThoughArg, roRes as BreakThoughRes); }
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes) { OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BreakThoughArg, roRes as BreakThoughRes); }
    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BreakThoughArg roArg, BreakThoughRes roRes)
    {
    }
    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BreakThoughArg roArg, BreakThoughRes roRes)
    {
        CCore core = (CCore)pNetworkCallBack;
        // Checked before the hero lookup, so a failed reply changes nothing and skips the lookup.
        if (roRes.m_eResult != 0)
        {
            return;
        }
        HeroInfo heroInfo = core.Account.GetSingleHero(roArg.m_dwHeroID);
        if (heroInfo == null)
        {
            return;
        }
        // The whole object is swapped in, so anything held in the previous info, such as award
        // layers added by the AwardBreakThough reply, is replaced by what the server sent rather
        // than merged.
        heroInfo.m_oBreakThoughInfo = roRes.m_oInfo;
    }
    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BreakThoughArg roArg)
    {
        CCore core = (CCore)pNetworkCallBack;
    }
    public RpcC2GReq_BreakThough() : base(1200, new BreakThoughArg(), new BreakThoughRes()) { }
}
