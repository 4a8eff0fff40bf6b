/*
 * Notifies the client of a new value for m_qwExteralVipChargeRmb, a single 64-bit unsigned amount,
 * and writes it into the account summary info on receipt. The amount is the only field on the
 * wire, so Marshal, UnMarshal, Clone and MarshalString each handle just that one ulong.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

public class PtcM2CNtf_ChangeExteralVipChargeRmb : CProtocol
{
	public const uint PROTOCOL_TYPE = 797;
	public ulong m_qwExteralVipChargeRmb;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
    // The stored amount is replaced outright. Nothing is added to the previous value, so the
    // message must carry the full figure.
    pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_qwExteralVipChargeRmb=m_qwExteralVipChargeRmb;
	}

	public PtcM2CNtf_ChangeExteralVipChargeRmb() : base(PROTOCOL_TYPE)
	{
		m_qwExteralVipChargeRmb = 0;
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_ChangeExteralVipChargeRmb";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_qwExteralVipChargeRmb = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_ChangeExteralVipChargeRmb();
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

		cos.Marshal(m_qwExteralVipChargeRmb);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		// The value is read by ref straight into the field, and both sides must use the same ulong
		// width.
		cos.UnMarshal(ref m_qwExteralVipChargeRmb);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_ChangeExteralVipChargeRmb{");
		sb.Marshal("m_qwExteralVipChargeRmb = "); sb.Marshal(m_qwExteralVipChargeRmb); 
		sb.Marshal("}");
		return sb;
	}

}
