/*
 * Holds a five-field CData record with a load rate, team id, account name, head image and head
 * frame. Marshal writes them in declaration order, with the string in the middle, and UnMarshal
 * reads in that same order. Constructor and Clear set the same defaults: zero for every number and
 * an empty string for the name. Clone builds an independent copy by writing to a new COctetsStream
 * and reading into a fresh instance.
 */
using OBBENOR;

public class WaitStartSceneInfo : CData
{
	/// <summary>
	/// A uint, so it cannot go below zero; nothing here limits how high it can go.
	/// </summary>
	public uint m_dwLoadRate;

	public uint m_dwTeamID;

	/// <summary>
	/// Starts as an empty string rather than null, both in the constructor and after Clear.
	/// </summary>
	public string m_strAccountName;

	public uint m_dwHeadImage;

	public uint m_dwHeadFrame;

	public WaitStartSceneInfo()
	{
		m_dwLoadRate = 0u;
		m_dwTeamID = 0u;
		m_strAccountName = "";
		m_dwHeadImage = 0u;
		m_dwHeadFrame = 0u;
	}

	public override void Clear()
	{
		// Resets every field to the same value the constructor gives it.
		m_dwLoadRate = 0u;
		m_dwTeamID = 0u;
		m_strAccountName = "";
		m_dwHeadImage = 0u;
		m_dwHeadFrame = 0u;
	}

	public override CData CreateData()
	{
		return new WaitStartSceneInfo();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		// The blank target comes from CreateData, so the copy is a WaitStartSceneInfo filled only
		// from the marshaled bytes.
		CData cData = CreateData();
		((IOctetsStream)(object)cOctetsStream).Marshal((CData)this);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwLoadRate);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwTeamID);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_strAccountName);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwHeadImage);
		((IOctetsStream)(object)cOctetsStream).Marshal(m_dwHeadFrame);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwLoadRate);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwTeamID);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_strAccountName);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwHeadImage);
		((IOctetsStream)(object)cOctetsStream).UnMarshal(ref m_dwHeadFrame);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		((IStringBuilder)(object)cStringBuilder).Marshal("WaitStartSceneInfo{");
		((IStringBuilder)(object)cStringBuilder).Marshal("m_dwLoadRate = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwLoadRate);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_dwTeamID = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwTeamID);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_strAccountName = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_strAccountName);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_dwHeadImage = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwHeadImage);
		((IStringBuilder)(object)cStringBuilder).Marshal(", m_dwHeadFrame = ");
		((IStringBuilder)(object)cStringBuilder).Marshal(m_dwHeadFrame);
		((IStringBuilder)(object)cStringBuilder).Marshal("}");
		return sb;
	}
}
