/*
 * Carries one 64-bit account ID under protocol type 1117, writing and reading it through a
 * COctetsStream; Clone copies it by a stream round trip.
 */
using OBBENOR;
using System.Security.Cryptography;

public class PtcC2BReq_CancelBattleState : CProtocol
{
	/// <summary>
	/// Passed to the base constructor; each of the four request classes here uses its own value
	/// (1117, 1116, 1100, 1097).
	/// </summary>
	public const uint PROTOCOL_TYPE = 1117;
	public ulong m_qwAccountID;

	public PtcC2BReq_CancelBattleState() : base(PROTOCOL_TYPE)
	{
		m_qwAccountID = (ulong)0;
	}


	public override string GetName()
	{
		return "PtcC2BReq_CancelBattleState";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_qwAccountID = (ulong)0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2BReq_CancelBattleState();
	}
	/// <summary>
	/// The copy takes its type number from its own constructor, so only m_qwAccountID travels
	/// through the stream.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oData = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oData);
		return oData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.Marshal((ulong)m_qwAccountID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}
	/// <summary>
	/// Produces "PtcC2BReq_CancelBattleState{m_qwAccountID = …}".
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oCStringBuilder = (CStringBuilder)sb;
		oCStringBuilder.Marshal("PtcC2BReq_CancelBattleState{");
		oCStringBuilder.Marshal("m_qwAccountID = ");
		oCStringBuilder.Marshal((ulong)m_qwAccountID);
		oCStringBuilder.Marshal("}");
		return sb;
	}

}
