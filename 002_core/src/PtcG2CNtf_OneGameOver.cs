/*
 * Declares a notification without fields, tagged with protocol type 1442, which is passed to the
 * base constructor and repeated in PROTOCOL_TYPE. Marshal and UnMarshal write and read nothing,
 * and Clear has no state to reset.
 */
using OBBENOR;

public class PtcG2CNtf_OneGameOver : CProtocol
{
	public PtcG2CNtf_OneGameOver() : base(1442u)
	{
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_OneGameOver";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_OneGameOver();
	}

	public override CData Clone()
	{
		// This is a round trip through a stream that receives no bytes, so the copy matches a new
		// instance from CreateData.
		COctetsStream coctetsStream = new COctetsStream();
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 // The output is always the fixed text PtcG2CNtf_OneGameOver{}.
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_OneGameOver{");
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 1442u;
}
