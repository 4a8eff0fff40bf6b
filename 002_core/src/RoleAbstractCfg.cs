/*
 * Keeps an ID, a unit type and a hide flag, and Clear restores the constructor's defaults of zero,
 * EUT_INVALID and false. Clone round-trips the object through a new octets stream into an instance
 * from CreateData.
 */
using OBBENOR;

public class RoleAbstractCfg : CData
{
	public uint m_dwID;
	public EUnitType m_eUnitType;
	public bool m_bHideWithUncall;

	public RoleAbstractCfg()
	{
		m_dwID = 0u;
		m_eUnitType = EUnitType.EUT_INVALID;
		m_bHideWithUncall = false;
	}

	public override void Clear()
	{
		m_dwID = 0u;
		m_eUnitType = EUnitType.EUT_INVALID;
		m_bHideWithUncall = false;
	}

	public override CData CreateData()
	{
		return new RoleAbstractCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData val = CreateData();
		os.Marshal(this);
		os.UnMarshal(val);
		return val;
	}

	/// <summary>
	/// The field order here is the wire layout: ID, then unit type, then the flag. UnMarshal reads
	/// them back in that same order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os.Marshal(m_dwID);
		os2.Marshal(m_eUnitType);
		os.Marshal(m_bHideWithUncall);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream os2 = (COctetsStream)os;
		os.UnMarshal(ref m_dwID);
		os2.UnMarshal(ref m_eUnitType);
		os.UnMarshal(ref m_bHideWithUncall);
		return os;
	}

	/// <summary>
	/// Names the class and each field before its value. The enum goes through ToString, so its
	/// member name is written rather than its number.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		sb.Marshal("RoleAbstractCfg{");
		sb.Marshal("m_dwID = ");
		sb.Marshal(m_dwID);
		sb.Marshal(", m_eUnitType = ");
		sb.Marshal(m_eUnitType.ToString());
		sb.Marshal(", m_bHideWithUncall = ");
		sb.Marshal(m_bHideWithUncall);
		sb.Marshal("}");
		return sb;
	}
}
