/*
 * Copies the win counts of two teams and the local player's team sequence number onto the current
 * scene. Process writes all three fields straight into same-named scene fields, so the core must
 * have a scene whenever this message is processed. On the wire the second team's count comes
 * first, then the first team's, then the team sequence.
 */
using OBBENOR;

public class PtcG2CNtf_SyncTeamWinGameCount : CProtocol
{
	/// <summary>
	/// The constant and the base constructor argument are the same protocol number and must stay
	/// equal.
	/// </summary>
	public const uint PROTOCOL_TYPE = 1438u;
	public uint m_dwSecondTeamWinGameCount;
	public uint m_dwFirstTeamWinGameCount;
	public uint m_dwMyTeamSeq;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var pCore = (GameCore.CCore)pNetworkCallBack;

		pCore.Scene.m_dwFirstTeamWinGameCount = this.m_dwFirstTeamWinGameCount;
		pCore.Scene.m_dwSecondTeamWinGameCount = this.m_dwSecondTeamWinGameCount;
		pCore.Scene.m_dwMyTeamSeq = this.m_dwMyTeamSeq;
	}

	public PtcG2CNtf_SyncTeamWinGameCount()
		: base(1438u)
	{
		m_dwSecondTeamWinGameCount = 0u;
		m_dwFirstTeamWinGameCount = 0u;
		m_dwMyTeamSeq = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SyncTeamWinGameCount";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Resets to the constructor values so a reused instance starts from zeros.
	/// </summary>
	public override void Clear()
	{
		m_dwSecondTeamWinGameCount = 0u;
		m_dwFirstTeamWinGameCount = 0u;
		m_dwMyTeamSeq = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return (CData)(object)new PtcG2CNtf_SyncTeamWinGameCount();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	/// <summary>
	/// The second team's count is written before the first's, and UnMarshal reads in the same
	/// order, so reordering either side alone would swap the two counts.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwSecondTeamWinGameCount);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwFirstTeamWinGameCount);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwMyTeamSeq);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwSecondTeamWinGameCount);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwFirstTeamWinGameCount);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwMyTeamSeq);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)cStringBuilder).Marshal("PtcG2CNtf_SyncTeamWinGameCount{");
		((IStringBuilder)cStringBuilder).Marshal("m_dwSecondTeamWinGameCount = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwSecondTeamWinGameCount);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwFirstTeamWinGameCount = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwFirstTeamWinGameCount);
		((IStringBuilder)cStringBuilder).Marshal(", m_dwMyTeamSeq = ");
		((IStringBuilder)cStringBuilder).Marshal(m_dwMyTeamSeq);
		((IStringBuilder)cStringBuilder).Marshal("}");
		return sb;
	}
}
