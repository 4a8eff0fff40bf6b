/*
 * Holds a heal event: healer ID, patient ID, an integer value and a present ID, with conversion to
 * and from a COctetsStream. Marshal and UnMarshal visit the four fields in one fixed order, Clone
 * copies through that write-then-read path, and MarshalString gives text in the same order.
 */
using OBBENOR;

public class SkillHeal : CData
{
	public uint m_dwHealerID;
	public uint m_dwPatientID;
	public int m_nValue;
	public int m_nPresentID;

	public SkillHeal()
	{
		m_dwHealerID = 0;
		m_dwPatientID = 0;
		m_nValue = 0;
		m_nPresentID = 0;
	}

	/// <summary>
	/// Resets all four fields to zero, as the constructor does.
	/// </summary>
	public override void Clear()
	{
		m_dwHealerID = 0;
		m_dwPatientID = 0;
		m_nValue = 0;
		m_nPresentID = 0;
	}

	public override CData CreateData()
	{
		return new SkillHeal();
	}

	/// <summary>
	/// Copies through a new stream into a fresh instance.
	/// </summary>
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
		// Healer comes before patient; both are uint, so swapping them here without swapping in
		// UnMarshal would read them back under each other's names.
		stream.Marshal(m_dwHealerID);
		stream.Marshal(m_dwPatientID);
		stream.Marshal(m_nValue);
		stream.Marshal(m_nPresentID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		IOctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_dwHealerID);
		stream.UnMarshal(ref m_dwPatientID);
		stream.UnMarshal(ref m_nValue);
		stream.UnMarshal(ref m_nPresentID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		IStringBuilder stream = (CStringBuilder)sb;
		stream.Marshal("SkillHeal{");
		stream.Marshal("m_dwHealerID = ");
		stream.Marshal(m_dwHealerID);
		stream.Marshal(", m_dwPatientID = ");
		stream.Marshal(m_dwPatientID);
		stream.Marshal(", m_nValue = ");
		stream.Marshal(m_nValue);
		stream.Marshal(", m_nPresentID = ");
		stream.Marshal(m_nPresentID);
		stream.Marshal("}");
		return sb;
	}
}
