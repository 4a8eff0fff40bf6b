/*
 * Carries three strings and a uint drop ID, serialised in field order: title, template, sender,
 * drop ID. Clone copies by writing this instance to a new COctetsStream and reading it back into a
 * fresh object from CreateData.
 */
using OBBENOR;

public class EliteMatchMailCfg : CData
{
	public	string		m_strMailTitle;
	public	string		m_strMailTemplate;
	public	string		m_strMailSender;
	public	uint		m_dwDropID;

	public EliteMatchMailCfg()
	{
		// Strings start as empty rather than null, and Clear restores the same values, so after
		// construction or Clear, Marshal and MarshalString receive non-null strings.
		m_strMailTitle = "";
		m_strMailTemplate = "";
		m_strMailSender = "";
		m_dwDropID = (uint)0;
	}

	public override void Clear()
	{
		m_strMailTitle = "";
		m_strMailTemplate = "";
		m_strMailSender = "";
		m_dwDropID = (uint)0;
	}

	public override CData CreateData()
	{
		return new EliteMatchMailCfg();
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
		os.Marshal(m_strMailTitle);
		os.Marshal(m_strMailTemplate);
		os.Marshal(m_strMailSender);
		os.Marshal(m_dwDropID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// All three strings share one type, so reading them in a different order than Marshal
		// wrote them would quietly swap title, template and sender rather than fail.
		os.UnMarshal(ref m_strMailTitle);
		os.UnMarshal(ref m_strMailTemplate);
		os.UnMarshal(ref m_strMailSender);
		os.UnMarshal(ref m_dwDropID);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchMailCfg{");
        sb.Marshal("m_strMailTitle = ");
        sb.Marshal(m_strMailTitle);
        sb.Marshal(", m_strMailTemplate = ");
        sb.Marshal(m_strMailTemplate);
        sb.Marshal(", m_strMailSender = ");
        sb.Marshal(m_strMailSender);
        sb.Marshal(", m_dwDropID = ");
        sb.Marshal(m_dwDropID);
        sb.Marshal("}");
        return sb;
    }

}
