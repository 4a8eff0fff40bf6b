/*
 * Carries one 16-bit count for the start-count purchase and serializes only that field. Clone
 * works by writing this object into a new COctetsStream and reading it back.
 */
using OBBENOR;

public class BuySummonBossStartCountArg : CData
{
	/// <summary>
	/// Zero after construction and after Clear; the ushort type limits it to 0 through 65535.
	/// </summary>
	public ushort m_wCount;

	public BuySummonBossStartCountArg()
	{
		m_wCount = 0;
	}

	public override void Clear()
	{
		m_wCount = 0;
	}

	public override CData CreateData()
	{
		return new BuySummonBossStartCountArg();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// Marshalling must happen before UnMarshal, because the new instance is filled from what
		// this call writes.
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_wCount);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wCount);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("BuySummonBossStartCountArg{");
		cStringBuilder.Marshal("m_wCount = ");
		cStringBuilder.Marshal(m_wCount);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
