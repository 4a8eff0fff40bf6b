using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 协议名称：PtcC2MReq_KickoutTeam
/// 中文名称：C2M队伍踢人
/// 协议说明：
/// </summary>
public class PtcC2MReq_KickoutTeam : CProtocol
{
	/// <summary>
	/// 协议类型
	/// </summary>
	new public const uint PROTOCOL_TYPE = 244;

	/// <summary>
	/// 被踢的玩家ID
	/// </summary>
	public ulong m_qwRoleID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MReq_KickoutTeam() : 
			base(PROTOCOL_TYPE)
	{m_qwRoleID = 0;

	}

	/// <summary>
	/// 获取协议名称函数
	/// </summary>
	public override string GetName() 
	{ 
		return "PtcC2MReq_KickoutTeam"; 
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
		// Resets to the same value the constructor sets, so a cached instance starts clean when
		// reused.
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
		PtcC2MReq_KickoutTeam data = new PtcC2MReq_KickoutTeam();
		return data;
	}

	/// <summary>
	/// 克隆协议实例函数
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		// Clone round-trips this message through a fresh stream, so the copy holds exactly what
		// Marshal writes and UnMarshal reads back.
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
		// The target role ID is the only field on the wire; UnMarshal must read the same ulong in
		// the same place.
		so.Marshal(m_qwRoleID);

		return os;
	}

	/// <summary>
	/// 协议解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Reads the ulong written by Marshal; any field added later must be marshalled and
		// unmarshalled in matching order.
		so.UnMarshal(ref m_qwRoleID);

		return os;
	}

	/// <summary>
	/// 输出协议内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2MReq_KickoutTeam{");
		so.Marshal("m_qwRoleID = ");
		so.Marshal(m_qwRoleID);

		so.Marshal("}");
		return sb;
	}
};
