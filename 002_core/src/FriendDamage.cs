/*
 * Describes one account's entry in a damage list: ID, name, damage value and a byte rank,
 * serialized in that order through a COctetsStream. The replies GetSummonBossDamageRes and
 * GetSummonBossTopDamageRes hold lists of it. Clone copies an entry by round-tripping it through a
 * new stream.
 */
using OBBENOR;

public class FriendDamage : CData
{
	public ulong m_qwAccountID;

	public string m_strAccountName;

	public uint m_dwDamage;

	/// <summary>
	/// A byte, so ranks range from 0 to 255.
	/// </summary>
	public byte m_btRank;

	public FriendDamage()
	{
		m_qwAccountID = 0uL;
		// Starts as an empty string rather than null, and Clear sets the empty string again.
		m_strAccountName = "";
		m_dwDamage = 0u;
		m_btRank = 0;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_strAccountName = "";
		m_dwDamage = 0u;
		m_btRank = 0;
	}

	public override CData CreateData()
	{
		return new FriendDamage();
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
		cOctetsStream.Marshal(m_dwDamage);
		cOctetsStream.Marshal(m_btRank);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		cOctetsStream.UnMarshal(ref m_strAccountName);
		cOctetsStream.UnMarshal(ref m_dwDamage);
		cOctetsStream.UnMarshal(ref m_btRank);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("FriendDamage{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal(", m_strAccountName = ");
		cStringBuilder.Marshal(m_strAccountName);
		cStringBuilder.Marshal(", m_dwDamage = ");
		cStringBuilder.Marshal(m_dwDamage);
		cStringBuilder.Marshal(", m_btRank = ");
		// Cast to int, so the int overload of Marshal receives the rank.
		cStringBuilder.Marshal((int)m_btRank);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
