/*
 * PtcC2GNtf_NotifySceneLoadRate is protocol type 1127 and carries one unsigned value,
 * m_dwLoadRate. Marshal writes it and UnMarshal reads it back. Clone copies it by a round trip
 * through a new stream.
 */
using OBBENOR;

public class PtcC2GNtf_NotifySceneLoadRate : CProtocol
{
	/// <summary>
	/// This value must equal the literal the constructor passes to the base class. Changing only
	/// one of the two gives the type two different numbers.
	/// </summary>
	public const uint PROTOCOL_TYPE = 1127u;

	public uint m_dwLoadRate;

	public PtcC2GNtf_NotifySceneLoadRate()
		: base(1127u)
	{
		m_dwLoadRate = 0u;
	}

	public override string GetName()
	{
		return "PtcC2GNtf_NotifySceneLoadRate";
	}

	/// <summary>
	/// This returns level 3, the same as PtcC2GReq_ChangeHero and PtcC2GReq_EnterScene. The other
	/// request types here return 0.
	/// </summary>
	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_dwLoadRate = 0u;
	}

	/// <summary>
	/// This returns true, as every protocol in this set does except PtcC2GReq_EnterScene, which
	/// does not override IsCanCache.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_NotifySceneLoadRate();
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
		cOctetsStream.Marshal(m_dwLoadRate);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_dwLoadRate);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GNtf_NotifySceneLoadRate{");
		cStringBuilder.Marshal("m_dwLoadRate = ");
		cStringBuilder.Marshal(m_dwLoadRate);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
