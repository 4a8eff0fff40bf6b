/*
 * Represents one reward entry: a ushort level, a title string and one uint drop value, written and
 * read in that order through COctetsStream. Clone copies it by marshaling into a new stream and
 * unmarshaling into a fresh instance, and MarshalString prints the three fields by name.
 */
using OBBENOR;




public class MongoliaRewardsConfig : CData
{
	public ushort m_wlevel;
	public string m_strallTitles;
	/// <summary>
	/// Despite the plural name, this is a single uint, not a list, and it is marshaled as one
	/// value.
	/// </summary>
	public uint m_dwallDropIDs;

	public
	MongoliaRewardsConfig()
	{
		m_wlevel = 0;
		m_strallTitles = "";
		m_dwallDropIDs = 0;
	}

	public override void
	Clear()
	{
		m_wlevel = 0;
		m_strallTitles = "";
		m_dwallDropIDs = 0;
	}

	public override CData
	CreateData()
	{
		return (CData) new MongoliaRewardsConfig();
	}

	public override CData
	Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream
	Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		// Keep this order matched with UnMarshal, because a swap would make every later field read
		// the wrong bytes.
		_os_.Marshal(this.m_wlevel);
		_os_.Marshal(this.m_strallTitles);
		_os_.Marshal(this.m_dwallDropIDs);
		return os;
	}

	public override IOctetsStream
	UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref this.m_wlevel);
		_os_.UnMarshal(ref this.m_strallTitles);
		_os_.UnMarshal(ref this.m_dwallDropIDs);
		return os;
	}

	public override IStringBuilder
	MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sbl_ = (CStringBuilder) sb;
		_sbl_.Marshal("MongoliaRewardsConfig" + "{");
		_sbl_.Marshal("m_wlevel" + " = ");
		_sbl_.Marshal(this.m_wlevel);
		_sbl_.Marshal(", " + "m_strallTitles" + " = ");
		_sbl_.Marshal(this.m_strallTitles);
		_sbl_.Marshal(", " + "m_dwallDropIDs" + " = ");
		_sbl_.Marshal(this.m_dwallDropIDs);
		_sbl_.Marshal("}");
		return sb;
	}
}
