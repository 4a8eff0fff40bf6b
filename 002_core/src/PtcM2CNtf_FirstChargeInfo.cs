/*
 * Synchronizes the first-charge record set and the first-charge reward time into the account's
 * charge info. The set is a sorted set of uint, created once in the constructor, filled in place
 * by UnMarshal and emptied in place by Clear. Process then hands that same set object to the
 * account. Unlike most messages beside it, this class does not override IsCanCache, so the base
 * class answer applies.
 */
using System.Collections.Generic;


using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

public class PtcM2CNtf_FirstChargeInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 1164;
	public OBBENOR.SortedSet<uint> m_oSetFirstChargeRecord;
	public uint m_dwFristChargeRewardTime;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
		// This is a reference assignment: the account's record and this message's
		// m_oSetFirstChargeRecord become the same set object.
		pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_oSetFirstChargeRecord=m_oSetFirstChargeRecord;
		pCore.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_dwFristChargeRewardTime=m_dwFristChargeRewardTime;
	}

	public PtcM2CNtf_FirstChargeInfo() : base(PROTOCOL_TYPE)
	{
		m_oSetFirstChargeRecord = new OBBENOR.SortedSet<uint>();
		m_dwFristChargeRewardTime = 0;
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_FirstChargeInfo";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_oSetFirstChargeRecord.Clear();
		m_dwFristChargeRewardTime = 0;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_FirstChargeInfo();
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

		cos.Marshal(m_oSetFirstChargeRecord);
		cos.Marshal(m_dwFristChargeRewardTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		// The set is read before the reward time, mirroring Marshal. Changing one order without
		// the other misaligns every later field.
		cos.UnMarshal(m_oSetFirstChargeRecord);
		cos.UnMarshal(ref m_dwFristChargeRewardTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_FirstChargeInfo{");
		sb.Marshal("m_oSetFirstChargeRecord = "); xos.Marshal(m_oSetFirstChargeRecord); 
		sb.Marshal(", m_dwFristChargeRewardTime = "); sb.Marshal(m_dwFristChargeRewardTime); 
		sb.Marshal("}");
		return sb;
	}

}
