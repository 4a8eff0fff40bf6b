/*
 * A message of protocol type 502 that carries two skill ids and a uint named m_dwMagic, written
 * and read in that order. Like the other messages, it clones itself by marshalling into a new
 * stream and reading the result back into a fresh instance.
 */
using System;
using OBBENOR;

public class PtcC2GNtf_CastSkillSection : CProtocol
{
	public const uint PROTOCOL_TYPE = 502;

	public ushort m_wSkillID;
	public ushort m_wNextSkillID;
	public uint m_dwMagic;

	/// <summary>
	/// The literal 502 must stay equal to PROTOCOL_TYPE above.
	/// </summary>
	public PtcC2GNtf_CastSkillSection () : base (502)
	{
		m_wSkillID = (ushort)0;
		m_wNextSkillID = (ushort)0;
		m_dwMagic = (uint)0;
	}

	public override string GetName ()
	{
		return "PtcC2GNtf_CastSkillSection";
	}

	public override UInt16 GetProfileLevel ()
	{
		return 3;
	}

	public override void Clear ()
	{
		m_wSkillID = (ushort)0;
		m_wNextSkillID = (ushort)0;
		m_dwMagic = (uint)0;
	}

	public override bool IsCanCache ()
	{
		return true;
	}

	public override CData CreateData ()
	{
		return new PtcC2GNtf_CastSkillSection ();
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
		// The layout is two ushorts followed by a uint. UnMarshal must read the same three fields
		// in the same order, or the values land in the wrong fields.
		os.Marshal (m_wSkillID);
		os.Marshal (m_wNextSkillID);
		os.Marshal (m_dwMagic);
		return _os_;
	}

	public override IOctetsStream UnMarshal (IOctetsStream _os_)
	{
		COctetsStream os = (COctetsStream)_os_;
		os.UnMarshal (ref m_wSkillID);
		os.UnMarshal (ref m_wNextSkillID);
		os.UnMarshal (ref m_dwMagic);
		return _os_;
	}

	public override IStringBuilder MarshalString (IStringBuilder _os_)
	{
		CStringBuilder os = (CStringBuilder)_os_;
		os.Marshal ("PtcC2GNtf_CastSkillSection{");
		os.Marshal ("m_wSkillID = ");
		os.Marshal (m_wSkillID);
		os.Marshal (", m_wNextSkillID = ");
		os.Marshal (m_wNextSkillID);
		os.Marshal (", m_dwMagic = ");
		os.Marshal (m_dwMagic);
		os.Marshal ("}");
		return _os_;
	}
}
