/*
 * Records one target sent flying: its id, a destination vector, and two durations. One duration
 * covers the movement and the other the whole effect. The fields are serialized in declaration
 * order, and Clone copies the record by a round trip through a stream.
 */
using OBBENOR;

public class HitFly : CData
{
	public uint m_dwTargetID;
	public FloatVector3 m_oDestination;
	/// <summary>
	/// Both durations are stored exactly as given; this class never relates m_fMoveDuration to
	/// m_fTotalDuration.
	/// </summary>
	public float m_fMoveDuration;
	public float m_fTotalDuration;

	public HitFly ()
	{
		m_dwTargetID = (uint)0;
		m_oDestination = new FloatVector3 ();
		m_fMoveDuration = (float)0;
		m_fTotalDuration = (float)0;
	}

	public override void Clear ()
	{
		m_dwTargetID = (uint)0;
		m_oDestination.Clear ();
		m_fMoveDuration = (float)0;
		m_fTotalDuration = (float)0;
	}

	public override CData CreateData ()
	{
		return new HitFly ();
	}

	public override CData Clone ()
	{
		COctetsStream os = new COctetsStream ();
		CData clone = CreateData ();
		os.Marshal (this);
		os.UnMarshal (clone);
		return clone;
	}

	public override IOctetsStream Marshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.Marshal (m_dwTargetID);
		os.Marshal (m_oDestination);
		os.Marshal (m_fMoveDuration);
		os.Marshal (m_fTotalDuration);
		return _os_;
	}

	public override IOctetsStream UnMarshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal (ref m_dwTargetID);
		// The destination is read into the vector the constructor allocated. The two floats follow
		// in the same order Marshal wrote them, so swapping them in only one of the two methods
		// would exchange the move and total durations.
		os.UnMarshal (m_oDestination);
		os.UnMarshal (ref m_fMoveDuration);
		os.UnMarshal (ref m_fTotalDuration);
		return _os_;
	}

	public override IStringBuilder MarshalString (IStringBuilder _os_)
	{
		CStringBuilder os = (CStringBuilder)_os_;
		os.Marshal ("HitFly{");
		os.Marshal ("m_dwTargetID = ");
		os.Marshal (m_dwTargetID);
		os.Marshal (", m_oDestination = ");
		os.Marshal (m_oDestination);
		os.Marshal (", m_fMoveDuration = ");
		os.Marshal (m_fMoveDuration);
		os.Marshal (", m_fTotalDuration = ");
		os.Marshal (m_fTotalDuration);
		os.Marshal ("}");
		return _os_;
	}
}
