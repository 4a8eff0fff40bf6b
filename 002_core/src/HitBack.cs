/*
 * Records one target being pushed back: its id, a destination vector and a duration. The fields
 * are serialized in declaration order, and Clone copies the record by marshalling it into a fresh
 * instance.
 */
using OBBENOR;

public class HitBack : CData
{
	public uint m_dwTargetID;
	public FloatVector3 m_oDestination;
	public float m_fDuration;

	public HitBack ()
	{
		m_dwTargetID = (uint)0;
		m_oDestination = new FloatVector3 ();
		m_fDuration = (float)0;
	}

	public override void Clear ()
	{
		m_dwTargetID = (uint)0;
		// Clears the existing vector instead of replacing it. UnMarshal receives that vector
		// without ref, so it relies on this instance staying in place.
		m_oDestination.Clear ();
		m_fDuration = (float)0;
	}

	public override CData CreateData ()
	{
		return new HitBack ();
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
		os.Marshal (m_fDuration);
		return _os_;
	}

	public override IOctetsStream UnMarshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal (ref m_dwTargetID);
		os.UnMarshal (m_oDestination);
		os.UnMarshal (ref m_fDuration);
		return _os_;
	}

	public override IStringBuilder MarshalString (IStringBuilder _os_)
	{
		CStringBuilder os = (CStringBuilder)_os_;
		os.Marshal ("HitBack{");
		os.Marshal ("m_dwTargetID = ");
		os.Marshal (m_dwTargetID);
		os.Marshal (", m_oDestination = ");
		os.Marshal (m_oDestination);
		os.Marshal (", m_fDuration = ");
		os.Marshal (m_fDuration);
		os.Marshal ("}");
		return _os_;
	}
}
