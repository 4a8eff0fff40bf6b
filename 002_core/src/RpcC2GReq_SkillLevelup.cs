/*
 * Client side of the RPC numbered 215 that raises the level of one skill group for a hero. On
 * success the typed OnReply finds the skill entry whose group ID matches the request, writes the
 * server's new level into it and refreshes hero notices. A SkillLevelupMessage with role, skill
 * group and error code is posted afterwards unless the hero is missing. Timeouts do nothing.
 */
using System;
using OBBENOR;

public class RpcC2GReq_SkillLevelup : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillLevelupReqArg roArg, SkillLevelupReqRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
		if (ECliRetCode.ECRC_SUCCESS == roRes.m_eErrCode)
		{
			HeroInfo heroInfo = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);

			// 角色invalid了, 侠客可能被销毁.
			if (heroInfo == null)
				return;
			// Linear search that stops at the first matching group ID; if none matches, nothing
			// changes, but the notice refresh and the message still happen.
			for (int i = 0; i < heroInfo.m_oSkillLevel.Count; ++i)
			{
				SkillInfo ski = heroInfo.m_oSkillLevel[i];
				if (ski.m_wSkillGroupID == roArg.m_wSkillGroupID)
				{
					// Takes the level from the result rather than adding one, so a repeated reply
					// cannot push it past the server's value.
					ski.m_wSkillLevel = roRes.m_wSkillLevel;
					break;
				}
			}
            core.NoticeProcessor.UpdateHeroNotice(roArg.m_dwRoleID, true);
		}
		
		GameCore.SkillLevelupMessage lm = new GameCore.SkillLevelupMessage(roArg.m_dwRoleID, roArg.m_wSkillGroupID, roRes.m_eErrCode);
		core.MessageDispatcher.PostMessage(lm);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillLevelupReqArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, SkillLevelupReqArg roArg, SkillLevelupReqRes roRes)
	{

	}

	public static uint sm_dwTimeout = 5000;

	public const uint PROTOCOL_TYPE = 215;

	public RpcC2GReq_SkillLevelup() :
		base(215, new SkillLevelupReqArg(), new SkillLevelupReqRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_SkillLevelup";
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
		return new RpcC2GReq_SkillLevelup();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as SkillLevelupReqArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as SkillLevelupReqArg, roRes as SkillLevelupReqRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as SkillLevelupReqArg, roRes as SkillLevelupReqRes);
	}

}
