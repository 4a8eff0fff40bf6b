/*
 * Holds the answer to a team query: a result code, then the team's data, then its settings,
 * encoded in that order. The nested TeamData and TeamSetting objects are created once in the
 * constructor and then reused. Clear resets them in place and UnMarshal decodes into them, so both
 * must stay non-null. Clone copies through a scratch stream like the other data types.
 */
using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 数据段名称：QueryTeamRes
/// 中文名称：查询队伍信息反馈
/// 数据段说明：
/// </summary>
public class QueryTeamRes : CData
{
	/// <summary>
	/// 查询结果
	/// </summary>
	public ECliRetCode m_eResult;

	/// <summary>
	/// 队伍数据
	/// </summary>
	public TeamData m_oTeamData;

	/// <summary>
	/// 队伍设置
	/// </summary>
	public TeamSetting m_oTeamSetting;

	/// <summary>
	/// 构造函数
	/// </summary>
	public QueryTeamRes()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oTeamData = new TeamData();
		m_oTeamSetting = new TeamSetting();
	}

	/// <summary>
	/// 重置所有数据
	/// </summary>
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// Resets the nested objects rather than replacing them, so references held elsewhere stay
		// attached to this instance.
		m_oTeamData.Clear();
		m_oTeamSetting.Clear();

	}

	/// <summary>
	/// 创建数据实例函数
	/// </summary>
	public override CData CreateData()
	{
		QueryTeamRes data = new QueryTeamRes();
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
		// TeamData carries its own TeamSetting, so a setting is encoded twice here: once inside
		// m_oTeamData and once as m_oTeamSetting.
		so.Marshal(m_eResult);
		so.Marshal(m_oTeamData);
		so.Marshal(m_oTeamSetting);

		return os;
	}

	/// <summary>
	/// 数据解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		so.UnMarshal(ref m_eResult);
		so.UnMarshal(m_oTeamData);
		so.UnMarshal(m_oTeamSetting);

		return os;
	}

	/// <summary>
	/// 输出数据内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("QueryTeamRes{");
		so.Marshal("m_eResult = ");
		so.Marshal(m_eResult.ToString());
		so.Marshal(", m_oTeamData = ");
		so.Marshal(m_oTeamData);
		so.Marshal(", m_oTeamSetting = ");
		so.Marshal(m_oTeamSetting);

		so.Marshal("}");
		return sb;
	}
};
