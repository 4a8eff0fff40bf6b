/*
 * Carries a list of AttackBoss records and, in Process, passes the whole list to UpdateAttackBoss
 * on the object from pCore.GetZhengBa(). The list is the only serialized field. Clear empties it
 * in place, and Clone copies it through a Marshal/UnMarshal round trip.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

using GameCore;

public class PtcM2CNtf_UpdateAttackBoss : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)653;

	/// <summary>
	/// UnMarshal fills this list in place, so it is created in the constructor and never replaced
	/// in this class.
	/// </summary>
	public List<AttackBoss> m_oVecAttackBoss;

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;

		// No copy is made here; UpdateAttackBoss receives this packet's own list object.
		pCore.GetZhengBa().UpdateAttackBoss(m_oVecAttackBoss);

	}

	public PtcM2CNtf_UpdateAttackBoss() : base(PROTOCOL_TYPE)
	{
		m_oVecAttackBoss = new List<AttackBoss>();
	}

	public unsafe override string GetName()
	{
		return "PtcM2CNtf_UpdateAttackBoss";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_oVecAttackBoss.Clear();
		return;
	}

	public unsafe override CData CreateData()
	{
		return new PtcM2CNtf_UpdateAttackBoss();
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
		stream.Marshal(m_oVecAttackBoss);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(m_oVecAttackBoss);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcM2CNtf_UpdateAttackBoss{");
		str.Marshal("m_oVecAttackBoss = ");
		str.Marshal(m_oVecAttackBoss);
		str.Marshal("}");
		return sb;
	}

};
