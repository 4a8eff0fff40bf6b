/*
 * Holds one response mapping each uint key to its own list of PlayerEliminationRank entries, so
 * the data nests a list inside each map value. Marshal and UnMarshal move the whole nested map in
 * a single call.
 */
using System.Collections.Generic;
using OBBENOR;


public class GetChampionHistoryRes : OBBENOR.CData
{
	public SortedDictionary<uint, List<PlayerEliminationRank>> m_oEliminationHistory;
	
	public GetChampionHistoryRes()
	{
		m_oEliminationHistory = new SortedDictionary<uint, List<PlayerEliminationRank>>();
	}
	
	public override void Clear()
	{
		// Empties the outer map in place; the inner lists are dropped along with their entries
		// rather than cleared one by one.
		m_oEliminationHistory.Clear();
	}
	
	public override CData CreateData()
	{
		return new GetChampionHistoryRes();
	}
	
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
	
		_os_.Marshal(m_oEliminationHistory);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.UnMarshal(m_oEliminationHistory);
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
	
		_sb_.Marshal("GetChampionHistoryRes{");
		_sb_.Marshal("m_oEliminationHistory = ");
		_sb_.Marshal(m_oEliminationHistory);
		_sb_.Marshal("}");
		return sb;
	}
}
