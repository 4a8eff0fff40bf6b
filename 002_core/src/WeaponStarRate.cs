/*
 * One row of the weapon star-up rate table, pairing a star level with a rate value. The two fields
 * are serialized in declaration order and read back in that order, and Clone copies the row
 * through a fresh stream.
 */
using OBBENOR;

/******************
*武器升星概率表
******************/
public class WeaponStarRate : CData
{
	public WeaponStarRate()
	{
		m_wStar = 0;
		m_dwRate = 0;
	}

	public override void Clear()
	{
		m_wStar = 0;
		m_dwRate = 0;
	}

	public override CData CreateData()
	{
		return new WeaponStarRate();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData rhs = CreateData();

		os.Marshal(this);
		os.UnMarshal(rhs);

		return rhs;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.Marshal(m_wStar);
		// Star is written before rate; swapping these lines without swapping the reads in
		// UnMarshal would decode both fields wrongly.
		o.Marshal(m_dwRate);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_wStar);
		o.UnMarshal(ref m_dwRate);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponStarRate{");
		o.Marshal("m_wStar = "); o.Marshal(m_wStar);
		o.Marshal(", m_dwRate = "); o.Marshal(m_dwRate);
		o.Marshal("}");
		return sb;
	}

	//0, 转生星级
	public ushort	m_wStar;
	//1, 概率
	public uint	m_dwRate;
}
