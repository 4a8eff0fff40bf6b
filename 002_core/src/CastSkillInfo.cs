/*
 * Holds the outcome of one skill cast as a data record: a caster id, a skill id and level, then
 * twelve lists of per-effect entries, ids and messages. Marshal and UnMarshal write and read these
 * fields in one fixed order, so the two methods must list them identically, or every field after
 * the first mismatch is read from the wrong place. Clone reuses that pair as a round trip through
 * a fresh stream. MarshalString renders the same fields as labelled text.
 */
using System.Collections.Generic;
using OBBENOR;

public class CastSkillInfo : CData
{
	public uint m_dwCasterID;
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;
	/// <summary>
	/// Every list is created once in the constructor and is never reassigned by this class. Clear
	/// and UnMarshal work on the existing instances, so none of these fields may be set to null.
	/// </summary>
	public List<SkillHit> m_oHit;
	public List<SkillHurt> m_oHurt;
	public List<SkillHeal> m_oHeal;
	public List<HitBack> m_oHitBack;
	public List<HitFly> m_oHitFly;
	public List<SkillCharge> m_oCharge;
	public List<SkillDown> m_oDown;
	public List<SkillFloat> m_oFloat;
	public List<SkillForward> m_oForward;
	public List<uint> m_oFlyingBody;
	public List<uint> m_oHitCombo;
	public List<SystemMsg> m_oMessage;

	public CastSkillInfo ()
	{
		m_dwCasterID = (uint)0;
		m_wSkillID = (ushort)0;
		m_wSkillLevel = (ushort)0;
		m_oHit = new List<SkillHit> ();
		m_oHurt = new List<SkillHurt> ();
		m_oHeal = new List<SkillHeal> ();
		m_oHitBack = new List<HitBack> ();
		m_oHitFly = new List<HitFly> ();
		m_oCharge = new List<SkillCharge> ();
		m_oDown = new List<SkillDown> ();
		m_oFloat = new List<SkillFloat> ();
		m_oForward = new List<SkillForward> ();
		m_oFlyingBody = new List<uint> ();
		m_oHitCombo = new List<uint> ();
		m_oMessage = new List<SystemMsg> ();
	}

	public override void Clear ()
	{
		// Leaves the object in the same state the constructor produces, but empties the lists in
		// place instead of allocating new ones. Any outside reference to one of these lists
		// therefore sees it emptied.
		m_dwCasterID = (uint)0;
		m_wSkillID = (ushort)0;
		m_wSkillLevel = (ushort)0;
		m_oHit.Clear ();
		m_oHurt.Clear ();
		m_oHeal.Clear ();
		m_oHitBack.Clear ();
		m_oHitFly.Clear ();
		m_oCharge.Clear ();
		m_oDown.Clear ();
		m_oFloat.Clear ();
		m_oForward.Clear ();
		m_oFlyingBody.Clear ();
		m_oHitCombo.Clear ();
		m_oMessage.Clear ();
	}

	public override CData CreateData ()
	{
		return new CastSkillInfo ();
	}

	public override CData Clone ()
	{
		// Makes a deep copy by round trip: this object is written to a new stream, then read back
		// into a fresh instance from CreateData. The clone owns separate List objects, so adding
		// an entry to the clone's m_oHit leaves the original's list untouched.
		COctetsStream os = new COctetsStream ();
		CData clone = CreateData ();
		os.Marshal (this);
		os.UnMarshal (clone);
		return clone;
	}

	public override IOctetsStream Marshal (IOctetsStream _os_)
	{
		// The cast needs the concrete stream type; any other IOctetsStream implementation throws
		// InvalidCastException. The argument is returned unchanged so that calls can be chained.
		COctetsStream os = (COctetsStream)_os_;
		os.Marshal (m_dwCasterID);
		os.Marshal (m_wSkillID);
		os.Marshal (m_wSkillLevel);
		os.Marshal (m_oHit);
		os.Marshal (m_oHurt);
		os.Marshal (m_oHeal);
		os.Marshal (m_oHitBack);
		os.Marshal (m_oHitFly);
		os.Marshal (m_oCharge);
		os.Marshal (m_oDown);
		os.Marshal (m_oFloat);
		os.Marshal (m_oForward);
		os.Marshal (m_oFlyingBody);
		os.Marshal (m_oHitCombo);
		os.Marshal (m_oMessage);
		return _os_;
	}

	public override IOctetsStream UnMarshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal (ref m_dwCasterID);
		os.UnMarshal (ref m_wSkillID);
		os.UnMarshal (ref m_wSkillLevel);
		// The lists are passed without ref, so the stream can fill them but cannot replace the
		// fields. This is why the constructor must allocate them first.
		os.UnMarshal (m_oHit);
		os.UnMarshal (m_oHurt);
		os.UnMarshal (m_oHeal);
		os.UnMarshal (m_oHitBack);
		os.UnMarshal (m_oHitFly);
		os.UnMarshal (m_oCharge);
		os.UnMarshal (m_oDown);
		os.UnMarshal (m_oFloat);
		os.UnMarshal (m_oForward);
		os.UnMarshal (m_oFlyingBody);
		os.UnMarshal (m_oHitCombo);
		os.UnMarshal (m_oMessage);
		return _os_;
	}

	public override IStringBuilder MarshalString (IStringBuilder _os_)
	{
		CStringBuilder os = (CStringBuilder)_os_;
		// Produces text such as CastSkillInfo{m_dwCasterID = 7, m_wSkillID = ..., ...}, with each
		// field labelled by its name, in declaration order.
		os.Marshal ("CastSkillInfo{");
		os.Marshal ("m_dwCasterID = ");
		os.Marshal (m_dwCasterID);
		os.Marshal (", m_wSkillID = ");
		os.Marshal (m_wSkillID);
		os.Marshal (", m_wSkillLevel = ");
		os.Marshal (m_wSkillLevel);
		os.Marshal (", m_oHit = ");
		os.Marshal (m_oHit);
		os.Marshal (", m_oHurt = ");
		os.Marshal (m_oHurt);
		os.Marshal (", m_oHeal = ");
		os.Marshal (m_oHeal);
		os.Marshal (", m_oHitBack = ");
		os.Marshal (m_oHitBack);
		os.Marshal (", m_oHitFly = ");
		os.Marshal (m_oHitFly);
		os.Marshal (", m_oCharge = ");
		os.Marshal (m_oCharge);
		os.Marshal (", m_oDown = ");
		os.Marshal (m_oDown);
		os.Marshal (", m_oFloat = ");
		os.Marshal (m_oFloat);
		os.Marshal (", m_oForward = ");
		os.Marshal (m_oForward);
		os.Marshal (", m_oFlyingBody = ");
		os.Marshal (m_oFlyingBody);
		os.Marshal (", m_oHitCombo = ");
		os.Marshal (m_oHitCombo);
		os.Marshal (", m_oMessage = ");
		os.Marshal (m_oMessage);
		os.Marshal ("}");
		return _os_;
	}
}
