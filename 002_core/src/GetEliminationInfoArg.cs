/*
 * Wraps a single 64-bit account ID for serialisation; the constructor and Clear set it to zero,
 * Marshal and UnMarshal move only that value, and Clone copies it by a write-then-read through a
 * new stream.
 */
using System;
using OBBENOR;
public class GetEliminationInfoArg : CData
{
	public UInt64 m_qwAccountID;
	public GetEliminationInfoArg()
	{
		m_qwAccountID = 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
	}
	public override CData CreateData()
	{
		return new GetEliminationInfoArg();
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
		// Output has the shape GetEliminationInfoArg{m_qwAccountID = <value>}.
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("GetEliminationInfoArg{");
		((IStringBuilder)str).Marshal("m_qwAccountID = ");
		((IStringBuilder)str).Marshal( m_qwAccountID );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
