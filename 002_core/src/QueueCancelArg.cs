/*
 * Holds the arguments for cancelling a queue entry, a 16-bit config ID followed by a queue type,
 * and encodes them in that order. It shares its first two fields and their defaults with
 * QueueApplyArg but has no item type. Because of that, a stream written by one class cannot be
 * decoded by the other.
 */
using System;
using OBBENOR;

// 玩家取消排队的请求
public class QueueCancelArg : CData
{
	public UInt16 				m_wQueueCfgID;
	public EQueueType 			m_eQueueType;




	public QueueCancelArg()
	{
		m_wQueueCfgID = 0;
		m_eQueueType = EQueueType.EQT_INVALID;
	}

	public override void Clear()
	{
		m_wQueueCfgID = 0;
		m_eQueueType = EQueueType.EQT_INVALID;
	}
	public override CData CreateData()
	{
		return new QueueCancelArg();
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
		os.Marshal(m_wQueueCfgID);
		oct.Marshal(m_eQueueType);

		return os;
	}
	// 进行解码操作，将变量按照某种规则从Octets中读出来，与Marshal成对操作
	override public IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The config ID is read before the queue type, matching Marshal, and Clone relies on this.
		os.UnMarshal(ref m_wQueueCfgID);
		oct.UnMarshal(ref m_eQueueType);

		return os;
	}

	// 无格式打印
	override public IStringBuilder MarshalString( IStringBuilder sb)
	{
		CStringBuilder oct = (CStringBuilder)sb;
		oct.Marshal("QueueCancelArg{");
		oct.Marshal("m_wQueueCfgID = ");
		oct.Marshal(m_wQueueCfgID);
		oct.Marshal(", m_eQueueType = ");
		oct.Marshal(m_eQueueType.ToString());
		oct.Marshal("}");

		return sb;
	}
}
