using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 协议名称：PtcC2MReq_SendJoinTeamRequest
/// 中文名称：C2M发送组队申请
/// 协议说明：
/// </summary>
public class PtcC2MReq_SendJoinTeamRequest : CProtocol
{
	/// <summary>
	/// 协议类型
	/// </summary>
	new public const uint PROTOCOL_TYPE = 241;

	/// <summary>
	/// 要加入的队伍ID
	/// </summary>
	public uint m_dwTeamID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MReq_SendJoinTeamRequest() : 
			base(PROTOCOL_TYPE)
	{m_dwTeamID = 0;

	}

	/// <summary>
	/// 获取协议名称函数
	/// </summary>
	public override string GetName() 
	{ 
		return "PtcC2MReq_SendJoinTeamRequest"; 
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
		// Resets to the constructor's value so a cached instance does not keep the previous team
		// ID.
		m_dwTeamID = 0;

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
		PtcC2MReq_SendJoinTeamRequest data = new PtcC2MReq_SendJoinTeamRequest();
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
		// The team ID is a uint, half the width of role IDs, so the encoded body is shorter than
		// in the role-ID variant.
		so.Marshal(m_dwTeamID);

		return os;
	}

	/// <summary>
	/// 协议解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Reads a uint to match Marshal; reading a ulong here would consume bytes past this field.
		so.UnMarshal(ref m_dwTeamID);

		return os;
	}

	/// <summary>
	/// 输出协议内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2MReq_SendJoinTeamRequest{");
		so.Marshal("m_dwTeamID = ");
		so.Marshal(m_dwTeamID);

		so.Marshal("}");
		return sb;
	}
};
