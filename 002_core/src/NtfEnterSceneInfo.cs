/*
 * NtfEnterSceneInfo holds the data for entering a scene: a list of hero IDs, an enemy account ID,
 * a revenge flag, the enemy heroes, names keyed by account ID, a server-closing flag and queue
 * team entries. The collections are created once in the constructor and then reused. Clear empties
 * them in place, and UnMarshal fills the existing instances, so the fields never need a null
 * check. Marshal and UnMarshal use the same field order.
 */
using System.Collections.Generic;
using OBBENOR;

public class NtfEnterSceneInfo : CData
{
	public List<uint> m_oVecHeroID;

	public ulong m_qwEnemyAccountID;

	public bool m_bIsRevenge;

	public List<HeroInfo> m_oEnemyHeros;

	/// <summary>
	/// Because this is a SortedDictionary, enumeration returns its entries in ascending order of
	/// account ID. Adding a key that is already present throws.
	/// </summary>
	public SortedDictionary<ulong, string> m_oMapAccountName;

	public bool m_bIsGameServerClose;

	public List<CQueueTeamInfo> m_oVecQueueTeamInfo;

	/// <summary>
	/// Every collection is allocated here, so Marshal, UnMarshal and MarshalString always get a
	/// non-null collection.
	/// </summary>
	public NtfEnterSceneInfo()
	{
		m_oVecHeroID = new List<uint>();
		m_qwEnemyAccountID = 0uL;
		m_bIsRevenge = false;
		m_oEnemyHeros = new List<HeroInfo>();
		m_oMapAccountName = new SortedDictionary<ulong, string>();
		m_bIsGameServerClose = false;
		m_oVecQueueTeamInfo = new List<CQueueTeamInfo>();
	}

	/// <summary>
	/// The collections are emptied rather than replaced. Code that holds a reference to one of them
	/// sees it become empty instead of keeping the old contents.
	/// </summary>
	public override void Clear()
	{
		m_oVecHeroID.Clear();
		m_qwEnemyAccountID = 0uL;
		m_bIsRevenge = false;
		m_oEnemyHeros.Clear();
		m_oMapAccountName.Clear();
		m_bIsGameServerClose = false;
		m_oVecQueueTeamInfo.Clear();
	}

	public override CData CreateData()
	{
		return new NtfEnterSceneInfo();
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
		cOctetsStream.Marshal(m_oVecHeroID);
		cOctetsStream.Marshal(m_qwEnemyAccountID);
		cOctetsStream.Marshal(m_bIsRevenge);
		cOctetsStream.Marshal(m_oEnemyHeros);
		cOctetsStream.Marshal(m_oMapAccountName);
		cOctetsStream.Marshal(m_bIsGameServerClose);
		cOctetsStream.Marshal(m_oVecQueueTeamInfo);
		return os;
	}

	/// <summary>
	/// The collections are passed without ref, so the stream fills the same instances the
	/// constructor made. Only the three scalar fields are assigned by ref.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(m_oVecHeroID);
		cOctetsStream.UnMarshal(ref m_qwEnemyAccountID);
		cOctetsStream.UnMarshal(ref m_bIsRevenge);
		cOctetsStream.UnMarshal(m_oEnemyHeros);
		cOctetsStream.UnMarshal(m_oMapAccountName);
		cOctetsStream.UnMarshal(ref m_bIsGameServerClose);
		cOctetsStream.UnMarshal(m_oVecQueueTeamInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("NtfEnterSceneInfo{");
		cStringBuilder.Marshal("m_oVecHeroID = ");
		cStringBuilder.Marshal(m_oVecHeroID);
		cStringBuilder.Marshal(", m_qwEnemyAccountID = ");
		cStringBuilder.Marshal(m_qwEnemyAccountID);
		cStringBuilder.Marshal(", m_bIsRevenge = ");
		cStringBuilder.Marshal(m_bIsRevenge);
		cStringBuilder.Marshal(", m_oEnemyHeros = ");
		cStringBuilder.Marshal(m_oEnemyHeros);
		cStringBuilder.Marshal(", m_oMapAccountName = ");
		cStringBuilder.Marshal(m_oMapAccountName);
		cStringBuilder.Marshal(", m_bIsGameServerClose = ");
		cStringBuilder.Marshal(m_bIsGameServerClose);
		cStringBuilder.Marshal(", m_oVecQueueTeamInfo = ");
		cStringBuilder.Marshal(m_oVecQueueTeamInfo);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
