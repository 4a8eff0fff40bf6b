/*
 * Holds one account's ID, name, a ushort title ID, respect, hero ID, fashion ID and level, written
 * and read in that declaration order. Clone fills a new CreateData instance by marshalling this
 * object into a fresh COctetsStream and unmarshalling it back.
 */
using OBBENOR;

public class EliteMatchQualifierInfo : CData
{
	public	ulong		m_qwAccountID;
	public	string		m_strAccountName;
	public	ushort		m_wTitleID;
	public	uint		m_dwRespect;
	public	uint		m_dwHeroID;
	public	uint		m_dwFashionID;
	public	ushort		m_wLevel;

	public EliteMatchQualifierInfo()
	{
		m_qwAccountID = (ulong)0;
		// The constructor and Clear set the same defaults, zeros and an empty name, so a cleared
		// instance serialises exactly like a new one.
		m_strAccountName = "";
		m_wTitleID = (ushort)0;
		m_dwRespect = (uint)0;
		m_dwHeroID = (uint)0;
		m_dwFashionID = (uint)0;
		m_wLevel = (ushort)0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_strAccountName = "";
		m_wTitleID = (ushort)0;
		m_dwRespect = (uint)0;
		m_dwHeroID = (uint)0;
		m_dwFashionID = (uint)0;
		m_wLevel = (ushort)0;
	}

	public override CData CreateData()
	{
		return new EliteMatchQualifierInfo();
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
		os.Marshal(m_wTitleID);
		// Respect, hero ID and fashion ID are all uint, so the stream cannot catch a reordering
		// among them, and this sequence must stay identical in UnMarshal.
		os.Marshal(m_dwRespect);
		os.Marshal(m_dwHeroID);
		os.Marshal(m_dwFashionID);
		// Level is a ushort written last, after the three uints, and must also be read last.
		os.Marshal(m_wLevel);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_qwAccountID);
		os.UnMarshal(ref m_strAccountName);
		os.UnMarshal(ref m_wTitleID);
		os.UnMarshal(ref m_dwRespect);
		os.UnMarshal(ref m_dwHeroID);
		os.UnMarshal(ref m_dwFashionID);
		os.UnMarshal(ref m_wLevel);
		return os;
	}

    /// <summary>
    /// Text output lists the fields in stream order, and the ushort and uint values are passed
    /// directly with no cast.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchQualifierInfo{");
        sb.Marshal("m_qwAccountID = ");
        sb.Marshal(m_qwAccountID);
        sb.Marshal(", m_strAccountName = ");
        sb.Marshal(m_strAccountName);
        sb.Marshal(", m_wTitleID = ");
        sb.Marshal(m_wTitleID);
        sb.Marshal(", m_dwRespect = ");
        sb.Marshal(m_dwRespect);
        sb.Marshal(", m_dwHeroID = ");
        sb.Marshal(m_dwHeroID);
        sb.Marshal(", m_dwFashionID = ");
        sb.Marshal(m_dwFashionID);
        sb.Marshal(", m_wLevel = ");
        sb.Marshal(m_wLevel);
        sb.Marshal("}");
        return sb;
    }

}
