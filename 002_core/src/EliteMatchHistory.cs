/*
 * Carries a uint time value and two ushort values, written and read in that order. Clone copies by
 * marshalling into a fresh stream and unmarshalling into a new instance from CreateData.
 */
using OBBENOR;

public class EliteMatchHistory : CData
{
	public	uint	m_dwDateTime;
	public	ushort	m_wFirst;
	public	ushort	m_wSecond;

	public EliteMatchHistory()
	{
		m_dwDateTime = (uint)0;
		m_wFirst = (ushort)0;
		m_wSecond = (ushort)0;
	}

	public override void Clear()
	{
		m_dwDateTime = (uint)0;
		m_wFirst = (ushort)0;
		m_wSecond = (ushort)0;
	}

	public override CData CreateData()
	{
		return new EliteMatchHistory();
	}

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

	/// <summary>
	/// The stream holds the values one after another with no names to match them back, so this
	/// order must stay identical to UnMarshal.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.Marshal(m_dwDateTime);
		os.Marshal(m_wFirst);
		os.Marshal(m_wSecond);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_dwDateTime);
		os.UnMarshal(ref m_wFirst);
		os.UnMarshal(ref m_wSecond);
		return os;
	}

    /// <summary>
    /// Text form is the class name followed by braces that list each field as name = value, in the
    /// same order as the stream layout.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchHistory{");
        sb.Marshal("m_dwDateTime = ");
        sb.Marshal(m_dwDateTime);
        sb.Marshal(", m_wFirst = ");
        sb.Marshal(m_wFirst);
        sb.Marshal(", m_wSecond = ");
        sb.Marshal(m_wSecond);
        sb.Marshal("}");
        return sb;
    }

}
