/*
 * Records a UInt32 time alongside a UInt32 count and moves them through OBBENOR streams, time
 * first and count second, in both Marshal and UnMarshal.
 */
using System;
using OBBENOR;
public class SpendYuanBaoRecord : CData
{

		public UInt32 m_dwTime;
		public UInt32 m_dwCount;

	public SpendYuanBaoRecord()
	{

		   m_dwTime = 0;
		   m_dwCount = 0;
	}

	public override void Clear()
	{
		        m_dwTime = 0;
		        // Zero for both time and count is the state after construction or Clear.
		        m_dwCount = 0;

	}

	public override CData CreateData()
	{
		   return new SpendYuanBaoRecord();
	}

	/// <summary>
	/// Clone depends on CreateData returning a SpendYuanBaoRecord. The fields copy across because
	/// UnMarshal reads exactly what Marshal wrote.
	/// </summary>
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
		oct.Marshal(m_dwTime);
		oct.Marshal(m_dwCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_dwTime);
		oct.UnMarshal(ref m_dwCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SpendYuanBaoRecord{");
			os.Marshal("m_dwTime = ");
			os.Marshal(m_dwTime);
			os.Marshal(", m_dwCount = ");
			os.Marshal(m_dwCount);
		os.Marshal("}");
		return sb;
	}
}
