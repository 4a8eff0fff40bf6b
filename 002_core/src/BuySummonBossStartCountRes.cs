/*
 * Reply to the start-count purchase: a result code, a 16-bit count for today and a 32-bit
 * remaining count, serialized in that order. The constructor and Clear set the same defaults.
 * Clone copies the object by round-tripping it through a new COctetsStream into a new instance
 * from CreateData.
 */
using OBBENOR;

public class BuySummonBossStartCountRes : CData
{
	public ECliRetCode m_eResult;

	public ushort m_wBuySummonBossStartCountToday;

	public uint m_dwRemainSummonBossStartBuyCount;

	public BuySummonBossStartCountRes()
	{
		// The default is ECRC_SUCCESS and not a failure code, so a reply that was only constructed
		// or cleared reports success.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_wBuySummonBossStartCountToday = 0;
		m_dwRemainSummonBossStartBuyCount = 0u;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_wBuySummonBossStartCountToday = 0;
		m_dwRemainSummonBossStartBuyCount = 0u;
	}

	public override CData CreateData()
	{
		return new BuySummonBossStartCountRes();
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
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		cOctetsStream.Marshal(m_wBuySummonBossStartCountToday);
		cOctetsStream.Marshal(m_dwRemainSummonBossStartBuyCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Uses the same order as Marshal: the enum, then the ushort, then the uint. Changing the
		// order on one side only would misread every field that follows.
		cOctetsStream.UnMarshal(ref m_eResult);
		cOctetsStream.UnMarshal(ref m_wBuySummonBossStartCountToday);
		cOctetsStream.UnMarshal(ref m_dwRemainSummonBossStartBuyCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("BuySummonBossStartCountRes{");
		cStringBuilder.Marshal("m_eResult = ");
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_wBuySummonBossStartCountToday = ");
		cStringBuilder.Marshal(m_wBuySummonBossStartCountToday);
		cStringBuilder.Marshal(", m_dwRemainSummonBossStartBuyCount = ");
		cStringBuilder.Marshal(m_dwRemainSummonBossStartBuyCount);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
