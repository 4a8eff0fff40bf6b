/*
 * Records, from a server notice, when a given shop was last opened for the account. Process passes
 * the shop ID and the timestamp straight to ShopBag.UpdateLastOpenThemeShop. Both fields travel on
 * the wire as shop ID then timestamp, and the constructor and Clear reset them to zero.
 */
using GameCore;
using OBBENOR;

/// <summary>
/// 更新帐号的商店Asset开启时间戳
/// m_wShopID
/// m_dwLastOpenShop
///</summary>
public class PtcG2CNtf_UpdateLastOpenShop : CProtocol
{
	// PROTOCOL_TYPE
	public const uint PROTOCOL_TYPE = 655;

	// 自动生成
	public ushort m_wShopID;  // ShopID
	public uint m_dwLastOpenShop;  // 时间戳

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// Unlike the other shop notices, no notice refresh or message follows this update.
		core.Account.ShopBag.UpdateLastOpenThemeShop(m_wShopID, m_dwLastOpenShop);
	}

	//支持重用的构造函数
	public PtcG2CNtf_UpdateLastOpenShop()
		: base(655)
	{
		m_wShopID = 0;
		m_dwLastOpenShop = 0;
	}

	//协议的名字
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateLastOpenShop";
	}

	//获取协议调试级别
	public override ushort GetProfileLevel()
	{
		return ProfileLevel.Level_3;
	}

	//清空该对象的内容
	public override void Clear()
	{
		m_wShopID = 0;
		m_dwLastOpenShop = 0;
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
		return new PtcG2CNtf_UpdateLastOpenShop();
	}
	//产生一个跟自己一样的协议对象
	public override CData Clone()
	{
		// Copies through a marshal and unmarshal round trip, so the copy holds exactly the two
		// serialized fields.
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
		s.Marshal(m_wShopID);
		s.Marshal(m_dwLastOpenShop);
		return os;
	}
	//反序列化协议
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_wShopID);
		s.UnMarshal(ref m_dwLastOpenShop);
		return os;
	}
	//打印成有格式的文本，主要用于调试
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcG2CNtf_UpdateLastOpenShop{");
		s.Marshal("m_wShopID = ");
		s.Marshal(m_wShopID);
		s.Marshal(", m_dwLastOpenShop = ");
		s.Marshal(m_dwLastOpenShop);
		s.Marshal("}");
		return sb;
	}
}
