/*
 * Carries a server notice of changed heroes, keyed by a uint, and applies each one to the client
 * account. For every entry, Process stores the hero info in the account and then refreshes that
 * key's notice. The wire format is the dictionary alone, and Clone copies it by serializing it and
 * reading it back.
 */
using System.Collections.Generic;
using GameCore;

public class PtcG2CNtf_UpdateHeroList : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 633; //协议类型
	/// <summary>
	/// Because this is a SortedDictionary, Process visits entries in ascending key order, and a key
	/// can appear only once per packet.
	/// </summary>
	public SortedDictionary<uint, HeroInfo> m_oHeroList = new SortedDictionary<uint, HeroInfo>();


	#region implemented abstract members of OBBENOR.CProtocol

	public override void Process (OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore a_Core = (CCore)pNetworkCallBack;

		// An empty dictionary makes Process do nothing; for each entry, the account is updated
		// before that key's notice is refreshed.
		foreach (KeyValuePair<uint, HeroInfo> kvp in this.m_oHeroList)
		{
			a_Core.Account.UpdateHeroInfo(kvp.Value);
			// The dictionary key, not a field of the HeroInfo value, identifies the notice to
			// refresh, and true is passed for every entry.
			a_Core.NoticeProcessor.UpdateHeroNotice(kvp.Key, true);
		}
	}

	#endregion

	public PtcG2CNtf_UpdateHeroList () : base (PROTOCOL_TYPE)
	{
	}

	public override string GetName ()
	{
		return "PtcG2CNtf_UpdateHeroList";
	}

	public override ushort GetProfileLevel ()
	{
		return 0;
	}

	public override void Clear ()
	{
		this.m_oHeroList.Clear();
	}

	public override OBBENOR.CData CreateData ()
	{
		return new PtcG2CNtf_UpdateHeroList ();
	}

	public override OBBENOR.CData Clone()
	{
		COctetsStream a_Stream = new COctetsStream();
		OBBENOR.CData clone = this.CreateData();
		((OBBENOR.IOctetsStream)a_Stream).Marshal(this);
		((OBBENOR.IOctetsStream)a_Stream).UnMarshal(clone);
		return clone;
	}

	#region 序列号

	public override OBBENOR.IOctetsStream Marshal (OBBENOR.IOctetsStream os)
	{
		COctetsStream mos = (COctetsStream)os;
		mos.Marshal(this.m_oHeroList);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal (OBBENOR.IOctetsStream os)
	{
		COctetsStream mos = (COctetsStream)os;
		// The whole dictionary is the only field on the wire, so both directions read or write
		// just this value.
		mos.UnMarshal(this.m_oHeroList);
		return os;
	}

	#endregion

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;
		((OBBENOR.IStringBuilder)csb).Marshal ("PtcG2CNtf_UpdateHeroList{");
		((OBBENOR.IStringBuilder)csb).Marshal ("m_oHeroList = ");
		csb.Marshal(this.m_oHeroList);
		((OBBENOR.IStringBuilder)csb).Marshal ("}");
		return sb;
	}
}
