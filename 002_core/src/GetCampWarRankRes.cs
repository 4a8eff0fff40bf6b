/*
 * Returns a list of CampWarRankItem entries together with a separate self rank and self damage.
 * These are serialized through COctetsStream in the order list, rank, damage. Clear empties the
 * list in place and zeroes both numbers.
 */
using System.Collections.Generic;
using OBBENOR;

public class GetCampWarRankRes : CData
{
	public List<CampWarRankItem> m_oRankItem;
	public uint m_dwSelfRank;
	/// <summary>
	/// Damage is a ulong, wider than the uint rank, so C# overload resolution picks the 64-bit
	/// Marshal and UnMarshal calls for it.
	/// </summary>
	public ulong m_qwSelfDamage;

	public GetCampWarRankRes()
	{
		m_oRankItem = new List<CampWarRankItem>();
		m_dwSelfRank = 0;
		m_qwSelfDamage = 0;
	}

	public override void Clear()
	{
		m_oRankItem.Clear();
		m_dwSelfRank = 0;
		m_qwSelfDamage = 0;
	}

	public override CData CreateData()
	{
		return new GetCampWarRankRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData retV = CreateData();
		os.Marshal(this);
		os.UnMarshal(retV);

		return retV;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		xos.Marshal(m_oRankItem);
		xos.Marshal(m_dwSelfRank);
		xos.Marshal(m_qwSelfDamage);
		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream xos = (COctetsStream)os;
		// The list is passed by value, not by ref, so the field still points at the same list
		// object after the call.
		xos.UnMarshal(m_oRankItem);
		xos.UnMarshal(ref m_dwSelfRank);
		xos.UnMarshal(ref m_qwSelfDamage);
		return os;
	}

	public override IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder xos = (CStringBuilder)sb;
		xos.Marshal("GetCampWarRankRes{");
		xos.Marshal("m_oRankItem = ");
		xos.Marshal(m_oRankItem);
		xos.Marshal(", m_dwSelfRank = ");
		xos.Marshal(m_dwSelfRank);
		xos.Marshal(", m_qwSelfDamage = ");
		xos.Marshal(m_qwSelfDamage);
		xos.Marshal("}");

		return sb;
	}
}
