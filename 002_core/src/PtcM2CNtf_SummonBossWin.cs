/*
 * Notice of a summon-boss victory, carrying the mission id as its only field. The id is written
 * and read as a single ulong, and both the constructor and Clear set it to zero. IsCanCache
 * reports true for this type.
 */
using OBBENOR;
using GameCore;

public class PtcM2CNtf_SummonBossWin : CProtocol
{
	public const uint PROTOCOL_TYPE = 1265u;

	public ulong m_qwMissionID;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_SummonBossWin() : base(1265u)
	{
		// A new or cleared instance holds zero until UnMarshal reads an id.
		m_qwMissionID = 0L;
	}

	public override string GetName()
	{
		return "PtcM2CNtf_SummonBossWin";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwMissionID = 0L;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_SummonBossWin();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		// Cloning goes through serialization, so the copy gets the id as written to the stream.
		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.Marshal(m_qwMissionID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(ref m_qwMissionID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		// The output is the class name, braces, and the single id entry.
		sbTmp.Marshal("PtcM2CNtf_SummonBossWin{");
		sbTmp.Marshal("m_qwMissionID = ");
		sbTmp.Marshal(m_qwMissionID);
		sbTmp.Marshal("}");
		return sb;
	}

}
