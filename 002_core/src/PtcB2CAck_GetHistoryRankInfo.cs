/*
 * Carries a reply holding a result code, a PK type, a list of history rank entries and the local
 * player's score and rank, and converts it to and from the byte stream and a debug string. Marshal
 * and UnMarshal walk the five fields in the same order, and that order is the wire layout. Clone
 * makes a deep copy by writing this object into a stream and reading it back into a new instance.
 * Process only casts the callback to CCore, so none of the data is passed on.
 */
using OBBENOR;
using GameCore;

public class PtcB2CAck_GetHistoryRankInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1131u;

	public ECliRetCode m_eResult;
	public EPKType m_eType;
	/// <summary>
	/// Allocated in the constructor and only emptied by Clear, because UnMarshal receives the list
	/// without ref and can only fill the instance it is given.
	/// </summary>
	public System.Collections.Generic.List<HistoryRankInfo> m_oHistoryRankInfos;
	public uint m_dwMyScore;
	public ushort m_wMyRank;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The cast throws InvalidCastException if the callback is not a CCore; nothing else runs.
		_ = (CCore)pNetworkCallBack;
	}

	public PtcB2CAck_GetHistoryRankInfo()
		: base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_eType = EPKType.PK1V1;
		m_oHistoryRankInfos = new System.Collections.Generic.List<HistoryRankInfo>();
		m_dwMyScore = 0u;
		m_wMyRank = 0;
	}

	public override string GetName()
	{
		return "PtcB2CAck_GetHistoryRankInfo";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_eType = EPKType.PK1V1;
		m_oHistoryRankInfos.Clear();
		m_dwMyScore = 0u;
		m_wMyRank = 0;
	}

	public override CData CreateData()
	{
		return new PtcB2CAck_GetHistoryRankInfo();
	}

	public override CData Clone()
	{
		COctetsStream oOs = new COctetsStream();
		CData oArg = CreateData();
		oOs.Marshal(this);
		oOs.UnMarshal(oArg);
		return oArg;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.Marshal(m_eResult);
		OS.Marshal(m_eType);
		OS.Marshal(m_oHistoryRankInfos);
		OS.Marshal(m_dwMyScore);
		OS.Marshal(m_wMyRank);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream OS = (COctetsStream)os;
		OS.UnMarshal(ref m_eResult);
		OS.UnMarshal(ref m_eType);
		OS.UnMarshal(m_oHistoryRankInfos);
		OS.UnMarshal(ref m_dwMyScore);
		OS.UnMarshal(ref m_wMyRank);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder SB = (CStringBuilder)sb;
		SB.Marshal("PtcB2CAck_GetHistoryRankInfo{");
		SB.Marshal("m_eResult = ");
		SB.Marshal(m_eResult.ToString());
		SB.Marshal(", m_eType = ");
		SB.Marshal(m_eType.ToString());
		SB.Marshal(", m_oHistoryRankInfos = ");
		SB.Marshal(m_oHistoryRankInfos);
		SB.Marshal(", m_dwMyScore = ");
		SB.Marshal(m_dwMyScore);
		SB.Marshal(", m_wMyRank = ");
		SB.Marshal(m_wMyRank);
		SB.Marshal("}");
		return sb;
	}
}
