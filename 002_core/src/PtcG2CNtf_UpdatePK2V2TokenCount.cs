/*
 * Holds one 16-bit count. On processing it writes that count into the account main data's
 * m_wGainPK2V2DaiBiToday field. The count is the only thing serialized. Clone copies the message
 * by marshaling it into a new stream and reading the bytes back into a fresh instance.
 */
using OBBENOR;

public class PtcG2CNtf_UpdatePK2V2TokenCount : CProtocol
{
	public const uint PROTOCOL_TYPE = 1487u;

	public ushort m_wGain;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore cCore = (GameCore.CCore)pNetworkCallBack;
		// The stored value is replaced, not incremented, so the message carries the full value and
		// not a delta.
		cCore.Account.AccountInfo.m_oAccountMainData.m_wGainPK2V2DaiBiToday = m_wGain;
	}

	public PtcG2CNtf_UpdatePK2V2TokenCount()
		: base(1487u)
	{
		m_wGain = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_UpdatePK2V2TokenCount";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_wGain = 0;
	}

	public override bool IsCanCache()
	{
		// This type reports itself cacheable. The queue-team message does not override IsCanCache.
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdatePK2V2TokenCount();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		obj.Marshal(m_wGain);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream obj = (COctetsStream)os;
		obj.UnMarshal(ref m_wGain);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcG2CNtf_UpdatePK2V2TokenCount{");
		cStringBuilder.Marshal("m_wGain = ");
		cStringBuilder.Marshal(m_wGain);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
