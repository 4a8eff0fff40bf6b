/*
 * Pairs a 32-bit count with a name string as a serialisable message; Marshal writes the count then
 * the name, UnMarshal reads them in that order, and Clone copies through a new stream.
 */
using OBBENOR;
public class MatchName : CData
{
	public uint m_dwMatchCount;
	public string m_strMatchName;
	public MatchName()
	{
		m_dwMatchCount = 0;
		// Starts as an empty string rather than null, and Clear restores that same value.
		m_strMatchName = "";
	}
	public override void Clear()
	{
		m_dwMatchCount = 0;
		m_strMatchName = "";
	}
	public override CData CreateData()
	{
		return new MatchName();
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
		((IOctetsStream)oct).Marshal(m_dwMatchCount);
		((IOctetsStream)oct).Marshal(m_strMatchName);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		((IOctetsStream)oct).UnMarshal(ref m_dwMatchCount);
		((IOctetsStream)oct).UnMarshal(ref m_strMatchName);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Output has the shape MatchName{m_dwMatchCount = <value>, m_strMatchName = <value>}.
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("MatchName{");
		((IStringBuilder)str).Marshal("m_dwMatchCount = ");
		((IStringBuilder)str).Marshal( m_dwMatchCount );
		((IStringBuilder)str).Marshal(", m_strMatchName = ");
		((IStringBuilder)str).Marshal( m_strMatchName );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
