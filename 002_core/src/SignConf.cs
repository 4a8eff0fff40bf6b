/*
 * Pairs a UInt16 month with a list of MonthSignData entries. Marshal writes the month and then the
 * whole list, and UnMarshal fills the existing list in place in that same order.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class SignConf : CData
{

		public UInt16 m_wMonth;
		public List<MonthSignData> m_oSignData;

	public SignConf()
	{

		   m_wMonth = 0;
		   m_oSignData = new List<MonthSignData>();
	}

	public override void Clear()
	{
		        m_wMonth = 0;
		        // Clear keeps the same List instance and only removes its entries, so the field
		        // never becomes null.
		        m_oSignData.Clear();

	}

	public override CData CreateData()
	{
		   return new SignConf();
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
		oct.Marshal(m_wMonth);
		// The list follows the month; reversing the two in only one of Marshal or UnMarshal would
		// misalign every later read.
		oct.Marshal(m_oSignData);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_wMonth);
		oct.UnMarshal(m_oSignData);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder os = (CStringBuilder)sb;
		os.Marshal("SignConf{");
			os.Marshal("m_wMonth = ");
			os.Marshal(m_wMonth);
			os.Marshal(", m_oSignData = ");
			os.Marshal(m_oSignData);
		os.Marshal("}");
		return sb;
	}
}
