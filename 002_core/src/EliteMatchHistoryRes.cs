/*
 * Wraps a list of EliteMatchHistory records, and Marshal and UnMarshal hand the whole list to
 * COctetsStream. Clone writes this object to a new stream and reads it back into an instance from
 * CreateData.
 */
using OBBENOR;
using System.Collections.Generic;

public class EliteMatchHistoryRes : CData
{
	public	List<EliteMatchHistory>		m_oHistory;

	public EliteMatchHistoryRes()
	{
		m_oHistory = new List<EliteMatchHistory>();
	}

	public override void Clear()
	{
		m_oHistory.Clear();
	}

	public override CData CreateData()
	{
		return new EliteMatchHistoryRes();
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
		// The cast to COctetsStream is needed because the list overload is called on it, and any
		// other IOctetsStream implementation makes the cast throw InvalidCastException.
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_oHistory);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(m_oHistory);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchHistoryRes{");
        sb.Marshal("m_oHistory = ");
        os.Marshal(m_oHistory);
        sb.Marshal("}");
        return sb;
    }

}
