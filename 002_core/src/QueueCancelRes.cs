/*
 * Carries the reply to a queue cancellation as a single result code and encodes it for transfer.
 * Clone copies it by encoding into a new stream and decoding into a fresh instance.
 */
using OBBENOR;

//玩家取消排队的回复
public class QueueCancelRes : CData
{
	public ECliRetCode 		m_eErrorCode;




	public QueueCancelRes()
	{
		// ECRC_SUCCESS is the default after construction and after Clear, so a reply whose code
		// was never set reads as success.
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eErrorCode = ECliRetCode.ECRC_SUCCESS;
	}
	public override CData CreateData()
	{
		return new QueueCancelRes();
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
		oct.Marshal(m_eErrorCode);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The enum is decoded through the COctetsStream overload, so passing any other stream type
		// fails at the cast above.
		oct.UnMarshal(ref m_eErrorCode);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("QueueCancelRes{");
		oct.Marshal("m_eErrorCode = ");
		oct.Marshal(m_eErrorCode.ToString());
		oct.Marshal("}");

		return sb;
	}
}
