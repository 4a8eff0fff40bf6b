/*
 * Notice that a summon-boss mission has finished, carrying the mission id and whether it was won.
 * Marshal writes the id and then the flag, and UnMarshal reads them back in the same order. The
 * constructor and Clear both set zero and false, and IsCanCache reports true for this type.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_FinishSummonBoss : CProtocol
{
	public const uint PROTOCOL_TYPE = 1271u;

	public ulong m_qwMissionID;

	/// <summary>
	/// 是否胜利
	/// </summary>
	public bool m_bIsWin;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_FinishSummonBoss() : base(1271u)
	{
		m_qwMissionID = 0L;
		// The default is a loss, so an instance that was never filled reads as not won.
		m_bIsWin = false;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_FinishSummonBoss";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwMissionID = 0L;
		m_bIsWin = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_FinishSummonBoss();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.Marshal(m_qwMissionID);
		// The win flag comes after the 64-bit id on the wire, and UnMarshal expects the same
		// sequence.
		osTmp.Marshal(m_bIsWin);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(ref m_qwMissionID);
		osTmp.UnMarshal(ref m_bIsWin);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcM2CNtf_FinishSummonBoss{");
		sbTmp.Marshal("m_qwMissionID = ");
		sbTmp.Marshal(m_qwMissionID);
		sbTmp.Marshal(", m_bIsWin = ");
		// Writes the flag through the builder's own bool handling, while the result codes in other
		// messages go through ToString.
		sbTmp.Marshal(m_bIsWin);
		sbTmp.Marshal("}");
		return sb;
	}

}
