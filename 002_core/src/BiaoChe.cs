/*
 * Holds one BiaoChe record as a flat set of fields and moves it through the OBBENOR stream and
 * string builders. The constructor and Clear give every field the same starting value, but Clear
 * empties the existing lists and team object instead of replacing them. Marshal writes the fields
 * one after another, and UnMarshal reads them back in exactly that order, so the two call lists
 * must change together. Clone relies on that pair: it writes this object into a new stream and
 * reads the result into a fresh instance from CreateData.
 */
using System.Collections.Generic;
using OBBENOR;
public class BiaoChe : CData
{
	public ulong m_qwID;

	public ulong m_qwOwnerID;

	public byte m_btSlot;

	public uint m_dwStartTime;

	public byte m_btBiaoCheLevel;

	public byte m_btRobbedTimes;

	public HeroTeamInfo m_oYaBiaoTeam;

	public List<RobberBriefInfo> m_oRobber;

	public List<uint> m_oRobbedCount;

	public byte m_btSelectGold;

	public ushort m_wStartLevel;

	public List<HuBiaoEvent> m_oHuBiaoEvents;

	public int m_nGoldJieBiao;

	public int m_nItemJieBiao;

	public ushort m_wOwnerLevel;

	public string m_strOwnerName;

	public uint m_dwOwnerHead;

	public int m_nTotalGrade;

	public List<HeroInfo> m_oHuBiaoTeamInfo;

	public uint m_dwOwnerHeadFrameID;

	/// <summary>
	/// The list and team fields get real objects here rather than null, so Clear, Marshal and
	/// UnMarshal can use them on a freshly built instance.
	/// </summary>
	public BiaoChe()
	{
		m_qwID = 0uL;
		m_qwOwnerID = 0uL;
		m_btSlot = 0;
		m_dwStartTime = 0u;
		m_btBiaoCheLevel = 0;
		m_btRobbedTimes = 0;
		m_oYaBiaoTeam = new HeroTeamInfo();
		m_oRobber = new List<RobberBriefInfo>();
		m_oRobbedCount = new List<uint>();
		m_btSelectGold = 0;
		m_wStartLevel = 0;
		m_oHuBiaoEvents = new List<HuBiaoEvent>();
		m_nGoldJieBiao = 0;
		m_nItemJieBiao = 0;
		m_wOwnerLevel = 0;
		m_strOwnerName = "";
		m_dwOwnerHead = 0u;
		m_nTotalGrade = 0;
		m_oHuBiaoTeamInfo = new List<HeroInfo>();
		m_dwOwnerHeadFrameID = 0u;
	}

	/// <summary>
	/// Resets to the constructor's values but keeps the same list and team instances. Code that
	/// holds a reference to one of them sees it emptied, not detached.
	/// </summary>
	public override void Clear()
	{
		m_qwID = 0uL;
		m_qwOwnerID = 0uL;
		m_btSlot = 0;
		m_dwStartTime = 0u;
		m_btBiaoCheLevel = 0;
		m_btRobbedTimes = 0;
		m_oYaBiaoTeam.Clear();
		m_oRobber.Clear();
		m_oRobbedCount.Clear();
		m_btSelectGold = 0;
		m_wStartLevel = 0;
		m_oHuBiaoEvents.Clear();
		m_nGoldJieBiao = 0;
		m_nItemJieBiao = 0;
		m_wOwnerLevel = 0;
		m_strOwnerName = "";
		m_dwOwnerHead = 0u;
		m_nTotalGrade = 0;
		m_oHuBiaoTeamInfo.Clear();
		m_dwOwnerHeadFrameID = 0u;
	}

	/// <summary>
	/// Clone calls this to get a blank target of this type to read into.
	/// </summary>
	public override CData CreateData()
	{
		return new BiaoChe();
	}

