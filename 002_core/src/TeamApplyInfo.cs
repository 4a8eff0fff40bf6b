/*
 * Records one team application as the applicant's role ID and an application timeout value, and
 * moves it through COctetsStream for sending and copying. Encoding order is role ID, then timeout,
 * and UnMarshal reads them back in that order. The stream passed in must be a COctetsStream, since
 * both methods cast to it.
 */
using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 数据段名称：TeamApplyInfo
/// 中文名称：队伍申请数据
/// 数据段说明：
/// </summary>
public class TeamApplyInfo : CData
{
	/// <summary>
	/// 申请者的角色ID
	/// </summary>
	public ulong m_qwRoleID;

	/// <summary>
	/// 申请超时时间
	/// </summary>
	public uint m_dwApplyTimeOutTime;

	/// <summary>
	/// 构造函数
	/// </summary>
	public TeamApplyInfo()
	{
		m_qwRoleID = 0;
		m_dwApplyTimeOutTime = 0;
	}

	/// <summary>
	/// 重置所有数据
	/// </summary>
	public override void Clear()
	{
		// Zero in both fields matches the constructor's state, so a cleared instance encodes the
		// same as a new one.
		m_qwRoleID = 0;
		m_dwApplyTimeOutTime = 0;

	}

	/// <summary>
	/// 创建数据实例函数
	/// </summary>
	public override CData CreateData()
	{
		TeamApplyInfo data = new TeamApplyInfo();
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
		so.Marshal(m_qwRoleID);
		so.Marshal(m_dwApplyTimeOutTime);

		return os;
	}

	/// <summary>
	/// 数据解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		so.UnMarshal(ref m_qwRoleID);
		so.UnMarshal(ref m_dwApplyTimeOutTime);

		return os;
	}

	/// <summary>
	/// 输出数据内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		// Builds a readable form for logs, listing the two fields in their encoding order.
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("TeamApplyInfo{");
		so.Marshal("m_qwRoleID = ");
		so.Marshal(m_qwRoleID);
		so.Marshal(", m_dwApplyTimeOutTime = ");
		so.Marshal(m_dwApplyTimeOutTime);

		so.Marshal("}");
		return sb;
	}
};
