/*
 * Holds an account ID, an account name, a battle team ID, and two uint counters named for guild
 * war score and kills. Marshal writes these five fields in declaration order, and UnMarshal reads
 * them back in the same order, with the string second. Any field added must go into both methods
 * at the same position. Clone copies by writing to a new stream and reading into a CreateData
 * instance.
 */
using OBBENOR;
public class WarPlayerInfo : CData
{
	public ulong m_qwAccountID;

	public string m_strAccountName;

	public uint m_dwBattleTeamID;

	public uint m_dwGuildWarScore;

	public uint m_dwGuildWarKill;

	public WarPlayerInfo()
	{
		m_qwAccountID = 0uL;
		m_strAccountName = "";
		m_dwBattleTeamID = 0u;
		m_dwGuildWarScore = 0u;
		m_dwGuildWarKill = 0u;
	}

	/// <summary>
	/// Resets exactly the values the constructor sets, so a cleared instance can be reused and
	/// matches a new one.
	/// </summary>
	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_strAccountName = "";
		m_dwBattleTeamID = 0u;
		m_dwGuildWarScore = 0u;
		m_dwGuildWarKill = 0u;
	}

	public override CData CreateData()
	{
		return new WarPlayerInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwAccountID);
		cOctetsStream.Marshal(m_strAccountName);
		cOctetsStream.Marshal(m_dwBattleTeamID);
		cOctetsStream.Marshal(m_dwGuildWarScore);
		cOctetsStream.Marshal(m_dwGuildWarKill);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		// The string is read by ref, so the field is replaced by whatever string the stream
		// decodes.
		cOctetsStream.UnMarshal(ref m_strAccountName);
		cOctetsStream.UnMarshal(ref m_dwBattleTeamID);
		cOctetsStream.UnMarshal(ref m_dwGuildWarScore);
		cOctetsStream.UnMarshal(ref m_dwGuildWarKill);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("WarPlayerInfo{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal(", m_strAccountName = ");
		cStringBuilder.Marshal(m_strAccountName);
		cStringBuilder.Marshal(", m_dwBattleTeamID = ");
		cStringBuilder.Marshal(m_dwBattleTeamID);
		cStringBuilder.Marshal(", m_dwGuildWarScore = ");
		cStringBuilder.Marshal(m_dwGuildWarScore);
		cStringBuilder.Marshal(", m_dwGuildWarKill = ");
		cStringBuilder.Marshal(m_dwGuildWarKill);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
