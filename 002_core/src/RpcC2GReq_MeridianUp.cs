/*
 * Client side of the RPC numbered 420 for meridian upgrades. Unlike its neighbours it ignores the
 * network callback and reaches the core through CSingletonCore.Instance(). Four result codes count
 * as success and copy the server's meridian info and air change onto the hero. Afterwards,
 * whatever the code, a MeridianRelatedMessage is posted and the meridian notice is refreshed,
 * unless the hero was missing on a success path.
 */
using System;
using OBBENOR;

public class RpcC2GReq_MeridianUp : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, MeridianUpReqArg roArg, MeridianUpReqRes roRes)
	{
		// ECRC_MERIDIAN_FULL is handled like the three success codes, so the hero data is still
		// refreshed.
		if (ECliRetCode.ECRC_MERIDIAN_AIR_SUCCESS == roRes.m_eErrCode ||
			ECliRetCode.ECRC_MERIDIAN_ACUPOINT_SUCCESS == roRes.m_eErrCode ||
			ECliRetCode.ECRC_MERIDIAN_SUCCESS == roRes.m_eErrCode ||
			ECliRetCode.ECRC_MERIDIAN_FULL == roRes.m_eErrCode
			)
		{
			HeroInfo heroInfo = GameCore.CSingletonCore.Instance().Core.GetAccount().GetSingleHero(roArg.m_dwRoleID);

			// 角色invalid了, 侠客可能被销毁.
			if (heroInfo == null)
				return;
			heroInfo.m_oMeridianInfo = roRes.m_oAttributeChangedInfo;
			// Adds the reported value rather than subtracting it, so air 100 with a value of 30
			// becomes 130.
			heroInfo.m_nMeridianAir += roRes.m_wRealCostMeridianAirNumber;
		}
		GameCore.MeridianRelatedMessage pm = new GameCore.MeridianRelatedMessage(roArg.m_dwRoleID, roRes.m_eErrCode);
		GameCore.CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(pm);
		// Refreshed on failure codes too, after the message is posted.
		GameCore.CSingletonCore.Instance().Core.NoticeProcessor.UpdateMeridianNotice(roArg.m_dwRoleID);
	}


	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, MeridianUpReqArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, MeridianUpReqArg roArg, MeridianUpReqRes roRes)
	{
	}

	public static uint sm_dwTimeout = 5000;

	public const uint PROTOCOL_TYPE = 420;

	public RpcC2GReq_MeridianUp() :
		base(420, new MeridianUpReqArg(), new MeridianUpReqRes())
	{
	}

	public override string GetName()
	{
		return "RpcC2GReq_MeridianUp";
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
		return new RpcC2GReq_MeridianUp();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as MeridianUpReqArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as MeridianUpReqArg, roRes as MeridianUpReqRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as MeridianUpReqArg, roRes as MeridianUpReqRes);
	}

}
