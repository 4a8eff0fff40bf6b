/*
 * Holds a 64-bit account ID, a name and two 32-bit image IDs as a serialisable record. The
 * constructor and Clear set the numbers to zero and the name to an empty string. Marshal and
 * UnMarshal move the four fields in one fixed order, Clone copies by writing to and reading from a
 * new stream, and MarshalString renders them as labelled text.
 */
using System;
using OBBENOR;
public class PlayerEliminationRank : CData
{
	public UInt64 m_qwAccountID;
	public string m_strAccountName;
	public uint m_dwHeadImageID;
	public uint m_dwHeadFrameID;
	public PlayerEliminationRank()
	{
		m_qwAccountID = 0;
		// An empty string rather than null, here and in Clear.
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_dwHeadFrameID = 0;
	}
	public override void Clear()
	{
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_dwHeadImageID = 0;
		m_dwHeadFrameID = 0;
	}
	public override CData CreateData()
	{
		return new PlayerEliminationRank();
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
		// The order is account ID, name, then the two image IDs; UnMarshal must match it field for
		// field.
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).Marshal(m_qwAccountID);
		((IOctetsStream)oct).Marshal(m_strAccountName);
		((IOctetsStream)oct).Marshal(m_dwHeadImageID);
		((IOctetsStream)oct).Marshal(m_dwHeadFrameID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).UnMarshal(ref m_qwAccountID);
		((IOctetsStream)oct).UnMarshal(ref m_strAccountName);
		((IOctetsStream)oct).UnMarshal(ref m_dwHeadImageID);
		((IOctetsStream)oct).UnMarshal(ref m_dwHeadFrameID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Output has the shape PlayerEliminationRank{m_qwAccountID = ..., m_strAccountName = ...,
		// m_dwHeadImageID = ..., m_dwHeadFrameID = ...}.
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("PlayerEliminationRank{");
		((IStringBuilder)str).Marshal("m_qwAccountID = ");
		((IStringBuilder)str).Marshal( m_qwAccountID );
		((IStringBuilder)str).Marshal(", m_strAccountName = ");
		((IStringBuilder)str).Marshal( m_strAccountName );
		((IStringBuilder)str).Marshal(", m_dwHeadImageID = ");
		((IStringBuilder)str).Marshal( m_dwHeadImageID );
		((IStringBuilder)str).Marshal(", m_dwHeadFrameID = ");
		((IStringBuilder)str).Marshal( m_dwHeadFrameID );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
