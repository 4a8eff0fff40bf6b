/*
 * Copies two unsigned contribution values sent by the server into the account's guild data, then
 * posts an AccountGuildContributionChangeMessage that carries the same pair. Marshal and UnMarshal
 * write and read the two fields in the same order. Clone relies on that pairing to copy an
 * instance through a temporary stream. The constructor and Clear both set the pair to zero.
 */
using OBBENOR;

public class PtcG2CNtf_AccountGuildContribution : CProtocol
{
	public const uint PROTOCOL_TYPE = 414u;

	public uint m_dwContributionValue;

	public uint m_dwContributionValueCost;

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		// The as cast yields null when the callback is not a GameCore.CCore, so the next line
		// would throw a NullReferenceException; the callback must be the core.
		GameCore.CCore cCore = pNetworkCallBack as GameCore.CCore;
		cCore.Account.AccountInfo.m_oAccountMainData.m_oAccountGuildData.m_dwContributionValue = m_dwContributionValue;
		cCore.Account.AccountInfo.m_oAccountMainData.m_oAccountGuildData.m_dwContributionValueCost = m_dwContributionValueCost;
		// The account data is written before the message is posted, so by the time any handler of
		// the message runs the stored pair already matches the one it carries.
		GameCore.AccountGuildContributionChangeMessage message = new GameCore.AccountGuildContributionChangeMessage(m_dwContributionValue, m_dwContributionValueCost);
		cCore.MessageDispatcher.PostMessage(message);
	}

	public PtcG2CNtf_AccountGuildContribution()
		: base(414u)
	{
		m_dwContributionValue = 0u;
		m_dwContributionValueCost = 0u;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_AccountGuildContribution";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwContributionValue = 0u;
		m_dwContributionValueCost = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_AccountGuildContribution();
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
		COctetsStream cOctetsStream = os as COctetsStream;
		// Value is written before cost; UnMarshal must read in this same order or the two values
		// arrive swapped.
		cOctetsStream.Marshal(m_dwContributionValue);
		cOctetsStream.Marshal(m_dwContributionValueCost);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = os as COctetsStream;
		cOctetsStream.UnMarshal(ref m_dwContributionValue);
		cOctetsStream.UnMarshal(ref m_dwContributionValueCost);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = sb as CStringBuilder;
		cStringBuilder.Marshal("PtcG2CNtf_AccountGuildContribution{");
		cStringBuilder.Marshal("m_dwContributionValue = ");
		cStringBuilder.Marshal(m_dwContributionValue);
		cStringBuilder.Marshal(", m_dwContributionValueCost = ");
		cStringBuilder.Marshal(m_dwContributionValueCost);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
