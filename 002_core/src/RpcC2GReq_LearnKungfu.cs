/*
 * Client side of the RPC numbered 208 for learning kungfu, with generic overrides that downcast
 * and forward to typed OnReply, OnCall and OnTimeOut. On success the reply replaces the hero's
 * kungfu info with the one the server returned and refreshes hero notices. A LearnKungfuMessage
 * carrying the role, the requested position and the error code is posted afterwards, on failure
 * too.
 */
using System;
using OBBENOR;

public class RpcC2GReq_LearnKungfu : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LearnKungfuReqArg roArg, LearnKungfuReqRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
		if (ECliRetCode.ECRC_SUCCESS == roRes.m_eErrCode)
		{
			HeroInfo heroInfo = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);

			// 角色invalid了, 侠客可能被销毁.
			if (heroInfo == null)
				return;
			heroInfo.m_oKungfuInfo = roRes.m_oKungfuInfo;
            core.NoticeProcessor.UpdateHeroNotice(roArg.m_dwRoleID, true);
		}
		
		GameCore.LearnKungfuMessage lm = new GameCore.LearnKungfuMessage(roArg.m_dwRoleID, roArg.m_eKungfuPos, roRes.m_eErrCode);
		core.MessageDispatcher.PostMessage(lm);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LearnKungfuReqArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, LearnKungfuReqArg roArg, LearnKungfuReqRes roRes)
	{

	}

	public static uint sm_dwTimeout = 5000;

	public const uint PROTOCOL_TYPE = 208;

	/// <summary>
	/// Unlike most RPC classes here, this one does not override IsCanCache, so the base-class value
	/// applies.
	/// </summary>
	public RpcC2GReq_LearnKungfu() :
		base(208, new LearnKungfuReqArg(), new LearnKungfuReqRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2GReq_LearnKungfu";
	}

	public override UInt16 GetProfileLevel()
	{
		return 0;
	}

    public override UInt32 GetTimeOut()
    {
        return sm_dwTimeout;
    }

    public override CRpc Create()
	{
		return new RpcC2GReq_LearnKungfu();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as LearnKungfuReqArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as LearnKungfuReqArg, roRes as LearnKungfuReqRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as LearnKungfuReqArg, roRes as LearnKungfuReqRes);
	}

}
