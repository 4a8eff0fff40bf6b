/*
 * Carries two UInt64 identifiers, m_qwWhoRemove and m_qwRemoveWhom, as a CData message that is
 * marshalled to a COctetsStream in that order and read back the same way.
 */
using System;
using OBBENOR;
public class RemoveEliteMatchPlayerArg : CData
{
	public UInt64 m_qwWhoRemove;
	public UInt64 m_qwRemoveWhom;
	public RemoveEliteMatchPlayerArg()
	{
		m_qwWhoRemove = 0;
		m_qwRemoveWhom = 0;
	}
	/// <summary>
	/// Resets both fields to 0, as the constructor does.
	/// </summary>
	public override void Clear()
	{
		m_qwWhoRemove = 0;
		m_qwRemoveWhom = 0;
		;
	}
	public override CData CreateData()
	{
		return new RemoveEliteMatchPlayerArg();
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
		kStream.Marshal(m_qwWhoRemove);
		kStream.Marshal(m_qwRemoveWhom);
		return os;
	}
	/// <summary>
	/// Both fields are UInt64, so a swapped read order would not misalign the stream but would
	/// exchange the two fields' values.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream kStream = (COctetsStream)os;
		kStream.UnMarshal(ref m_qwWhoRemove);
		kStream.UnMarshal(ref m_qwRemoveWhom);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder kStringBuilder = (CStringBuilder)sb;
		kStringBuilder.Marshal("RemoveEliteMatchPlayerArg{");
		kStringBuilder.Marshal("m_qwWhoRemove = ");
		kStringBuilder.Marshal(m_qwWhoRemove);
		kStringBuilder.Marshal(", m_qwRemoveWhom = ");
		kStringBuilder.Marshal(m_qwRemoveWhom);
		kStringBuilder.Marshal("}");
		return sb;
	}
}
