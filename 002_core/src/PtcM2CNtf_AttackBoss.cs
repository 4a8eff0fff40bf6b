/*
 * Delivers one AttackBoss record and, in Process, passes it to AddAttackBoss on the object from
 * pCore.GetZhengBa(). The record is the only serialized field. Clear empties it in place, and
 * Clone copies it by marshalling this packet and unmarshalling into a new one from CreateData.
 */
using System;

using OBBENOR;

using GameCore;

public class PtcM2CNtf_AttackBoss : CProtocol
{
	public const UInt32 PROTOCOL_TYPE = (UInt32)355;

	public AttackBoss m_oAttackBoss;//攻击Boss信息

	// Processing Logic
	public unsafe override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;

		pCore.GetZhengBa().AddAttackBoss(m_oAttackBoss);
	}

	public PtcM2CNtf_AttackBoss() : base(PROTOCOL_TYPE)
	{
		// UnMarshal fills this existing object, since it is passed without ref, so the object must
		// be created here before any read.
		m_oAttackBoss = new AttackBoss();
	}

	public unsafe override string GetName()
	{
		return "PtcM2CNtf_AttackBoss";
	}

	public unsafe override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public unsafe override void Clear()
	{
		m_oAttackBoss.Clear();
		return;
	}

	public unsafe override CData CreateData()
	{
		return new PtcM2CNtf_AttackBoss();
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
		stream.Marshal(m_oAttackBoss);
		return os;
	}

	public unsafe override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream  = (COctetsStream)os;
		stream.UnMarshal(m_oAttackBoss);
		return os;
	}

	public unsafe override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcM2CNtf_AttackBoss{");
		str.Marshal("m_oAttackBoss = ");
		str.Marshal(m_oAttackBoss);
		str.Marshal("}");
		return sb;
	}

};
