/*
 * Handles the reply to the client's request to open a shop. A shop type ID above 0 means an
 * ordinary shop, whose goods go to UpdateShopBag; 0 selects the theme shop, whose goods go to
 * UpdateThemeShopGoods. Goods are stored only on success. Every reply, however, refreshes both
 * notices and posts a ShopOpenResultMsg carrying the error code. The CData overrides cast their
 * arguments with as, so an argument of the wrong type reaches the typed handler as null.
 */
using GameCore;
using OBBENOR;

///<summary>
/// m_wShopTypeID														// 商店类型ID
/// 回复
/// m_oGoodsToSell															// 当前商店数据
/// m_eErrCode																// 错误代码
///
///</summary>
public class RpcC2GReq_OpenShop : CRpc
{
	// RPC类型
	public const uint PROTOCOL_TYPE = 205;
	// RPC超时时间
	public static uint sm_dwTimeout = 5000;

	// 自动生成
	// 回复Client RPC
	public void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopOpenReqArg roArg, ShopOpenReqRes roRes)
	{
		CCore core = (CCore)pNetworkCallBack;
        if (roRes.m_eErrCode == ECliRetCode.ECRC_SUCCESS)
        {
            // Only successful replies reach this check. For example, shop type 12 updates that
            // shop's entry in the bag, while 0 updates the theme shop goods.
            if (roArg.m_wShopTypeID > 0)
            {
                core.Account.ShopBag.UpdateShopBag(roArg.m_wShopTypeID, roRes.m_oGoodsToSell);
            }
            else
            {
                core.Account.ShopBag.UpdateThemeShopGoods(roRes.m_oGoodsToSell);
            }
        }
        core.NoticeProcessor.UpdateThemeShopNotice();
        core.NoticeProcessor.UpdateShopNotice();

		ShopOpenResultMsg msg = new ShopOpenResultMsg(roArg.m_wShopTypeID, roRes.m_oGoodsToSell, roRes.m_eErrCode);
		core.MessageDispatcher.PostMessage(msg);
	}
	// 超时的回调
	public void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopOpenReqArg roArg)
	{

	}
	// 客户端响应请求
	public void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, ShopOpenReqArg roArg, ShopOpenReqRes roRes)
	{
		
	}
	
	//支持重用的构造函数
	public RpcC2GReq_OpenShop()
		: base(205, new ShopOpenReqArg(), new ShopOpenReqRes())
	{
	}
	// RPC的名字
	public override string GetName()
	{
		return "RpcC2GReq_OpenShop";
	}
	//获取调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_0;
	}
	// 超时时间
	public override uint GetTimeOut()
	{
		// sm_dwTimeout is static, so changing it changes the timeout of every open-shop call.
		return sm_dwTimeout;
	}
	// 创建一个默认参数的RPC对象
	public override CRpc Create()
	{
		return new RpcC2GReq_OpenShop();
	}
	// 自动生成
	public override void OnTimeOut(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg)
	{
		// Forwards to the typed OnTimeOut, which is empty, so a timed-out open leaves the bag, the
		// notices and the messages untouched.
		OnTimeOut(pNetworkCallBack, dwTcpLinkID, roArg as ShopOpenReqArg);
	}
	public override void OnCall(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnCall(pNetworkCallBack, dwTcpLinkID, roArg as ShopOpenReqArg, roRes as ShopOpenReqRes);
	}
	public override void OnReply(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID, CData roArg, CData roRes)
	{
		OnReply(pNetworkCallBack, dwTcpLinkID, roArg as ShopOpenReqArg, roRes as ShopOpenReqRes);
	}

}
