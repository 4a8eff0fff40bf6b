/*
 * Request carrying one 64-bit account id. It is zero after construction and after Clear, and it is
 * the only value that Marshal and UnMarshal write and read.
 */
using OBBENOR;


public class GetChampionOpponentArg : OBBENOR.CData
{
	public ulong m_qwAccountID;
	
	public GetChampionOpponentArg()
	{
		m_qwAccountID = 0L;
	}
	
	public override void Clear()
	{
		m_qwAccountID = 0L;
	}
	
	public override CData CreateData()
	{
		return new GetChampionOpponentArg();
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
	
		// Written as a ulong. UnMarshal reads the same type back by ref, and the two have to keep
		// matching types for the round trip in Clone to hold.
		_os_.Marshal(m_qwAccountID);
		return os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
	
		_os_.UnMarshal(ref m_qwAccountID);
		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder)sb;
	
		_sb_.Marshal("GetChampionOpponentArg{");
		_sb_.Marshal("m_qwAccountID = ");
		_sb_.Marshal(m_qwAccountID);
		_sb_.Marshal("}");
		return sb;
	}
}
