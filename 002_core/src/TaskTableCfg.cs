/*
 * Holds one configuration row as a flat record of 32 fields: three strings, three enums, one
 * List<ushort>, two signed ints and 23 unsigned integers. The constructor and Clear set the same
 * defaults: zero numbers, empty strings, each enum's NONE member and an empty list. Marshal,
 * UnMarshal and MarshalString walk all 32 fields in declaration order. Clone copies a row by
 * writing it to a fresh stream and reading it into a new instance.
 */
using OBBENOR;
using System.Security.Cryptography;

public class TaskTableCfg : CData
{
	public ushort m_wTaskID;
	/// <summary>
	/// Starts as "" rather than null after construction or Clear, so Marshal gets a non-null string
	/// from a fresh or cleared row; the same holds for the other two strings.
	/// </summary>
	public string m_strTaskName;
	public ETaskType m_eTaskType;
	public ushort m_wLevelReq;
	public ushort m_wLevelMax;
	public uint m_dwHeroIDReq;
	public ushort m_wHeroLevelReq;
	public ushort m_wCampaignID;
	/// <summary>
	/// Holds ushort values of the same width as m_wTaskID. The list object is created once and
	/// reused: Clear empties it and UnMarshal fills it in place.
	/// </summary>
	public System.Collections.Generic.List<ushort> m_oPreTasks;
	/// <summary>
	/// Stored with m_dwFinishParam1 and m_dwFinishParam2; this class only carries the three values
	/// and does not check them against each other.
	/// </summary>
	public ETaskFinishType m_eFinishCondition;
	public uint m_dwFinishParam1;
	public uint m_dwFinishParam2;
	/// <summary>
	/// Kept as a string; nothing in this class parses it.
	/// </summary>
	public string m_strTimeToComplete;
	public ushort m_wMapIDToShow;
	public ushort m_wMapIDToFight;
	public uint m_dwGateModel;
	public uint m_dwGateIconID;
	public uint m_dwExp;
	public uint m_dwShenExp;
	public uint m_dwMilitaryExp;
	/// <summary>
	/// m_nGold and m_nYuanBao are the only signed fields, so unlike the uint values around them
	/// they can hold negatives, down to -2147483648.
	/// </summary>
	public int m_nGold;
	public int m_nYuanBao;
	/// <summary>
	/// As a ushort this tops out at 65535, while the uint fields top out at 4294967295.
	/// </summary>
	public ushort m_wTiLi;
	public uint m_dwItemID;
	public ushort m_wItemCount;
	public uint m_dwRefreshID;
	public uint m_dwTaskIconID;
	public string m_strDescription;
	public ETaskLinkType m_eTaskLinkType;
	public uint m_dwTaskLinkPara1;
	public uint m_dwTaskLinkPara2;
	public ushort m_wActivity;


	public TaskTableCfg()
	{
		m_wTaskID = (ushort)0;
		m_strTaskName = "";
		m_eTaskType = ETaskType.TASK_TYPE_NONE;
		m_wLevelReq = (ushort)0;
		m_wLevelMax = (ushort)0;
		m_dwHeroIDReq = (uint)0;
		m_wHeroLevelReq = (ushort)0;
		m_wCampaignID = (ushort)0;
		m_oPreTasks = new  System.Collections.Generic.List<ushort>();
		m_eFinishCondition = ETaskFinishType.TASK_FINISH_NONE;
		m_dwFinishParam1 = (uint)0;
		m_dwFinishParam2 = (uint)0;
		m_strTimeToComplete = "";
		m_wMapIDToShow = (ushort)0;
		m_wMapIDToFight = (ushort)0;
		m_dwGateModel = (uint)0;
		m_dwGateIconID = (uint)0;
		m_dwExp = (uint)0;
		m_dwShenExp = (uint)0;
		m_dwMilitaryExp = (uint)0;
		m_nGold = 0;
		m_nYuanBao = 0;
		m_wTiLi = (ushort)0;
		m_dwItemID = (uint)0;
		m_wItemCount = (ushort)0;
		m_dwRefreshID = (uint)0;
		m_dwTaskIconID = (uint)0;
		m_strDescription = "";
		m_eTaskLinkType = ETaskLinkType.TASKLINK_TYPE_NONE;
		m_dwTaskLinkPara1 = (uint)0;
		m_dwTaskLinkPara2 = (uint)0;
		m_wActivity = (ushort)0;
	}


