/*
 * Sends a request for a hero to practise inner skill at one kungfu position, and on success stores
 * the new enchant value in that hero's per-position map. After a successful update it refreshes
 * that role's enchant notice. It posts no message of its own, and timeouts are ignored. The
 * untyped framework overrides convert their arguments with "as" and forward to the typed handlers.
 */
using GameCore;

// 客户端请求服务器英雄修习内功
public class RpcC2GReq_DoEnchant : OBBENOR.CRpc
{
    public const uint PROTOCOL_TYPE = 422; // 协议类型

    public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EnchantReqArg roArg, EnchantReqRes roRes)
    {
        // Any code other than ECRC_SUCCESS leaves the hero's data and notices as they were.
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            HeroInfo a_Hero = CSingletonCore.Instance().Core.GetAccount().GetSingleHero(roArg.m_dwRoleID);
            // If no hero has the role ID from the request, the reply is dropped and the notice is
            // not refreshed either.
            if (a_Hero == null)
                return;
            // The key is the position from the request, and the value comes from the reply. For
            // example, a map holding 10 at that position becomes 15 when the reply says 15; if the
            // position is absent, a new entry holding 15 is added.
            if (a_Hero.m_oEnchantInfo.ContainsKey(roArg.m_eKungfuPos))
            {
                a_Hero.m_oEnchantInfo[roArg.m_eKungfuPos] = roRes.m_dwNewEnchantValue;
            }
            else
            {
                a_Hero.m_oEnchantInfo.Add(roArg.m_eKungfuPos, roRes.m_dwNewEnchantValue);
            }

	        // The refresh comes after the map is written, so it runs after the new value is
	        // stored.
	        CSingletonCore.Instance().Core.NoticeProcessor.UpdateEnchantNotice(roArg.m_dwRoleID);
        }
    }

    public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EnchantReqArg roArg)
    {
    }

    public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, EnchantReqArg roArg, EnchantReqRes roRes)
    {
    }

    public static uint sm_dwTimeout = 5000;

    /// <summary>
    /// Each instance gets its own new EnchantReqArg and EnchantReqRes for the base class to carry.
    /// </summary>
    public RpcC2GReq_DoEnchant() : base(RpcC2GReq_DoEnchant.PROTOCOL_TYPE, new EnchantReqArg(), new EnchantReqRes())
    { }

    public override bool IsCanCache()
    { return true; }

    public override string GetName()
    { return "RpcC2GReq_DoEnchant"; }

    public override ushort GetProfileLevel()
    { return 0; }

    public override uint GetTimeOut()
    { return sm_dwTimeout; }

    public override OBBENOR.CRpc Create()
    { return new RpcC2GReq_DoEnchant(); }

    public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    { this.OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as EnchantReqArg); }

    public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    { this.OnCall(pNetworkCallBack, dwTcpLinkID, roArg as EnchantReqArg, roRes as EnchantReqRes); }

    public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    { this.OnReply(pNetworkCallBack, dwTcpLinkID, roArg as EnchantReqArg, roRes as EnchantReqRes); }
}
