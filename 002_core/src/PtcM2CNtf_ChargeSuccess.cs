/*
 * Reports a completed charge to the client. Six fields are serialized, but Process applies only
 * the charge total in fen, refreshes two notices, and for the two level-goods charge types posts a
 * bought message carrying the sub ID. Other charge types, including the default ECT_YUANBAO, stop
 * after the notice updates. Marshal, UnMarshal and MarshalString visit the fields in the same
 * order, which Clone depends on.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

public class PtcM2CNtf_ChargeSuccess : CProtocol
{
	public const uint PROTOCOL_TYPE = 551;
	public ERMBChargeType m_eRMBChargeType;
	public uint m_dwSubID;
	public ulong m_qwChargeFen;
	public uint m_dwFen;
	public ulong m_qwAddYuanBao;
	public ulong m_qwAddRedPacket;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
	// Only m_qwChargeFen is copied into the account; m_dwFen, m_qwAddYuanBao and m_qwAddRedPacket
	// are transported but not applied here. The total is written before both notice updates run.
	pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen=m_qwChargeFen;
      pCore.NoticeProcessor.UpdateFirstRechargeNotice();
      pCore.NoticeProcessor.UpdateZhuanPanNotice();
	if(m_eRMBChargeType==ERMBChargeType.ECT_LEVEL_GOODS)
	{
	// The sub ID is narrowed to ushort, so values above 65535 wrap: 70000 becomes 70000 - 65536 =
	// 4464.
	core.ativity.LevelGoodsBoughtMessage message =new core.ativity.LevelGoodsBoughtMessage((ushort)m_dwSubID);
	    pCore.MessageDispatcher.PostMessage(message);
	}
	else if(m_eRMBChargeType==ERMBChargeType.ECT_SHEN_LEVEL_GOODS)
	{
	// The same narrowing applies here as in the branch above. The branches are exclusive, so at
	// most one message is posted per charge.
	core.ativity.ShenLevelGoodsBoughtMessage message =new core.ativity.ShenLevelGoodsBoughtMessage((ushort)m_dwSubID);
	    pCore.MessageDispatcher.PostMessage(message);
	}
	}

	public PtcM2CNtf_ChargeSuccess() : base(PROTOCOL_TYPE)
	{
		m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
		m_dwSubID = 0;
		m_qwChargeFen = 0;
		m_dwFen = 0;
		m_qwAddYuanBao = 0;
		m_qwAddRedPacket = 0;
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_ChargeSuccess";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_eRMBChargeType = ERMBChargeType.ECT_YUANBAO;
		m_dwSubID = 0;
		m_qwChargeFen = 0;
		m_dwFen = 0;
		m_qwAddYuanBao = 0;
		m_qwAddRedPacket = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_ChargeSuccess();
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

		// The enum is the first field on the wire, followed by the uint and ulong fields in
		// declaration order.
		cos.Marshal(m_eRMBChargeType);
		cos.Marshal(m_dwSubID);
		cos.Marshal(m_qwChargeFen);
		cos.Marshal(m_dwFen);
		cos.Marshal(m_qwAddYuanBao);
		cos.Marshal(m_qwAddRedPacket);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		cos.UnMarshal(ref m_eRMBChargeType);
		cos.UnMarshal(ref m_dwSubID);
		cos.UnMarshal(ref m_qwChargeFen);
		cos.UnMarshal(ref m_dwFen);
		cos.UnMarshal(ref m_qwAddYuanBao);
		cos.UnMarshal(ref m_qwAddRedPacket);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_ChargeSuccess{");
		sb.Marshal("m_eRMBChargeType = "); sb.Marshal(m_eRMBChargeType.ToString()); 
		sb.Marshal(", m_dwSubID = "); sb.Marshal(m_dwSubID); 
		sb.Marshal(", m_qwChargeFen = "); sb.Marshal(m_qwChargeFen); 
		sb.Marshal(", m_dwFen = "); sb.Marshal(m_dwFen); 
		sb.Marshal(", m_qwAddYuanBao = "); sb.Marshal(m_qwAddYuanBao); 
		sb.Marshal(", m_qwAddRedPacket = "); sb.Marshal(m_qwAddRedPacket); 
		sb.Marshal("}");
		return sb;
	}

}
