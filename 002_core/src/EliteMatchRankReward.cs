/*
 * Holds a match type, three mail strings and a sorted uint-to-uint reward map, serialised in that
 * order, with the enum and the map going through COctetsStream overloads. Clone fills a new
 * CreateData instance by writing this object to a fresh stream and reading it back.
 */
using OBBENOR;
using System.Collections.Generic;

public class EliteMatchRankReward : CData
{
	public	EEliteMatchType		m_eMatchType;
	public	string		m_strMailTitle;
	public	string		m_strMailTemplate;
	public	string		m_strMailSender;
	public	SortedDictionary<uint, uint>		m_oRewards;

	public EliteMatchRankReward()
	{
		m_eMatchType = EEliteMatchType.Group1;
		m_strMailTitle = "";
		m_strMailTemplate = "";
		m_strMailSender = "";
		// SortedDictionary keeps its keys in ascending order, so wherever the map is walked its
		// entries come from the lowest key to the highest.
		m_oRewards = new SortedDictionary<uint, uint>();
	}

	public override void Clear()
	{
		m_eMatchType = EEliteMatchType.Group1;
		m_strMailTitle = "";
		m_strMailTemplate = "";
		m_strMailSender = "";
		// Empties the existing map and resets the match type to Group1, matching the constructor's
		// defaults.
		m_oRewards.Clear();
	}

	public override CData CreateData()
	{
		return new EliteMatchRankReward();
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
		oct.Marshal(m_eMatchType);
		os.Marshal(m_strMailTitle);
		os.Marshal(m_strMailTemplate);
		os.Marshal(m_strMailSender);
		oct.Marshal(m_oRewards);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The enum and map are read through the COctetsStream cast, so UnMarshal needs that
		// concrete stream type and throws InvalidCastException for any other.
		oct.UnMarshal(ref m_eMatchType);
		os.UnMarshal(ref m_strMailTitle);
		os.UnMarshal(ref m_strMailTemplate);
		os.UnMarshal(ref m_strMailSender);
		oct.UnMarshal(m_oRewards);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchRankReward{");
        sb.Marshal("m_eMatchType = ");
        sb.Marshal(m_eMatchType.ToString());
        sb.Marshal(", m_strMailTitle = ");
        sb.Marshal(m_strMailTitle);
        sb.Marshal(", m_strMailTemplate = ");
        sb.Marshal(m_strMailTemplate);
        sb.Marshal(", m_strMailSender = ");
        sb.Marshal(m_strMailSender);
        sb.Marshal(", m_oRewards = ");
        os.Marshal(m_oRewards);
        sb.Marshal("}");
        return sb;
    }

}
