/*
 * Holds a single UInt64, m_qwAccountID, as a CData message: it writes and reads that one value
 * through a COctetsStream, renders it as text for logs through CStringBuilder, and clones itself
 * by writing into a fresh stream and reading back into a new instance.
 */
using System;
using OBBENOR;
public class PayRespectArg : CData
{
	public UInt64 m_qwAccountID;
	public PayRespectArg()
	{
		m_qwAccountID = 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		;
	}
	public override CData CreateData()
	{
		return new PayRespectArg();
	}
	public override CData Clone()
	{
		COctetsStream kStream = new COctetsStream();
		CData kData = CreateData();
		kStream.Marshal(this);
		kStream.UnMarshal(kData);
		return kData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.Marshal(m_qwAccountID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_qwAccountID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("PayRespectArg{");
		kStringBuilder.Marshal("m_qwAccountID = ");
		kStringBuilder.Marshal(m_qwAccountID);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
