/*
 * Holds the reply to the enter-count purchase: a result code and two counters, written to and read
 * from a COctetsStream in the order result, today count, remaining count. The constructor and
 * Clear set the same defaults. Clone makes a copy by marshalling into a new stream and
 * unmarshalling into a new instance from CreateData.
 */
using OBBENOR;

public class BuySummonBossEnterCountRes : CData
{
	public ECliRetCode m_eResult;

	public ushort m_wBuySummonBossEnterCountToday;

	public uint m_dwRemainSummonBossEnterBuyCount;

	public BuySummonBossEnterCountRes()
	{
		// A new or cleared reply reports ECRC_SUCCESS, so a reply whose fields were never set
		// still reads as a success.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_wBuySummonBossEnterCountToday = 0;
		m_dwRemainSummonBossEnterBuyCount = 0u;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_wBuySummonBossEnterCountToday = 0;
		m_dwRemainSummonBossEnterBuyCount = 0u;
	}

	public override CData CreateData()
	{
		return new BuySummonBossEnterCountRes();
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
		cOctetsStream.Marshal(m_wBuySummonBossEnterCountToday);
		cOctetsStream.Marshal(m_dwRemainSummonBossEnterBuyCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Reads the fields in the same order Marshal writes them; changing the order in only one
		// of the two methods would put values into the wrong fields.
		cOctetsStream.UnMarshal(ref m_eResult);
		cOctetsStream.UnMarshal(ref m_wBuySummonBossEnterCountToday);
		cOctetsStream.UnMarshal(ref m_dwRemainSummonBossEnterBuyCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("BuySummonBossEnterCountRes{");
		cStringBuilder.Marshal("m_eResult = ");
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal(", m_wBuySummonBossEnterCountToday = ");
		cStringBuilder.Marshal(m_wBuySummonBossEnterCountToday);
		cStringBuilder.Marshal(", m_dwRemainSummonBossEnterBuyCount = ");
		cStringBuilder.Marshal(m_dwRemainSummonBossEnterBuyCount);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
