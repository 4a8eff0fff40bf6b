/*
 * Defines data records built on CData: configuration rows with a star level, hero level, inherit
 * level or quality plus costs and amounts, a per-hero level and exp record, and request and
 * response pairs for evolution and level-up. Each class follows one contract. The constructor and
 * Clear zero every field, and CreateData returns a blank instance of the same type. Marshal and
 * UnMarshal write and read the fields in one fixed order through a COctetsStream, and
 * MarshalString renders them as text. Clone links these by marshalling into a fresh stream and
 * unmarshalling into the blank instance, so a copy holds exactly what the stream format carries.
 */
using System.Runtime.InteropServices;
using OBBENOR;

public class HeroEvolutionCfg : CData
{
	/// <summary>
	/// Each field's declared type picks the COctetsStream overload that writes and reads it, so
	/// both ends of the stream must agree on the type of every field, not just its position.
	/// </summary>
	public ushort m_wHeroStarLevel;
	public uint m_dwNeededSoulNum;
	public uint m_dwGrowRate;
	public int m_nCostMoney;
	public int m_nYokeCostMoney;

	/// <summary>
	/// The constructor and Clear set the same values, so a new field must be reset in both or a
	/// reused instance keeps stale data.
	/// </summary>
	public HeroEvolutionCfg()
	{
		m_wHeroStarLevel = 0;
		m_dwNeededSoulNum = 0;
		m_dwGrowRate = 0;
		m_nCostMoney = 0;
		m_nYokeCostMoney = 0;
	}

	public override void Clear()
	{
		m_wHeroStarLevel = 0;
		m_dwNeededSoulNum = 0;
		m_dwGrowRate = 0;
		m_nCostMoney = 0;
		m_nYokeCostMoney = 0;
	}

	public override CData CreateData()
	{
		return new HeroEvolutionCfg();
	}

	/// <summary>
	/// Round-trips through a new stream instead of copying fields, so only marshalled fields reach
	/// the copy. CreateData supplies the target, which makes the result a HeroEvolutionCfg rather
	/// than a bare CData.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	/// <summary>
	/// The cast throws InvalidCastException if the caller passes any other IOctetsStream
	/// implementation. Returning the same stream lets calls chain.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_wHeroStarLevel);
		_os_.Marshal(m_dwNeededSoulNum);
		_os_.Marshal(m_dwGrowRate);
		_os_.Marshal(m_nCostMoney);
		_os_.Marshal(m_nYokeCostMoney);
		return os;
	}

	/// <summary>
	/// Reads must mirror Marshal's order exactly. Swapping two lines would load, say, the grow rate
	/// into the soul count with no error, because the positions still line up.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wHeroStarLevel);
		_os_.UnMarshal(ref m_dwNeededSoulNum);
		_os_.UnMarshal(ref m_dwGrowRate);
		_os_.UnMarshal(ref m_nCostMoney);
		_os_.UnMarshal(ref m_nYokeCostMoney);
		return os;
	}

	/// <summary>
	/// Output is the class name and a brace, then "name = value" pairs separated by ", ", then a
	/// closing brace. Numeric formatting is left to CStringBuilder.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroEvolutionCfg{");
		_sb_.Marshal("m_wHeroStarLevel = ");
		_sb_.Marshal(m_wHeroStarLevel);
		_sb_.Marshal(", m_dwNeededSoulNum = ");
		_sb_.Marshal(m_dwNeededSoulNum);
		_sb_.Marshal(", m_dwGrowRate = ");
		_sb_.Marshal(m_dwGrowRate);
		_sb_.Marshal(", m_nCostMoney = ");
		_sb_.Marshal(m_nCostMoney);
		_sb_.Marshal(", m_nYokeCostMoney = ");
		_sb_.Marshal(m_nYokeCostMoney);
		_sb_.Marshal("}");
		return sb;
	}
}
public class HeroEvolutionReqArg : CData
{
	/// <summary>
	/// Carries only the role ID. The record has no hero identifier, so any choice of hero happens
	/// outside this type.
	/// </summary>
	public uint m_dwRoleID;

	public HeroEvolutionReqArg()
	{
		m_dwRoleID = 0;
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
	}

	public override CData CreateData()
	{
		return new HeroEvolutionReqArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwRoleID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwRoleID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroEvolutionReqArg{");
		_sb_.Marshal("m_dwRoleID = ");
		_sb_.Marshal(m_dwRoleID);
		_sb_.Marshal("}");
		return sb;
	}
}
public class HeroEvolutionReqRes : CData
{
	/// <summary>
	/// Defaults to ECRC_SUCCESS in both the constructor and Clear, so a freshly made or cleared
	/// response reads as that code until set.
	/// </summary>
	public ECliRetCode m_eErrCode;
	public ushort m_wStarLevel;

	public HeroEvolutionReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wStarLevel = 0;
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_wStarLevel = 0;
	}

