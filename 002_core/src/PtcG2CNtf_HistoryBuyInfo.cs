/*
 * Receives the stamina purchase history from the game server and merges it into the client's
 * account data. UnMarshal fills the dictionary and then the first-record time, in the order
 * Marshal wrote them. Process copies each day entry into the account's own history and stores the
 * first-record time on the rebuy manager.
 */
using System.Collections.Generic;
using GameCore;

// g->c: 购买的历史记录
public class PtcG2CNtf_HistoryBuyInfo : OBBENOR.CProtocol
{
	public SortedDictionary<uint, TiLiDayBuyInfo> m_oTiLiHistoryBuyInfo; // 体力的历史记录
	public uint m_dwTiLiFirstTime; // 第一次记录的时间，按天归档

	public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore oCore = (CCore)pNetworkCallBack;

		// Merges by key: an entry already present for a key is overwritten, and keys absent from
		// the message stay as they were. For example, an account holding keys 1 and 2 that
		// receives 2 and 3 ends with 1, the new 2, and 3.
		foreach (var item in m_oTiLiHistoryBuyInfo)
		{
			oCore.Account.AccountInfo.m_oAccountMainData.m_oTiLiHistoryBuyInfo[item.Key] = item.Value;
		}
		oCore.CReBuyMgr.m_dwTiLiFirstTime = m_dwTiLiFirstTime;
	}

	public const uint PROTOCOL_TYPE = 1206;

    public PtcG2CNtf_HistoryBuyInfo()
		: base(PROTOCOL_TYPE)
	{
		m_oTiLiHistoryBuyInfo = new SortedDictionary<uint, TiLiDayBuyInfo>();
		m_dwTiLiFirstTime = 0;
	}

    public override string GetName()
	{
		return "PtcG2CNtf_HistoryBuyInfo";
	}

    public override ushort GetProfileLevel()
	{
		return 0;
	}

    public override void Clear()
	{
		m_oTiLiHistoryBuyInfo.Clear();
		m_dwTiLiFirstTime = 0;
	}

    public override OBBENOR.CData CreateData()
	{
		return new PtcG2CNtf_HistoryBuyInfo();
	}

    public override OBBENOR.CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		OBBENOR.CData oData = CreateData();

		oStream.Marshal(this);
		oStream.UnMarshal(oData);

		return oData;
	}

    public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		oStream.Marshal(m_oTiLiHistoryBuyInfo);
		oStream.Marshal(m_dwTiLiFirstTime);

		return os;
	}

    public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;

		// The dictionary is passed without ref, so it is filled in place and must not be null; the
		// constructor creates it, and Clear only empties it.
		oStream.UnMarshal(m_oTiLiHistoryBuyInfo);
		oStream.UnMarshal(ref m_dwTiLiFirstTime);

		return os;
	}

    public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder oStream = (CStringBuilder)sb;

        oStream.Marshal("PtcG2CNtf_HistoryBuyInfo{");
        oStream.Marshal("m_oTiLiHistoryBuyInfo = ");
        oStream.Marshal(m_oTiLiHistoryBuyInfo);
        oStream.Marshal(", m_dwTiLiFirstTime = ");
        oStream.Marshal(m_dwTiLiFirstTime);
        oStream.Marshal("}");

		return sb;
	}
}
