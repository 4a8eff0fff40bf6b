/*
 * Empty server acknowledgement: Process casts the callback to CCore and tells the account's
 * ArenaMgr to cancel the bonus display. Marshal and UnMarshal write and read nothing, so the
 * message carries no data.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_CancelShowBonus : CProtocol
{
	public const uint PROTOCOL_TYPE = 468;

    public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore pCore = (CCore)pNetworkCallBack;

		CAccount oAccount = pCore.GetAccount();
		oAccount.ArenaMgr.CancelShowBonus();
	}    

	public PtcG2CAck_CancelShowBonus() : base(PROTOCOL_TYPE)    {    }

	public override string GetName()	{ return "PtcG2CAck_CancelShowBonus";}

	public override ushort GetProfileLevel()	{ return 0; }

	public override void Clear()	{    }

	public override bool IsCanCache()	{ return true; }

	public override CData CreateData()	{ return new PtcG2CAck_CancelShowBonus(); }

	/// <summary>
	/// Round-trips through a COctetsStream into a new instance from CreateData; with no fields, the
	/// copy is simply a fresh instance.
	/// </summary>
	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CAck_CancelShowBonus{");
		oSb.Marshal("}");
		return sb;
	}
}
