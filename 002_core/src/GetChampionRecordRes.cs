/*
 * Carries a list of PlayerMatchRecord entries as one message. The list is created once in the
 * constructor and emptied by Clear rather than replaced. It is written or read in a single call
 * each way, and Clone copies it through a new stream.
 */
using System.Collections.Generic;
using OBBENOR;
public class GetChampionRecordRes : CData
{
	public List<PlayerMatchRecord> m_oChampionRecord;
	public GetChampionRecordRes()
	{
		m_oChampionRecord = new List<PlayerMatchRecord>();
	}
	public override void Clear()
	{
		m_oChampionRecord.Clear();
	}
	public override CData CreateData()
	{
		return new GetChampionRecordRes();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		((IOctetsStream)os).Marshal(this);
		((IOctetsStream)os).UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// Calls the COctetsStream overload directly rather than going through the IOctetsStream
		// interface, to write the whole list in one call.
		oct.Marshal(m_oChampionRecord);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The list goes without ref, so the read fills the existing list object; the constructor
		// must already have created it.
		oct.UnMarshal(m_oChampionRecord);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		((IStringBuilder)str).Marshal("GetChampionRecordRes{");
		((IStringBuilder)str).Marshal("m_oChampionRecord = ");
		// Uses the CStringBuilder overload to render the whole list between the label and the
		// closing brace.
		str.Marshal( m_oChampionRecord );
		((IStringBuilder)str).Marshal("}");
		return sb;
	}
}