	public override CData CreateData()
	{
		return new HeroEvolutionReqRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// The enum goes through the stream's own overload, which is separate from the text path
		// that MarshalString uses.
		_os_.Marshal(m_eErrCode);
		_os_.Marshal(m_wStarLevel);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eErrCode);
		_os_.UnMarshal(ref m_wStarLevel);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroEvolutionReqRes{");
		_sb_.Marshal("m_eErrCode = ");
		// Enum ToString yields the member name, or the bare number when the value matches no
		// defined member.
		_sb_.Marshal(m_eErrCode.ToString());
		_sb_.Marshal(", m_wStarLevel = ");
		_sb_.Marshal(m_wStarLevel);
		_sb_.Marshal("}");
		return sb;
	}
}
public class HeroGrowCfg : CData
{
	/// <summary>
	/// Pairs a hero level with an exp figure and is marshalled level first. A table of these rows
	/// is not ordered or checked here.
	/// </summary>
	public ushort m_wHeroLevel;
	public uint m_dwNeededExp;

	public HeroGrowCfg()
	{
		m_wHeroLevel = 0;
		m_dwNeededExp = 0;
	}

	public override void Clear()
	{
		m_wHeroLevel = 0;
		m_dwNeededExp = 0;
	}

	public override CData CreateData()
	{
		return new HeroGrowCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_wHeroLevel);
		_os_.Marshal(m_dwNeededExp);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wHeroLevel);
		_os_.UnMarshal(ref m_dwNeededExp);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroGrowCfg{");
		_sb_.Marshal("m_wHeroLevel = ");
		_sb_.Marshal(m_wHeroLevel);
		_sb_.Marshal(", m_dwNeededExp = ");
		_sb_.Marshal(m_dwNeededExp);
		_sb_.Marshal("}");
		return sb;
	}
}
public class HeroLevelInfo : CData
{
	/// <summary>
	/// Marshalled as hero ID, level, exp. Only the level is 16-bit, so reordering these fields also
	/// changes which overload runs at each position.
	/// </summary>
	public uint m_dwHeroID;
	public ushort m_wLevel;
	public uint m_dwExp;

	public HeroLevelInfo()
	{
		m_dwHeroID = 0;
		m_wLevel = 0;
		m_dwExp = 0;
	}

	public override void Clear()
	{
		m_dwHeroID = 0;
		m_wLevel = 0;
		m_dwExp = 0;
	}

	public override CData CreateData()
	{
		return new HeroLevelInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		// Same round-trip as the other Clone methods: the copy reflects exactly the three
		// marshalled fields.
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwHeroID);
		_os_.Marshal(m_wLevel);
		_os_.Marshal(m_dwExp);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwHeroID);
		_os_.UnMarshal(ref m_wLevel);
		_os_.UnMarshal(ref m_dwExp);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroLevelInfo{");
		_sb_.Marshal("m_dwHeroID = ");
		_sb_.Marshal(m_dwHeroID);
		_sb_.Marshal(", m_wLevel = ");
		_sb_.Marshal(m_wLevel);
		_sb_.Marshal(", m_dwExp = ");
		_sb_.Marshal(m_dwExp);
		_sb_.Marshal("}");
		return sb;
	}
}
public class HeroLevelupReqArg : CData
{
	public uint m_dwRoleID;
	public uint m_dwItemID;
	/// <summary>
	/// A ushort caps the requested count at 65535. Larger values cannot be represented in this
	/// field.
	/// </summary>
	public ushort m_wCount;
	/// <summary>
	/// Defaults to false and is marshalled last, after the count.
	/// </summary>
	public bool m_bAuto;

	public HeroLevelupReqArg()
	{
		m_dwRoleID = 0;
		m_dwItemID = 0;
		m_wCount = 0;
		m_bAuto = false;
	}

	public override void Clear()
	{
		m_dwRoleID = 0;
		m_dwItemID = 0;
		m_wCount = 0;
		m_bAuto = false;
	}

	public override CData CreateData()
	{
		return new HeroLevelupReqArg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwRoleID);
		_os_.Marshal(m_dwItemID);
		_os_.Marshal(m_wCount);
		// Booleans use their own stream overload. Moving this line breaks alignment with
		// UnMarshal's matching read.
		_os_.Marshal(m_bAuto);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwRoleID);
		_os_.UnMarshal(ref m_dwItemID);
		_os_.UnMarshal(ref m_wCount);
		_os_.UnMarshal(ref m_bAuto);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroLevelupReqArg{");
		_sb_.Marshal("m_dwRoleID = ");
		_sb_.Marshal(m_dwRoleID);
		_sb_.Marshal(", m_dwItemID = ");
		_sb_.Marshal(m_dwItemID);
		_sb_.Marshal(", m_wCount = ");
		_sb_.Marshal(m_wCount);
		_sb_.Marshal(", m_bAuto = ");
		_sb_.Marshal(m_bAuto);
		_sb_.Marshal("}");
		return sb;
	}
}
public class HeroLevelupReqRes : CData
{
	/// <summary>
	/// This response holds only the error code, unlike the evolution response, which also returns a
	/// star level.
	/// </summary>
	public ECliRetCode m_eErrCode;

