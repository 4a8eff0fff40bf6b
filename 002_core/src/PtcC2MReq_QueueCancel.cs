/*
 * Defines protocol type 275, whose only payload is a queue type enum, and encodes it for transfer.
 * The enum goes through the COctetsStream overloads on the concrete stream rather than the
 * interface, which is why the stream is cast first. MarshalString prints the enum's name via
 * ToString rather than its number.
 */
using System;
using OBBENOR;

//玩家取消排队的请求
public class PtcC2MReq_QueueCancel : CProtocol
{
	//协议类型
	public const uint PROTOCOL_TYPE = 275;

	//取消排队的类型
	public EQueueType 			m_eQueueType;


	/// <summary>
	/// The literal 275 matches PROTOCOL_TYPE, and the two must be kept equal by hand.
	/// </summary>
	public PtcC2MReq_QueueCancel() : base(275)
	{
		// EQT_INVALID is the default both here and in Clear, so an instance sent without setting
		// the field carries that value.
		m_eQueueType = EQueueType.EQT_INVALID;
	}

	// 协议名
	public override string GetName()
	{
		return "PtcC2MReq_QueueCancel";
	}

	// 分
	public override ushort GetProfileLevel()
	{
		return 0;
	}

	// 清空数据
	public override void Clear()
	{
		m_eQueueType = EQueueType.EQT_INVALID;
	}

	// 是否缓存
	public override Boolean IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2MReq_QueueCancel();
	}

	// 克隆自身的拷贝
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	// 进行编码操作，将变量按照某种规则放如Octets中，以便跨网络传输
	override public IOctetsStream Marshal( IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_eQueueType);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(ref m_eQueueType);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("PtcC2MReq_QueueCancel{");
		oct.Marshal("m_eQueueType = ");
		oct.Marshal(m_eQueueType.ToString());
		oct.Marshal("}");

		return sb;
	}
}
