/*
 * Tells the client to empty the set of bought levels in the account's level-goods data. The
 * message has no fields, so Marshal and UnMarshal touch no bytes, and receiving the protocol type
 * alone triggers the action.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

public class PtcM2CNtf_ClearLevelGoods : CProtocol
{
	public const uint PROTOCOL_TYPE = 1224;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;

// The clear is unconditional, so a second identical message leaves the already empty collection
// unchanged.
pCore.Account.AccountInfo.m_oAccountSummary.m_oLevelGoods.m_oBoughtLevels.Clear();
	}

	public PtcM2CNtf_ClearLevelGoods() : base(PROTOCOL_TYPE)
	{
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_ClearLevelGoods";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	/// <summary>
	/// There is nothing to reset, since the class holds no instance state.
	/// </summary>
	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_ClearLevelGoods();
	}

	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData pClone = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(pClone);
		return pClone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_ClearLevelGoods{");
		sb.Marshal("}");
		return sb;
	}

}
