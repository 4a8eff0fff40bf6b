/*
 * Holds three pairs of star count and last challenge time as a serializable CData record, along
 * with the usual reset, copy and text-dump members. Marshal writes the six fields in a fixed
 * order: the ushort, then the uint, for slot 1, then slot 2, then slot 3. UnMarshal reads them
 * back in the same order. Clone relies on that pairing by writing this object into a new stream
 * and reading it into a fresh instance from CreateData. A new field has to be added at the same
 * position in Marshal, UnMarshal and MarshalString.
 */
using OBBENOR;

public class HundredsTowersDetailInfo : CData
{
	public ushort m_wStarNumber1;
	public uint m_dwLastChallengeTime1;
	public ushort m_wStarNumber2;
	public uint m_dwLastChallengeTime2;
	public ushort m_wStarNumber3;
	public uint m_dwLastChallengeTime3;
	/// <summary>
	/// Every slot starts at zero. Clear sets exactly these values again, so the two must be changed
	/// together.
	/// </summary>
	public HundredsTowersDetailInfo()
	{
		m_wStarNumber1 = 0;
		m_dwLastChallengeTime1 = 0u;
		m_wStarNumber2 = 0;
		m_dwLastChallengeTime2 = 0u;
		m_wStarNumber3 = 0;
		m_dwLastChallengeTime3 = 0u;
	}
	public override void Clear()
	{
		m_wStarNumber1 = 0;
		m_dwLastChallengeTime1 = 0u;
		m_wStarNumber2 = 0;
		m_dwLastChallengeTime2 = 0u;
		m_wStarNumber3 = 0;
		m_dwLastChallengeTime3 = 0u;
	}
	public override CData CreateData()
	{
		HundredsTowersDetailInfo obj = new HundredsTowersDetailInfo();
		return obj;
	}
	public override CData Clone()
	{
		// Copies by round trip: this object is written into a new stream, then read back into the
		// blank instance that CreateData returns.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if the stream is any other IOctetsStream
		// implementation.
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_wStarNumber1);
		cOctetsStream.Marshal(m_dwLastChallengeTime1);
		cOctetsStream.Marshal(m_wStarNumber2);
		cOctetsStream.Marshal(m_dwLastChallengeTime2);
		cOctetsStream.Marshal(m_wStarNumber3);
		cOctetsStream.Marshal(m_dwLastChallengeTime3);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_wStarNumber1);
		cOctetsStream.UnMarshal(ref m_dwLastChallengeTime1);
		cOctetsStream.UnMarshal(ref m_wStarNumber2);
		cOctetsStream.UnMarshal(ref m_dwLastChallengeTime2);
		cOctetsStream.UnMarshal(ref m_wStarNumber3);
		cOctetsStream.UnMarshal(ref m_dwLastChallengeTime3);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("HundredsTowersDetailInfo{");
		cStringBuilder.Marshal("m_wStarNumber1 = ");
		cStringBuilder.Marshal(m_wStarNumber1);
		cStringBuilder.Marshal(", m_dwLastChallengeTime1 = ");
		cStringBuilder.Marshal(m_dwLastChallengeTime1);
		cStringBuilder.Marshal(", m_wStarNumber2 = ");
		cStringBuilder.Marshal(m_wStarNumber2);
		cStringBuilder.Marshal(", m_dwLastChallengeTime2 = ");
		cStringBuilder.Marshal(m_dwLastChallengeTime2);
		cStringBuilder.Marshal(", m_wStarNumber3 = ");
		cStringBuilder.Marshal(m_wStarNumber3);
		cStringBuilder.Marshal(", m_dwLastChallengeTime3 = ");
		cStringBuilder.Marshal(m_dwLastChallengeTime3);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
