/*
 * Carries the outcome of a 2v2 fight: a win flag, a list of DamageData records, a
 * NewPK2V2ResultData block, drop info and an int score. Process copies just the result block, by
 * reference, into m_oResultData of the account summary's m_oNewPK2V2Data. That data object must
 * therefore already exist, for example from GetPK2V2Data or UpdatePK2V2Data. The wire order is
 * bool, list, the two nested blocks, then the score.
 */
using System.Collections.Generic;
using OBBENOR;

public class PtcG2CNtf_PK2V2Result : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 1195u;

	public bool m_bIsWin;

	public List<DamageData> m_oDamageRecords;

	public NewPK2V2ResultData m_oPKResult;

	public BattleDropInfo m_oDropInfo;

	public int m_nScore;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)(object)pNetworkCallBack;
		// A later GetPK2V2Data or UpdatePK2V2Data replaces m_oNewPK2V2Data as a whole, so the
		// result stored here stays only on the replaced object.
		cCore.Account.AccountInfo.m_oAccountSummary.m_oNewPK2V2Data.m_oResultData = m_oPKResult;
	}

	public PtcG2CNtf_PK2V2Result()
		: base(1195u)
	{
		m_bIsWin = false;
		m_oDamageRecords = new List<DamageData>();
		m_oPKResult = new NewPK2V2ResultData();
		m_oDropInfo = new BattleDropInfo();
		m_nScore = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_PK2V2Result";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_bIsWin = false;
		m_oDamageRecords.Clear();
		// Nested blocks are emptied through their own Clear rather than replaced, keeping the same
		// object instances.
		m_oPKResult.Clear();
		m_oDropInfo.Clear();
		m_nScore = 0;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_PK2V2Result();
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
		((IOctetsStream)cOctetsStream).Marshal(m_bIsWin);
		// The list goes through COctetsStream's list overload, while the two nested blocks go
		// through the CData overload so each one encodes itself.
		cOctetsStream.Marshal(m_oDamageRecords);
		((IOctetsStream)cOctetsStream).Marshal((CData)m_oPKResult);
		((IOctetsStream)cOctetsStream).Marshal((CData)m_oDropInfo);
		((IOctetsStream)cOctetsStream).Marshal(m_nScore);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_bIsWin);
		cOctetsStream.UnMarshal(m_oDamageRecords);
		((IOctetsStream)cOctetsStream).UnMarshal((CData)m_oPKResult);
		((IOctetsStream)cOctetsStream).UnMarshal((CData)m_oDropInfo);
		((IOctetsStream)cOctetsStream).UnMarshal(ref m_nScore);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_PK2V2Result{");
		((IStringBuilder)cStringBuilder).Marshal("m_bIsWin = ");
		((IStringBuilder)cStringBuilder).Marshal(m_bIsWin);
		((IStringBuilder)cStringBuilder).Marshal(", m_oDamageRecords = ");
		cStringBuilder.Marshal(m_oDamageRecords);
		((IStringBuilder)cStringBuilder).Marshal(", m_oPKResult = ");
		((IStringBuilder)cStringBuilder).Marshal((CData)m_oPKResult);
		((IStringBuilder)cStringBuilder).Marshal(", m_oDropInfo = ");
		((IStringBuilder)cStringBuilder).Marshal((CData)m_oDropInfo);
		((IStringBuilder)cStringBuilder).Marshal(", m_nScore = ");
		((IStringBuilder)cStringBuilder).Marshal(m_nScore);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
