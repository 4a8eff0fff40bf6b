/*
 * Holds one response with a list of ChampionCandidate entries, created once, emptied in place by
 * Clear, and moved through the stream whole by Marshal and UnMarshal.
 */
using System.Collections.Generic;
using OBBENOR;


public class GetChampionCandidateRes : OBBENOR.CData
{
	public List<ChampionCandidate> m_oCandidates;
	
	public GetChampionCandidateRes()
	{
		m_oCandidates = new List<ChampionCandidate>();
	}
	
	public override void Clear()
	{
		m_oCandidates.Clear();
	}
	
	public override CData CreateData()
	{
		return new GetChampionCandidateRes();
	}
	
	/// <summary>
	/// Copies through a new stream into an instance from CreateData, so the copy holds its own list
	/// rather than sharing this one.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _clone_;
	
		_os_.Marshal((CData)this);
		_clone_ = CreateData();
		_os_.UnMarshal(_clone_);
		return _clone_;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.Marshal(m_oCandidates);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.UnMarshal(m_oCandidates);
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
	
		_sb_.Marshal("GetChampionCandidateRes{");
		_sb_.Marshal("m_oCandidates = ");
		_sb_.Marshal(m_oCandidates);
		_sb_.Marshal("}");
		return sb;
	}
}
