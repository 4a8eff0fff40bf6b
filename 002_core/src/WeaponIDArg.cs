/*
 * Argument carrying only a weapon ID. It is serialized as a single uint, and Clone copies it by
 * writing it to a new stream and reading it back into a fresh instance.
 */
using OBBENOR;

/******************
*武器ID参数
******************/
public class WeaponIDArg : CData
{
	public WeaponIDArg()
	{
		m_dwWeaponID = 0;
	}

	public override void Clear()
	{
		m_dwWeaponID = 0;
	}

	public override CData CreateData()
	{
		return new WeaponIDArg();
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
		o.Marshal(m_dwWeaponID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		// The field is passed by ref so the decoded value overwrites it in place, which lets one
		// object be reused for successive reads.
		o.UnMarshal(ref m_dwWeaponID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponIDArg{");
		o.Marshal("m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
		o.Marshal("}");
		return sb;
	}

	//0, 武器ID
	public uint	m_dwWeaponID;
}
