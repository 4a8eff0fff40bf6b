/*
 * Receives one NewPK2V2Data block, and Process stores it on the account summary by reference,
 * replacing the previous object instead of merging fields. Marshal, UnMarshal and MarshalString
 * all delegate to that nested CData, so the message's wire form is exactly the block's own.
 * UpdatePK2V2Data writes the same summary field, so whichever of the two is processed last decides
 * what it holds.
 */
using OBBENOR;

public class PtcG2CAck_GetPK2V2Data : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 1166u;

	public NewPK2V2Data m_oPK2V2Data;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)(object)pNetworkCallBack;
		cCore.Account.AccountInfo.m_oAccountSummary.m_oNewPK2V2Data = m_oPK2V2Data;
	}

	public PtcG2CAck_GetPK2V2Data()
		: base(1166u)
	{
		m_oPK2V2Data = new NewPK2V2Data();
	}

	public override string GetName()
	{
		return "PtcG2CAck_GetPK2V2Data";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Clears the nested block in place, and because Process shares this object with the
		// account summary, clearing afterwards would also clear the summary's data.
		m_oPK2V2Data.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_GetPK2V2Data();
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
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CAck_GetPK2V2Data{");
		((IStringBuilder)cStringBuilder).Marshal("m_oPK2V2Data = ");
		((IStringBuilder)cStringBuilder).Marshal((CData)m_oPK2V2Data);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
