/*
 * Carries the server's result code for buying arena fight times and passes it on as a
 * BuyArenaFightTimesMessage posted on the singleton core's MessageDispatcher. Process ignores the
 * callback and link ID it receives.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_PurchaseArenaFightTimes : CProtocol
{	
	public const uint PROTOCOL_TYPE = 304;

	public ECliRetCode			m_eErrCode				;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
        BuyArenaFightTimesMessage msg = new BuyArenaFightTimesMessage(m_eErrCode);
        CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(msg);
	}    

	/// <summary>
	/// The constructor and Clear both reset the code to ECRC_SUCCESS, so an instance that was never
	/// filled from a stream reports success.
	/// </summary>
	public PtcG2CAck_PurchaseArenaFightTimes() : base(PROTOCOL_TYPE)    {        m_eErrCode = ECliRetCode.ECRC_SUCCESS;}

	public override string GetName()	{ return "PtcG2CAck_PurchaseArenaFightTimes";}

	public override ushort GetProfileLevel()	{ return 0; }

	public override void Clear()	{       m_eErrCode = ECliRetCode.ECRC_SUCCESS;}

	public override bool IsCanCache()	{ return true; }

	public override CData CreateData()	{ return new PtcG2CAck_PurchaseArenaFightTimes(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
// The single field is written here and read in UnMarshal at the same position; any added field
// must go in the same place in both methods.
oOs.Marshal(this.m_eErrCode);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

oOs.UnMarshal(ref this.m_eErrCode);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CAck_PurchaseArenaFightTimes{");
			oSb.Marshal("m_eErrCode = ");oSb.Marshal(m_eErrCode.ToString());
		oSb.Marshal("}");
		return sb;
	}
}