	public override CData Clone()
	{
		// The stream is created on each call, so nothing from earlier use comes before this
		// object's bytes.
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException if the caller passes any IOctetsStream that is not
		// a COctetsStream.
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwID);
		cOctetsStream.Marshal(m_qwOwnerID);
		cOctetsStream.Marshal(m_btSlot);
		cOctetsStream.Marshal(m_dwStartTime);
		cOctetsStream.Marshal(m_btBiaoCheLevel);
		cOctetsStream.Marshal(m_btRobbedTimes);
		// Nested objects and lists are interleaved with the scalar fields. Their position in this
		// sequence is part of the format, just like a number's.
		cOctetsStream.Marshal(m_oYaBiaoTeam);
		cOctetsStream.Marshal(m_oRobber);
		cOctetsStream.Marshal(m_oRobbedCount);
		cOctetsStream.Marshal(m_btSelectGold);
		cOctetsStream.Marshal(m_wStartLevel);
		cOctetsStream.Marshal(m_oHuBiaoEvents);
		cOctetsStream.Marshal(m_nGoldJieBiao);
		cOctetsStream.Marshal(m_nItemJieBiao);
		cOctetsStream.Marshal(m_wOwnerLevel);
		cOctetsStream.Marshal(m_strOwnerName);
		cOctetsStream.Marshal(m_dwOwnerHead);
		cOctetsStream.Marshal(m_nTotalGrade);
		cOctetsStream.Marshal(m_oHuBiaoTeamInfo);
		cOctetsStream.Marshal(m_dwOwnerHeadFrameID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Must mirror Marshal's order exactly. For example, swapping the m_btSlot and
		// m_dwStartTime reads would make every later field be read from the wrong bytes.
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwID);
		cOctetsStream.UnMarshal(ref m_qwOwnerID);
		cOctetsStream.UnMarshal(ref m_btSlot);
		cOctetsStream.UnMarshal(ref m_dwStartTime);
		cOctetsStream.UnMarshal(ref m_btBiaoCheLevel);
		cOctetsStream.UnMarshal(ref m_btRobbedTimes);
		// Objects and lists are passed without ref, so UnMarshal can only fill the instances this
		// object already owns. That is why the constructor must create them.
		cOctetsStream.UnMarshal(m_oYaBiaoTeam);
		cOctetsStream.UnMarshal(m_oRobber);
		cOctetsStream.UnMarshal(m_oRobbedCount);
		cOctetsStream.UnMarshal(ref m_btSelectGold);
		cOctetsStream.UnMarshal(ref m_wStartLevel);
		cOctetsStream.UnMarshal(m_oHuBiaoEvents);
		cOctetsStream.UnMarshal(ref m_nGoldJieBiao);
		cOctetsStream.UnMarshal(ref m_nItemJieBiao);
		cOctetsStream.UnMarshal(ref m_wOwnerLevel);
		cOctetsStream.UnMarshal(ref m_strOwnerName);
		cOctetsStream.UnMarshal(ref m_dwOwnerHead);
		cOctetsStream.UnMarshal(ref m_nTotalGrade);
		cOctetsStream.UnMarshal(m_oHuBiaoTeamInfo);
		cOctetsStream.UnMarshal(ref m_dwOwnerHeadFrameID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("BiaoChe{");
		cStringBuilder.Marshal("m_qwID = ");
		cStringBuilder.Marshal(m_qwID);
		cStringBuilder.Marshal(", m_qwOwnerID = ");
		cStringBuilder.Marshal(m_qwOwnerID);
		cStringBuilder.Marshal(", m_btSlot = ");
		// Byte fields are cast to int so that the builder's int overload is chosen.
		cStringBuilder.Marshal((int)m_btSlot);
		cStringBuilder.Marshal(", m_dwStartTime = ");
		cStringBuilder.Marshal(m_dwStartTime);
		cStringBuilder.Marshal(", m_btBiaoCheLevel = ");
		cStringBuilder.Marshal((int)m_btBiaoCheLevel);
		cStringBuilder.Marshal(", m_btRobbedTimes = ");
		cStringBuilder.Marshal((int)m_btRobbedTimes);
		cStringBuilder.Marshal(", m_oYaBiaoTeam = ");
		cStringBuilder.Marshal(m_oYaBiaoTeam);
		cStringBuilder.Marshal(", m_oRobber = ");
		cStringBuilder.Marshal(m_oRobber);
		cStringBuilder.Marshal(", m_oRobbedCount = ");
		cStringBuilder.Marshal(m_oRobbedCount);
		cStringBuilder.Marshal(", m_btSelectGold = ");
		cStringBuilder.Marshal((int)m_btSelectGold);
		cStringBuilder.Marshal(", m_wStartLevel = ");
		cStringBuilder.Marshal(m_wStartLevel);
		cStringBuilder.Marshal(", m_oHuBiaoEvents = ");
		cStringBuilder.Marshal(m_oHuBiaoEvents);
		cStringBuilder.Marshal(", m_nGoldJieBiao = ");
		cStringBuilder.Marshal(m_nGoldJieBiao);
		cStringBuilder.Marshal(", m_nItemJieBiao = ");
		cStringBuilder.Marshal(m_nItemJieBiao);
		cStringBuilder.Marshal(", m_wOwnerLevel = ");
		cStringBuilder.Marshal(m_wOwnerLevel);
		cStringBuilder.Marshal(", m_strOwnerName = ");
		cStringBuilder.Marshal(m_strOwnerName);
		cStringBuilder.Marshal(", m_dwOwnerHead = ");
		cStringBuilder.Marshal(m_dwOwnerHead);
		cStringBuilder.Marshal(", m_nTotalGrade = ");
		cStringBuilder.Marshal(m_nTotalGrade);
		cStringBuilder.Marshal(", m_oHuBiaoTeamInfo = ");
		cStringBuilder.Marshal(m_oHuBiaoTeamInfo);
		cStringBuilder.Marshal(", m_dwOwnerHeadFrameID = ");
		cStringBuilder.Marshal(m_dwOwnerHeadFrameID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
