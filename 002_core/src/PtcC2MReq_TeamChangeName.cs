using System;
using OBBENOR;



using EMessageIdType = System.UInt16;
using UINT = System.UInt32;
using ULONG = System.UInt32;

/// <summary>
/// 协议名称：PtcC2MReq_TeamChangeName
/// 中文名称：C2M修改队伍名字
/// 协议说明：
/// </summary>
public class PtcC2MReq_TeamChangeName : CProtocol
{
	/// <summary>
	/// 协议类型
	/// </summary>
	new public const uint PROTOCOL_TYPE = 262;

	/// <summary>
	/// 新的队伍名字
	/// </summary>
	public string m_strNewTeamName;

	/// <summary>
	/// 构造函数
	/// </summary>
	public PtcC2MReq_TeamChangeName() : 
			base(PROTOCOL_TYPE)
	{m_strNewTeamName = "";

	}

	/// <summary>
	/// 获取协议名称函数
	/// </summary>
	public override string GetName() 
	{ 
		return "PtcC2MReq_TeamChangeName"; 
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
		// Resets to an empty string, the same value the constructor uses, rather than null.
		m_strNewTeamName = "";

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
		PtcC2MReq_TeamChangeName data = new PtcC2MReq_TeamChangeName();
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
		// Strings are encoded by COctetsStream; the name starts as empty rather than null after
		// construction or Clear.
		so.Marshal(m_strNewTeamName);

		return os;
	}

	/// <summary>
	/// 协议解码函数
	/// </summary>
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream so = (COctetsStream)os;
		// Overwrites the field with the decoded string, reading it in the same position Marshal
		// wrote it.
		so.UnMarshal(ref m_strNewTeamName);

		return os;
	}

	/// <summary>
	/// 输出协议内容函数
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder so = (CStringBuilder)sb;
		so.Marshal("PtcC2MReq_TeamChangeName{");
		so.Marshal("m_strNewTeamName = ");
		so.Marshal(m_strNewTeamName);

		so.Marshal("}");
		return sb;
	}
};
