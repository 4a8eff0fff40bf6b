/*
 * Delivers m_dwLastChargeTiliTime, a single uint, and stores it in the account summary info on
 * receipt, replacing any earlier value. Serialization covers just that field, so the wire body is
 * one uint and Clone reproduces it exactly.
 */
using OBBENOR;
using GameCore;

/*
此文件由GFPlatForm自动生成，请不要修改此文件！
*/

//最后一次更新体力的时间
public class PtcM2CNtf_LastChargeTiliTime : CProtocol
{
	public const uint PROTOCOL_TYPE = 550;
	public uint m_dwLastChargeTiliTime;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{

		CCore pCore = pNetworkCallBack as CCore;
		// The value is stored as received, with no comparison against the current value, so an
		// older value that arrives later still wins.
		pCore.Account.AccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_dwLastChargeTiliTime=m_dwLastChargeTiliTime;
	}

	public PtcM2CNtf_LastChargeTiliTime() : base(PROTOCOL_TYPE)
	{
		m_dwLastChargeTiliTime = 0;
	}
	
	public override string GetName()
	{
		return "PtcM2CNtf_LastChargeTiliTime";
	}

	public override ushort GetProfileLevel()
	{
		return (ushort)0;
	}

	public override void Clear()
	{
		m_dwLastChargeTiliTime = 0;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcM2CNtf_LastChargeTiliTime();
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

		cos.Marshal(m_dwLastChargeTiliTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = os as COctetsStream;

		// This must read the same uint width that Marshal writes, or the value is garbled.
		cos.UnMarshal(ref m_dwLastChargeTiliTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder xos = sb as CStringBuilder;
		sb.Marshal("PtcM2CNtf_LastChargeTiliTime{");
		sb.Marshal("m_dwLastChargeTiliTime = "); sb.Marshal(m_dwLastChargeTiliTime); 
		sb.Marshal("}");
		return sb;
	}

}
