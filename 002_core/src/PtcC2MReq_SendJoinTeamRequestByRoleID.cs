using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 协议名称：PtcC2MReq_SendJoinTeamRequestByRoleID
/// 中文名称：C2M发送组队申请
/// 协议说明：
/// </summary>
public class PtcC2MReq_SendJoinTeamRequestByRoleID : CProtocol
{
	/// <summary>
	/// 协议类型
	/// </summary>
	new public const uint PROTOCOL_TYPE = 242;

	/// <summary>
	/// 目标玩家的角色ID
	/// </summary>
	public ulong m_qwRoleID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MReq_SendJoinTeamRequestByRoleID() : 
			base(PROTOCOL_TYPE)
	{m_qwRoleID = 0;

	}

	/// <summary>
	/// 获取协议名称函数
	/// </summary>
	public override string GetName() 
	{ 
		return "PtcC2MReq_SendJoinTeamRequestByRoleID"; 
	}

	/// <summary>
	/// 获取协议优先级函数
	/// </summary>
	public override ushort GetProfileLevel() 
	{ 
		return 0; 
	}

	/// <summary>
	/// 重置协议中所有域函数
	/// </summary>
	public override void Clear() 
	{
		// Resets to the constructor's default so a reused cached instance starts empty.
		m_qwRoleID = 0;

	}

	/// <summary>
	/// 判断是否可以缓存协议函数
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	/// <summary>
	/// 创建协议实例函数
	/// </summary>
	public override CData CreateData()
	{
		PtcC2MReq_SendJoinTeamRequestByRoleID data = new PtcC2MReq_SendJoinTeamRequestByRoleID();
		return data;
	}

	/// <summary>
	/// 克隆协议实例函数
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
	/// 协议编码函数
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Unlike PtcC2MReq_SendJoinTeamRequest, this targets a player by ulong role ID rather than
		// a team by uint ID.
		so.Marshal(m_qwRoleID);

		return os;
	}

	/// <summary>
	/// 协议解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Reads the ulong role ID; the field width must match Marshal exactly or later bytes
		// shift.
		so.UnMarshal(ref m_qwRoleID);

		return os;
	}

	/// <summary>
	/// 输出协议内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2MReq_SendJoinTeamRequestByRoleID{");
		so.Marshal("m_qwRoleID = ");
		so.Marshal(m_qwRoleID);

		so.Marshal("}");
		return sb;
	}
};
