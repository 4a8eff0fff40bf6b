/*
 * Protocol message of type 128 carrying a unit ID and a FloatVector3 offset. The constructor
 * passes the same number as PROTOCOL_TYPE to the CProtocol base, so the constant and the base
 * argument must change together. The body is the unit ID followed by the vector.
 */
using OBBENOR;

public class PtcC2GNtf_NtfGroundDelta : CProtocol
{
	public const uint PROTOCOL_TYPE = 128;

	public uint m_dwUnitID;
	public FloatVector3 m_oGroundDelta;

	public PtcC2GNtf_NtfGroundDelta() : base(128)
	{
		m_dwUnitID = 0;
		m_oGroundDelta = new FloatVector3();
	}

	public override string GetName() { return "PtcC2GNtf_NtfGroundDelta"; }
	/// <summary>
	/// Returns profile level 3, the same value as the other protocols in this document.
	/// </summary>
	public override ushort GetProfileLevel() { return 3; }

	public override void Clear()
	{
		m_dwUnitID = 0;
		// The vector is reset in place rather than replaced, so UnMarshal can fill the same
		// object.
		m_oGroundDelta.Clear();
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_NtfGroundDelta();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.Marshal(m_dwUnitID);
		s.Marshal(m_oGroundDelta);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		s.UnMarshal(ref m_dwUnitID);
		s.UnMarshal(m_oGroundDelta);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		s.Marshal("PtcC2GNtf_NtfGroundDelta{");
		s.Marshal("m_dwUnitID = ");
		s.Marshal(m_dwUnitID);
		s.Marshal(", ");
		s.Marshal("m_oGroundDelta = ");
		s.Marshal(m_oGroundDelta);
		s.Marshal("}");
		return sb;
	}
}