	/// <summary>
	/// Unlike the constructor, Clear keeps the same m_oPreTasks object and empties it; every other
	/// field is reassigned to the constructor's value.
	/// </summary>
	public override void Clear()
	{
		m_wTaskID = (ushort)0;
		m_strTaskName = "";
		m_eTaskType = ETaskType.TASK_TYPE_NONE;
		m_wLevelReq = (ushort)0;
		m_wLevelMax = (ushort)0;
		m_dwHeroIDReq = (uint)0;
		m_wHeroLevelReq = (ushort)0;
		m_wCampaignID = (ushort)0;
		m_oPreTasks.Clear();
		m_eFinishCondition = ETaskFinishType.TASK_FINISH_NONE;
		m_dwFinishParam1 = (uint)0;
		m_dwFinishParam2 = (uint)0;
		m_strTimeToComplete = "";
		m_wMapIDToShow = (ushort)0;
		m_wMapIDToFight = (ushort)0;
		m_dwGateModel = (uint)0;
		m_dwGateIconID = (uint)0;
		m_dwExp = (uint)0;
		m_dwShenExp = (uint)0;
		m_dwMilitaryExp = (uint)0;
		m_nGold = 0;
		m_nYuanBao = 0;
		m_wTiLi = (ushort)0;
		m_dwItemID = (uint)0;
		m_wItemCount = (ushort)0;
		m_dwRefreshID = (uint)0;
		m_dwTaskIconID = (uint)0;
		m_strDescription = "";
		m_eTaskLinkType = ETaskLinkType.TASKLINK_TYPE_NONE;
		m_dwTaskLinkPara1 = (uint)0;
		m_dwTaskLinkPara2 = (uint)0;
		m_wActivity = (ushort)0;
	}




