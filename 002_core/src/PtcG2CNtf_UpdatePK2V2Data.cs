/*
 * Has the same shape as GetPK2V2Data under a different type id: it decodes one NewPK2V2Data block,
 * and Process puts that object on the account summary. This discards any block stored there
 * before, including a result that PK2V2Result wrote into it. All serialization delegates to the
 * nested block, so the wire format is the block's own.
 */
using OBBENOR;

public class PtcG2CNtf_UpdatePK2V2Data : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 1197u;

	public NewPK2V2Data m_oPK2V2Data;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)(object)pNetworkCallBack;
		// The summary keeps this message's object itself, and nothing is carried over from the
		// previous block.
		cCore.Account.AccountInfo.m_oAccountSummary.m_oNewPK2V2Data = m_oPK2V2Data;
	}

	public PtcG2CNtf_UpdatePK2V2Data()
		: base(1197u)
	{
		m_oPK2V2Data = new NewPK2V2Data();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdatePK2V2Data";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Clearing this message later would also empty the summary's data, since both refer to the
		// same object.
		m_oPK2V2Data.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdatePK2V2Data();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).Marshal((CData)m_oPK2V2Data);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal((CData)m_oPK2V2Data);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_UpdatePK2V2Data{");
		((IStringBuilder)cStringBuilder).Marshal("m_oPK2V2Data = ");
		((IStringBuilder)cStringBuilder).Marshal((CData)m_oPK2V2Data);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
