/*
 * Sends a request to raise a hero's star level. On success it writes the returned star level to
 * the hero and refreshes that hero's notice and all yoke skill notices. It then posts a
 * HeroEvolutionMessage with the role ID and the error code. The untyped framework overrides
 * convert their arguments with "as" and forward to the typed handlers.
 */
using GameCore;

// 客户端请求服务器英雄升星
public class RpcC2GReq_HeroEvolution : OBBENOR.CRpc
{
	public const uint PROTOCOL_TYPE = 214; // 协议类型

	public void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, HeroEvolutionReqArg roArg, HeroEvolutionReqRes roRes)
	{
		CCore a_Core = (CCore)pNetworkCallBack;

		if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
		{
			HeroInfo a_Hero = a_Core.GetAccount ().GetSingleHero (roArg.m_dwRoleID);
			// When the request succeeds but no hero matches the role ID, the method returns early
			// and no HeroEvolutionMessage is posted.
			if( a_Hero == null )
				return;
			// The star level from the reply replaces the hero's value outright rather than being
			// added to it.
			a_Hero.m_wStarLevel = roRes.m_wStarLevel;
			// The notice is refreshed by the hero's template ID, not by the role ID used for the
			// lookup.
			a_Core.NoticeProcessor.UpdateHeroNotice (a_Hero.m_dwTemplateID, true);
			a_Core.NoticeProcessor.UpdateAllYokeSkillNotice ();
		}

		// This line is reached on any non-success code and on success with a hero found, so
		// failure codes are posted as well.
		HeroEvolutionMessage msgBase = new HeroEvolutionMessage (roArg.m_dwRoleID, roRes.m_eErrCode);
		a_Core.MessageDispatcher.PostMessage (msgBase);
	}

	public void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, HeroEvolutionReqArg roArg)
	{
	}

	public void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, HeroEvolutionReqArg roArg, HeroEvolutionReqRes roRes)
	{
	}

	public static uint sm_dwTimeout = 5000;

	public RpcC2GReq_HeroEvolution() : base(RpcC2GReq_HeroEvolution.PROTOCOL_TYPE, new HeroEvolutionReqArg(), new HeroEvolutionReqRes())
	{ }

	public override bool IsCanCache()
	{ return true; }

	public override string GetName()
	{ return "RpcC2GReq_HeroEvolution"; }

	public override ushort GetProfileLevel()
	{ return 0; }

	public override uint GetTimeOut()
	{ return sm_dwTimeout; }

	public override OBBENOR.CRpc Create()
	{ return new RpcC2GReq_HeroEvolution(); }

	public override void OnTimeOut(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{ this.OnTimeOut (pNetworkCallBack, dwTcpLinkID, roArg as HeroEvolutionReqArg); }

	public override void OnCall(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnCall (pNetworkCallBack, dwTcpLinkID, roArg as HeroEvolutionReqArg, roRes as HeroEvolutionReqRes); }

	public override void OnReply(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{ this.OnReply (pNetworkCallBack, dwTcpLinkID, roArg as HeroEvolutionReqArg, roRes as HeroEvolutionReqRes); }
}
