/*
 * Receives a full ZhengBaInfo snapshot. In Process, it first records the boss's account ID and
 * boss name in the account's name list when an account exists. It then wraps the snapshot in a
 * GetZhengBaInfoMessage and posts it through the core's message dispatcher. Serialization covers
 * only the one nested object, and Clone copies by a Marshal/UnMarshal round trip.
 */
using System;

using OBBENOR;

using GameCore;
public class PtcM2CAck_GetZhengBaInfo : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)362;

	public ZhengBaInfo m_oZhengBaInfo;//征霸数据

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;

		// With no loaded account the name registration is skipped, but the message below is still
		// posted.
		if( pCore.Account != null)
		{
			pCore.Account.AddAccountNameList(m_oZhengBaInfo.m_oBossInfo.m_qwAccountID,m_oZhengBaInfo.m_oBossInfo.m_strBossName);
		}
		// The name list is updated before this message is created and posted.
		GetZhengBaInfoMessage pMessage = new GetZhengBaInfoMessage(m_oZhengBaInfo);
		pCore.MessageDispatcher.PostMessage(pMessage);
	}

	public PtcM2CAck_GetZhengBaInfo() : base(PROTOCOL_TYPE)
	{
		m_oZhengBaInfo = new ZhengBaInfo();
	}

	public unsafe override string GetName()
	{
		return "PtcM2CAck_GetZhengBaInfo";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_oZhengBaInfo.Clear();
		return;
	}

	public unsafe override CData CreateData()
	{
		return new PtcM2CAck_GetZhengBaInfo();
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
		stream.Marshal(m_oZhengBaInfo);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(m_oZhengBaInfo);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcM2CAck_GetZhengBaInfo{");
		str.Marshal("m_oZhengBaInfo = ");
		str.Marshal(m_oZhengBaInfo);
		str.Marshal("}");
		return sb;
	}

};
