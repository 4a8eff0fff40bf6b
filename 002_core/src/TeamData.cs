/*
 * Describes a whole team: its ID, leader ID, the leader's member record, name, settings and the
 * list of all member records. Marshal writes these six values in declaration order and UnMarshal
 * reads them in the same order. Adding or moving a field therefore means changing both methods
 * together, and any peer that decodes this layout. The nested objects and the list are allocated
 * in the constructor and reused, and Clear and UnMarshal rely on them being non-null.
 */
using System;
using System.Collections.Generic;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 数据段名称：TeamData
/// 中文名称：通用队伍数据结构
/// 数据段说明：
/// </summary>
public class TeamData : CData
{
	/// <summary>
	/// 队伍ID
	/// </summary>
	public uint m_dwTeamID;

	/// <summary>
	/// 队长ID
	/// </summary>
	public ulong m_qwTeamLeaderID;

	/// <summary>
	/// 队长成员数据
	/// </summary>
	public TeamMemberData m_oTeamLeaderMemberData;

	/// <summary>
	/// 队伍名字
	/// </summary>
	public string m_strTeamName;

	/// <summary>
	/// 队伍设置
	/// </summary>
	public TeamSetting m_oTeamSetting;

	/// <summary>
	/// 所有成员数据
	/// </summary>
	public List<TeamMemberData> m_oAllMemberInfo;

	/// <summary>
	/// 构造函数
	/// </summary>
	public TeamData()
	{
		m_dwTeamID = 0;
		m_qwTeamLeaderID = 0;
		// The leader's record is kept apart from m_oAllMemberInfo, and nothing in this class keeps
		// it in step with m_qwTeamLeaderID or with the list.
		m_oTeamLeaderMemberData = new TeamMemberData();
		m_strTeamName = "";
		m_oTeamSetting = new TeamSetting();
		m_oAllMemberInfo = new List<TeamMemberData>();
	}

	/// <summary>
	/// 重置所有数据
	/// </summary>
	public override void Clear()
	{
		m_dwTeamID = 0;
		m_qwTeamLeaderID = 0;
		m_oTeamLeaderMemberData.Clear();
		m_strTeamName = "";
		m_oTeamSetting.Clear();
		// List.Clear empties the existing list instead of allocating a new one, so callers holding
		// this list see it emptied too.
		m_oAllMemberInfo.Clear();

	}

	/// <summary>
	/// 创建数据实例函数
	/// </summary>
	public override CData CreateData()
	{
		TeamData data = new TeamData();
		return data;
	}

	/// <summary>
	/// 克隆数据实例函数
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	/// <summary>
	/// 数据编码函数
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		so.Marshal(m_dwTeamID);
		so.Marshal(m_qwTeamLeaderID);
		so.Marshal(m_oTeamLeaderMemberData);
		so.Marshal(m_strTeamName);
		so.Marshal(m_oTeamSetting);
		so.Marshal(m_oAllMemberInfo);

		return os;
	}

	/// <summary>
	/// 数据解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		so.UnMarshal(ref m_dwTeamID);
		so.UnMarshal(ref m_qwTeamLeaderID);
		// Nested objects and the list are passed without ref and are decoded into the instances
		// this object already holds. The IDs and the name are replaced through ref.
		so.UnMarshal(m_oTeamLeaderMemberData);
		so.UnMarshal(ref m_strTeamName);
		so.UnMarshal(m_oTeamSetting);
		so.UnMarshal(m_oAllMemberInfo);

		return os;
	}

	/// <summary>
	/// 输出数据内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("TeamData{");
		so.Marshal("m_dwTeamID = ");
		so.Marshal(m_dwTeamID);
		so.Marshal(", m_qwTeamLeaderID = ");
		so.Marshal(m_qwTeamLeaderID);
		so.Marshal(", m_oTeamLeaderMemberData = ");
		so.Marshal(m_oTeamLeaderMemberData);
		so.Marshal(", m_strTeamName = ");
		so.Marshal(m_strTeamName);
		so.Marshal(", m_oTeamSetting = ");
		so.Marshal(m_oTeamSetting);
		so.Marshal(", m_oAllMemberInfo = ");
		so.Marshal(m_oAllMemberInfo);

		so.Marshal("}");
		return sb;
	}
};
