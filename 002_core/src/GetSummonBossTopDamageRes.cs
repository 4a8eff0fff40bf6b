/*
 * Reply with one damage value, a byte rank and a list of FriendDamage entries, marshalled in that
 * order; unlike GetSummonBossDamageRes it has no result code. Clone copies it by round-tripping
 * through a new stream into a new instance.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetSummonBossTopDamageRes : CData
{
	public uint m_dwDamage;

	public byte m_btRank;

	public List<FriendDamage> m_oFriendDamage;

	public GetSummonBossTopDamageRes()
	{
		m_dwDamage = 0u;
		m_btRank = 0;
		// Clear empties this same list instead of creating a new one.
		m_oFriendDamage = new List<FriendDamage>();
	}

	public override void Clear()
	{
		m_dwDamage = 0u;
		m_btRank = 0;
		m_oFriendDamage.Clear();
	}

	public override CData CreateData()
	{
		return new GetSummonBossTopDamageRes();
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
		cOctetsStream.Marshal(m_dwDamage);
		cOctetsStream.Marshal(m_btRank);
		cOctetsStream.Marshal(m_oFriendDamage);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwDamage);
		cOctetsStream.UnMarshal(ref m_btRank);
		// The list comes last and is passed without ref, so the existing list object is filled
		// after the two scalar fields are read.
		cOctetsStream.UnMarshal(m_oFriendDamage);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("GetSummonBossTopDamageRes{");
		cStringBuilder.Marshal("m_dwDamage = ");
		cStringBuilder.Marshal(m_dwDamage);
		cStringBuilder.Marshal(", m_btRank = ");
		// The rank is widened to int before printing.
		cStringBuilder.Marshal((int)m_btRank);
		cStringBuilder.Marshal(", m_oFriendDamage = ");
		cStringBuilder.Marshal(m_oFriendDamage);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
