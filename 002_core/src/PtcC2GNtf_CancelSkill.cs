/*
 * A message that carries a single skill id under protocol type 501. It serializes only that ushort
 * and copies itself by a round trip through a stream.
 */
using System;
using OBBENOR;

public class PtcC2GNtf_CancelSkill : CProtocol
{
	/// <summary>
	/// Must equal the literal passed to the base constructor below. The two values are written
	/// separately, so changing one means changing the other.
	/// </summary>
	public const uint PROTOCOL_TYPE = 501;

	public ushort m_wSkillID;

	public PtcC2GNtf_CancelSkill () : base (501)
	{
		m_wSkillID = (ushort)0;
	}

	public override string GetName ()
	{
		return "PtcC2GNtf_CancelSkill";
	}

	/// <summary>
	/// This method and IsCanCache return the same fixed value for every instance of this message
	/// type.
	/// </summary>
	public override UInt16 GetProfileLevel ()
	{
		return 3;
	}

	public override void Clear ()
	{
		m_wSkillID = (ushort)0;
	}

	public override bool IsCanCache ()
	{
		return true;
	}

	public override CData CreateData ()
	{
		return new PtcC2GNtf_CancelSkill ();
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
		os.Marshal (m_wSkillID);
		return _os_;
	}

	public override IOctetsStream UnMarshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal (ref m_wSkillID);
		return _os_;
	}

	public override IStringBuilder MarshalString (IStringBuilder _os_)
	{
		CStringBuilder os = (CStringBuilder)_os_;
		os.Marshal ("PtcC2GNtf_CancelSkill{");
		os.Marshal ("m_wSkillID = ");
		os.Marshal (m_wSkillID);
		os.Marshal ("}");
		return _os_;
	}
}
