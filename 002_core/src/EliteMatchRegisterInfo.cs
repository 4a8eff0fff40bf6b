/*
 * Holds one account's ID, name, uint score and two uint image IDs, written and read in that
 * declaration order. Clone fills a new CreateData instance by marshalling this object into a fresh
 * COctetsStream and unmarshalling it back.
 */
using OBBENOR;

public class EliteMatchRegisterInfo : CData
{
	public	ulong		m_qwAccountID;
	public	string		m_strAccountName;
	public	uint		m_dwScore;
	public	uint		m_dwHeadImageID;
	public	uint		m_dwHeadFrameID;

	public EliteMatchRegisterInfo()
	{
		m_qwAccountID = (ulong)0;
		// The name defaults to an empty string here and in Clear, so a new or cleared instance
		// hands a non-null string to Marshal.
		m_strAccountName = "";
		m_dwScore = (uint)0;
		m_dwHeadImageID = (uint)0;
		m_dwHeadFrameID = (uint)0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_strAccountName = "";
		m_dwScore = (uint)0;
		m_dwHeadImageID = (uint)0;
		m_dwHeadFrameID = (uint)0;
	}

	public override CData CreateData()
	{
		return new EliteMatchRegisterInfo();
	}

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.Marshal(m_qwAccountID);
		os.Marshal(m_strAccountName);
		// Score and both image IDs are uint, so a reordering among these three would still read
		// without error yet put each value in the wrong field, and UnMarshal must mirror this
		// order.
		os.Marshal(m_dwScore);
		os.Marshal(m_dwHeadImageID);
		os.Marshal(m_dwHeadFrameID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_qwAccountID);
		os.UnMarshal(ref m_strAccountName);
		os.UnMarshal(ref m_dwScore);
		os.UnMarshal(ref m_dwHeadImageID);
		os.UnMarshal(ref m_dwHeadFrameID);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        // Text output lists the fields in the same order as the stream, each as name = value
        // between braces after the class name.
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchRegisterInfo{");
        sb.Marshal("m_qwAccountID = ");
        sb.Marshal(m_qwAccountID);
        sb.Marshal(", m_strAccountName = ");
        sb.Marshal(m_strAccountName);
        sb.Marshal(", m_dwScore = ");
        sb.Marshal(m_dwScore);
        sb.Marshal(", m_dwHeadImageID = ");
        sb.Marshal(m_dwHeadImageID);
        sb.Marshal(", m_dwHeadFrameID = ");
        sb.Marshal(m_dwHeadFrameID);
        sb.Marshal("}");
        return sb;
    }

}
