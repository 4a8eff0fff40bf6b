using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 协议名称：PtcC2MReq_RejectAllApply
/// 中文名称：C2M拒绝所有入队申请
/// 协议说明：
/// </summary>
public class PtcC2MReq_RejectAllApply : CProtocol
{
	/// <summary>
	/// 协议类型
	/// </summary>
	new public const uint PROTOCOL_TYPE = (UINT)533;

	/// <summary>
	/// 拒绝来自谁的所有申请，传roldid，拒绝全部传0
	/// </summary>
	public ulong m_qwRoleID;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MReq_RejectAllApply() : 
			base(PROTOCOL_TYPE)
	{m_qwRoleID = 0;

	}

	/// <summary>
	/// 获取协议名称函数
	/// </summary>
	public override string GetName() 
	{ 
		return "PtcC2MReq_RejectAllApply"; 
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
		// Back to zero, which this message reads as reject all, so a reused instance sent
		// unchanged rejects everyone.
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
		PtcC2MReq_RejectAllApply data = new PtcC2MReq_RejectAllApply();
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
		// Zero here is the value that rejects every pending application rather than one role's.
		so.Marshal(m_qwRoleID);

		return os;
	}

	/// <summary>
	/// 协议解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Must read the same single ulong Marshal writes; zero decoded means reject all.
		so.UnMarshal(ref m_qwRoleID);

		return os;
	}

	/// <summary>
	/// 输出协议内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2MReq_RejectAllApply{");
		so.Marshal("m_qwRoleID = ");
		so.Marshal(m_qwRoleID);

		so.Marshal("}");
		return sb;
	}
};
