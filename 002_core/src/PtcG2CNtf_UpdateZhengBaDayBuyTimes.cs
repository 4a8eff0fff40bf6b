/*
 * Delivers a remaining-challenge count and a purchase count to the client. In Process, it hands
 * both to the object from pCore.GetZhengBa() through UpdateDayBuyTimes. The two UInt16 fields are
 * serialized remaining times first, then buy count. Clone relies on that same order through a
 * Marshal/UnMarshal round trip, and IsCanCache reports true for this message.
 */
using System;

using OBBENOR;

using GameCore;

public class PtcG2CNtf_UpdateZhengBaDayBuyTimes : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)359;

	public UInt16 m_wRemainTimes;//剩余挑战次数
	public UInt16 m_wBuyCount;//购买次数

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		// The cast throws InvalidCastException if the callback is not a CCore, so this handler
		// only works with a CCore network callback.
		CCore pCore = (CCore)pNetworkCallBack;

		// Both values are passed on exactly as received; no range check happens here.
		pCore.GetZhengBa().UpdateDayBuyTimes(m_wRemainTimes,m_wBuyCount);
	}

	public PtcG2CNtf_UpdateZhengBaDayBuyTimes() : base(PROTOCOL_TYPE)
	{
		m_wRemainTimes = 0;
		m_wBuyCount = 0;
	}

	public unsafe override string GetName()
	{
		return "PtcG2CNtf_UpdateZhengBaDayBuyTimes";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_wRemainTimes = 0;
		m_wBuyCount = 0;
		return;
	}

	//可以被缓存
	public unsafe override bool IsCanCache()
	{
		return true;
	}

	public unsafe override CData CreateData()
	{
		return new PtcG2CNtf_UpdateZhengBaDayBuyTimes();
	}

	public unsafe override CData Clone()
	{
		COctetsStream stream = new COctetsStream();
		CData pDataNew = CreateData();
		stream.Marshal(this);
		stream.UnMarshal(pDataNew);
		return pDataNew;
	}

	public unsafe override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_wRemainTimes);
		stream.Marshal(m_wBuyCount);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(ref m_wRemainTimes);
		stream.UnMarshal(ref m_wBuyCount);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcG2CNtf_UpdateZhengBaDayBuyTimes{");
		str.Marshal("m_wRemainTimes = ");
		str.Marshal(m_wRemainTimes);
		str.Marshal(", m_wBuyCount = ");
		str.Marshal(m_wBuyCount);
		str.Marshal("}");
		return sb;
	}

};
