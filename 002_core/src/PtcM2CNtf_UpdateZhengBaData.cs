/*
 * Carries two daily damage figures, a total and a maximum, and in Process passes them to
 * UpdateZhengBaData on the object from pCore.GetZhengBa(). Both UInt32 fields are serialized total
 * first, then maximum, and UnMarshal must read them in that same order. Clone depends on this
 * order because it copies through a Marshal/UnMarshal round trip, and IsCanCache reports true.
 */
using System;

using OBBENOR;

using GameCore;
public class PtcM2CNtf_UpdateZhengBaData : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)356;

	public UInt32 m_dwDayAllDamage;//总伤害
	public UInt32 m_dwDayMaxDamage;//最高伤害

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;
		// Values are forwarded unchanged; nothing here checks that the maximum does not exceed the
		// total.
		pCore.GetZhengBa().UpdateZhengBaData(m_dwDayAllDamage,m_dwDayMaxDamage);
	}

	public PtcM2CNtf_UpdateZhengBaData() : base(PROTOCOL_TYPE)
	{
		m_dwDayAllDamage = 0;
		m_dwDayMaxDamage = 0;
	}

	public unsafe override string GetName()
	{
		return "PtcM2CNtf_UpdateZhengBaData";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_dwDayAllDamage = 0;
		m_dwDayMaxDamage = 0;
		return;
	}

	//可以被缓存
	public unsafe override bool IsCanCache()
	{
		return true;
	}

	public unsafe override CData CreateData()
	{
		return new PtcM2CNtf_UpdateZhengBaData();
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
		stream.Marshal(m_dwDayAllDamage);
		stream.Marshal(m_dwDayMaxDamage);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		// Each value is read by ref straight into its field, in the same order Marshal wrote it.
		stream.UnMarshal(ref m_dwDayAllDamage);
		stream.UnMarshal(ref m_dwDayMaxDamage);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcM2CNtf_UpdateZhengBaData{");
		str.Marshal("m_dwDayAllDamage = ");
		str.Marshal(m_dwDayAllDamage);
		str.Marshal(", m_dwDayMaxDamage = ");
		str.Marshal(m_dwDayMaxDamage);
		str.Marshal("}");
		return sb;
	}

};
