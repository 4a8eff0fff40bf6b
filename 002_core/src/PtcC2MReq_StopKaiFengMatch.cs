/*
 * Protocol 722 is a client request with no payload. Marshal and UnMarshal only cast the stream, so
 * the body is empty and the protocol type alone tells this message apart. Clone still goes through
 * a stream but returns a fresh default instance, and MarshalString prints only the name and
 * braces.
 */
using System;
using OBBENOR;
#pragma warning disable CS0219

// Create The Protocol: Ptc File PtcC2MReq_StopKaiFengMatch

// Ptc ID: 722
// Ptc Type: C2MReq
public class PtcC2MReq_StopKaiFengMatch : CProtocol
{
	public const uint PROTOCOL_TYPE = 722;

	// 构造函数
	public PtcC2MReq_StopKaiFengMatch() : base(PROTOCOL_TYPE)
	{

	}

	// 用来打印协议名字
	public override string GetName()
	{
		return "PtcC2MReq_StopKaiFengMatch";
	}

	// 获取协议等级
	public override ushort GetProfileLevel()
	{
		var eRet = (ushort)(0);
		return eRet;
	}

	public override void Clear()
	{
	}

	public override bool IsCanCache()
	{
		return true;
	}

	// 创建一个数据参数类
	public override CData CreateData() 
	{
		return new PtcC2MReq_StopKaiFengMatch();
	}

	// 克隆，把自己序列化，然后再反序列化成另一个对象返回
	public override CData Clone() 
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}


	// 序列化
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast throws InvalidCastException for any IOctetsStream that is not a COctetsStream,
		// even though nothing is written afterwards.
		COctetsStream o = (COctetsStream)os;
		return os;
	}
	// 反序列化
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream o = (COctetsStream)os;
		return os;
	}
	// 打印函数。
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("PtcC2MReq_StopKaiFengMatch{");
        o.Marshal("}");
		return sb;
	}
}
