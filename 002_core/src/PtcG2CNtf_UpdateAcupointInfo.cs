/*
 * Replaces the acupoint lists of the account's heroes with lists sent by the server, keyed by hero
 * ID. Process walks the sorted map in ascending key order. For each key that resolves to a raw
 * hero, it assigns the received list, and it skips keys with no hero. Unlike the other notices in
 * this set, this class does not override IsCanCache.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;
using core.unit;



public class PtcG2CNtf_UpdateAcupointInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1292;

	/// <summary>
	/// The key is the ID passed to GetRawSingleHero, and the value is that hero's full acupoint
	/// list.
	/// </summary>
	public SortedDictionary<uint, List<AcupointData>> m_oAcupointInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore ptr = (CCore)pNetworkCallBack;
		SortedDictionary<uint, List<AcupointData>>.Enumerator enumerator = m_oAcupointInfo.GetEnumerator();
		while (enumerator.MoveNext())
		{
			HeroInfo rawSingleHero = ptr.Account.GetRawSingleHero(enumerator.Current.Key);
			if (rawSingleHero != null)
			{
				// Assigns the message's own list object rather than a copy. Clear only empties the
				// dictionary, so the hero keeps the list after the message is cleared.
				rawSingleHero.m_oAcupointInfo = enumerator.Current.Value;
			}
		}
	}

	public PtcG2CNtf_UpdateAcupointInfo() : base(1292u)
	{
		m_oAcupointInfo = new SortedDictionary<uint, List<AcupointData>>();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdateAcupointInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Empties the map but keeps the same dictionary instance, which UnMarshal fills in place.
		m_oAcupointInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateAcupointInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal((CData)this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_oAcupointInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Reads into the dictionary created in the constructor, not a new one.
		cOctetsStream.UnMarshal(m_oAcupointInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_UpdateAcupointInfo{");
		cStringBuilder.Marshal("m_oAcupointInfo = ");
		cStringBuilder.Marshal(m_oAcupointInfo);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
