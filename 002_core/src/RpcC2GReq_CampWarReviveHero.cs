/*
 * Client RPC that revives one hero in the camp war, naming it by role ID in CampWarReviveHeroArg.
 * On a successful reply, OnReply spends one available revive and removes that role ID from the
 * hero HP and attribute entries in the account's camp boss hero list. This works against
 * RpcC2GReq_BuyCampWarReviveTimes, which adds to the same revive count. Untyped overrides cast and
 * forward to the typed handlers, and the timeout is a static 30000 ms.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class RpcC2GReq_CampWarReviveHero : CRpc
{
    public const uint PROTOCOL_TYPE = 1466u;
    public static uint sm_dwTimeout = 30000u; //毫秒


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CampWarReviveHeroArg roArg, CampWarReviveHeroRes roRes)
    {
		
CCore pkCore = pNetworkCallBack as CCore;
        // Local state changes only when the server reports ECRC_SUCCESS.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            // One revive is spent per success, so a count of 2 becomes 1; a uint at 0 would wrap
            // to uint.MaxValue in unchecked arithmetic.
            pkCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_dwReviveCount--;
            // The role ID is taken from the request argument, not the reply, so the entries
            // removed are those of the hero the client asked to revive.
            pkCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHP.Remove(roArg.m_dwRoleID);
            pkCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_oHeroAttributes.Remove(roArg.m_dwRoleID);
        }
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CampWarReviveHeroArg roArg)
    {
        CCore pkCore = pNetworkCallBack as CCore;
    }

	//构造函数
    public RpcC2GReq_CampWarReviveHero()
        : base(PROTOCOL_TYPE, new CampWarReviveHeroArg(), new CampWarReviveHeroRes())
        {
		}

	// 是否可以缓存
	public override Boolean IsCanCache()
	{
		return true;
    }
    //获得RPC的名字
    public override string GetName()
    {
        return "RpcC2GReq_CampWarReviveHero";
    }

    //获得RPC的统计
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    //获得RPC的执行的超时时间
    public override uint GetTimeOut()
    {
        return sm_dwTimeout;
    }
    
    //创建一个rpc的实例
	public override CRpc Create() 
	{
        return new RpcC2GReq_CampWarReviveHero();
	}

    //超时处理
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as CampWarReviveHeroArg);
    } 

    //请求协议被调用了 
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as CampWarReviveHeroArg, roRes as CampWarReviveHeroRes);
	}

    //RPC回复逻辑处理
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Passes the original argument along with the result, so the typed OnReply can read
        // roArg.m_dwRoleID.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as CampWarReviveHeroArg, roRes as CampWarReviveHeroRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CampWarReviveHeroArg roArg, CampWarReviveHeroRes roRes)
    {
    }
}
