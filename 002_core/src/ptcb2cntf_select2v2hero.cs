/*
 * Reports one account's selected position during the 2v2 pick and hands both values straight to
 * the processor's SetPK2v2SelectHero. StartPick2V2Hero calls that same method with zeros when a
 * stage begins. The wire form is the ulong account id followed by the int position.
 */
using OBBENOR;

public class PtcB2CNtf_Select2V2Hero : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 1469u;

	public ulong m_qwAccountID;

	public int m_nPosition;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)(object)pNetworkCallBack;
		// Only the processor method receives these values; unlike ReadyPick2V2Hero and
		// StartPick2V2Hero, this message writes nothing to CurBPStatus itself.
		cCore.m_pPK2V2Processor.SetPK2v2SelectHero(m_qwAccountID, m_nPosition);
	}

	public PtcB2CNtf_Select2V2Hero()
		: base(1469u)
	{
		m_qwAccountID = 0uL;
		m_nPosition = 0;
	}

	public override string GetName()
	{
		return "PtcB2CNtf_Select2V2Hero";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_nPosition = 0;
	}

	/// <summary>
	/// Overrides the base answer with true; among these messages only this one overrides
	/// IsCanCache.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_Select2V2Hero();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		((IOctetsStream)obj).Marshal(m_qwAccountID);
		((IOctetsStream)obj).Marshal(m_nPosition);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		((IOctetsStream)obj).UnMarshal(ref m_qwAccountID);
		((IOctetsStream)obj).UnMarshal(ref m_nPosition);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder obj = (CStringBuilder)sb;
		((IStringBuilder)obj).Marshal("PtcB2CNtf_Select2V2Hero{");
		((IStringBuilder)obj).Marshal("m_qwAccountID = ");
		((IStringBuilder)obj).Marshal(m_qwAccountID);
		((IStringBuilder)obj).Marshal(", m_nPosition = ");
		((IStringBuilder)obj).Marshal(m_nPosition);
		((IStringBuilder)obj).Marshal("}");
		return sb;
	}
}
