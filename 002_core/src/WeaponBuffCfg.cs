/*
 * One row of the weapon buff table: the buff a weapon grants and the weapon star needed to unlock
 * it. The three fields are written in declaration order and read back in the same order. Clone
 * copies the row by round-tripping it through a new stream.
 */
using OBBENOR;

/******************
*武器buff属性表
******************/
public class WeaponBuffCfg : CData
{
	public WeaponBuffCfg()
	{
		m_dwWeaponID = 0;
		m_wBuffID = 0;
		m_wAcquiredStar = 0;
	}

	public override void Clear()
	{
		m_dwWeaponID = 0;
		m_wBuffID = 0;
		m_wAcquiredStar = 0;
	}

	public override CData CreateData()
	{
		return new WeaponBuffCfg();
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
		// Each field's type selects the Marshal overload, so changing a field type changes what is
		// written; UnMarshal must change with it.
		o.Marshal(m_dwWeaponID);
		o.Marshal(m_wBuffID);
		o.Marshal(m_wAcquiredStar);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwWeaponID);
		o.UnMarshal(ref m_wBuffID);
		o.UnMarshal(ref m_wAcquiredStar);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponBuffCfg{");
		o.Marshal("m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
		o.Marshal(", m_wBuffID = "); o.Marshal(m_wBuffID);
		o.Marshal(", m_wAcquiredStar = "); o.Marshal(m_wAcquiredStar);
		o.Marshal("}");
		return sb;
	}

	//0, 武器ID
	public uint	m_dwWeaponID;
	//1, buff ID
	public ushort	m_wBuffID;
	//2, 解锁所需武器星
	public ushort	m_wAcquiredStar;
}
