/*
 * Awakening configuration for one weapon: the weapon ID and its list of awakening conditions. The
 * ID is written before the list and read back in that order. Clone round-trips the object through
 * a temporary stream, so the copy has its own list.
 */
using System.Collections.Generic;
using OBBENOR;

/******************
*武器觉醒配置表
******************/
public class WeaponTransformCfg : CData
{
	public WeaponTransformCfg()
	{
		m_dwWeaponID = 0;
		// Neither Clear nor UnMarshal replaces this list: Clear empties it in place, and UnMarshal
		// fills the same instance because the list is passed without ref.
		m_oTransform = new List<TransformInfo>();
	}

	public override void Clear()
	{
		m_dwWeaponID = 0;
		m_oTransform.Clear();
	}

	public override CData CreateData()
	{
		return new WeaponTransformCfg();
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
		o.Marshal(m_oTransform);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwWeaponID);
		o.UnMarshal(m_oTransform);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponTransformCfg{");
		o.Marshal("m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
		o.Marshal(", m_oTransform = "); o.Marshal(m_oTransform);
		o.Marshal("}");
		return sb;
	}

	//0, 武器ID
	public uint	m_dwWeaponID;
	//1, 觉醒条件
	public List<TransformInfo>	m_oTransform;
}
