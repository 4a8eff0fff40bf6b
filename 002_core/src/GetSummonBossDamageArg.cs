/*
 * Requests damage data for one mission identified by a 64-bit ID, the only field that is
 * marshalled, unmarshalled and printed.
 */
using OBBENOR;

public class GetSummonBossDamageArg : CData
{
	/// <summary>
	/// Unsigned 64-bit, so a cleared request carries mission ID 0.
	/// </summary>
	public ulong m_qwMissionID;

	public GetSummonBossDamageArg()
	{
		m_qwMissionID = 0uL;
	}

	public override void Clear()
	{
		m_qwMissionID = 0uL;
	}

	public override CData CreateData()
	{
		return new GetSummonBossDamageArg();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		// Writes the ID into a new stream so that reading it back into the instance from
		// CreateData gives a separate copy.
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwMissionID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwMissionID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("GetSummonBossDamageArg{");
		cStringBuilder.Marshal("m_qwMissionID = ");
		cStringBuilder.Marshal(m_qwMissionID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