	public HeroLevelupReqRes()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	/// <summary>
	/// Resets to ECRC_SUCCESS, matching the constructor.
	/// </summary>
	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new HeroLevelupReqRes();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_eErrCode);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_eErrCode);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("HeroLevelupReqRes{");
		_sb_.Marshal("m_eErrCode = ");
		_sb_.Marshal(m_eErrCode.ToString());
		_sb_.Marshal("}");
		return sb;
	}
}
public class InheritLevelConf : CData
{
	/// <summary>
	/// Level-keyed cost row. It has its own m_dwEquipCost, distinct from the one in
	/// InheritQualityConf.
	/// </summary>
	public ushort m_wLevel;
	public uint m_dwHeroCost;
	public uint m_dwSkillCost;
	public uint m_dwEquipCost;

	public InheritLevelConf()
	{
		m_wLevel = 0;
		m_dwHeroCost = 0;
		m_dwSkillCost = 0;
		m_dwEquipCost = 0;
	}

	public override void Clear()
	{
		m_wLevel = 0;
		m_dwHeroCost = 0;
		m_dwSkillCost = 0;
		m_dwEquipCost = 0;
	}

	public override CData CreateData()
	{
		return new InheritLevelConf();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Order is level, hero cost, skill cost, equip cost. UnMarshal below must stay identical.
		_os_.Marshal(m_wLevel);
		_os_.Marshal(m_dwHeroCost);
		_os_.Marshal(m_dwSkillCost);
		_os_.Marshal(m_dwEquipCost);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_wLevel);
		_os_.UnMarshal(ref m_dwHeroCost);
		_os_.UnMarshal(ref m_dwSkillCost);
		_os_.UnMarshal(ref m_dwEquipCost);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		_sb_.Marshal("InheritLevelConf{");
		_sb_.Marshal("m_wLevel = ");
		_sb_.Marshal(m_wLevel);
		_sb_.Marshal(", m_dwHeroCost = ");
		_sb_.Marshal(m_dwHeroCost);
		_sb_.Marshal(", m_dwSkillCost = ");
		_sb_.Marshal(m_dwSkillCost);
		_sb_.Marshal(", m_dwEquipCost = ");
		_sb_.Marshal(m_dwEquipCost);
		_sb_.Marshal("}");
		return sb;
	}
}
public class InheritQualityConf : CData
{
	/// <summary>
	/// Quality-keyed cost row with four 32-bit costs after a 16-bit quality. Each cost is
	/// independent and none are summed here.
	/// </summary>
	public ushort m_wQuality;
	public uint m_dwKungfuCost;
	public uint m_dwEquipCost;
	public uint m_dwMeridianCost;
	public uint m_dwEnchantCost;

	public InheritQualityConf()
	{
		m_wQuality = 0;
		m_dwKungfuCost = 0;
		m_dwEquipCost = 0;
		m_dwMeridianCost = 0;
		m_dwEnchantCost = 0;
	}

	public override void Clear()
	{
		m_wQuality = 0;
		m_dwKungfuCost = 0;
		m_dwEquipCost = 0;
		m_dwMeridianCost = 0;
		m_dwEnchantCost = 0;
	}

	public override CData CreateData()
	{
		return new InheritQualityConf();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData cd = CreateData();
		os.Marshal(this);
		os.UnMarshal(cd);
		return cd;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Equip cost is written second among the costs here but last in InheritLevelConf, so the
		// two layouts cannot share a reader.
		_os_.Marshal(m_wQuality);
		_os_.Marshal(m_dwKungfuCost);
		_os_.Marshal(m_dwEquipCost);
		_os_.Marshal(m_dwMeridianCost);
		_os_.Marshal(m_dwEnchantCost);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Mirrors Marshal's order field by field. Adding a cost means inserting it at the same
		// position in both methods and in MarshalString.
		_os_.UnMarshal(ref m_wQuality);
		_os_.UnMarshal(ref m_dwKungfuCost);
		_os_.UnMarshal(ref m_dwEquipCost);
		_os_.UnMarshal(ref m_dwMeridianCost);
		_os_.UnMarshal(ref m_dwEnchantCost);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
		// The text form follows the same field order as the stream, which makes dumps easy to
		// compare against marshalled data.
		_sb_.Marshal("InheritQualityConf{");
		_sb_.Marshal("m_wQuality = ");
		_sb_.Marshal(m_wQuality);
		_sb_.Marshal(", m_dwKungfuCost = ");
		_sb_.Marshal(m_dwKungfuCost);
		_sb_.Marshal(", m_dwEquipCost = ");
		_sb_.Marshal(m_dwEquipCost);
		_sb_.Marshal(", m_dwMeridianCost = ");
		_sb_.Marshal(m_dwMeridianCost);
		_sb_.Marshal(", m_dwEnchantCost = ");
		_sb_.Marshal(m_dwEnchantCost);
		_sb_.Marshal("}");
		return sb;
	}
}
