/*
 * Sends the client one account's 2v2 hero list as a list of uint hero IDs, and Process hands it,
 * together with the account ID, to the processor's SetPK2V2Herolist. The list object is created
 * once in the constructor. Clear empties it, and UnMarshal receives that same object rather than a
 * ref, so these methods never replace the field or set it to null.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcB2CNtf_PK2V2HeroList : CProtocol
{
	public new const uint PROTOCOL_TYPE = 1449u;

	public ulong m_qwAccountID;

	public List<uint> m_oHeroList;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)(object)pNetworkCallBack;
		cCore.m_pPK2V2Processor.SetPK2V2Herolist(m_qwAccountID, m_oHeroList);
	}

	public PtcB2CNtf_PK2V2HeroList()
		: base(1449u)
	{
		m_qwAccountID = 0uL;
		m_oHeroList = new List<uint>();
	}

	public override string GetName()
	{
		return "PtcB2CNtf_PK2V2HeroList";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
		// Empties the list instead of replacing it, keeping the same instance for later UnMarshal
		// calls.
		m_oHeroList.Clear();
	}

	/// <summary>
	/// Unlike the other messages in this set, this class has no IsCanCache override, so the base
	/// class answer applies.
	/// </summary>
	public override CData CreateData()
	{
		return new PtcB2CNtf_PK2V2HeroList();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal((CData)(object)this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).Marshal(m_qwAccountID);
		sm.Marshal(m_oHeroList);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).UnMarshal(ref m_qwAccountID);
		sm.UnMarshal(m_oHeroList);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcB2CNtf_PK2V2HeroList{");
		((IStringBuilder)cStringBuilder).Marshal("m_qwAccountID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_qwAccountID);
		((IStringBuilder)cStringBuilder).Marshal(", m_oHeroList = ");
		cStringBuilder.Marshal(m_oHeroList);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
