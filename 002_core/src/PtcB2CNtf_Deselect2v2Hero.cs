/*
 * Tells the client that an account's 2v2 hero pick was withdrawn, and the message carries only the
 * account ID.
 */
using OBBENOR;
using GameCore;

public class PtcB2CNtf_Deselect2v2Hero : CProtocol
{
	public new const uint PROTOCOL_TYPE = 1472u;

	public ulong m_qwAccountID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)(object)pNetworkCallBack;
		// The fixed -1 sits in the hero argument of SetPK2v2SelectHero, so the processor's
		// selection for this account is set to -1 and not to any hero value from the message.
		cCore.m_pPK2V2Processor.SetPK2v2SelectHero(m_qwAccountID, -1);
	}

	public PtcB2CNtf_Deselect2v2Hero()
		: base(1472u)
	{
		m_qwAccountID = 0uL;
	}

	public override string GetName()
	{
		return "PtcB2CNtf_Deselect2v2Hero";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcB2CNtf_Deselect2v2Hero();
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
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream sm = (COctetsStream)(object)os;
		((IOctetsStream)sm).UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)(object)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcB2CNtf_Deselect2v2Hero{");
		((IStringBuilder)cStringBuilder).Marshal("m_qwAccountID = ");
		((IStringBuilder)cStringBuilder).Marshal(m_qwAccountID);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
