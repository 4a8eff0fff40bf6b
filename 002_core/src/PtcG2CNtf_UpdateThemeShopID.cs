/*
 * Stores the theme shop ID that the server says is currently shown. Process writes the value
 * directly into the shop bag field of the account's main data, not through a ShopBag method, so no
 * notice refresh or message follows. The single ushort is the whole wire payload.
 */
using OBBENOR;
using GameCore;
/// <summary>
/// 更新当前显示的主题商店ID
/// m_wThemeShopID
/// </summary>
public class PtcG2CNtf_UpdateThemeShopID : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 714;
	
	// 自动生成
	public ushort m_wThemeShopID; // 当前的主题商店商品ID
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// This is a plain assignment. Nothing that depends on this ID is told about the change,
		// and a value of 0 is written as it is.
		core.Account.AccountInfo.m_oAccountMainData.m_oShopBag.m_wThemeShopID = m_wThemeShopID;
	}
	//支持重用的构造函数
	public PtcG2CNtf_UpdateThemeShopID()
		: base(714)
	{
		m_wThemeShopID = 0;

	}
	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateThemeShopID";
	}
	//获取协议调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_0;
	}
	//清空该对象的内容
	public override void Clear()
	{
		// Resets the ID to 0 so a reused instance carries no ID from an earlier notice.
		m_wThemeShopID = 0;
	}
	//协议是否能cache, 可以cache的协议发送时，不会发送给GS，而直接缓存在网关上，
	//等待游戏服务器需要时，直接从网关上取回
	public override bool IsCanCache()
	{
		return true;
	}
	//产生一个默认的该类协议对象
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateThemeShopID();
	}
	//产生一个跟自己一样的协议对象
	public override CData Clone()
	{
		COctetsStream s = new COctetsStream();
		CData result = CreateData();
		s.Marshal(this);
		s.UnMarshal(result);
		return result;
	}
	//序列化协议
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_wThemeShopID);

		return os;
	}
	//反序列化协议
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_wThemeShopID);

		return os;
	}
	//打印成有格式的文本，主要用于调试
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcG2CNtf_UpdateThemeShopID{");
		s.Marshal("m_wThemeShopID = ");
		s.Marshal(m_wThemeShopID);
		s.Marshal("}");
		return sb;
	}
}
