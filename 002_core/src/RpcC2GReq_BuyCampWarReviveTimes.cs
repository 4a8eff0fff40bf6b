/*
 * Client RPC that buys an extra camp war revive. When the reply reports success, OnReply raises
 * both the bought-revive count and the available-revive count in the account's camp boss hero list
 * by one. Untyped base overrides cast CData to BuyCampWarReviveTimesArg and
 * BuyCampWarReviveTimesRes and forward to typed methods. Timeout is a static 30000 ms, and the
 * timeout and call handlers take no action.
 */
using System;
using GameCore;
using OBBENOR;

public class RpcC2GReq_BuyCampWarReviveTimes : CRpc
{
    public const uint PROTOCOL_TYPE = 1502u;
    public static uint sm_dwTimeout = 30000u; //毫秒


    public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyCampWarReviveTimesArg roArg, BuyCampWarReviveTimesRes roRes)
    {
		
// Expects pNetworkCallBack to be a CCore; the success branch dereferences the result of this cast.
CCore pkCore = pNetworkCallBack as CCore;
        // Counts change only on ECRC_SUCCESS; any other result code leaves the local state as it
        // was.
        if (roRes.m_eResult == ECliRetCode.ECRC_SUCCESS)
        {
            // Both counters rise together: with 2 bought and 1 available before the reply, they
            // become 3 and 2. RpcC2GReq_CampWarReviveHero lowers the available count when a revive
            // is spent.
            pkCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_dwBuyReviveCount++;
            pkCore.Account.AccountInfo.m_oAccountMainData.m_oCampBossHeroList.m_dwReviveCount++;
        }
    }

    public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyCampWarReviveTimesArg roArg)
    {
        CCore pkCore = pNetworkCallBack as CCore;
    }

	//构造函数
    public RpcC2GReq_BuyCampWarReviveTimes()
        : base(PROTOCOL_TYPE, new BuyCampWarReviveTimesArg(), new BuyCampWarReviveTimesRes())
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
        return "RpcC2GReq_BuyCampWarReviveTimes";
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
        return new RpcC2GReq_BuyCampWarReviveTimes();
	}

    //超时处理
    public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg)
    {
        OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as BuyCampWarReviveTimesArg);
    } 

    //请求协议被调用了 
    public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes) 
	{
        OnCall(pNetworkCallBack, dwTcpLinkID, roArg as BuyCampWarReviveTimesArg, roRes as BuyCampWarReviveTimesRes);
	}

    //RPC回复逻辑处理
    public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, OBBENOR.CData roArg, OBBENOR.CData roRes)
    {
        // Forwards to the typed OnReply, where the counters are updated; a null result from the as
        // cast would fail at roRes.m_eResult.
        OnReply(pNetworkCallBack, dwTcpLinkID, roArg as BuyCampWarReviveTimesArg, roRes as BuyCampWarReviveTimesRes);
    }

    public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, BuyCampWarReviveTimesArg roArg, BuyCampWarReviveTimesRes roRes)
    {
    }
}
