/*
 * Carries the number of a new game as a single uint, serialized alone and reset to 0 by Clear and
 * the constructor. Its type, 1439, goes to the base constructor and is repeated in PROTOCOL_TYPE.
 */
using OBBENOR;

public class PtcG2CNtf_StartNewOneGame : CProtocol
{
	public PtcG2CNtf_StartNewOneGame() : base(1439u)
	{
		this.m_dwCurGameNum = 0u;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_StartNewOneGame";
	}

	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		this.m_dwCurGameNum = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_StartNewOneGame();
	}

	public override CData Clone()
	{
		COctetsStream coctetsStream = new COctetsStream();
		// The copy is made by marshalling into a new stream and unmarshalling into a CreateData
		// instance, so only m_dwCurGameNum carries over.
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).Marshal(this.m_dwCurGameNum);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_dwCurGameNum);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 // Appends PtcG2CNtf_StartNewOneGame{m_dwCurGameNum = , then the count, then a closing
		 // brace.
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_StartNewOneGame{");
		((IStringBuilder)stringBuilder).Marshal("m_dwCurGameNum = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_dwCurGameNum);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 1439u;

	public uint m_dwCurGameNum;
}
