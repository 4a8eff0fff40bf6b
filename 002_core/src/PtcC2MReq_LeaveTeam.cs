using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 协议名称：PtcC2MReq_LeaveTeam
/// 中文名称：C2M请求离开队伍
/// 协议说明：
/// </summary>
public class PtcC2MReq_LeaveTeam : CProtocol
{
	/// <summary>
	/// 协议类型
	/// </summary>
	new public const uint PROTOCOL_TYPE = 243;


	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MReq_LeaveTeam() : 
			base(PROTOCOL_TYPE)
	{

	}

	/// <summary>
	/// 获取协议名称函数
	/// </summary>
	public override string GetName() 
	{ 
		return "PtcC2MReq_LeaveTeam"; 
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
		PtcC2MReq_LeaveTeam data = new PtcC2MReq_LeaveTeam();
		return data;
	}

	/// <summary>
	/// 克隆协议实例函数
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();
		// With no fields, the round-trip still yields a fresh instance of the same protocol type.
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	/// <summary>
	/// 协议编码函数
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// This message has no body, so nothing is written after the protocol type.
		COctetsStream so = (COctetsStream)os;


		return os;
	}

	/// <summary>
	/// 协议解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		// Nothing is read here, which must stay in step with Marshal writing nothing.
		COctetsStream so = (COctetsStream)os;


		return os;
	}

	/// <summary>
	/// 输出协议内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		// Prints only the braces, since there are no fields to list.
		so.Marshal("PtcC2MReq_LeaveTeam{");

		so.Marshal("}");
		return sb;
	}
};
