/*
 * Carries a list of BossSummaryInfo entries, serialized as one list field. Process casts the
 * callback to CCore and does nothing with the list. Clear empties the list in place, and Clone
 * copies it through a Marshal/UnMarshal round trip into a new instance from CreateData.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using GameCore;
public class PtcM2CNtf_UpdateAllBossInfo : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)698;

	public List<BossSummaryInfo> m_oBossSummaryInfo;//boss信息

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_UpdateAllBossInfo() : base(PROTOCOL_TYPE)
	{
		// UnMarshal is handed this list without ref and reads into the existing instance, so the
		// list must exist before any read.
		m_oBossSummaryInfo = new List<BossSummaryInfo>();
	}

	public unsafe override string GetName()
	{
		return "PtcM2CNtf_UpdateAllBossInfo";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_oBossSummaryInfo.Clear();
		return;
	}

	public unsafe override CData CreateData()
	{
		return new PtcM2CNtf_UpdateAllBossInfo();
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
		stream.Marshal(m_oBossSummaryInfo);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(m_oBossSummaryInfo);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcM2CNtf_UpdateAllBossInfo{");
		str.Marshal("m_oBossSummaryInfo = ");
		str.Marshal(m_oBossSummaryInfo);
		str.Marshal("}");
		return sb;
	}

};
