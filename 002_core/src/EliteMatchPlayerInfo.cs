/*
 * Holds one player's account ID, name, level, two uint image IDs and a uint grade, and serialises
 * them in that declaration order. Clone fills a new CreateData instance by marshalling into a new
 * COctetsStream and unmarshalling from it.
 */
using OBBENOR;

public class EliteMatchPlayerInfo : CData
{
	public	ulong		m_qwAccountID;
	public	string		m_strName;
	public	ushort		m_wLevel;
	public	uint		m_dwHeadImageID;
	public	uint		m_dwHeadFrameID;
	public	uint		m_dwFightingGrade;

	public EliteMatchPlayerInfo()
	{
		m_qwAccountID = (ulong)0;
		// The name starts and resets as an empty string, so a default instance serialises with a
		// string value rather than null.
		m_strName = "";
		m_wLevel = (ushort)0;
		m_dwHeadImageID = (uint)0;
		m_dwHeadFrameID = (uint)0;
		m_dwFightingGrade = (uint)0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
		m_strName = "";
		m_wLevel = (ushort)0;
		m_dwHeadImageID = (uint)0;
		m_dwHeadFrameID = (uint)0;
		m_dwFightingGrade = (uint)0;
	}

	public override CData CreateData()
	{
		return new EliteMatchPlayerInfo();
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
		os.Marshal(m_strName);
		os.Marshal(m_wLevel);
		// m_dwHeadImageID and m_dwHeadFrameID have the same uint type, so swapping their order
		// here or in UnMarshal would still read without error but put each value in the other
		// field.
		os.Marshal(m_dwHeadImageID);
		os.Marshal(m_dwHeadFrameID);
		os.Marshal(m_dwFightingGrade);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_qwAccountID);
		os.UnMarshal(ref m_strName);
		os.UnMarshal(ref m_wLevel);
		os.UnMarshal(ref m_dwHeadImageID);
		os.UnMarshal(ref m_dwHeadFrameID);
		os.UnMarshal(ref m_dwFightingGrade);
		return os;
	}

    /// <summary>
    /// Text output follows the stream field order, each field as name = value between braces after
    /// the class name.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchPlayerInfo{");
        sb.Marshal("m_qwAccountID = ");
        sb.Marshal(m_qwAccountID);
        sb.Marshal(", m_strName = ");
        sb.Marshal(m_strName);
        sb.Marshal(", m_wLevel = ");
        sb.Marshal(m_wLevel);
        sb.Marshal(", m_dwHeadImageID = ");
        sb.Marshal(m_dwHeadImageID);
        sb.Marshal(", m_dwHeadFrameID = ");
        sb.Marshal(m_dwHeadFrameID);
        sb.Marshal(", m_dwFightingGrade = ");
        sb.Marshal(m_dwFightingGrade);
        sb.Marshal("}");
        return sb;
    }

}
