/*
 * Wraps a single ushort division value as a serialisable CData, and Clone, Marshal and UnMarshal
 * all use the same one-field layout.
 */
using OBBENOR;

public class EliteMatchHistoryArg : CData
{
	public	ushort	m_wDivision;

	public EliteMatchHistoryArg()
	{
		m_wDivision = (ushort)0;
	}

	public override void Clear()
	{
		m_wDivision = (ushort)0;
	}

	public override CData CreateData()
	{
		return new EliteMatchHistoryArg();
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
	/// The stream layout is just this ushort, so a new field must be appended at the same position
	/// in both Marshal and UnMarshal.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.Marshal(m_wDivision);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_wDivision);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchHistoryArg{");
        sb.Marshal("m_wDivision = ");
        sb.Marshal(m_wDivision);
        sb.Marshal("}");
        return sb;
    }

}
