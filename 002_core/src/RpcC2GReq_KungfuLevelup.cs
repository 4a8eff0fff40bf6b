/*
 * Client side of the RPC numbered 209 that raises a hero's kungfu level. The base-class OnReply,
 * OnCall and OnTimeOut overrides downcast the generic argument and result with as and forward them
 * to typed overloads. On a successful reply the typed OnReply updates the cached hero and
 * refreshes its suit notice. It then posts a KungfuLevelupMessage with the error code, on failure
 * as well, unless the hero could not be found; timeouts do nothing.
 */
using System;
using OBBENOR;

public class RpcC2GReq_KungfuLevelup : OBBENOR.CRpc
{
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KungfuLevelupReqArg roArg, KungfuLevelupReqRes roRes)
	{
		GameCore.CCore core = (GameCore.CCore)pNetworkCallBack;
		if (ECliRetCode.ECRC_SUCCESS == roRes.m_eErrCode)
		{
			HeroInfo heroInfo = core.GetAccount().GetSingleHero(roArg.m_dwRoleID);

			// 角色invalid了, 侠客可能被销毁.
			if (heroInfo == null)
				return;
			// The stored kungfu info is cleared rather than replaced, and only the new level from
			// the result is kept.
			heroInfo.m_oKungfuInfo.Clear();
			heroInfo.m_wKungfuLevel = roRes.m_wKungfuLevel;
            core.NoticeProcessor.UpdateSuitNotice(roArg.m_dwRoleID);
		}
		
		GameCore.KungfuLevelupMessage lm = new GameCore.KungfuLevelupMessage(roArg.m_dwRoleID, roRes.m_eErrCode);
		core.MessageDispatcher.PostMessage(lm);
	}
	
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KungfuLevelupReqArg roArg)
	{
	}

	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, KungfuLevelupReqArg roArg, KungfuLevelupReqRes roRes)
	{

	}

	/// <summary>
	/// GetTimeOut returns this 5000; because the field is static, changing it affects every
	/// instance.
	/// </summary>
	public static uint sm_dwTimeout = 5000;

	public const uint PROTOCOL_TYPE = 209;

	public RpcC2GReq_KungfuLevelup() :
		base(209, new KungfuLevelupReqArg(), new KungfuLevelupReqRes())
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override string GetName()
	{
		return "RpcC2GReq_KungfuLevelup";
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
		return new RpcC2GReq_KungfuLevelup();
	}

	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
	{
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as KungfuLevelupReqArg);
	}

	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as KungfuLevelupReqArg, roRes as KungfuLevelupReqRes);
	}

	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as KungfuLevelupReqArg, roRes as KungfuLevelupReqRes);
	}

}
