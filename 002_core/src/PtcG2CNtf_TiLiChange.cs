/*
 * Carries the player's current TiLi as an object plus a signed delta and passes both to the
 * account as a VALUESTYPE_TILI change. Nothing happens when there is no account.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_TiLiChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 225;

	public TiLi				m_oCurTiLi				;
	public int			m_nTiLiDelta			;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;

		CAccount oAccount = pCore.GetAccount();
		if(null != oAccount)
		{
			oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_TILI,m_oCurTiLi,m_nTiLiDelta);
		}
	}    

	/// <summary>
	/// The TiLi instance is created here and reused: Clear resets it in place, and UnMarshal fills
	/// it through the non-ref overload, which cannot replace the object, so the field must stay
	/// non-null.
	/// </summary>
	public PtcG2CNtf_TiLiChange() : base(PROTOCOL_TYPE)    {        m_oCurTiLi = new TiLi();        m_nTiLiDelta = 0;}

	public override string GetName()	{ return "PtcG2CNtf_TiLiChange";}

	public override ushort GetProfileLevel()	{ return 0; }

	public override void Clear()	{       m_oCurTiLi.Clear();        m_nTiLiDelta = 0;}

	public override CData CreateData()	{ return new PtcG2CNtf_TiLiChange(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
// The TiLi object is written through its own marshalling before the delta, and UnMarshal reads
// them in the same order.
oOs.Marshal(this.m_oCurTiLi);oOs.Marshal(this.m_nTiLiDelta);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

oOs.UnMarshal(this.m_oCurTiLi);oOs.UnMarshal(ref this.m_nTiLiDelta);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CNtf_TiLiChange{");
			oSb.Marshal("m_oCurTiLi = ");oSb.Marshal(this.m_oCurTiLi);oSb.Marshal(", ");
			oSb.Marshal("m_nTiLiDelta = ");oSb.Marshal(this.m_nTiLiDelta);
		oSb.Marshal("}");
		return sb;
	}
}
