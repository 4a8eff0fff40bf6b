/*
 * Holds one response mapping uint keys to ClientHeroList values. The map is created once, emptied
 * in place by Clear, and moved through the stream whole by Marshal and UnMarshal.
 */
using System.Collections.Generic;
using OBBENOR;


public class GetChampionHeroListRes : OBBENOR.CData
{
	/// <summary>
	/// SortedDictionary keeps the entries in ascending key order, whatever order they were added
	/// in.
	/// </summary>
	public SortedDictionary<uint, ClientHeroList> m_oHeroList;
	
	public GetChampionHeroListRes()
	{
		m_oHeroList = new SortedDictionary<uint, ClientHeroList>();
	}
	
	public override void Clear()
	{
		m_oHeroList.Clear();
	}
	
	public override CData CreateData()
	{
		return new GetChampionHeroListRes();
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
	
		_os_.Marshal(m_oHeroList);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.UnMarshal(m_oHeroList);
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
	
		_sb_.Marshal("GetChampionHeroListRes{");
		_sb_.Marshal("m_oHeroList = ");
		_sb_.Marshal(m_oHeroList);
		_sb_.Marshal("}");
		return sb;
	}
}
