/*
 * Holds one row of buy costs: a UInt16 m_wTimes followed by seven UInt32 cost fields. Marshal,
 * UnMarshal and MarshalString all walk the fields in declaration order. Clone copies by
 * round-tripping through a temporary COctetsStream into an instance from CreateData.
 */
using System;
using OBBENOR;
public class SystemBuyCostCfg : CData
{

		public UInt16 m_wTimes;
		public UInt32 m_dwTiliCost;
		public UInt32 m_dwSkillPointCost;
		public UInt32 m_dwArenaCost;
		public UInt32 m_dwArenaResetCost;
		public UInt32 m_dwZhengBaCost;
		public UInt32 m_dwResetSaoDangCost;
		public UInt32 m_dwDianJinSpendYuanBao;

	public SystemBuyCostCfg()
	{

		   m_wTimes = 0;
		   m_dwTiliCost = 0;
		   m_dwSkillPointCost = 0;
		   m_dwArenaCost = 0;
		   m_dwArenaResetCost = 0;
		   m_dwZhengBaCost = 0;
		   m_dwResetSaoDangCost = 0;
		   m_dwDianJinSpendYuanBao = 0;
	}

	public override void Clear()
	{
		        m_wTimes = 0;
		        m_dwTiliCost = 0;
		        m_dwSkillPointCost = 0;
		        m_dwArenaCost = 0;
		        m_dwArenaResetCost = 0;
		        m_dwZhengBaCost = 0;
		        m_dwResetSaoDangCost = 0;
		        // Clear must list every field the constructor sets; a field left out here would
		        // keep its old value after a reset.
		        m_dwDianJinSpendYuanBao = 0;

	}

	public override CData CreateData()
	{
		   return new SystemBuyCostCfg();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData o = CreateData();
		os.Marshal(this);
		os.UnMarshal(o);
		return o;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The UInt16 goes first and the seven UInt32 values follow in declaration order. UnMarshal
		// reads the same sequence, so any new field must be added at the same position in both
		// methods.
		oct.Marshal(m_wTimes);
		oct.Marshal(m_dwTiliCost);
		oct.Marshal(m_dwSkillPointCost);
		oct.Marshal(m_dwArenaCost);
		oct.Marshal(m_dwArenaResetCost);
		oct.Marshal(m_dwZhengBaCost);
		oct.Marshal(m_dwResetSaoDangCost);
		oct.Marshal(m_dwDianJinSpendYuanBao);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Each read consumes what the matching Marshal line wrote, and dropping one shifts every
		// later field. For example, if the m_dwSkillPointCost read were removed, m_dwArenaCost
		// would receive the skill point cost value.
		oct.UnMarshal(ref m_wTimes);
		oct.UnMarshal(ref m_dwTiliCost);
		oct.UnMarshal(ref m_dwSkillPointCost);
		oct.UnMarshal(ref m_dwArenaCost);
		oct.UnMarshal(ref m_dwArenaResetCost);
		oct.UnMarshal(ref m_dwZhengBaCost);
		oct.UnMarshal(ref m_dwResetSaoDangCost);
		oct.UnMarshal(ref m_dwDianJinSpendYuanBao);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SystemBuyCostCfg{");
			os.Marshal("m_wTimes = ");
			os.Marshal(m_wTimes);
			os.Marshal(", m_dwTiliCost = ");
			os.Marshal(m_dwTiliCost);
			os.Marshal(", m_dwSkillPointCost = ");
			os.Marshal(m_dwSkillPointCost);
			os.Marshal(", m_dwArenaCost = ");
			os.Marshal(m_dwArenaCost);
			os.Marshal(", m_dwArenaResetCost = ");
			os.Marshal(m_dwArenaResetCost);
			os.Marshal(", m_dwZhengBaCost = ");
			os.Marshal(m_dwZhengBaCost);
			os.Marshal(", m_dwResetSaoDangCost = ");
			os.Marshal(m_dwResetSaoDangCost);
			os.Marshal(", m_dwDianJinSpendYuanBao = ");
			os.Marshal(m_dwDianJinSpendYuanBao);
		os.Marshal("}");
		return sb;
	}
}
