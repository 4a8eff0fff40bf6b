/*
 * Wraps a single 64-bit account ID as a serialisable message: Marshal and UnMarshal write and read
 * only that value, Clear and the constructor set it to zero, and Clone copies it by writing to and
 * reading from a new stream.
 */
using System;
using OBBENOR;
public class GetChampionRecordArg : CData
{
	public UInt64 m_qwAccountID;
	public GetChampionRecordArg()
	{
		m_qwAccountID = 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
	}
	public override CData CreateData()
	{
		return new GetChampionRecordArg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).Marshal(m_qwAccountID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).UnMarshal(ref m_qwAccountID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Output has the shape GetChampionRecordArg{m_qwAccountID = <value>}.
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("GetChampionRecordArg{");
		((IStringBuilder)str).Marshal("m_qwAccountID = ");
		((IStringBuilder)str).Marshal( m_qwAccountID );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