	public override CData CreateData()
	{
		return new TaskTableCfg();
	}
	/// <summary>
	/// Because the copy is built by CreateData, it has its own m_oPreTasks list. A field added to
	/// the class but left out of Marshal or UnMarshal comes back from Clone at its default.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oData = CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oData);
		return oData;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Each cast matches its field's declared type, so it only picks the overload and never
		// narrows. If a field's type changes, its cast must change too, since (ushort) applied to
		// a uint of 70000 sends 65536 less, 4464.
		COctetsStream oCOctetsStream = (COctetsStream)os;
		// This is the wire order: UnMarshal reads the same 32 fields in the same sequence.
		// Inserting, removing or moving a field on one side only shifts every later read.
		oCOctetsStream.Marshal((ushort)m_wTaskID);
		oCOctetsStream.Marshal((string)m_strTaskName);
		oCOctetsStream.Marshal((ETaskType)m_eTaskType);
		oCOctetsStream.Marshal((ushort)m_wLevelReq);
		oCOctetsStream.Marshal((ushort)m_wLevelMax);
		oCOctetsStream.Marshal((uint)m_dwHeroIDReq);
		oCOctetsStream.Marshal((ushort)m_wHeroLevelReq);
		oCOctetsStream.Marshal((ushort)m_wCampaignID);
		// Passed without a cast, using the stream's List<ushort> overload.
		oCOctetsStream.Marshal(m_oPreTasks);
		oCOctetsStream.Marshal((ETaskFinishType)m_eFinishCondition);
		oCOctetsStream.Marshal((uint)m_dwFinishParam1);
		oCOctetsStream.Marshal((uint)m_dwFinishParam2);
		oCOctetsStream.Marshal((string)m_strTimeToComplete);
		oCOctetsStream.Marshal((ushort)m_wMapIDToShow);
		oCOctetsStream.Marshal((ushort)m_wMapIDToFight);
		oCOctetsStream.Marshal((uint)m_dwGateModel);
		oCOctetsStream.Marshal((uint)m_dwGateIconID);
		oCOctetsStream.Marshal((uint)m_dwExp);
		oCOctetsStream.Marshal((uint)m_dwShenExp);
		oCOctetsStream.Marshal((uint)m_dwMilitaryExp);
		oCOctetsStream.Marshal((int)m_nGold);
		oCOctetsStream.Marshal((int)m_nYuanBao);
		oCOctetsStream.Marshal((ushort)m_wTiLi);
		oCOctetsStream.Marshal((uint)m_dwItemID);
		oCOctetsStream.Marshal((ushort)m_wItemCount);
		oCOctetsStream.Marshal((uint)m_dwRefreshID);
		oCOctetsStream.Marshal((uint)m_dwTaskIconID);
		oCOctetsStream.Marshal((string)m_strDescription);
		oCOctetsStream.Marshal((ETaskLinkType)m_eTaskLinkType);
		oCOctetsStream.Marshal((uint)m_dwTaskLinkPara1);
		oCOctetsStream.Marshal((uint)m_dwTaskLinkPara2);
		oCOctetsStream.Marshal((ushort)m_wActivity);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// A stream that is not a COctetsStream makes this throw InvalidCastException before any
		// field is read.
		COctetsStream oCOctetsStream = (COctetsStream)os;
		oCOctetsStream.UnMarshal(ref m_wTaskID);
		oCOctetsStream.UnMarshal(ref m_strTaskName);
		oCOctetsStream.UnMarshal(ref m_eTaskType);
		oCOctetsStream.UnMarshal(ref m_wLevelReq);
		oCOctetsStream.UnMarshal(ref m_wLevelMax);
		oCOctetsStream.UnMarshal(ref m_dwHeroIDReq);
		oCOctetsStream.UnMarshal(ref m_wHeroLevelReq);
		oCOctetsStream.UnMarshal(ref m_wCampaignID);
		// Filled in place, so m_oPreTasks must be non-null here, as the constructor ensures for
		// every instance CreateData returns.
		oCOctetsStream.UnMarshal(m_oPreTasks);
		oCOctetsStream.UnMarshal(ref m_eFinishCondition);
		oCOctetsStream.UnMarshal(ref m_dwFinishParam1);
		oCOctetsStream.UnMarshal(ref m_dwFinishParam2);
		oCOctetsStream.UnMarshal(ref m_strTimeToComplete);
		oCOctetsStream.UnMarshal(ref m_wMapIDToShow);
		oCOctetsStream.UnMarshal(ref m_wMapIDToFight);
		oCOctetsStream.UnMarshal(ref m_dwGateModel);
		oCOctetsStream.UnMarshal(ref m_dwGateIconID);
		oCOctetsStream.UnMarshal(ref m_dwExp);
		oCOctetsStream.UnMarshal(ref m_dwShenExp);
		oCOctetsStream.UnMarshal(ref m_dwMilitaryExp);
		// Read into an int, matching the (int) write in Marshal, so width and signedness agree on
		// both sides.
		oCOctetsStream.UnMarshal(ref m_nGold);
		oCOctetsStream.UnMarshal(ref m_nYuanBao);
		oCOctetsStream.UnMarshal(ref m_wTiLi);
		oCOctetsStream.UnMarshal(ref m_dwItemID);
		oCOctetsStream.UnMarshal(ref m_wItemCount);
		oCOctetsStream.UnMarshal(ref m_dwRefreshID);
		oCOctetsStream.UnMarshal(ref m_dwTaskIconID);
		oCOctetsStream.UnMarshal(ref m_strDescription);
		oCOctetsStream.UnMarshal(ref m_eTaskLinkType);
		oCOctetsStream.UnMarshal(ref m_dwTaskLinkPara1);
		oCOctetsStream.UnMarshal(ref m_dwTaskLinkPara2);
		oCOctetsStream.UnMarshal(ref m_wActivity);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Builds debug text inside "TaskTableCfg{…}", listing each field as "name = value"
		// separated by ", ". The three enums go through ToString so their member names appear,
		// e.g. "TASK_TYPE_NONE" for a fresh row.
		CStringBuilder oCStringBuilder = (CStringBuilder)sb;
		oCStringBuilder.Marshal("TaskTableCfg{");
		oCStringBuilder.Marshal("m_wTaskID = ");
		oCStringBuilder.Marshal(m_wTaskID);
		oCStringBuilder.Marshal(", m_strTaskName = ");
		oCStringBuilder.Marshal(m_strTaskName);
		oCStringBuilder.Marshal(", m_eTaskType = ");
		oCStringBuilder.Marshal(m_eTaskType.ToString());
		oCStringBuilder.Marshal(", m_wLevelReq = ");
		oCStringBuilder.Marshal(m_wLevelReq);
		oCStringBuilder.Marshal(", m_wLevelMax = ");
		oCStringBuilder.Marshal(m_wLevelMax);
		oCStringBuilder.Marshal(", m_dwHeroIDReq = ");
		oCStringBuilder.Marshal(m_dwHeroIDReq);
		oCStringBuilder.Marshal(", m_wHeroLevelReq = ");
		oCStringBuilder.Marshal(m_wHeroLevelReq);
		oCStringBuilder.Marshal(", m_wCampaignID = ");
		oCStringBuilder.Marshal(m_wCampaignID);
		oCStringBuilder.Marshal(", m_oPreTasks = ");
		// The whole list goes to the builder, which decides how it is formatted.
		oCStringBuilder.Marshal(m_oPreTasks);
		oCStringBuilder.Marshal(", m_eFinishCondition = ");
		oCStringBuilder.Marshal(m_eFinishCondition.ToString());
		oCStringBuilder.Marshal(", m_dwFinishParam1 = ");
		oCStringBuilder.Marshal(m_dwFinishParam1);
		oCStringBuilder.Marshal(", m_dwFinishParam2 = ");
		oCStringBuilder.Marshal(m_dwFinishParam2);
		oCStringBuilder.Marshal(", m_strTimeToComplete = ");
		oCStringBuilder.Marshal(m_strTimeToComplete);
		oCStringBuilder.Marshal(", m_wMapIDToShow = ");
		oCStringBuilder.Marshal(m_wMapIDToShow);
		oCStringBuilder.Marshal(", m_wMapIDToFight = ");
		oCStringBuilder.Marshal(m_wMapIDToFight);
		oCStringBuilder.Marshal(", m_dwGateModel = ");
		oCStringBuilder.Marshal(m_dwGateModel);
		oCStringBuilder.Marshal(", m_dwGateIconID = ");
		oCStringBuilder.Marshal(m_dwGateIconID);
		oCStringBuilder.Marshal(", m_dwExp = ");
		oCStringBuilder.Marshal(m_dwExp);
		oCStringBuilder.Marshal(", m_dwShenExp = ");
		oCStringBuilder.Marshal(m_dwShenExp);
		oCStringBuilder.Marshal(", m_dwMilitaryExp = ");
		oCStringBuilder.Marshal(m_dwMilitaryExp);
		oCStringBuilder.Marshal(", m_nGold = ");
		oCStringBuilder.Marshal(m_nGold);
		oCStringBuilder.Marshal(", m_nYuanBao = ");
		oCStringBuilder.Marshal(m_nYuanBao);
		oCStringBuilder.Marshal(", m_wTiLi = ");
		oCStringBuilder.Marshal(m_wTiLi);
		oCStringBuilder.Marshal(", m_dwItemID = ");
		oCStringBuilder.Marshal(m_dwItemID);
		oCStringBuilder.Marshal(", m_wItemCount = ");
		oCStringBuilder.Marshal(m_wItemCount);
		oCStringBuilder.Marshal(", m_dwRefreshID = ");
		oCStringBuilder.Marshal(m_dwRefreshID);
		oCStringBuilder.Marshal(", m_dwTaskIconID = ");
		oCStringBuilder.Marshal(m_dwTaskIconID);
		oCStringBuilder.Marshal(", m_strDescription = ");
		oCStringBuilder.Marshal(m_strDescription);
		oCStringBuilder.Marshal(", m_eTaskLinkType = ");
		// As with the other two enums, a value with no named member prints as its number.
		oCStringBuilder.Marshal(m_eTaskLinkType.ToString());
		oCStringBuilder.Marshal(", m_dwTaskLinkPara1 = ");
		oCStringBuilder.Marshal(m_dwTaskLinkPara1);
		oCStringBuilder.Marshal(", m_dwTaskLinkPara2 = ");
		oCStringBuilder.Marshal(m_dwTaskLinkPara2);
		oCStringBuilder.Marshal(", m_wActivity = ");
		oCStringBuilder.Marshal(m_wActivity);
		oCStringBuilder.Marshal("}");
		return sb;
	}
}
