/*
 * PtcC2GReq_ChangeHero is protocol type 133 and carries a bool, m_bIsSystem, and a uint,
 * m_dwRoleTemplateID. The constructor and Clear both set them to false and 0. Marshal writes them
 * in that order and UnMarshal reads them in the same order. Clone copies both by a round trip
 * through a new stream.
 */
using OBBENOR;

public class PtcC2GReq_ChangeHero : CProtocol
{
	public const uint PROTOCOL_TYPE = 133u;

	public bool m_bIsSystem;

	public uint m_dwRoleTemplateID;

	public PtcC2GReq_ChangeHero()
		: base(133u)
	{
		m_bIsSystem = false;
		m_dwRoleTemplateID = 0u;
	}

	public override string GetName()
	{
		return "PtcC2GReq_ChangeHero";
	}

	/// <summary>
	/// This shares profile level 3 with PtcC2GNtf_NotifySceneLoadRate and PtcC2GReq_EnterScene.
	/// </summary>
	public override ushort GetProfileLevel()
	{
		return 3;
	}

	public override void Clear()
	{
		m_bIsSystem = false;
		m_dwRoleTemplateID = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_ChangeHero();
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
		// The bool comes first and the template ID second. Swapping the two lines here but not in
		// UnMarshal would make it read the wrong bytes into both fields.
		cOctetsStream.Marshal(m_bIsSystem);
		cOctetsStream.Marshal(m_dwRoleTemplateID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// This reads in the same order Marshal writes: the flag first, then the template ID.
		cOctetsStream.UnMarshal(ref m_bIsSystem);
		cOctetsStream.UnMarshal(ref m_dwRoleTemplateID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("PtcC2GReq_ChangeHero{");
		cStringBuilder.Marshal("m_bIsSystem = ");
		cStringBuilder.Marshal(m_bIsSystem);
		cStringBuilder.Marshal(", m_dwRoleTemplateID = ");
		cStringBuilder.Marshal(m_dwRoleTemplateID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
