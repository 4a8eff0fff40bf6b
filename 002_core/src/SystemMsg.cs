/*
 * Holds a system message: a unit ID, a text string and a flag, with conversion to and from a
 * COctetsStream in that order. Clone copies through a stream round trip, and MarshalString renders
 * the three fields as text.
 */
using OBBENOR;

public class SystemMsg : CData
{
	public uint m_dwUnitID;
	public string m_strMessage;
	public bool m_bIsBlue;

	public SystemMsg()
	{
		m_dwUnitID = 0;
		// Starts as an empty string rather than null, and Clear restores that.
		m_strMessage = "";
		m_bIsBlue = false;
	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_strMessage = "";
		m_bIsBlue = false;
	}

	public override CData CreateData()
	{
		return new SystemMsg();
	}

	public override CData Clone()
	{
		// Copies through a new stream into a fresh instance, so the copy gets its own string
		// reference from the read.
		IOctetsStream os = new COctetsStream();
		CData cdata;
		cdata = CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_dwUnitID);
		stream.Marshal(m_strMessage);
		stream.Marshal(m_bIsBlue);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwUnitID);
		// Passed by ref so the read can put a new string into the field.
		stream.UnMarshal(ref m_strMessage);
		stream.UnMarshal(ref m_bIsBlue);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SystemMsg{");
		stream.Marshal("m_dwUnitID = ");
		stream.Marshal(m_dwUnitID);
		stream.Marshal(", m_strMessage = ");
		// The message text goes into the output unchanged, with no quoting or escaping.
		stream.Marshal(m_strMessage);
		stream.Marshal(", m_bIsBlue = ");
		stream.Marshal(m_bIsBlue);
		stream.Marshal("}");
		return sb;
	}
}
