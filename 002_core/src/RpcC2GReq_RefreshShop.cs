/*
 * Handles the reply to the client's request to refresh a shop type's goods. On success the
 * returned goods are stored for that shop type through UpdateShopBag. On every reply a
 * ShopGoodsRefreshMsg with the reply's error code is posted; the server's auto-refresh push sends
 * the same message type with a fixed success code. No notice is refreshed here.
 */
using OBBENOR;
using GameCore;
///<summary>
/// 请求刷新商品列表
/// m_wShopTypeID
/// 回复
///
///</summary>
public class RpcC2GReq_RefreshShop : CRpc
{
	// RPC类型
	public const uint PROTOCOL_TYPE = 207;
	// RPC超时时间
	public static uint sm_dwTimeout = 5000;

	// 自动生成
	// 回复Client RPC
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RefreshShopReqArg roArg, RefreshShopReqRes roRes)
	{
		CCore core = (CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // The shop type is taken from the request argument, not from the reply.
            core.Account.ShopBag.UpdateShopBag(roArg.m_wShopTypeID, roRes.m_oGoodsToSell);
        }

		ShopGoodsRefreshMsg msg = new ShopGoodsRefreshMsg(roArg.m_wShopTypeID, roRes.m_oGoodsToSell, roRes.m_eErrCode);
		core.MessageDispatcher.PostMessage(msg);
	}
	// 超时的回调
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RefreshShopReqArg roArg)
	{
	
	}
	// 客户端响应请求
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, RefreshShopReqArg roArg, RefreshShopReqRes roRes)
	{

	}

	//支持重用的构造函数
	public RpcC2GReq_RefreshShop()
		: base(207, new RefreshShopReqArg(), new RefreshShopReqRes())
	{
	}
	// RPC的名字
	public override string GetName()
	{
		return "RpcC2GReq_RefreshShop";
	}
	//获取调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_0;
	}
	// 超时时间
	public override uint GetTimeOut()
	{
		return sm_dwTimeout;
	}
	// 创建一个默认参数的RPC对象
	public override CRpc Create()
	{
		return new RpcC2GReq_RefreshShop();
	}
	// 自动生成
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// Forwards to the empty typed handler, so a timeout neither updates the bag nor posts a
		// refresh message.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as RefreshShopReqArg);
	}
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as RefreshShopReqArg, roRes as RefreshShopReqRes);
	}
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as RefreshShopReqArg, roRes as RefreshShopReqRes);
	}

}
