/*
 * Pairs an account ID with a 16-bit level and a flag, serialized as ID, level, flag through a
 * COctetsStream and printed as a name-value list. The constructor and Clear both reset all three
 * fields to zero or false. Clone copies the object through a marshal-and-unmarshal round trip.
 */
using OBBENOR;

public class MaxMilitaryLevelInfo : CData
{
	public ulong m_qwAccountID;

	public ushort m_wMilitaryLevel;

	/// <summary>
	/// False by default, so a new or cleared entry never has the flag set.
	/// </summary>
	public bool m_bCanGetExtraReward;

	public MaxMilitaryLevelInfo()
	{
		m_qwAccountID = 0uL;
		m_wMilitaryLevel = 0;
		m_bCanGetExtraReward = false;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
		m_wMilitaryLevel = 0;
		m_bCanGetExtraReward = false;
	}

	public override CData CreateData()
	{
		return new MaxMilitaryLevelInfo();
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
		cOctetsStream.Marshal(m_qwAccountID);
		cOctetsStream.Marshal(m_wMilitaryLevel);
		cOctetsStream.Marshal(m_bCanGetExtraReward);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		cOctetsStream.UnMarshal(ref m_wMilitaryLevel);
		// The flag is read last to match Marshal. A new field must go in the same position in both
		// methods, and in MarshalString.
		cOctetsStream.UnMarshal(ref m_bCanGetExtraReward);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("MaxMilitaryLevelInfo{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal(", m_wMilitaryLevel = ");
		cStringBuilder.Marshal(m_wMilitaryLevel);
		cStringBuilder.Marshal(", m_bCanGetExtraReward = ");
		cStringBuilder.Marshal(m_bCanGetExtraReward);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
