/*
 * Stands for a request with no fields: Clear has nothing to reset, Marshal and UnMarshal move no
 * bytes, and MarshalString prints just the name and empty braces.
 */
using OBBENOR;


public class GetChampionHeroListArg : OBBENOR.CData
{
	
	public GetChampionHeroListArg()
	{
	}
	
	public override void Clear()
	{
	}
	
	public override CData CreateData()
	{
		return new GetChampionHeroListArg();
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
	
		return os;
	}
	
	/// <summary>
	/// Reads nothing and makes no call on the stream, so the stream is returned exactly as it came
	/// in.
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
	
		_sb_.Marshal("GetChampionHeroListArg{");
		_sb_.Marshal("}");
		return sb;
	}
}
