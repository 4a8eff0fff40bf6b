/*
 * Pairs a m_dwSpendYuanBao amount with a m_dwDropID value as one configuration entry. The two are
 * written and read as UInt32 values in that order, and Clone round-trips them through a temporary
 * COctetsStream into a new instance.
 */
using System;
using OBBENOR;
public class SpendYuanBaoFestivalPackageCfg : CData
{

		public UInt32 m_dwSpendYuanBao;
		public UInt32 m_dwDropID;

	public SpendYuanBaoFestivalPackageCfg()
	{

		   m_dwSpendYuanBao = 0;
		   m_dwDropID = 0;
	}

	public override void Clear()
	{
		        m_dwSpendYuanBao = 0;
		        // Both fields return to 0 here, matching the constructor, so a cleared object is
		        // indistinguishable from a new one.
		        m_dwDropID = 0;

	}

	public override CData CreateData()
	{
		   return new SpendYuanBaoFestivalPackageCfg();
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
		oct.Marshal(m_dwSpendYuanBao);
		oct.Marshal(m_dwDropID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Reads the amount before the drop ID, mirroring Marshal; the two share a type, so a swap
		// here would decode without error but exchange the values.
		oct.UnMarshal(ref m_dwSpendYuanBao);
		oct.UnMarshal(ref m_dwDropID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SpendYuanBaoFestivalPackageCfg{");
			os.Marshal("m_dwSpendYuanBao = ");
			os.Marshal(m_dwSpendYuanBao);
			os.Marshal(", m_dwDropID = ");
			os.Marshal(m_dwDropID);
		os.Marshal("}");
		return sb;
	}
}
