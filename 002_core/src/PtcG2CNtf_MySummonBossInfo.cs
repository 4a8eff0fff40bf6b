/*
 * Receives the player's summon-boss state and, in Process, stores it in the account's main data.
 * UnMarshal fills m_oMySummonBossInfo from the stream first, and Process then hands that object to
 * the account. Marshal, Clone and MarshalString all work on this single field.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_MySummonBossInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1277u;

	public MySummonBossInfo m_oMySummonBossInfo;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore cCore = (CCore)pNetworkCallBack;
		// The account's previous summon-boss info is replaced as a whole, not merged field by
		// field with the incoming one.
		cCore.GetAccount().AccountInfo.m_oAccountMainData.m_oMySummonBossInfo = m_oMySummonBossInfo;
	}

	public PtcG2CNtf_MySummonBossInfo() : base(1277u)
	{
		m_oMySummonBossInfo = new MySummonBossInfo();
	}

	public override string GetName()
	{
		return "PtcG2CNtf_MySummonBossInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_oMySummonBossInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_MySummonBossInfo();
	}

	public override CData Clone()
	{
		COctetsStream oOctsTmp = new COctetsStream();

		CData oData = CreateData();

		// Clone writes this protocol into a scratch stream and reads it back into a new instance
		// from CreateData, so the copy holds exactly what the wire format carries.
		oOctsTmp.Marshal(this);
		oOctsTmp.UnMarshal(oData);

		return oData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.Marshal(m_oMySummonBossInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream osTmp = (COctetsStream)os;

		osTmp.UnMarshal(m_oMySummonBossInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder sbTmp = (CStringBuilder)sb;

		sbTmp.Marshal("PtcG2CNtf_MySummonBossInfo{");
		sbTmp.Marshal("m_oMySummonBossInfo = ");
		sbTmp.Marshal(m_oMySummonBossInfo);
		sbTmp.Marshal("}");
		return sb;
	}

}
