/*
 * Keeps a time value, an account name string and a nested BattleDropInfo, and serializes them in
 * that order. Clone copies the record by writing it to a COctetsStream and reading it back into a
 * new instance.
 */
using OBBENOR;

public class LotteryHistory : CData
{
	public LotteryHistory()
	{
		m_dwTime = 0;
		m_strAccountName = "";
		// The drop info object is created once here and then reused. Clear and UnMarshal both work
		// on this instance in place, so the field must not be null when either one runs.
		m_oDropInfo = new BattleDropInfo();
	}

	public override void Clear()
	{
		m_dwTime = 0;
		m_strAccountName = "";
		m_oDropInfo.Clear();
	}

	public override CData CreateData()
	{ 
		LotteryHistory data = new LotteryHistory();
		return data; 
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream ocs = (COctetsStream)os;
		ocs.Marshal(m_dwTime);
		ocs.Marshal(m_strAccountName);
		ocs.Marshal(m_oDropInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream ocs = (COctetsStream)os;
		ocs.UnMarshal(ref m_dwTime);
		ocs.UnMarshal(ref m_strAccountName);
		// Unlike the two lines above, this call takes no ref, because it receives the existing
		// object instead of replacing the field.
		ocs.UnMarshal(m_oDropInfo);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder)sb;
		csb.Marshal("LotteryHistory{");
		csb.Marshal("m_dwTime = ");
		csb.Marshal(m_dwTime);
		csb.Marshal(", m_strAccountName = ");
		csb.Marshal(m_strAccountName);
		csb.Marshal(", m_oDropInfo = ");
		csb.Marshal(m_oDropInfo);
		csb.Marshal("}");
		return sb;
	}
	public uint m_dwTime;
	public string m_strAccountName;
	public BattleDropInfo m_oDropInfo;
};
