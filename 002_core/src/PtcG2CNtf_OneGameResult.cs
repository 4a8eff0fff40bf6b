/*
 * Carries the number of the current game and a win flag. The two values are written as a uint
 * followed by a bool and read back in the same order. Clear and the constructor both set them to 0
 * and false.
 */
using OBBENOR;

public class PtcG2CNtf_OneGameResult : CProtocol
{
	public PtcG2CNtf_OneGameResult() : base(1437u)
	{
		this.m_dwCurGameNum = 0u;
		this.m_bWin = false;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_OneGameResult";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		this.m_dwCurGameNum = 0u;
		this.m_bWin = false;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_OneGameResult();
	}

	public override CData Clone()
	{
		COctetsStream coctetsStream = new COctetsStream();
		// CreateData gives a blank instance that UnMarshal then fills, so the copy's fields are
		// the ones Marshal wrote.
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The order is m_dwCurGameNum then m_bWin; reordering only one side would make UnMarshal
		// read the bool's bytes into the count.
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_dwCurGameNum);
		((IOctetsStream)coctetsStream).Marshal(this.m_bWin);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_dwCurGameNum);
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_bWin);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 // Each field name comes before its value, with a comma between fields, inside
		 // PtcG2CNtf_OneGameResult{ and }.
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_OneGameResult{");
		((IStringBuilder)stringBuilder).Marshal("m_dwCurGameNum = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_dwCurGameNum);
		((IStringBuilder)stringBuilder).Marshal(", m_bWin = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_bWin);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 1437u;

	public uint m_dwCurGameNum;

	public bool m_bWin;
}
