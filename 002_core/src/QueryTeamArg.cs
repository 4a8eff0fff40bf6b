/*
 * Carries a team query request as two fixed fields, a role ID and a numeric argument, and converts
 * it to and from a COctetsStream. Marshal and UnMarshal must handle the fields in the same order,
 * and Clone depends on that: it encodes into a fresh stream and decodes into a new instance from
 * CreateData.
 */
using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 数据段名称：QueryTeamArg
/// 中文名称：查询队伍信息请求
/// 数据段说明：
/// </summary>
public class QueryTeamArg : CData
{
	/// <summary>
	/// 要查询的玩家ID
	/// </summary>
	public ulong m_qwSelectRoleID;

	/// <summary>
	/// 查询参数
	/// </summary>
	public uint m_dwArgument;

	/// <summary>
	/// 构造函数
	/// </summary>
	public QueryTeamArg()
	{
		m_qwSelectRoleID = 0;
		m_dwArgument = 0;
	}

	/// <summary>
	/// 重置所有数据
	/// </summary>
	public override void Clear()
	{
		m_qwSelectRoleID = 0;
		m_dwArgument = 0;

	}

	/// <summary>
	/// 创建数据实例函数
	/// </summary>
	public override CData CreateData()
	{
		QueryTeamArg data = new QueryTeamArg();
		return data;
	}

	/// <summary>
	/// 克隆数据实例函数
	/// </summary>
	public override CData Clone()
	{
		// The copy is made by a round trip through a scratch stream, so any field left out of
		// Marshal or UnMarshal is lost in the clone.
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
		so.Marshal(m_qwSelectRoleID);
		so.Marshal(m_dwArgument);

		return os;
	}

	/// <summary>
	/// 数据解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Reads in the order Marshal writes: the 64-bit role ID first, then the 32-bit argument.
		so.UnMarshal(ref m_qwSelectRoleID);
		so.UnMarshal(ref m_dwArgument);

		return os;
	}

	/// <summary>
	/// 输出数据内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("QueryTeamArg{");
		so.Marshal("m_qwSelectRoleID = ");
		so.Marshal(m_qwSelectRoleID);
		so.Marshal(", m_dwArgument = ");
		so.Marshal(m_dwArgument);

		so.Marshal("}");
		return sb;
	}
};
