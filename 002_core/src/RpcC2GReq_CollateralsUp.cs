/*
 * Sends a request to level up a hero's collaterals, copies the returned collaterals info onto the
 * hero when the result allows it, and then posts a CollateralsUpMessage. The untyped framework
 * overrides convert their arguments with "as" and forward to the typed handlers. The timeout value
 * is a static field that all instances share.
 */
using GameCore;

// 客户端请求服务器英雄副将升级
public class RpcC2GReq_CollateralsUp : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 1512; // 协议类型

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CollateralsUpArg roArg, CollateralsUpRes roRes)
    {
        CCore a_Core = (CCore)pNetworkCallBack;
        // Both ECRC_SUCCESS and ECRC_COLLATERALS_CURRENT_FULL count as carrying usable collaterals
        // info, so either code updates the hero; any other code leaves the hero as it was.
        if (roRes.m_eResult == ECliRetCode.ECRC_COLLATERALS_CURRENT_FULL || roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo a_Hero = CSingletonCore.Instance().Core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // When the result updates the hero but no hero has the role ID from the request, the
            // method returns before the message is posted, so listeners get no
            // CollateralsUpMessage in that case.
            if (a_Hero == null)
                return;

            // The hero now holds the reply's collaterals object by reference, replacing its
            // previous one.
            a_Hero.m_oCollateralsInfo = roRes.m_oCollateralsInfo;
        }

        // The message carries the role ID from the request, not from the reply, together with the
        // result code; failure codes are posted as well.
        CollateralsUpMessage msgCollateralsUp = new CollateralsUpMessage(roArg.m_dwRoleID, roRes.m_eResult);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage (msgCollateralsUp);
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CollateralsUpArg roArg)
    {
        CCore a_Core = (CCore)pNetworkCallBack;
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CollateralsUpArg roArg, CollateralsUpRes roRes)
    {
    }

    /// <summary>
    /// GetTimeOut returns this static value, so changing it changes the timeout for every instance.
    /// </summary>
    public static uint sm_dwTimeout = 5000;

    public RpcC2GReq_CollateralsUp()
        : base(RpcC2GReq_CollateralsUp.PROTOCOL_TYPE, new CollateralsUpArg(), new CollateralsUpRes())
    { }

    public override string GetName()
    { return "RpcC2GReq_CollateralsUp"; }

    public override ushort GetProfileLevel()
    { return 0; }

    public override uint GetTimeOut()
    { return sm_dwTimeout; }

    public override OBBENOR.CRpc Create()
    { return new RpcC2GReq_CollateralsUp(); }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    { this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CollateralsUpArg); }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    { this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CollateralsUpArg, roRes as CollateralsUpRes); }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    { this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CollateralsUpArg, roRes as CollateralsUpRes); }
}
