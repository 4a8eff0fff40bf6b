/*
 * Carries the player's YuanBao as an object plus a signed delta. Process passes both to the
 * account as a VALUESTYPE_YUANBAO change and then calls NoticeProcessor.OnYuanBaoChange, in that
 * order.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_YuanBaoChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 179;

	public YuanBao				m_oYuanBao				;
	public int			m_nYuanBaoDelta			;

	public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = (CCore)pNetworkCallBack;

		CAccount oAccount = pCore.GetAccount();
		oAccount.OnAccountValuesChange(EAccountValuesType.VALUESTYPE_YUANBAO,m_oYuanBao,m_nYuanBaoDelta);

		pCore.NoticeProcessor.OnYuanBaoChange();
	}    

	/// <summary>
	/// m_oYuanBao is created once here; Clear resets it in place and UnMarshal fills the existing
	/// object, so the new instance that Clone gets from CreateData already has one to fill.
	/// </summary>
	public PtcG2CNtf_YuanBaoChange() : base(PROTOCOL_TYPE)    {        m_oYuanBao = new YuanBao();        m_nYuanBaoDelta = 0;}

	public override string GetName()	{ return "PtcG2CNtf_YuanBaoChange";}

	public override ushort GetProfileLevel()	{ return 3; }

	public override void Clear()	{       m_oYuanBao.Clear();        m_nYuanBaoDelta = 0;}

	public override CData CreateData()	{ return new PtcG2CNtf_YuanBaoChange(); }

	public override CData Clone()	{
		COctetsStream oOs = new COctetsStream();
		oOs.Marshal(this);
		CData oData = this.CreateData();
		oOs.UnMarshal(oData);
		return oData;
		}

	public override IOctetsStream Marshal(IOctetsStream os)	{

		COctetsStream oOs = (COctetsStream)os;
// The object goes first, then the delta; UnMarshal must follow the same order, or the fields would
// be read from the wrong bytes.
oOs.Marshal(this.m_oYuanBao);oOs.Marshal(this.m_nYuanBaoDelta);		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)	{
		COctetsStream oOs = (COctetsStream)os;

oOs.UnMarshal(this.m_oYuanBao);oOs.UnMarshal(ref this.m_nYuanBaoDelta);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)	{
		CStringBuilder oSb = (CStringBuilder)sb;
		oSb.Marshal("PtcG2CNtf_YuanBaoChange{");
			oSb.Marshal("m_oYuanBao = ");oSb.Marshal(this.m_oYuanBao);oSb.Marshal(", ");
			oSb.Marshal("m_nYuanBaoDelta = ");oSb.Marshal(this.m_nYuanBaoDelta);
		oSb.Marshal("}");
		return sb;
	}
}
