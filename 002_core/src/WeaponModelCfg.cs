/*
 * One row of the weapon model table: a weapon's model path, its awakened model path and icon, and
 * a description. The five fields are serialized in declaration order and read back in the same
 * order. Clone copies by round-tripping through a fresh stream, and MarshalString prints each
 * field as a name = value pair.
 */
using OBBENOR;

/******************
*武器模型表
******************/
public class WeaponModelCfg : CData
{
	public WeaponModelCfg()
	{
		m_dwWeaponID = 0;
		// Strings start empty rather than null, and Clear restores that, so Marshal and
		// MarshalString receive string values after construction or Clear.
		m_strModelPath = "";
		m_strAwakeModelPath = "";
		m_dwAwakeIconID = 0;
		m_strDescription = "";
	}

	public override void Clear()
	{
		m_dwWeaponID = 0;
		m_strModelPath = "";
		m_strAwakeModelPath = "";
		m_dwAwakeIconID = 0;
		m_strDescription = "";
	}

	public override CData CreateData()
	{
		return new WeaponModelCfg();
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
		o.Marshal(m_strModelPath);
		o.Marshal(m_strAwakeModelPath);
		o.Marshal(m_dwAwakeIconID);
		o.Marshal(m_strDescription);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		o.UnMarshal(ref m_dwWeaponID);
		// Strings are passed by ref so UnMarshal can replace the reference with the decoded
		// string.
		o.UnMarshal(ref m_strModelPath);
		o.UnMarshal(ref m_strAwakeModelPath);
		o.UnMarshal(ref m_dwAwakeIconID);
		o.UnMarshal(ref m_strDescription);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder o = (CStringBuilder)sb;
		o.Marshal("WeaponModelCfg{");
		o.Marshal("m_dwWeaponID = "); o.Marshal(m_dwWeaponID);
		o.Marshal(", m_strModelPath = "); o.Marshal(m_strModelPath);
		o.Marshal(", m_strAwakeModelPath = "); o.Marshal(m_strAwakeModelPath);
		o.Marshal(", m_dwAwakeIconID = "); o.Marshal(m_dwAwakeIconID);
		o.Marshal(", m_strDescription = "); o.Marshal(m_strDescription);
		o.Marshal("}");
		return sb;
	}

	//0, 武器ID
	public uint	m_dwWeaponID;
	//1, 模型路径
	public string	m_strModelPath;
	//2, 觉醒模型路径
	public string	m_strAwakeModelPath;
	//3, 觉醒后icon
	public uint	m_dwAwakeIconID;
	//4, 专属武器描述
	public string	m_strDescription;
}
