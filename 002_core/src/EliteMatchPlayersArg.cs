/*
 * Carries a ushort division ID, an EEliteMatchType and a byte index, serialised in that order,
 * with the enum handled by COctetsStream overloads. Clone writes this object to a fresh stream and
 * reads it back into a CreateData instance.
 */
using OBBENOR;

public class EliteMatchPlayersArg : CData
{
	public	ushort		m_wDivisionID;
	public	EEliteMatchType	m_eMatchType;
	public	byte		m_btGameIndex;

	public EliteMatchPlayersArg()
	{
		m_wDivisionID = (ushort)0;
		// Group1 is the default match type both here and in Clear, so a new or cleared argument
		// carries Group1 rather than an unset value.
		m_eMatchType = EEliteMatchType.Group1;
		m_btGameIndex = 0;
	}

	public override void Clear()
	{
		m_wDivisionID = (ushort)0;
		m_eMatchType = EEliteMatchType.Group1;
		m_btGameIndex = 0;
	}

	public override CData CreateData()
	{
		return new EliteMatchPlayersArg();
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
		os.Marshal(m_wDivisionID);
		oct.Marshal(m_eMatchType);
		os.Marshal(m_btGameIndex);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		os.UnMarshal(ref m_wDivisionID);
		// The enum is read through the COctetsStream cast, so UnMarshal needs that concrete stream
		// type and throws InvalidCastException for any other.
		oct.UnMarshal(ref m_eMatchType);
		os.UnMarshal(ref m_btGameIndex);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchPlayersArg{");
        sb.Marshal("m_wDivisionID = ");
        sb.Marshal(m_wDivisionID);
        sb.Marshal(", m_eMatchType = ");
        // The enum goes through ToString so the text shows its member name, while the byte index
        // is cast to int to use the integer overload.
        sb.Marshal(m_eMatchType.ToString());
        sb.Marshal(", m_btGameIndex = ");
        sb.Marshal((int)m_btGameIndex);
        sb.Marshal("}");
        return sb;
    }

}
