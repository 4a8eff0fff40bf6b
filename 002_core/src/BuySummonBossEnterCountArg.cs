/*
 * Carries one 16-bit count for a buy request and converts it to and from a COctetsStream. Clone
 * copies the object by marshalling it into a new stream and unmarshalling it into a new instance.
 */
using OBBENOR;

public class BuySummonBossEnterCountArg : CData
{
	/// <summary>
	/// Set to zero by the constructor and by Clear; as a ushort it can hold 0 to 65535.
	/// </summary>
	public ushort m_wCount;

	public BuySummonBossEnterCountArg()
	{
		m_wCount = 0;
	}

	public override void Clear()
	{
		m_wCount = 0;
	}

	public override CData CreateData()
	{
		return new BuySummonBossEnterCountArg();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// This object is written first, so the UnMarshal call that follows has data to read into
		// the new instance.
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
		cStringBuilder.Marshal("BuySummonBossEnterCountArg{");
		cStringBuilder.Marshal("m_wCount = ");
		cStringBuilder.Marshal(m_wCount);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
