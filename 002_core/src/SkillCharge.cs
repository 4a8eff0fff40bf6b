/*
 * Holds a charge move: target ID, skill ID, a bounding-box flag, a speed-or-time float, an
 * ESkillChargeType and a maximum time, with conversion to and from a COctetsStream. The enum
 * travels through a cast to COctetsStream, so it sits between the two floats on the wire. Marshal
 * and UnMarshal must keep the same six-field order, or every later field is misread.
 */
using OBBENOR;

public class SkillCharge : CData
{
	public uint m_dwTargetID;
	public ushort m_wSkillID;
	public bool m_bCheckBBox;
	public float m_fSpeedOrTime;
	public ESkillChargeType m_eType;
	public float m_fMaxTime;

	/// <summary>
	/// Defaults are zero, false and ESCT_SPEED, and Clear sets the same values, so a new field must
	/// be added to both.
	/// </summary>
	public SkillCharge()
	{
		m_dwTargetID = 0;
		m_wSkillID = 0;
		m_bCheckBBox = false;
		m_fSpeedOrTime = 0;
		m_eType = ESkillChargeType.ESCT_SPEED;
		m_fMaxTime = 0;
	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_wSkillID = 0;
		m_bCheckBBox = false;
		m_fSpeedOrTime = 0;
		m_eType = ESkillChargeType.ESCT_SPEED;
		m_fMaxTime = 0;
	}

	public override CData CreateData()
	{
		return new SkillCharge();
	}

	public override CData Clone()
	{
		IOctetsStream os = new COctetsStream();
		CData cdata;
		cdata = CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_dwTargetID);
		stream.Marshal(m_wSkillID);
		stream.Marshal(m_bCheckBBox);
		// The enum written next goes through the COctetsStream cast, between this float and
		// m_fMaxTime.
		stream.Marshal(m_fSpeedOrTime);
		((COctetsStream)stream).Marshal(m_eType);
		stream.Marshal(m_fMaxTime);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwTargetID);
		stream.UnMarshal(ref m_wSkillID);
		stream.UnMarshal(ref m_bCheckBBox);
		// Mirrors Marshal: after this float the enum is read through the cast, then m_fMaxTime.
		stream.UnMarshal(ref m_fSpeedOrTime);
		((COctetsStream)stream).UnMarshal(ref m_eType);
		stream.UnMarshal(ref m_fMaxTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillCharge{");
		stream.Marshal("m_dwTargetID = ");
		stream.Marshal(m_dwTargetID);
		stream.Marshal(", m_wSkillID = ");
		stream.Marshal(m_wSkillID);
		stream.Marshal(", m_bCheckBBox = ");
		stream.Marshal(m_bCheckBBox);
		stream.Marshal(", m_fSpeedOrTime = ");
		stream.Marshal(m_fSpeedOrTime);
		stream.Marshal(", m_eType = ");
		// The enum is shown by its member name.
		stream.Marshal(m_eType.ToString());
		stream.Marshal(", m_fMaxTime = ");
		stream.Marshal(m_fMaxTime);
		stream.Marshal("}");
		return sb;
	}
}
